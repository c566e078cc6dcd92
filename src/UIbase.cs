/*
 * Base for full panels. The first ShowUI loads the prefab by name, wraps it and calls Init, which
 * by default takes the wrapper's object as m_gameobj; later calls only attach it under the UI root
 * again. CloseUI detaches it, and Destroy clears both the object and the wrapper so the next
 * ShowUI reloads.
 */
using UnityEngine;

/// <summary>
/// 面板基类: 第一次ShowUI时加载预设并Init, 之后每次只挂到UI根下显示; CloseUI只隐藏
/// </summary>
public class UIbase
{
    public GameObject m_gameobj;
    protected OPLogicBase _OPLogicBase;
    //常驻面板: 打开其他面板时不被关闭
    public bool isFilm = false;
    public string m_strUIName = string.Empty;

    public virtual void Init()
    {
        // If a subclass sets m_gameobj before calling base.Init, that object is kept.
        if (m_gameobj == null)
        {
            m_gameobj = _OPLogicBase.m_gameObj;
        }
    }

    public virtual void ShowUI(string uiName, object arg = null)
    {
        m_strUIName = uiName;
        // Whether to load is decided by the wrapper, not by m_gameobj, which is why Destroy must
        // also clear _OPLogicBase.
        if (_OPLogicBase == null)
        {
            GameObject go = Singleton<GameResMgr>.Instance.GetUIPrefabByName(uiName);
            _OPLogicBase = new OPLogicBase();
            _OPLogicBase.SetPanelRoot(go);
            Init();
        }
        // Runs on every ShowUI, including the first, after Init.
        Singleton<UIManager>.Instance.AddChild(m_gameobj);
    }

    public virtual void CloseUI()
    {
        if (m_gameobj != null)
        {
            Singleton<UIManager>.Instance.RemoveChild(m_gameobj);
        }
    }

    public virtual void Refresh()
    {
    }

    /// <summary>
    /// 彻底销毁面板, 下次ShowUI重新加载
    /// </summary>
    public virtual void Destroy()
    {
        if (m_gameobj != null)
        {
            Singleton<UIManager>.Instance.RemoveChild(m_gameobj, false);
        }
        m_gameobj = null;
        _OPLogicBase = null;
    }
}
