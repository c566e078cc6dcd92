/*
 * Declares an empty class, Item, which holds no fields, methods or state.
 */
using UnityEngine;

namespace Assets.Script.Module.PersionalPanel.UI.Item
{
    class Item
    {
    }
}
