/*
 * Holds the views inside the profile panel. PersionalInfoView shows the header (name, icon, follow
 * and fan counts) and, for other players, the OtherPersionalView action bar. PersionalMatchView
 * switches between PersionalDataView stats and the MatchView record list through two
 * PersionalGameTab buttons. Each view requests data by id from PersionalDataModel and fills its
 * labels in the callback. Follow and block actions send a network request and, on success, reopen
 * the PersionalInfo panel with the same id, which re-requests everything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PersionalInfoView : UIBaseView
{
    private UILabel _nameLabel;
    private UITexture _userIcon;
    private UILabel _attentLabel;
    private UILabel _fansLabel;

    /// <summary>
    /// Action bar that is shown only when the profile belongs to another player.
    /// </summary>
    private OtherPersionalView _otherView;

    private UIPlayTween _playTween;

    protected override void InitView()
    {
        base.InitView();
        _otherView = new OtherPersionalView();
        _otherView.SetDisplayObject(_opLogicBase.GetGameObject("GameObj_Others"));

        _nameLabel = _opLogicBase.GetComponent<UILabel>("Label_Name");
        _userIcon = _opLogicBase.GetComponent<UITexture>("Texture_Head");
        _fansLabel = _opLogicBase.GetComponent<UILabel>("Label_FamsNum");
        _attentLabel = _opLogicBase.GetComponent<UILabel>("Label_FollowNum");

        _playTween = DisplayObject.GetComponent<UIPlayTween>();

    }

    public override void Show(object arg = null)
    {
        // arg must be numeric text or a ulong; parsing throws otherwise.
        ulong uid = ulong.Parse(arg.ToString());
        base.Show(arg);
        Singleton<PersionalDataModel>.Instance.ReqPersionalData(uid, OnPersionalDataBack);
        // resetOnPlay makes the tween restart from the beginning on every show.
        if (_playTween != null)
        {
            _playTween.resetOnPlay = true;
            _playTween.includeChildren = true;
            _playTween.Play(true);
        }
    }

    void OnPersionalDataBack(usercmd.RetDetailInfo value)
    {
        // A non-empty remark is appended in brackets, e.g. account "acc" and remark "r" give
        // "acc(r)".
        if (!string.IsNullOrEmpty(value.Remark))
        {
            _nameLabel.text = value.Account + "(" + value.Remark + ")";
        }
        else
        {
            _nameLabel.text = value.Account;
        }


        uint iconId = value.Icon;
        // Only ids 1001 to 1006 are kept; others fall back to 1001. For example, icon 0 loads
        // "1001_2" and icon 1003 loads "1003_2".
        if (iconId < 1001 || iconId > 1006) iconId = 1001;
        _userIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(iconId + "_2");
        _attentLabel.text = value.FollowNum + "关注";
        _fansLabel.text = value.FansNum + "粉丝";

        // The action bar is hidden for the local player's own profile.
        if (value.Id == LocalDataManager.ID)
        {
            _otherView.Hide(null);
        }
        else
        {
            _otherView.Show(value);
        }
    }
}

class OtherPersionalView : UIBaseView
{
    /// <summary>
    /// Data from the last Show call; every button handler reads the id and flags from it.
    /// </summary>
    private usercmd.RetDetailInfo _detailInfo;

    private GameObject _watchBtn;
    private GameObject _joinBtn;
    private GameObject _moreBtn;
    private GameObject _blockBtn;
    private GameObject _commentsBtn;

    private GameObject _moreInfoView;
    private UILabel _stateLabel;
    private GameObject _attentedFlag;
    private UILabel _bansBtnLabel;
    private GameObject _followBtn;
    private GameObject _moreBG;
    protected override void InitView()
    {
        base.InitView();
        _watchBtn = _opLogicBase.GetGameObject("Button_Match");
        _joinBtn = _opLogicBase.GetGameObject("Button_Put");
        _moreBtn = _opLogicBase.GetGameObject("Button_More");
        _blockBtn = _opLogicBase.GetGameObject("Button_Block");
        _commentsBtn = _opLogicBase.GetGameObject("Button_Comments");
        _moreInfoView = _opLogicBase.GetGameObject("GameObj_More");
        _stateLabel = _opLogicBase.GetComponent<UILabel>("Label_State");
        _attentedFlag = _opLogicBase.GetGameObject("Texture_Tick");
        _followBtn = _opLogicBase.GetGameObject("Button_State");
        _bansBtnLabel = _opLogicBase.GetComponent<UILabel>("Label_Block");
        _moreBG = _opLogicBase.GetGameObject("GameObj_MoreBG");


        UIEventListener.Get(_watchBtn).onClick = OnWatchMatch;
        UIEventListener.Get(_joinBtn).onClick = OnJoinMatch;
        UIEventListener.Get(_moreBtn).onClick = OnShowMoreView;
        UIEventListener.Get(_followBtn).onClick = OnClickFollowState;
        UIEventListener.Get(_blockBtn).onClick = OnClickBlock;
        UIEventListener.Get(_commentsBtn).onClick = OnComments;
        UIEventListener.Get(_moreBG).onClick = OnClickMoreBG;

    }

    void OnClickMoreBG(GameObject go)
    {
        HideMoreView();
    }

    /// <summary>
    /// Reopening the PersionalInfo panel runs PersionalInfoPanel.ShowUI again, which re-requests
    /// the data so the follow and block labels update.
    /// </summary>
    void RefreshDetailData()
    {
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.PersionalInfo, _detailInfo.Id);
    }

    private void OnComments(GameObject go)
    {
        HideMoreView();
        // The remark input is prefilled with the current remark.
        Singleton<UIComInputPanelMgr>.Instance.ShowRemarkInput(_detailInfo.Id, _detailInfo.Remark);
    }

    void HideMoreView()
    {
        _moreInfoView.SetActive(false);
    }

    private void OnClickBlock(GameObject go)
    {
        HideMoreView();
        // Removal from the ban list is sent at once; adding asks for confirmation first.
        if (_detailInfo.IsBanList)
        {
            Action<usercmd.RetErrorMsg> delBanListBack = err =>
            {
                // The refresh happens only for a present reply with RetCode 0. Other replies
                // change nothing and show no message.
                if (err != null && err.RetCode == 0)
                {
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("移出成功", PopType.Common);
                    RefreshDetailData();
                }
            };

            NetworkUpdater.instance.DelBanList(delBanListBack, _detailInfo.Id);

        }
        else
        {
            Action<usercmd.RetErrorMsg> OnAddBanListBack = err =>
            {
                if (err != null && err.RetCode == 0)
                {
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("添加成功", PopType.Common);
                    RefreshDetailData();
                }

            };

            // The request is sent only when the dialog returns true, i.e. the confirm button.
            Action<bool> cb = value =>
            {
                if (value)
                NetworkUpdater.instance.AddBanList(OnAddBanListBack, _detailInfo.Id);
            };

            Singleton<UIAlertMgr>.Instance.ShowTitleConfirm("提示", "确定将该玩家添加到黑名单中么？他将不能观战、加入你的比赛，不能给你留言。", ConfirmType.DoubleBtn, true, cb, "确定", "取消");
        }
    }

    private void OnClickFollowState(GameObject go)
    {
        // Unfollowing asks for confirmation; following is sent directly.
        if (_detailInfo.IsFollow)
        {
            Action<usercmd.RetErrorMsg> OnUnFollowBack = err =>
            {
                if (err != null && err.RetCode == 0)
                {
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("已取消关注", PopType.Common);
                    RefreshDetailData();
                }
            };

            Action<bool> cb = value =>
            {
                if (value)
                NetworkUpdater.instance.HttpUnFollow(OnUnFollowBack, _detailInfo.Id);
            };

            Singleton<UIAlertMgr>.Instance.ShowNoTitleConfirm("确定要取消关注吗？", ConfirmType.DoubleBtn, true, cb, "确定", "取消");
        }
        else
        {
            Action<usercmd.RetErrorMsg> OnAddFollowBack = err =>
            {
                if (err != null && err.RetCode == 0)
                {
                    Singleton<PopMessageItemMgr>.Instance.ShowMsg("关注成功", PopType.Common);
                    RefreshDetailData();
                }
            };

            NetworkUpdater.instance.HttpAddFollow(OnAddFollowBack, _detailInfo.Id);
        }


    }

    private void OnShowMoreView(GameObject go)
    {
        _moreInfoView.SetActive(true);
    }

    void OnWatchMatch(GameObject go)
    {
        // The watched id is stored before logging in with the WATCHING battle type.
        Singleton<BattleDataModel>.Instance.m_ulongWatchUID = _detailInfo.Id;
        NetworkUpdater.instance.login(LocalDataManager.PlayerName, BattleType.WATCHING, _detailInfo.Id, 0, false);
    }

    void OnJoinMatch(GameObject go)
    {
        // Joining logs in with the JOIN type and does not set the watched id.
        NetworkUpdater.instance.login(LocalDataManager.PlayerName, BattleType.JOIN, _detailInfo.Id, 0, false);
    }

    public override void Show(object arg = null)
    {
        base.Show(arg);
        DisplayObject.SetActive(true);
        // arg is expected to be the RetDetailInfo passed by PersionalInfoView.
        _detailInfo = arg as usercmd.RetDetailInfo;
        // The More menu starts closed on each show.
        _moreInfoView.SetActive(false);
        if (_detailInfo.IsFollow)
        {
            //关注
            _stateLabel.text = "已关注";
            _attentedFlag.SetActive(true);
        }
        else
        {
            _stateLabel.text = "关注";
            _attentedFlag.SetActive(false);
        }

        // The label names the action opposite to the current ban state.
        _bansBtnLabel.text = _detailInfo.IsBanList ? "移除黑名单" : "加入黑名单";

    }

    public override void Hide(object arg = null)
    {
        base.Hide(arg);
        DisplayObject.SetActive(false);
        _moreInfoView.SetActive(false);
    }

}

class PersionalGameTab : UIBaseView
{
    private GameObject _selectedObj;
    private GameObject _unselectedObj;
    private int _tabIndex;
    private bool _isSeleted;

    /// <summary>
    /// Receives this tab's index when the tab is clicked.
    /// </summary>
    public PersionalMatchView.TabChangeCallBack m_tabCallBack;

    public PersionalGameTab(int tabIndex, bool isSelected)
    {
        _tabIndex = tabIndex;
        _isSeleted = isSelected;
    }

    protected override void InitView()
    {
        base.InitView();
        _selectedObj = _opLogicBase.GetGameObject("Selected");
        _unselectedObj = _opLogicBase.GetGameObject("UnSelected");
        // Only the unselected object listens for clicks, so clicking the tab that is already
        // selected does nothing.
        UIEventListener.Get(_unselectedObj).onClick = OnClickedSelected;
    }

    public void ChangeSelectedStatu(bool isSelected)
    {
        _selectedObj.SetActive(isSelected);
        _unselectedObj.SetActive(!isSelected);
    }

    private void OnClickedSelected(GameObject go)
    {
        if (m_tabCallBack != null)
            m_tabCallBack(_tabIndex);
    }
}

public class PersionalMatchView : UIBaseView
{
    public delegate void TabChangeCallBack(int tabIndex);
    /// <summary>
    /// 0 selects the data view and any other value the match view. It starts at 0 and is kept
    /// across shows.
    /// </summary>
    private int _tabType;

    private PersionalDataView _dataView;
    private MatchView _matchView;

    private PersionalGameTab _dataTab;
    private PersionalGameTab _matchTab;

    private UITexture _dataViewTabIcon;
    private UITexture _matchViewTabIcon;

    private UIPlayTween _playTween;

    private ulong _uid;
    protected override void InitView()
    {
        base.InitView();
        _dataView = new PersionalDataView();
        _dataView.SetDisplayObject(_opLogicBase.GetGameObject("GameObj_UserInfoView"));

        _matchView = new MatchView();
        _matchView.SetDisplayObject(_opLogicBase.GetGameObject("GameObj_MatchRankView"));

        _dataTab = new PersionalGameTab(0, true);
        _dataTab.SetDisplayObject(_opLogicBase.GetGameObject("Button_Data"));
        _dataTab.m_tabCallBack = OnChangeTab;

        _matchTab = new PersionalGameTab(1, false);
        _matchTab.SetDisplayObject(_opLogicBase.GetGameObject("Button_Record"));
        _matchTab.m_tabCallBack = OnChangeTab;

        _playTween = DisplayObject.GetComponent<UIPlayTween>();
    }

    /// <summary>
    /// One sub-view is shown and the other hidden. The record tab button is also moved to a
    /// position that depends on which tab is active.
    /// </summary>
    void OnChangeTab(int tabIndex)
    {
        _tabType = tabIndex;
        if (tabIndex == 0)
        {
            _dataTab.ChangeSelectedStatu(true);
            _dataView.Show(_uid);
            _matchTab.ChangeSelectedStatu(false);
            _matchView.Hide();
            _matchTab.DisplayObject.transform.localPosition = new Vector3(54, -328);
        }
        else
        {
            _dataTab.ChangeSelectedStatu(false);
            _dataView.Hide();
            _matchTab.ChangeSelectedStatu(true);
            _matchView.Show(_uid);
            _matchTab.DisplayObject.transform.localPosition = new Vector3(54, 195);
        }
    }

    public override void Show(object arg = null)
    {
        // _uid is set before OnChangeTab so the visible sub-view requests data for this player.
        _uid = ulong.Parse(arg.ToString());
        base.Show(arg);
        DisplayObject.SetActive(true);
        OnChangeTab(_tabType);
        if (_playTween != null)
        {
            _playTween.resetOnPlay = true;
            _playTween.Play(true);
        }
    }

    public override void Hide(object arg = null)
    {
        base.Hide(arg);
        DisplayObject.SetActive(false);
    }
}

class PersionalDataView : UIBaseView
{
    private UILabel _labelGold;
    private UILabel _labelLike;
    private UILabel _labelRound;
    private UILabel _labelChampion;
    private UILabel _labelKiller;
    private UILabel _labelDead;
    private UITexture _icon;
    private CountryAndCityItem _countryItem;

    protected override void InitView()
    {
        base.InitView();
        _labelGold = _opLogicBase.GetComponent<UILabel>("Label_gold");
        _labelLike = _opLogicBase.GetComponent<UILabel>("Label_Like");
        _labelRound = _opLogicBase.GetComponent<UILabel>("Label_Round");
        _labelChampion = _opLogicBase.GetComponent<UILabel>("Label_Champion");
        _labelKiller = _opLogicBase.GetComponent<UILabel>("Label_Kill");
        _labelDead = _opLogicBase.GetComponent<UILabel>("Label_Died");
        _icon = _opLogicBase.GetComponent<UITexture>("Texture_ProfileImages");
        _countryItem = new CountryAndCityItem();
        _countryItem.Set(_opLogicBase.GetComponent<UISprite>("Sprite_Position"), _opLogicBase.GetComponent<UILabel>("Label_Positionl"));


    }

    public override void Show(object arg = null)
    {
        base.Show(arg);
        DisplayObject.SetActive(true);
        // Builds the callback first, then sends the request below.
        Action<usercmd.RetDetailInfo> OnPersionalDataBack = (value =>
           {
               _labelGold.text = value.Money.ToString();
               _labelLike.text = value.StarNum.ToString();
               _labelRound.text = value.PlayNum.ToString();
               _labelChampion.text = value.FirstNum.ToString();
               _labelKiller.text = value.KillNum.ToString();
               _labelDead.text = value.DeadNum.ToString();
               uint iconId = value.Icon;
               if (iconId < 1001 || iconId > 1006) iconId = 1001;
               _icon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(iconId + "_2");

               // Location 0 is replaced by a fixed default before rendering.
               if (value.Location == 0)
               {
                   value.Location = 10223647;
               }

               // Location packs two 16-bit values: the high half and the low 16 bits go to Rend
               // separately. For example, 0x00020003 gives 2 and 3.
               _countryItem.Rend(value.Location >> 16, value.Location & 65535);

           });

        // arg must be numeric text or a ulong.
        ulong uid = ulong.Parse(arg.ToString());
        Singleton<PersionalDataModel>.Instance.ReqPersionalData(uid, OnPersionalDataBack);
    }

    public override void Hide(object arg = null)
    {
        base.Hide(arg);
        DisplayObject.SetActive(false);
    }
}

class MatchView : UIBaseView
{
    private UIGrid _rankGrid;
    private List<RecordRankItem> _lstRank;
    private GameObject _rankItemPrefab;

    protected override void InitView()
    {
        base.InitView();
        _rankGrid = _opLogicBase.GetComponent<UIGrid>("Grid_RankList");
        _rankItemPrefab = _opLogicBase.GetGameObject("UI_RecordRankItem");
    }

    public override void Show(object arg = null)
    {
        ulong uid = ulong.Parse(arg.ToString());
        base.Show(arg);
        DisplayObject.SetActive(true);
        Singleton<PersionalDataModel>.Instance.ReqPersionalMatchData(uid, PersionalMatchDataBack);
    }

    public override void Hide(object arg = null)
    {
        base.Hide(arg);
        DisplayObject.SetActive(false);
    }

    void PersionalMatchDataBack(usercmd.RetMatchList value)
    {
        // Old items are destroyed on every response, so an empty result leaves an empty grid.
        ClearAllRankItem();
        if (value.Datas == null || value.Datas.Count == 0)
        {
            return;
        }
        _lstRank = new List<RecordRankItem>();
        // Each record instantiates the prefab as a child of the grid. Reposition runs once after
        // all items are added.
        for (int i = 0; i < value.Datas.Count; i++)
        {
            RecordRankItem item = new RecordRankItem();
            GameObject go = NGUITools.AddChild(_rankGrid.gameObject, _rankItemPrefab);
            item.setObj(go);
            item.SetData(value.Datas[i]);
            _lstRank.Add(item);
        }
        _rankGrid.Reposition();
    }

    private void ClearAllRankItem()
    {
        if (_lstRank != null)
        {
            // Each item is destroyed and its slot nulled, then the list is dropped so the next
            // clear is skipped until a new list exists.
            for (int i = _lstRank.Count - 1; i >= 0; i--)
            {
                _lstRank[i].Destroy();
                _lstRank[i] = null;
            }
            _lstRank.Clear();
            _lstRank = null;
        }
    }
}
