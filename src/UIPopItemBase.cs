/*
 * Base class for pop-up messages. The constructor loads a prefab named by the subclass, Show adds
 * it to the UI root and tweens it from a start position to a target position, and a timer then
 * returns the item to PopMessageItemMgr for reuse. Subclasses set the resource name, type, label
 * and positions.
 */
using UnityEngine;

public class UIPopItemBase : IDisplayOjbect
{
    protected GameObject    _displayObject;
    protected PopType       _popType;
    protected string        _resName;
    protected Transform     _transform;
    protected uint          _timerID;

    protected Vector3       _startPosition;
    protected Vector3       _targetPosition;
    protected float         _animationTime;
    protected UILabel       _uiLabel;
    protected string        _content;

    public UIPopItemBase(string content)
    {
        _content    = content;
        // This is a virtual call from the constructor, so a subclass override runs here before the
        // subclass constructor body and must set _resName itself before calling the base.
        OnInitDisplayObject();
    }

    public void ChangeContent(string value)
    {
        _content = value;
    }

    #region override methodes
    protected virtual void OnInitDisplayObject()
    {
        // The base class alone has no resource name, so it only logs a warning and leaves the
        // display object null.
        if (string.IsNullOrEmpty(_resName))
        {
            Debuger.LogWarning("[UIPopItemBase.OnInitDisplayObject() => Pop资源名为空!!!]");
            return;
        }
        _displayObject      = Singleton<GameResMgr>.Instance.GetUIPrefabByName(_resName);
        if (_displayObject == null)
            return;
        _transform          = _displayObject.transform;
    }
    public virtual void Show()
    {
        Singleton<UIManager>.Instance.AddChild(DisplayObject);
        StartAnimation();
    }
    protected virtual void StartAnimation()
    {
        _transform.localPosition = _startPosition;
        TweenPosition.Begin(DisplayObject, _animationTime, _targetPosition).method = UITweener.Method.EaseOut;
        // The timer value is the animation time times 2000, so 0.8 gives 1600.
        _timerID = TimerHeap.AddTimer((uint)(_animationTime * 2000), 0, ShowEnd);
    }

    protected virtual void ShowEnd()
    {
        // The timer is cleared before pooling, so a reused item gets a fresh one on its next Show.
        TimerHeap.DelTimer(_timerID);
        Singleton<PopMessageItemMgr>.Instance.ReturnPopObject(this);
    }
    #endregion

    #region getters and setters
    public GameObject DisplayObject
    {
        get { return _displayObject; }
        set { _displayObject = value; }
    }
    public PopType ItemPopType
    {
        get { return _popType; }
    }
    #endregion
}
