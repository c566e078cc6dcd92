/*
 * Client-side team state and the team protocol entry points. Req* methods forward to
 * NetworkUpdater or to the team connection. The On* and *Back methods receive server replies: they
 * replace the member or online-friend list, dispatch TeamEvent notifications, or open and close
 * panels. Only one pending invite-reply callback is held, so a new ReqDoInvite replaces an earlier
 * one that was never answered.
 */
using System;
using System.Collections.Generic;
using usercmd;

/// <summary>
/// 组队数据: 队伍成员, 在线好友, 组队服务器的请求与回复
/// </summary>
public class TeamDataModel : Singleton<TeamDataModel>
{
    /// <summary>
    /// Replaced wholesale by OnTeamInviteListChange with the reply's own list, so a caller holding
    /// the old reference will not see later updates.
    /// </summary>
    public List<RetTeamInviteList.MemberData> m_lstMemberData { get; private set; }

    /// <summary>
    /// Likewise replaced by OnOnlineFriendListBack, not filled in place.
    /// </summary>
    public List<RetOnlineFriendList.FriendData> m_lstOnlineFriendData { get; private set; }

    //邀请操作(接受)成功后的回调
    private Action _doInviteCallBack;

    public TeamDataModel()
    {
        m_lstMemberData = new List<RetTeamInviteList.MemberData>();
        m_lstOnlineFriendData = new List<RetOnlineFriendList.FriendData>();
    }

    /// <summary>
    /// 先向服务器查询组队开放时间, 已开放才执行onOk, 否则提示剩余时间
    /// </summary>
    public void CheckTeamServerOpenTime(Action onOk)
    {
        // The check reply arrives later. onOk runs only if NetworkUpdater then reports the team
        // mode open; otherwise a popup shows the remaining time.
        Action checkBack = () =>
        {
            if (NetworkUpdater.isTeamSeverOpen)
            {
                if (onOk != null)
                {
                    onOk();
                }
            }
            else
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("组队模式将在" + QQMath.GetDefualtTime(NetworkUpdater.GetSeverOpenTime()) + "后开放");
            }
        };
        NetworkUpdater.instance.CheckTeamSeverOpenTime(true, checkBack);
    }

    public void ReqCreateTeam()
    {
        NetworkUpdater.instance.ReqCreateTeam();
    }

    /// <summary>
    /// 队伍创建成功, 打开组队界面
    /// </summary>
    public void CreateTeamBack()
    {
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Team);
    }

    public void ReqStartGame()
    {
        NetworkUpdater.instance.ReqStartTeamGame();
    }

    public void ReqDissolveTeam()
    {
        NetworkUpdater.instance.ReqDissolveTeam();
    }

    /// <summary>
    /// 队伍已解散: 清空成员, 关闭组队界面
    /// </summary>
    public void OnRetDissolveTeam(RetDissolveTeam team)
    {
        m_lstMemberData.Clear();
        // The team panel is closed only when the UI manager lists it and marks it as shown; the
        // dissolve popup appears in either case.
        if (Singleton<UIManager>.Instance.m_dictShowPanelName.ContainsKey(GamePanelResName.Team)
            && Singleton<UIManager>.Instance.m_dictShowPanelName[GamePanelResName.Team])
        {
            Singleton<UIManager>.Instance.CloseUI(GamePanelResName.Team);
        }
        Singleton<PopMessageItemMgr>.Instance.ShowMsg("队伍已解散");
    }

    /// <summary>
    /// 回应邀请: op 1 接受, 2 拒绝/离开队伍
    /// </summary>
    public void ReqDoInvite(ulong leaderId, uint op, Action onOk = null, uint invType = 0)
    {
        _doInviteCallBack = onOk;
        ReqDoInvite msg = new ReqDoInvite();
        msg.LeaderId = leaderId;
        msg.Op = op;
        msg.InvType = invType;
        // Sent on the team connection (NetManager.instanceTeam), unlike the other requests, which
        // go through NetworkUpdater.
        NetManager.instanceTeam.Send(4, msg);
    }

    public void OnRetDoInvite(RetDoInvite msg)
    {
        // The callback is taken and cleared before RetCode is checked, so a failed reply also
        // drops it, and onOk runs at most once per request.
        Action callBack = _doInviteCallBack;
        _doInviteCallBack = null;
        if (msg.RetCode != 0)
        {
            NetworkUpdater.ErrCodeTips(msg.RetCode);
            return;
        }
        if (callBack != null)
        {
            callBack();
        }
    }

    public void ReqTeamInviteList()
    {
        NetworkUpdater.instance.ReqTeamInviteList();
    }

    public void OnTeamInviteListChange(RetTeamInviteList list)
    {
        m_lstMemberData = list.Members;
        // Listeners read the new list from m_lstMemberData, so the list is set before the event is
        // dispatched.
        EventDispatcher.Instance.DispatchEvent(new TeamEvent(TeamEvent.INVITED_MEMBER_CHANGE));
    }

    public void ReqChangeName(string name)
    {
        NetworkUpdater.instance.ReqChangeName(name);
    }

    public void ReqOnlineFriendList()
    {
        NetworkUpdater.instance.ReqOnlineFriendList();
    }

    public void OnOnlineFriendListBack(List<RetOnlineFriendList.FriendData> list)
    {
        m_lstOnlineFriendData = list;
        EventDispatcher.Instance.DispatchEvent(new TeamEvent(TeamEvent.ONLINE_FRIEND_CHANGE));
    }

    public void ReqTeamInvite(List<ulong> ids, uint type)
    {
        NetworkUpdater.instance.ReqTeamInvite(ids, type);
    }

    /// <summary>
    /// 收到别人的组队邀请
    /// </summary>
    public void OnReciveTeamInvite(RetTeamInvite inv)
    {
        Singleton<TeamInviteMgr>.Instance.ShowInvite(inv);
    }
}
