/*
 * Base classes for the fighter behaviour tree. A node moves to Start on OnBegin, to Running on its
 * first Update, to End on OnEnd and to Dispose on Dispose, and it counts as running in the first
 * two states. Its optional frame tick advances only while enabled and is disposed when the node
 * ends. Selectors hold a fighter and return themselves from DoCheck when they should take over.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 行为基类
/// </summary>
public class BHTreeNodeBase : System.IDisposable
{
    private BHTreeNodeStatus _statu;               //当前分值执行状态
    public BHTreeNodeBase()
    {
        _childList = new List<BHTreeNodeBase>();
    }

    protected List<BHTreeNodeBase> _childList;

    protected FrameTick _tick;
    public virtual void OnBegin() 
    {
        _statu = BHTreeNodeStatus.Start;
    }

    public virtual void Update()
    {
        if (_statu != BHTreeNodeStatus.Running)
        {
            _statu = BHTreeNodeStatus.Running;
        }

        if (_tick != null && _tick.Enabled)
        {
            _tick.Update();
        }
    }

    public virtual void OnEnd()
    {
        _statu = BHTreeNodeStatus.End;

        if (_tick != null)
        {
            _tick.Dispose();
            _tick = null;
        }
    }

    public virtual bool IsRunning 
    { 
        get 
        {
            return _statu == BHTreeNodeStatus.Running || _statu == BHTreeNodeStatus.Start;
        }
    }

    public virtual void Dispose()
    {
        _statu = BHTreeNodeStatus.Dispose;

        if (_childList != null)
        {
            foreach (var item in _childList)
            {
                // Disposing a node disposes every child as well.
                item.Dispose();
            }
            _childList.Clear();
            _childList = null;
        }

        if (_tick != null)
        {
            _tick.Dispose();
            _tick = null;
        }
    }
}

/// <summary>
/// 选择节点基类
/// </summary>
public class BHTreeSelectorBase : BHTreeNodeBase
{
    protected Fighter _fighter;
    protected BHTreeSquenceBase _currSequence;
    protected BHTreeSelectorType _selectorType;

    public BHTreeSelectorBase(Fighter fighter)
    {
        _fighter = fighter;
        _selectorType = BHTreeSelectorType.None;
        // AddChild runs from this constructor before any derived constructor body, so overrides
        // can use _fighter and _childList but still see _selectorType as None.
        AddChild();
    }

    protected virtual void AddChild()
    {
    }

    public virtual BHTreeSelectorBase DoCheck()
    {
        return null;
    }

    public BHTreeSelectorType SelectorType
    {
        get
        {
            return _selectorType;
        }
    }
}
