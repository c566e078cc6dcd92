/*
 * Personal-center panel. Each show subscribes to the detail-info and account-reply events,
 * refreshes the account name, the head icon and the list of accounts stored on this device, and
 * requests detail info if none is cached. Clicking another account row remembers its name and
 * password and starts a login. When the account reply event arrives, a match between the
 * now-current account and the remembered one confirms the switch and stores the password. The
 * change-password, bind-phone and change-account buttons open AccountModifyMgr at different steps,
 * and CloseUI drops both listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using usercmd;

/// <summary>
/// 用户个人中心: 账号和头像(可换头像), 本机登录过的账号列表(点击切换账号), 修改密码/绑定手机/修改账号, 注册小号.
/// 常驻面板: 打开头像选择或注册时不关闭
/// </summary>
public class UserCenterPanel : UIbase
{
    private UILabel _accountLabel;
    private UITexture _headIcon;
    private UIGrid _accountContainer;
    private GameObject _accountItemPrefab;
    /// <summary>
    /// Clones of the hidden template, destroyed and rebuilt on every Refresh.
    /// </summary>
    private List<GameObject> _lstAccountItem;
    //等待切换结果的账号
    private string _switchAccount;
    /// <summary>
    /// Password of the account being switched to, stored only once the switch is confirmed.
    /// </summary>
    private string _switchPassword;

    public override void Init()
    {
        // Set before base.Init so the panel is resident from its first load.
        isFilm = true;
        base.Init();
        _accountLabel = _OPLogicBase.GetComponent<UILabel>("Label_Account");
        _headIcon = _OPLogicBase.GetComponent<UITexture>("Texture_Head");
        _accountContainer = _OPLogicBase.GetComponent<UIGrid>("Grid_AccountList");
        _accountItemPrefab = _OPLogicBase.GetGameObject("UI_AccountItem");
        // The template stays hidden; only its clones are shown.
        _accountItemPrefab.SetActive(false);
        _lstAccountItem = new List<GameObject>();

        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_ChangeHead")).onClick = OnChangeHead;
        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_ChangePassword")).onClick = go => ShowAccountModify(AccountModifyView.STEP_PASSWORD);
        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_BindTel")).onClick = go => ShowAccountModify(AccountModifyView.STEP_BINDTEL);
        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_ChangeAccount")).onClick = go => ShowAccountModify(AccountModifyView.STEP_CHECKTEL);
        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_Register")).onClick = OnRegister;
        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_OFF")).onClick = OnClose;
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        base.ShowUI(uiName, arg);
        //常驻面板可能在打开状态下再次ShowUI, 先去掉旧监听
        EventDispatcher.Instance.RemoveEventListener(PersionalDataEvent.USER_DETAIL_INFO_CHANGE, OnDetailInfoChange);
        EventDispatcher.Instance.RemoveEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnAccountChange);
        EventDispatcher.Instance.AddEventListener(PersionalDataEvent.USER_DETAIL_INFO_CHANGE, OnDetailInfoChange);
        EventDispatcher.Instance.AddEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnAccountChange);
        // Opening the panel cancels any pending switch, so a late login reply is then handled as a
        // plain refresh.
        _switchAccount = null;
        Refresh();
        // Details are requested only if none are cached. Their arrival raises
        // USER_DETAIL_INFO_CHANGE, which refreshes this panel.
        if (Singleton<UserInfoModel>.Instance.m_retDetailInfo == null)
        {
            Singleton<UserInfoModel>.Instance.ReqUserDetailInfoData(false);
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        EventDispatcher.Instance.RemoveEventListener(PersionalDataEvent.USER_DETAIL_INFO_CHANGE, OnDetailInfoChange);
        EventDispatcher.Instance.RemoveEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnAccountChange);
    }

    public override void Refresh()
    {
        base.Refresh();
        _accountLabel.text = LocalDataManager.PlayerAccount;
        RefreshHead();
        RefreshAccountList();
    }

    private void RefreshHead()
    {
        RetDetailInfo info = Singleton<UserInfoModel>.Instance.m_retDetailInfo;
        // Server detail info takes priority over the locally stored icon. Ids outside 1001..1006
        // fall back to 1001, and the texture name is the id plus "_2"; 1003 loads "1003_2".
        uint iconId = info != null ? info.Icon : (uint)LocalDataManager.UserIcon;
        if (iconId < 1001 || iconId > 1006) iconId = 1001;
        _headIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(iconId + "_2");
    }

    /// <summary>
    /// 账号列表每项为"id,账号,密码"; 当前账号显示选中
    /// </summary>
    private void RefreshAccountList()
    {
        for (int i = _lstAccountItem.Count - 1; i >= 0; i--)
        {
            // Rows are detached before Destroy because destruction happens at the end of the
            // frame; otherwise Reposition below would still lay out the old rows.
            _lstAccountItem[i].transform.parent = null;
            GameObject.Destroy(_lstAccountItem[i]);
        }
        _lstAccountItem.Clear();

        foreach (string data in LocalDataManager.GetAccountList())
        {
            // Entries are split on commas and those with fewer than three fields are skipped.
            // Extra fields are ignored, so an account or password containing a comma is cut short.
            string[] values = data.Split(',');
            if (values.Length < 3)
            {
                continue;
            }
            string account = values[1];
            string password = values[2];
            // The current account is matched by id, not by name.
            bool isCur = values[0] == LocalDataManager.ID.ToString();

            GameObject go = NGUITools.AddChild(_accountContainer.gameObject, _accountItemPrefab);
            go.name = account;
            go.SetActive(true);
            OPLogicBase logic = new OPLogicBase();
            logic.SetPanelRoot(go);
            logic.GetComponent<UILabel>("Label_Name").text = isCur ? account + "（当前）" : account;
            logic.GetGameObject("Selected").SetActive(isCur);
            logic.GetGameObject("UnSeleted").SetActive(!isCur);
            // The lambda captures this iteration's locals, so each row switches to its own
            // account.
            UIEventListener.Get(go).onClick = obj => OnSwitchAccount(account, password, isCur);
            _lstAccountItem.Add(go);
        }
        _accountContainer.Reposition();
    }

    private void OnSwitchAccount(string account, string password, bool isCur)
    {
        if (isCur)
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("已是当前账号");
            return;
        }
        _switchAccount = account;
        _switchPassword = password;
        // Logs in with the stored credentials. OnAccountChange later compares PlayerAccount with
        // _switchAccount to tell whether the switch took effect.
        NetworkUpdater.instance.HttpReqLogo(Singleton<PlayerHandle>.Instance.OnRecordIDAndAccountLogo, account, password);
    }

    private void OnAccountChange(BaseEvent evt)
    {
        // The switch counts as done only when the now-current account equals the one requested;
        // any other reply just refreshes the panel.
        if (_switchAccount != null && _switchAccount == LocalDataManager.PlayerAccount)
        {
            //空密码(游客)登录时 PlayerHandle 不换密码, 这里记下该账号自己的密码
            LocalDataManager.PlayerPassword = _switchPassword;
            // The entry is written again under the new current id, with the password it was
            // switched with.
            LocalDataManager.AddAccount(LocalDataManager.ID.ToString(), _switchAccount, _switchPassword);
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("已切换到账号" + _switchAccount);
        }
        _switchAccount = null;
        Refresh();
    }

    //改账号名后列表里的名字也要变
    private void OnDetailInfoChange(BaseEvent evt)
    {
        Refresh();
    }

    private void OnChangeHead(GameObject go)
    {
        // Opens the selection panel in icon mode; this resident panel stays open underneath.
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.SelectCarrer, SelectCarrerType.Set_RoleIcon);
    }

    private void ShowAccountModify(int step)
    {
        Singleton<AccountModifyMgr>.Instance.ShowAccountModifyView(step);
    }

    private void OnRegister(GameObject go)
    {
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Register);
    }

    private void OnClose(GameObject go)
    {
        // Closes through UIManager under the UserInfo panel name, not by calling CloseUI on
        // itself.
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.UserInfo);
    }
}
