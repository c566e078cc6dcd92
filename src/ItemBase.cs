/*
 * Binds a list item to a scene object with its own OPLogicBase rooted there, and destroys that
 * object on request.
 */
using UnityEngine;

/// <summary>
/// 列表项基类: setObj绑定物体, Destroy移除物体
/// </summary>
public class ItemBase
{
    protected GameObject _obj;
    protected OPLogicBase _OPLogicBase;

    public virtual void setObj(GameObject obj)
    {
        _obj = obj;
        _OPLogicBase = new OPLogicBase();
        _OPLogicBase.SetPanelRoot(obj);
    }

    public virtual void Destroy()
    {
        if (_obj != null)
        {
            // Detaching first takes it out of its parent at once, since Destroy takes effect later
            // in the frame.
            _obj.transform.parent = null;
            GameObject.Destroy(_obj);
        }
    }
}
