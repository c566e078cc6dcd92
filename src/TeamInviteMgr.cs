/*
 * Keeps at most one team invite popup on screen. A new invite disposes the previous popup and
 * restarts the auto-close timer. An answer, by button or by timeout, sends the reply to
 * TeamDataModel, stops the timer and disposes the popup.
 */
using usercmd;

/// <summary>
/// 队伍邀请显示管理类
/// </summary>
public class TeamInviteMgr : Singleton<TeamInviteMgr>
{
    private TeamInviteItem _inviteItem;

    private uint _timerID;
    public void ShowInvite(RetTeamInvite value)
    {
        // A replaced invite is disposed without sending any reply.
        if (_inviteItem != null)
        {
            _inviteItem.Dispose();
            _inviteItem = null;
        }
        _inviteItem = new TeamInviteItem();
        _inviteItem.SetDisplayObject(Singleton<GameResMgr>.Instance.GetUIPrefabByName("Pop_InviteTipsItem"));
        _inviteItem.Show(value);
        _inviteItem.m_inviteCallBack = OnIniviteCallBack;
        Singleton<UIManager>.Instance.AddChild(_inviteItem.DisplayObject);

        if (_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
        // The timer of 15000 calls OnCloseIniviteView, which counts as a decline.
        _timerID = TimerHeap.AddTimer(15000, 0, OnCloseIniviteView);
    }

    private void OnIniviteCallBack(bool value)
    {
        if (value)
        {
            System.Action action = () =>
            {
                Singleton<UIManager>.Instance.CloseUIPanel();
                Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Team);
            };
            // Reply code 1 accepts. The action closes the current panel and opens Team, and it is
            // handed to ReqDoInvite along with the reply.
            Singleton<TeamDataModel>.Instance.ReqDoInvite(_inviteItem.m_inviteData.LeaderId, 1, action, _inviteItem.m_inviteData.InvType);
        }
        else
        {
            // Reply code 2 declines, with no follow-up action.
            Singleton<TeamDataModel>.Instance.ReqDoInvite(_inviteItem.m_inviteData.LeaderId, 2, null, _inviteItem.m_inviteData.InvType);
        }
        // The timer is removed so a timeout cannot answer an invite that is already handled.
        TimerHeap.DelTimer(_timerID);
        _inviteItem.Dispose();
        _inviteItem = null;
    }

    private void OnCloseIniviteView()
    {
        OnIniviteCallBack(false);
    }

}
