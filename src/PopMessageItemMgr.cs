/*
 * Queues short pop-up messages and shows them one at a time, at least one second apart, reusing
 * finished pop-up objects by type. ShowMsg appends to a pending list, and Update takes the oldest
 * entry and gets an item from CreatePopItemByType. Each item hands itself back through
 * ReturnPopObject when its animation ends, which parks it in a per-type pool. Update is a plain
 * method on a singleton, so messages only appear while something keeps calling it.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pending pop-up: the text and the pop-up kind that should show it.
/// </summary>
internal class PopMessageDataModel
{
    public PopMessageDataModel(string content, PopType type)
    {
        m_strContent    = content;
        m_popType       = type;
    }

    public string       m_strContent    { get; private set; }
    public PopType      m_popType       { get; private set; }
}

public class PopMessageItemMgr : Singleton<PopMessageItemMgr>
{
    /// <summary>
    /// Idle pop-up items keyed by pop type; ReturnPopObject fills it and CreatePopItemByType drains
    /// it.
    /// </summary>
    private Dictionary<PopType, List<UIPopItemBase>>    _uiPopItemDict;
    /// <summary>
    /// Real time of the last successful show. It starts at 0, so the first message can show once a
    /// second of real time has passed since startup.
    /// </summary>
    private float                                       _lastShowTime;

    private List<UIPopItemBase>                         _lstWaitItem    = new List<UIPopItemBase>();
    private List<PopMessageDataModel>                   _lstPopDataModel= new List<PopMessageDataModel>();

    public PopMessageItemMgr()
    {
        _uiPopItemDict = new Dictionary<PopType, List<UIPopItemBase>>();
    }

    public void ShowMsg(string content, PopType popType = PopType.Common)
    {
        if (string.IsNullOrEmpty(content) || popType == PopType.None)
            return;

        //不显示相同的弹出框
        for (int i = 0; i < _lstPopDataModel.Count; i++)
        {
            // Duplicates are only checked against messages still waiting; text that has already
            // been shown can be queued again.
            if (_lstPopDataModel[i].m_strContent == content)
                return;
        }

        //新添加弹出框
        PopMessageDataModel messageModel = new PopMessageDataModel(content, popType);
        _lstPopDataModel.Add(messageModel);
    }

    public void Update()
    {
        if (_lstPopDataModel == null || _lstPopDataModel.Count == 0)
            return;

        // realtimeSinceStartup ignores time scale, so pausing the game does not stop the
        // one-second spacing.
        float interval = Time.realtimeSinceStartup - _lastShowTime;
        if(interval < 1f)
            return;

        PopMessageDataModel messageModel = _lstPopDataModel[0];
        // The entry is removed before the item is built, so a message with no matching pop-up kind
        // is dropped rather than retried, and _lastShowTime stays unchanged.
        _lstPopDataModel.RemoveAt(0);

        UIPopItemBase popItem = CreatePopItemByType(messageModel);
        if (popItem == null)
        {
            Debuger.LogWarning("[PopMessageItemMgr.ShowMsg() => 未找类型为" + messageModel.m_popType + "对应的提示界面逻辑!!!]");
            return;
        }
        popItem.Show();
        _lastShowTime = Time.realtimeSinceStartup;
    }

    public void ReturnPopObject(UIPopItemBase item)
    {
        List<UIPopItemBase> lstTempItem;
        if (_uiPopItemDict.ContainsKey(item.ItemPopType))
        {
            lstTempItem = _uiPopItemDict[item.ItemPopType];
        }
        else
        {
            lstTempItem = new List<UIPopItemBase>();
            _uiPopItemDict.Add(item.ItemPopType, lstTempItem);
        }

        lstTempItem.Add(item);
        // The item goes into the pool first and is then detached from the UI root; the object is
        // kept for reuse.
        Singleton<UIManager>.Instance.RemoveChild(item.DisplayObject, true);
    }

    private UIPopItemBase CreatePopItemByType(PopMessageDataModel data)
    {
        UIPopItemBase item = null;
        List<UIPopItemBase> lstTempItem = null;
        if (_uiPopItemDict.ContainsKey(data.m_popType))
        {
            lstTempItem = _uiPopItemDict[data.m_popType];
        }

        if (lstTempItem != null && lstTempItem.Count > 0)
        {
            // Reuses the oldest pooled item and only swaps its stored text; the label receives the
            // new text when Show runs.
            item = lstTempItem[0];
            item.ChangeContent(data.m_strContent);
            lstTempItem.RemoveAt(0);
        }
        else
        {
            // Only Common and Warning have a class here; for any other type with nothing pooled,
            // this returns null.
            if (data.m_popType == PopType.Common)
            {
                item = new UICommonPopItem(data.m_strContent);
            }
            else if (data.m_popType == PopType.Warning)
            {
                item = new UIWarningPopItem(data.m_strContent);
            }
        }
        return item;
    }
}
