/*
 * Lists CarrerItem tiles, one for each RoleConfig entry or one for each fixed icon id, depending
 * on the mode that ShowUI receives. ShowUI sets the mode and then calls Refresh. Refresh disposes
 * the previous tiles, clones the RoleCarrerItem template under Grid_Role for each entry, fills
 * each clone and lays out the grid. The tiles close this panel themselves when clicked, so the
 * panel holds no click handling of its own.
 */
using System.Collections.Generic;
using UnityEngine;

public class SelectCarrerType
{
    public static readonly int Set_Carrer = 1;
    public static readonly int Set_RoleIcon = 2;
}
public class SelectCarrerPanel : Pop_SelectRolePanel
{
    private Dictionary<int, RoleConfig> _carrerDict;
    private List<CarrerItem> _lstCarrerItem;
    private int _intCurType = SelectCarrerType.Set_Carrer;
    /// <summary>
    /// These are the ids offered in icon mode; CarrerItem adds "_2" to each one to form its texture
    /// name.
    /// </summary>
    private uint[] _userIncoIDS = new uint[]
    {
        1001,1002,1003,1004,1005,1006
    };

    public override void ShowUI(string uiName, object arg = null)
    {
        if (arg != null)
        {
            // The argument is parsed from its string form, so a boxed 2 becomes "2", which is
            // Set_RoleIcon. A non-numeric argument throws FormatException.
            _intCurType = int.Parse(arg.ToString());
        }
        else
        {
            // A null argument resets to Set_Carrer, so a mode from an earlier opening is not
            // carried over.
            _intCurType = SelectCarrerType.Set_Carrer;
        }
        base.ShowUI(uiName, arg);
        Refresh();
    }

    public override void Refresh()
    {
        base.Refresh();
        // The old tiles are destroyed first, otherwise each Refresh would add a second set of
        // children under the grid.
        ClearAllCarrer();
        _lstCarrerItem = new List<CarrerItem>();
        CarrerItem item;
        if (_intCurType == SelectCarrerType.Set_Carrer)
        {
            _carrerDict = RoleConfig.Get();
            foreach (RoleConfig cfg in _carrerDict.Values)
            {
                item = new CarrerItem();
                GameObject itemGo = NGUITools.AddChild(Grid_Role.gameObject, RoleCarrerItem);
                item.SetDisplayObject(itemGo);
                item.SetData(cfg);
                _lstCarrerItem.Add(item);
            }
        }
        else
        {
            for (int i = 0; i < _userIncoIDS.Length; i++)
            {
                item = new CarrerItem();
                GameObject itemGo = NGUITools.AddChild(Grid_Role.gameObject, RoleCarrerItem);
                item.SetDisplayObject(itemGo);
                item.SetData(_userIncoIDS[i]);
                _lstCarrerItem.Add(item);
            }
        }
        // The clones are laid out once, after all of them have been added.
        Grid_Role.Reposition();
    }

    private void ClearAllCarrer()
    {
        if (_lstCarrerItem != null)
        {
            // Each Dispose destroys the tile's GameObject immediately. The list is then cleared
            // and set to null, so a second call does nothing.
            for (int i = _lstCarrerItem.Count - 1; i >= 0; i--)
            {
                _lstCarrerItem[i].Dispose();
                _lstCarrerItem[i] = null;
            }
            _lstCarrerItem.Clear();
            _lstCarrerItem = null;
        }
    }
}
