/*
 * Runs the login screen. Init binds extra widgets, fills the account box from local data, wires
 * the buttons, and builds the server dropdown from server config, which also sets
 * NetworkUpdater.LoginServer. ShowUI sets the battle mode to none, disconnects the network and
 * registers three event listeners, and CloseUI removes them. When the server returns the id and
 * account, the panel refills the name and requests detail info. Detail data with an icon outside
 * 1001–1006 makes the panel request a random icon from that range. Otherwise the panel shows the
 * icon and the account name. The start and team buttons accept a typed name only after it passes
 * the name check.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

public class LoginPanel : Pop_LoginPanel
{
    private float _fltWaitTime;
    
    //服务器列表
    private UIPopupList _svrPopList;
    private Dictionary<int, ServerConfig> _cfgSvrDict;
    /// <summary>
    /// 当前选中的职业ID
    /// </summary>
    private int _intCurCarrer;
    private UILabel _verLabel;

    private GameObject _relationshipBtn;
    private GameObject _PersionalInfoBtn;

    private UITexture _headIcon;
    private UILabel _userNameLabel;
    private GameObject _teamObj;

    private GameObject _headObj;//头像框
    private UILabel _relationNumLabel;//警告数
    private GameObject _relationTipsObj;//警告底图
    private GameObject _rankObj;

    #region override


    public override void Init()
    {
        isFilm = true;
        base.Init();
        _svrPopList = Button_SelectServerPopupList.GetComponent<UIPopupList>();
        _cfgSvrDict = Singleton<ConfigManager>.Instance.GetServerConfigDic();

        _verLabel = _OPLogicBase.GetComponent<UILabel>("VerLabel");
        _verLabel.text = "版本号：1.2.3";

        _relationshipBtn = _OPLogicBase.GetGameObject("Button_Nexus");
        _headIcon = _OPLogicBase.GetComponent<UITexture>("Texture_Head");
        _userNameLabel = _OPLogicBase.GetComponent<UILabel>("Label_Name");

        _headObj = _OPLogicBase.GetGameObject("Sprite_Head");

        // This is the same "Sprite_Head" object as _headObj, so clicking the head frame opens
        // personal info.
        _PersionalInfoBtn = _OPLogicBase.GetGameObject("Sprite_Head");

        _teamObj = _OPLogicBase.GetGameObject("Button_GB");

        _rankObj = _OPLogicBase.GetGameObject("Button_Rank");

        _relationNumLabel = _OPLogicBase.GetComponent<UILabel>("Label_UnSelectedHint");

        _relationTipsObj = _OPLogicBase.GetGameObject("Texture_UnSelectedHint");

        // The account box starts with the name stored locally and changes whenever the player
        // types.
        Input_account.value = LocalDataManager.PlayerName;

        UIEventListener.Get(Button_Random).onClick = OnRandName;
        UIEventListener.Get(Button_Land).onClick = OnStartGame;
        UIEventListener.Get(Button_UserInfo).onClick = OnOpenUserInfoPanel;
        UIEventListener.Get(_relationshipBtn).onClick = OnOpenRelationShip;
        UIEventListener.Get(_PersionalInfoBtn).onClick = OnOpenPersionalInfo;
        UIEventListener.Get(_teamObj).onClick = OnOpenTeamPanel;
        UIEventListener.Get(_rankObj).onClick = OnOpenRankPanel;

        SetServerList();
    }

    private void OnOpenRankPanel(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.RankPanel, null);
    }

    private void OnOpenTeamPanel(GameObject go)
    {
        // The callback runs through the team model's open-time check. It stores the name and asks
        // for a team only if the name passes the check.
        System.Action cb = () =>
          {
              string playerName = Input_account.value;
              if (!StrUtil.CheckInputPlayerName(playerName))
              {
                  return;
              }
              LocalDataManager.PlayerName = playerName;
              Singleton<TeamDataModel>.Instance.ReqCreateTeam();
          };

        Singleton<TeamDataModel>.Instance.CheckTeamServerOpenTime(cb);
    }

    private void OnOpenRelationShip(GameObject go)
    {
        Singleton<RelationDataModel>.Instance.ShowRelation();
    }

    private void OnOpenPersionalInfo(GameObject go)
    {
        // The local player's own ID is passed, so the panel shows this player.
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.PersionalInfo, LocalDataManager.ID);
    }

    private void OnOpenUserInfoPanel(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.UserInfo);
        // Opening user info also closes career selection.
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.SelectCarrer);
    }

    private void OnSvrIDAndAccountBack(BaseEvent evt)
    {
        // An empty stored name leaves whatever is already in the input box.
        if (!string.IsNullOrEmpty(LocalDataManager.PlayerName))
        {
            Input_account.value = LocalDataManager.PlayerName;
        }

        Singleton<UserInfoModel>.Instance.ReqUserDetailInfoData(true);
    }

    private void AddEvent()
    {
        EventDispatcher.Instance.AddEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnSvrIDAndAccountBack);
        EventDispatcher.Instance.AddEventListener(PersionalDataEvent.USER_DETAIL_INFO_CHANGE, OnDetailDataBack);
        EventDispatcher.Instance.AddEventListener(LoginEvent.RELATION_NUMCHANGE, OnRelationNumChange);
    }

    private void RemoveEvent()
    {
        EventDispatcher.Instance.RemoveEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnSvrIDAndAccountBack);
        EventDispatcher.Instance.RemoveEventListener(PersionalDataEvent.USER_DETAIL_INFO_CHANGE, OnDetailDataBack);
        EventDispatcher.Instance.RemoveEventListener(LoginEvent.RELATION_NUMCHANGE, OnRelationNumChange);
    }

    private void OnDetailDataBack(BaseEvent evt)
    {
        RetDetailInfo retDetailInfo = Singleton<UserInfoModel>.Instance.m_retDetailInfo;

        // An icon outside 1001–1006 counts as never set. Random.Range with an int maximum excludes
        // that maximum, so the index is 0–5; for example, 3 picks 1004. The panel requests that
        // icon and returns without touching the head display.
        if (retDetailInfo.Icon < 1001 || retDetailInfo.Icon > 1006)//没有设置头像过头像
        {
            int[] iTextureId = { 1001, 1002, 1003, 1004, 1005, 1006, };
            int iRand = UnityEngine.Random.Range(0, iTextureId.Length);
            int iValue = iTextureId[iRand];

            Singleton<UserInfoModel>.Instance.ReqSetIcon(iValue);
            return;
        }
        if (!_headObj.activeSelf)
        {
            _headObj.SetActive(true);
        }
        // The label shows the account, not the player name typed in the input box.
        _userNameLabel.text = LocalDataManager.PlayerAccount;


        if (retDetailInfo.Icon < 1001 || retDetailInfo.Icon > 1006)
        {
            _headIcon.gameObject.SetActive(false);
            return;
        }

        if (!_headIcon.gameObject.activeSelf)
        {
            _headIcon.gameObject.SetActive(true);
        }
        // The texture name is the icon id with "_1" added; for example, 1003 gives "1003_1".
        _headIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(retDetailInfo.Icon.ToString() + "_1");
        
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        // The arg is not passed on to the base.
        base.ShowUI(uiName);

        AddEvent();

        // The joystick may not exist at login, so it is checked for null before any drag is ended.
        if(JoyStickMgr.Instance!=null)
            JoyStickMgr.Instance.OnDragEnd();

        //战斗模式设为无
        Singleton<BattleDataModel>.Instance.m_intBattleMode = BattleType.NONE;
        NetManager.instance.Disconnect(true);
        NetworkUpdater.instance.curModel = BattleType.NONE;

    }


    private void OnRelationNumChange(BaseEvent evt)
    {
        // The badge shows only when the count is above zero, but both branches write the number.
        if (Singleton<RelationDataModel>.Instance.RelationNum > 0)
        {
            _relationTipsObj.SetActive(true);
            _relationNumLabel.text = Singleton<RelationDataModel>.Instance.RelationNum.ToString();
        }
        else
        {
            _relationTipsObj.SetActive(false);
            _relationNumLabel.text = Singleton<RelationDataModel>.Instance.RelationNum.ToString();
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        _fltWaitTime = 0;
        RemoveEvent();
    }

    #endregion override


    #region 按钮操作

    private void OnStartGame(GameObject go)
    { 
        // An invalid name stops here, and nothing is stored.
        if (!StrUtil.CheckInputPlayerName(Input_account.value))
        {
            return;
        }
        LocalDataManager.PlayerName = Input_account.value;
        // SkillReady is told that it was opened from login.
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.SkillReady, SkillReadyOpenType.Login);
    }

    private void OnRandName(GameObject go)
    {
        Input_account.value = StrUtil.GetName();
        // A random name is stored at once, without the name check used by start.
        LocalDataManager.PlayerName = Input_account.value;
    }
    #endregion 按钮操作

    #region private

    private void SetServerList()
    {
        // The list is emptied before the config entries are added.
        _svrPopList.Clear();

        Dictionary<int, ServerConfig>.ValueCollection vc = Singleton<ConfigManager>.Instance.GetServerConfigDic().Values;
        foreach (ServerConfig sc in vc)
        {
            // Each entry shows the config's res text and carries its Key as data; ChangeServer
            // casts that data back to int.
            _svrPopList.AddItem(sc.res, sc.Key);
        }

        // The server chosen last time is kept if it is still in the config. Otherwise the first
        // key in the dictionary's enumeration is used, so the config must not be empty, or keys[0]
        // throws.
        if (_cfgSvrDict.ContainsKey(LocalDataManager.Server))//与用户之前选过的服务器一样
        {
            _svrPopList.value = _cfgSvrDict[LocalDataManager.Server].res;
        }
        else
        {
            List<int> keys = new List<int>(Singleton<ConfigManager>.Instance.GetServerConfigDic().Keys);
            _svrPopList.value = _cfgSvrDict[keys[0]].res;
        }
        // The change listener is added only after this first selection, so ChangeServer does not
        // run for it, and the login server is set here instead.
        NetworkUpdater.LoginServer = _cfgSvrDict[(int)_svrPopList.data].login;
        _svrPopList.onChange.Add(new EventDelegate(ChangeServer));
    }

    private void ChangeServer()
    {
        if (_cfgSvrDict != null && _svrPopList.data != null)
        {
            // Data is the selected entry's Key, which is used to look up its login address.
            NetworkUpdater.LoginServer = _cfgSvrDict[(int)(_svrPopList.data)].login;
        }
        if(_svrPopList.data != null)
        {
            // int.Equals(object) is true only for a boxed int of the same value. A genuinely new
            // server is stored and triggers a fresh HTTP request, with the PlayerHandle callback
            // receiving the result.
            if (!LocalDataManager.Server.Equals(_svrPopList.data))
            {
                _fltWaitTime = 0;
                LocalDataManager.Server = (int)(_svrPopList.data);
                NetworkUpdater.instance.HttpReqLogo(Singleton<PlayerHandle>.Instance.OnRecordIDAndAccountLogo,null,null);
            }
        }

    }

    #endregion private
}
