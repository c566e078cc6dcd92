/*
 * Popup item for a team invitation. The text is built from the inviter's name, and Accept and
 * Cancel report true and false through m_inviteCallBack. Show expects a RetTeamInvite and keeps it
 * in m_inviteData, which the owner reads when answering.
 */
using System;
using UnityEngine;
using usercmd;

class TeamInviteItem : UIBaseView
{
    private UILabel _contentLabel;
    private GameObject _acceptObj;
    private GameObject _cancelObj;

    public Action<bool> m_inviteCallBack
    {
        get;
        set;
    }

    public RetTeamInvite m_inviteData
    {
        get;
        private set;
    }

    protected override void InitView()
    {
        base.InitView();
        _contentLabel = _opLogicBase.GetComponent<UILabel>("Label_InviteContent");
        _acceptObj = _opLogicBase.GetGameObject("Button_Ok");
        _cancelObj = _opLogicBase.GetGameObject("Button_Cancel");
        UIEventListener.Get(_acceptObj).onClick = OnAccept;
        UIEventListener.Get(_cancelObj).onClick = OnCancel;
    }

    private void OnAccept(GameObject go)
    {
        if (m_inviteCallBack != null)
        {
            m_inviteCallBack(true);
        }
    }

    private void OnCancel(GameObject go)
    {
        if (m_inviteCallBack != null)
        {
            m_inviteCallBack(false);
        }
    }

    public override void Show(object arg = null)
    {
        base.Show(arg);
        // An argument of any other type becomes null through the as-cast, and the next line then
        // throws, so the argument must be a RetTeamInvite.
        m_inviteData = arg as RetTeamInvite;
        _contentLabel.text = m_inviteData.InvName + "邀请你加入队伍?";
    }

    public override void Dispose()
    {
        // The callback is cleared first, so clicks after disposal reach no owner.
        m_inviteCallBack = null;
        base.Dispose();
    }

}
