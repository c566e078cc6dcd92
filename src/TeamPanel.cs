/*
 * Shows the player's team as up to five member rows. The leader can start the game; any member can
 * invite, open skill setup or leave. Init must run first: it builds the five row items once and
 * wires the buttons. Each ShowUI resets the leader state, subscribes to member-list change events
 * and requests the invite list. The list arrives through that event, and OnChangeMemberList
 * refreshes the rows, the team title, the leader flag and the leader id from the shared
 * TeamDataModel, while CloseUI drops the subscription. TeamMemberItem renders one member and lets
 * the local player edit or randomize their nickname.
 */
using System;
using System.Collections.Generic;
using usercmd;
using UnityEngine;

public class TeamPanel : UIbase
{
    private UILabel _teamNameLabel;
    private UILabel _teamCountLabel;
    private GameObject _teamItemPrefab;

    private GameObject _inviteObj;
    private GameObject _startGameObj;
    private GameObject _skillReadyObj;

    private UIGrid _teamItemContainer;
    private List<TeamMemberItem> _lstMemberItem;

    private GameObject _closeObj;

    /// <summary>
    /// True only after a member list names the local player as leader, and reset to false only in
    /// ShowUI; it decides both dissolve-versus-leave and the mode the invite panel opens in.
    /// </summary>
    private bool _blIsTeamLeader = false;

    /// <summary>
    /// Id of the leader from the last member list, 0 until one arrives; non-leaders send it when
    /// leaving.
    /// </summary>
    private ulong _ulongLeaderID = 0;

    public override void Init()
    {
        base.Init();
        _teamNameLabel = _OPLogicBase.GetComponent<UILabel>("Label_TeamName");
        _teamCountLabel = _OPLogicBase.GetComponent<UILabel>("Label_TeamCount");
		_teamItemContainer = _OPLogicBase.GetComponent<UIGrid>("Grid_RankList");

        _inviteObj = _OPLogicBase.GetGameObject("Button_Invited");
        _teamItemPrefab = _OPLogicBase.GetGameObject("UI_RecordRankItem");

        _startGameObj = _OPLogicBase.GetGameObject("Button_Land");
        _closeObj = _OPLogicBase.GetGameObject("Sprite_FuzzyBG");

        _skillReadyObj = _OPLogicBase.GetGameObject("Button_Ready");

        _lstMemberItem = new List<TeamMemberItem>();
        // Exactly five rows are pre-built, matching the cap shown in the title; later lists reuse
        // them and never create more.
        for(int i = 0; i < 5; ++ i)
        {
            TeamMemberItem item = new TeamMemberItem();
            GameObject obj = NGUITools.AddChild(_teamItemContainer.gameObject, _teamItemPrefab);
            item.SetDisplayObject(obj);
            _lstMemberItem.Add(item);
        }
        // Lays the new children out once; rows are later shown or hidden rather than added.
        _teamItemContainer.Reposition();

        // Tapping the blurred background acts as leave or dissolve, not as a plain close.
        UIEventListener.Get(_closeObj).onClick = OnExitTeam;

        UIEventListener.Get(_startGameObj).onClick = OnStartGame;
        UIEventListener.Get(_inviteObj).onClick = OnInvite;
        UIEventListener.Get(_skillReadyObj).onClick = OnShowSkillReady;
    }

    private void OnShowSkillReady(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.SkillReady, SkillReadyOpenType.Team);
    }

    private void OnInvite(GameObject go)
    {
        Action CheckSuccess = () =>
        {
            // The team server check passed, but while a team room relogin is pending the player
            // only gets message 720 and the panel stays open.
            if (NetworkUpdater.IFNeedReLoginTeamRoom)
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg(LanguageManager.GetLanguage("720"), PopType.Common);
            }
            else
            {
                Singleton<UIManager>.Instance.CloseUI(GamePanelResName.Team);
                // The invite panel receives 0 for the leader and 1 for other members.
                Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Invite, _blIsTeamLeader ? 0 : 1);
            }
        };

        // Nothing happens here directly; CheckTeamServerOpenTime decides whether the callback
        // runs.
        Singleton<TeamDataModel>.Instance.CheckTeamServerOpenTime(CheckSuccess);
    }


    private void OnStartGame(GameObject go)
    {
        Action CheckSuccess = () =>
        {
            Singleton<TeamDataModel>.Instance.ReqStartGame();
        };

        Singleton<TeamDataModel>.Instance.CheckTeamServerOpenTime(CheckSuccess);
    }

    private void OnExitTeam(GameObject go)
    {
        string title = _blIsTeamLeader ? "确认解散队伍？" : "确认离开队伍？";

        // Runs with the confirm dialog's answer; only a true answer sends the request and closes
        // the panel, so cancelling changes nothing.
        Action<bool> action = (value) =>
        {
            if (value)
            {
                if (_blIsTeamLeader)
                {
                    Singleton<TeamDataModel>.Instance.ReqDissolveTeam();
                }
                else
                {
                    // A non-leader leaves by sending ReqDoInvite with the stored leader id and
                    // mode 2.
                    Singleton<TeamDataModel>.Instance.ReqDoInvite(_ulongLeaderID, 2);
                }

                Singleton<UIManager>.Instance.CloseUI(GamePanelResName.Team);
            }
        };

		// With a relogin pending the panel closes at once, without asking and without sending any
		// leave or dissolve request.
		if(NetworkUpdater.IFNeedReLoginTeamRoom)
		{
			Singleton<UIManager>.Instance.CloseUI(GamePanelResName.Team);
		}
		else
		{
			Singleton<UIAlertMgr>.Instance.ShowNoTitleConfirm(title, ConfirmType.SingleBtn, true, action, "确定", "取消");
		}
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        // Cleared before the list is requested so leader state from an earlier showing cannot
        // carry over; OnChangeMemberList sets both again.
        _blIsTeamLeader = false;
        _ulongLeaderID = 0;

        base.ShowUI(uiName, arg);
        // Subscribing before the request means the reply's change event cannot be missed.
        EventDispatcher.Instance.AddEventListener(TeamEvent.INVITED_MEMBER_CHANGE, OnChangeMemberList);

        Singleton<TeamDataModel>.Instance.ReqTeamInviteList();
    }

    public override void CloseUI()
    {
        base.CloseUI();
        EventDispatcher.Instance.RemoveEventListener(TeamEvent.INVITED_MEMBER_CHANGE, OnChangeMemberList);
    }

    private void OnChangeMemberList(BaseEvent e)
    {
        // Every row is hidden first so members who left do not stay visible.
        if (null != _lstMemberItem)
        {
            foreach (var item in _lstMemberItem)
            {
                item.Hide();
            }
        }
        List<RetTeamInviteList.MemberData> lstMemberData = Singleton<TeamDataModel>.Instance.m_lstMemberData;

        for (int i = 0; i < lstMemberData.Count;i++ )
        {
            // Entries past the fifth have no row; this exits the whole method, not just the loop.
            if (i >= _lstMemberItem.Count)
            {
                return;
            }
            _lstMemberItem[i].Show(lstMemberData[i]);
            if (lstMemberData[i].IsLeader)
            {
                // The title is language entry 713 with the leader's account, plus the count over
                // the cap, e.g. three members give "(3/5)".
                _teamNameLabel.text = LanguageManager.GetLanguage("713", lstMemberData[i].Account) + string.Format("({0}/{1})", lstMemberData.Count, 5); 
                if (lstMemberData[i].Id == LocalDataManager.ID)
                {
                    _blIsTeamLeader = true;
                }

                _ulongLeaderID = lstMemberData[i].Id;
                
            }
        }


        // Only the leader sees the start button.
        _startGameObj.SetActive(_blIsTeamLeader);
    }

   
}


