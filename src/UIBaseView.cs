/*
 * Base for sub-views and list items that wrap an existing GameObject. SetDisplayObject binds the
 * object and runs InitView. Show and Hide toggle the object and add or remove events through the
 * overridable hooks, and Dispose removes events and destroys the object. The _blEventAdded flag
 * makes AddEvent and RemoveEvent strictly alternate, so repeated Show or Hide calls never register
 * handlers twice or remove them twice.
 */
using UnityEngine;

/// <summary>
/// 子界面/列表项基类: SetDisplayObject时立即InitView; Show/Hide切换显示并增删事件
/// </summary>
public class UIBaseView
{
    protected OPLogicBase _opLogicBase;
    private GameObject _displayObject;
    private bool _blEventAdded;

    public UIBaseView()
    {
    }

    public GameObject DisplayObject
    {
        get { return _displayObject; }
    }

    /// <summary>
    /// Calling this again rebinds to the new object and reruns InitView, but leaves events already
    /// added and the previous object untouched.
    /// </summary>
    public void SetDisplayObject(GameObject go)
    {
        _displayObject = go;
        _opLogicBase = new OPLogicBase();
        _opLogicBase.SetPanelRoot(go);
        InitView();
    }

    protected virtual void InitView()
    {
    }

    /// <summary>
    /// Works before SetDisplayObject as well; with no object it only adds events.
    /// </summary>
    public virtual void Show(object arg = null)
    {
        if (_displayObject != null && !_displayObject.activeSelf)
        {
            _displayObject.SetActive(true);
        }
        if (!_blEventAdded)
        {
            _blEventAdded = true;
            AddEvent();
        }
    }

    public virtual void Hide(object arg = null)
    {
        if (_displayObject != null)
        {
            _displayObject.SetActive(false);
        }
        if (_blEventAdded)
        {
            _blEventAdded = false;
            RemoveEvent();
        }
    }

    /// <summary>
    /// 移除事件并销毁显示对象(先脱离父节点, 列表重排时不再算它)
    /// </summary>
    public virtual void Dispose()
    {
        if (_blEventAdded)
        {
            _blEventAdded = false;
            RemoveEvent();
        }
        if (_displayObject != null)
        {
            _displayObject.transform.parent = null;
            GameObject.Destroy(_displayObject);
        }
    }

    protected virtual void AddEvent()
    {
    }

    protected virtual void RemoveEvent()
    {
    }
}
