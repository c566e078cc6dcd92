using UnityEngine;

/// <summary>
/// 账号登录框(密码错误时弹出): 输入账号和密码后重新登录
/// </summary>
public class AccountLoginMgr : Singleton<AccountLoginMgr>
{
    private GameObject _loginObj;
    private UIInput _accountInput;
    private UIInput _passwordInput;

    public void ShowAccountLogin()
    {
        if (_loginObj == null)
        {
            _loginObj = Singleton<GameResMgr>.Instance.GetUIPrefabByName("Pop_AccountLoginPanel");
            OPLogicBase logic = new OPLogicBase();
            logic.SetPanelRoot(_loginObj);
            logic.GetComponent<UILabel>("Label_Title").text = "账号登录";
            _accountInput = logic.GetComponent<UIInput>("Input_Account");
            _passwordInput = logic.GetComponent<UIInput>("Input_Password");
            UIEventListener.Get(logic.GetGameObject("Button_LoginSure")).onClick = OnLogin;
            UIEventListener.Get(logic.GetGameObject("Sprite_FuzzyBG")).onClick = OnClose;
        }
        //填上刚才登录失败的账号
        _accountInput.value = NetworkUpdater.LogoAccount.Length > 0 ? NetworkUpdater.LogoAccount : LocalDataManager.PlayerAccount;
        _passwordInput.value = string.Empty;
        Singleton<UIManager>.Instance.AddChild(_loginObj);
    }

    private void OnLogin(GameObject go)
    {
        string account = StrUtil.TrimAll(_accountInput.value);
        string password = _passwordInput.value;
        if (!StrUtil.CheckInputAccount(account, password))
        {
            return;
        }
        OnClose(null);
        NetworkUpdater.instance.HttpReqLogo(Singleton<PlayerHandle>.Instance.OnRecordIDAndAccountLogo, account, password);
    }

    private void OnClose(GameObject go)
    {
        _passwordInput.value = string.Empty;
        Singleton<UIManager>.Instance.RemoveChild(_loginObj);
    }
}
