/*
 * Runs the team-invite panel. ShowUI takes the invite type from its argument, removes old rows,
 * asks the team model for online friends and listens for the friend-change event. On each change
 * event the panel rebuilds one InviteMemberItem per friend under the grid. The select-all button
 * pushes its state to every row, and send collects the ids of the selected rows and passes them
 * with the invite type to the team model. CloseUI removes the listener, and Destroy disposes the
 * rows and drops the list.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

/// <summary>
/// 组队邀请面板
/// </summary>
public class InvitePanel : UIbase
{
    //成员Item管理
    private List<InviteMemberItem> _lstInviteMemberItem;
    /// <summary>
    /// The grid that the rows are added under; it is repositioned after each rebuild.
    /// </summary>
    private UIGrid _inviteItemContainer;

    //界面引用
    private GameObject _selectedObj;
    private GameObject _selectedFlagObj;
    private GameObject _sendObj;
    private GameObject _closeObj;
    private GameObject _memberItemPrefab;
    /// <summary>
    /// Flipped by each select-all click and reset to false in ShowUI.
    /// </summary>
    private bool _blAllSelected = false;
    private GameObject _noDataObj;
    private GameObject _titleObj;
    /// <summary>
    /// 邀请类型
    /// </summary>
    private uint _inviteType;

    #region override
     public override void Init()
    {
        base.Init();

        _lstInviteMemberItem = new List<InviteMemberItem>();
        _inviteItemContainer = _OPLogicBase.GetComponent<UIGrid>("Grid_RankList");

        _selectedObj = _OPLogicBase.GetGameObject("Button_Show");
        _selectedFlagObj = _OPLogicBase.GetGameObject("Texture_Show");
        _sendObj = _OPLogicBase.GetGameObject("Button_Land");
        _closeObj = _OPLogicBase.GetGameObject("Sprite_FuzzyBG");
        _memberItemPrefab = _OPLogicBase.GetGameObject("UI_RecordRankItem");
        _noDataObj = _OPLogicBase.GetGameObject("Label_NoData");
        _titleObj = _OPLogicBase.GetGameObject("GameObj_Title");

        UIEventListener.Get(_sendObj).onClick = OnSendInvite;
        UIEventListener.Get(_selectedObj).onClick = OnChangeSelectedStatu;
        UIEventListener.Get(_closeObj).onClick = OnClose;
    }

    /// <summary>
    /// Both the close background and a successful send lead to the Team panel.
    /// </summary>
    private void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Team);
    }

    private void OnSendInvite(GameObject go)
    {
        // Ids are collected in row order; a row counts only if its own selection flag is set.
        List<ulong> lstInviteIDs = new List<ulong>();
        foreach (var memberItem in _lstInviteMemberItem)
        {
            if (memberItem.m_blSelected)
            {
                lstInviteIDs.Add(memberItem.m_memberData.Id);
            }
        }
        // With no row selected, a message is shown and no request goes out.
        if (lstInviteIDs.Count == 0)
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("未选中任何玩家", PopType.Common);
            return;
        }
        //发送邀请
        Singleton<TeamDataModel>.Instance.ReqTeamInvite(lstInviteIDs, _inviteType);
        Singleton<PopMessageItemMgr>.Instance.ShowMsg("已发送邀请", PopType.Common);
        // OnClose ignores its argument, so null is passed.
        OnClose(null);
    }

    private void OnChangeSelectedStatu(GameObject go)
    {
        // With no rows, the flag is not flipped, so the check mark stays as it was.
        if (_lstInviteMemberItem == null || _lstInviteMemberItem.Count == 0)
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("当前没有在线的相互关注好友", PopType.Common);
            return;
        }
        // The check mark follows the flag, but locked rows ignore the call, so "all selected" can
        // still leave some rows unselected.
        _blAllSelected = !_blAllSelected;
        _selectedFlagObj.SetActive(_blAllSelected);
        foreach (var memberItem in _lstInviteMemberItem)
        {
            memberItem.OnChangeSelectedStatu(_blAllSelected);
        }
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        // arg must not be null and its string form must parse as a uint. For example, 2 gives "2"
        // and then 2. A null arg throws NullReferenceException and a non-number throws
        // FormatException.
        _inviteType = uint.Parse(arg.ToString());
        base.ShowUI(uiName, arg);
        _noDataObj.SetActive(false);
        // Rows from an earlier showing are removed before the new request, so stale friends are
        // not shown while the reply is pending.
        ClearAllMemberItem();
        _blAllSelected = false;
        _selectedFlagObj.SetActive(false);
        //显示好友列表
        Singleton<TeamDataModel>.Instance.ReqOnlineFriendList();
        //添加事件侦听
        EventDispatcher.Instance.AddEventListener(TeamEvent.ONLINE_FRIEND_CHANGE, OnRefreshOnlineFriendData);
    }
    public override void CloseUI()
    {
        base.CloseUI();
        //删除事件监听
        EventDispatcher.Instance.RemoveEventListener(TeamEvent.ONLINE_FRIEND_CHANGE, OnRefreshOnlineFriendData);
    }

    #endregion

    #region 处理事件
    private void OnRefreshOnlineFriendData(BaseEvent evt)
    {
        List<RetOnlineFriendList.FriendData> lstOnlineFriendData = Singleton<TeamDataModel>.Instance.m_lstOnlineFriendData;
        // Rows from an earlier change event are cleared first, so each friend is listed once.
        ClearAllMemberItem();
        // An empty or null list shows the no-data label and hides the column titles.
        if (lstOnlineFriendData == null || lstOnlineFriendData.Count == 0)
        {
            _noDataObj.SetActive(true);
            _titleObj.SetActive(false);
            return;
        }
        _noDataObj.SetActive(false);
        _titleObj.SetActive(true);
        InviteMemberItem inviteMemberItem;
        GameObject go;
        for (int i = 0; i < lstOnlineFriendData.Count; i++)
        {
            // NGUITools.AddChild makes a copy of the row prefab under the grid.
            go = NGUITools.AddChild(_inviteItemContainer.gameObject, _memberItemPrefab);
            inviteMemberItem = new InviteMemberItem();
            // The row is bound to its copied object before Show fills it in.
            inviteMemberItem.SetDisplayObject(go);
            inviteMemberItem.Show(lstOnlineFriendData[i]);
            _lstInviteMemberItem.Add(inviteMemberItem);
        }
        _inviteItemContainer.Reposition();
    }
    private void ClearAllMemberItem()
    {
        if (_lstInviteMemberItem == null || _lstInviteMemberItem.Count == 0)
        {
            return;
        }
        // Each row is disposed and its slot nulled, from last to first, before the list is
        // cleared.
        for (int i = _lstInviteMemberItem.Count - 1; i >= 0; i--)
        {
            _lstInviteMemberItem[i].Dispose();
            _lstInviteMemberItem[i] = null;
        }
        _lstInviteMemberItem.Clear();
    }
     /// <summary>
     /// After Destroy the list is null; the null checks in ClearAllMemberItem and
     /// OnChangeSelectedStatu allow for that.
     /// </summary>
     public override void Destroy()
    {
        ClearAllMemberItem();
        base.Destroy();
        _lstInviteMemberItem = null;
    }
    #endregion
}
