/*
 * Is one row of the friend invite list, filled from a friend record passed to Show. InitView finds
 * the row's labels and background objects by name and hooks the invite button, and Show uses those
 * objects. Show clears the selection and then sets the status text from the friend's state. For
 * the Offline, TeamInv and CreateRoom states it also hides the button and locks the row. While a
 * row is locked it ignores every selection change, whether the change comes from its own button or
 * from the panel's select-all through OnChangeSelectedStatu.
 */
using common;
using UnityEngine;
using usercmd;

/// <summary>
/// 邀请好友Item
/// </summary>
class InviteMemberItem : UIBaseView
{
    /// <summary>
    /// The invite panel reads this flag to collect the ids to invite.
    /// </summary>
    public bool m_blSelected { get; private set; }
    public RetOnlineFriendList.FriendData m_memberData { get; private set; }
    //界面组件
    private UILabel _accountLabel;
    private UILabel _statuLabel;
    private GameObject _selectedBGObj;
    private GameObject _unSelectedBGObj;
    private GameObject _selectedFlagObj;
    private GameObject _inviteObj;
    /// <summary>
    /// Show resets this to true, and the lock cases in its switch set it to false.
    /// </summary>
    private bool _blCanInvited = true;


    protected override void InitView()
    {
        base.InitView();
        _accountLabel = _opLogicBase.GetComponent<UILabel>("Label_name");
        _statuLabel = _opLogicBase.GetComponent<UILabel>("Label_State");
        _selectedBGObj = _opLogicBase.GetGameObject("Selected");
        _unSelectedBGObj = _opLogicBase.GetGameObject("UnSeleted");
        _selectedFlagObj = _opLogicBase.GetGameObject("ItemTexture_Show");
        _inviteObj = _opLogicBase.GetGameObject("ItemButton_Show");
        UIEventListener.Get(_inviteObj).onClick = OnClicked;
    }

    private void OnClicked(GameObject go)
    {
        if (!_blCanInvited)
        {
            return;
        }
        // Toggles the row: one click selects it and the next click clears it.
        OnChangeSelectedStatu(!m_blSelected);
    }
    /// <summary>
    /// 改变选中状态
    /// </summary>
    public void OnChangeSelectedStatu(bool value)
    {
        // The panel's select-all also comes through here, so a locked row stays unselected even
        // when everything else is selected.
        if (!_blCanInvited)
        {
            return;
        }
        m_blSelected = value;
        _unSelectedBGObj.SetActive(!m_blSelected);
        _selectedBGObj.SetActive(m_blSelected);
        _selectedFlagObj.SetActive(m_blSelected);
    }

    public override void Show(object arg = null)
    {
        // arg must be a FriendData. The as cast gives null for anything else, and the State read
        // below would then throw.
        m_memberData = arg as RetOnlineFriendList.FriendData;
        base.Show(arg);
        // The lock and the selection are reset before the switch so that nothing carries over from
        // a record shown earlier in the same row.
        _blCanInvited = true;
        m_blSelected = false;
        _unSelectedBGObj.SetActive(!m_blSelected);
        _selectedBGObj.SetActive(m_blSelected);
        _selectedFlagObj.SetActive(m_blSelected);

        //切换UI状态
        switch((PlayerGameState)m_memberData.State)
        {
            case PlayerGameState.Offline://离线
                {
                    _statuLabel.text = LanguageManager.GetLanguage("143");
                    _inviteObj.SetActive(false);
                    _blCanInvited = false;
                    break;
                }
            case PlayerGameState.Online://在线
                {
                    _statuLabel.text = LanguageManager.GetLanguage("263");
                    _inviteObj.SetActive(true);
                    break;
                }
            case PlayerGameState.Playing://游戏中
                {
                    _statuLabel.text = LanguageManager.GetLanguage("142");
                    _inviteObj.SetActive(true);
                    break;
                }
            case PlayerGameState.TeamInv://在队伍中且被邀请
                {
                    _statuLabel.text = LanguageManager.GetLanguage("750");
                    _inviteObj.SetActive(false);
                    _blCanInvited = false;
                    break;
                }
            case PlayerGameState.Watching://观战
                {
                    _statuLabel.text = LanguageManager.GetLanguage("111");
                    _inviteObj.SetActive(true);
                    break;
                }
            case PlayerGameState.Team://队伍中
                {
                    _statuLabel.text = LanguageManager.GetLanguage("751");
                    _inviteObj.SetActive(true);
                    break;
                }
            case PlayerGameState.CreateRoom://在房间中且被邀请
                {
                    _statuLabel.text = LanguageManager.GetLanguage("4200");
                    _inviteObj.SetActive(false);
                    _blCanInvited = false;
                    break;
                }
        }
        // The account name is set for every state, including the locked ones.
        _accountLabel.text = m_memberData.Account;

    }

    public override void Hide(object arg = null)
    {
        base.Hide(arg);
    }
    public override void Dispose()
    {
        base.Dispose();
    }
    
}