/// <summary>
/// One member row; Show expects a RetTeamInviteList.MemberData and switches between an editable
/// nickname for the local player and a read-only label for everyone else.
/// </summary>
internal class TeamMemberItem : UIBaseView
{
    private UILabel _accountLabel;
    private UIInput _nickInputLabel;
    private UILabel _otherMemberNickLabel;
    private GameObject _inputNickNameObj;
    private UITexture _icon;
    private GameObject _randomNickObj;
    private RetTeamInviteList.MemberData _memberData;

    /// <summary>
    /// Time.time of the last accepted random-name click, used to allow at most one per second.
    /// </summary>
    private float time;

    protected override void InitView()
    {
        base.InitView();
        _accountLabel = _opLogicBase.GetComponent<UILabel>("Label_name");
        _nickInputLabel = _opLogicBase.GetComponent<UIInput>("Label_Nickname");
		_icon = _opLogicBase.GetComponent<UITexture>("Texture_Head");
        _randomNickObj = _opLogicBase.GetGameObject("Button_Random");

		_otherMemberNickLabel = _opLogicBase.GetComponent<UILabel>("Label_OtherNickname");
        _inputNickNameObj = _opLogicBase.GetGameObject("Nickname");

        UIEventListener.Get(_randomNickObj).onClick = OnChangeNickName;

        // Clearing before adding keeps a single submit handler even if InitView runs again.
        _nickInputLabel.onSubmit.Clear();
        _nickInputLabel.onSubmit.Add(new EventDelegate(OnSubmit));
    }

    public void OnSubmit()
    {
        string name = _nickInputLabel.value;

        // Invalid names are dropped silently; a valid one is stored locally before the change
        // request is sent, so the local name updates without waiting for the server.
        if(StrUtil.CheckInputPlayerName(name))
        {
            LocalDataManager.PlayerName = name;
            Singleton<TeamDataModel>.Instance.ReqChangeName(name);
        }
    }

    private void OnChangeNickName(GameObject go)
    {
        // Clicks within one second of the previous accepted click are ignored; since time starts
        // at 0, clicks in the first second of play are ignored too.
        if(Time.time - time > 1f)
        {
            _nickInputLabel.value = StrUtil.GetName();
            // The random name goes through the same validation and request as a typed one.
            OnSubmit();

            time = Time.time;
        }
        
    }

    public override void Show(object arg = null)
    {
        _memberData = arg as RetTeamInviteList.MemberData;

        _accountLabel.text = _memberData.Account;

        _nickInputLabel.value = _memberData.Name;

		_otherMemberNickLabel.text = _memberData.Name;

        uint iconID = _memberData.Icon;

        // Ids outside 1001–1006 fall back to 1001, and the texture name is the id plus "_3", e.g.
        // icon 7 loads "1001_3".
        if(iconID < 1001 || iconID > 1006)
        {
            iconID = 1001;
        }
		_icon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(iconID.ToString() + "_3", false);

        // Only the local player's row gets the input field and the random button.
        if (_memberData.Id == LocalDataManager.ID)
        {
            _randomNickObj.SetActive(true);

			_otherMemberNickLabel.gameObject.SetActive(false);
            _inputNickNameObj.SetActive(true);


        }
        else
        {
            _randomNickObj.SetActive(false);

			_otherMemberNickLabel.gameObject.SetActive(true);
            _inputNickNameObj.SetActive(false);
        }

        base.Show(arg);
        // The GameObject is activated explicitly here, after base.Show.
        DisplayObject.SetActive(true);
    }

    public override void Hide(object arg = null)
    {
        // Deactivated before base.Hide, the reverse of Show's order.
        DisplayObject.SetActive(false);
        base.Hide(arg);
    }
}
