/*
 * Registers a secondary account. OnRegister checks the input and sends a login request for the new
 * account. Success is detected when SVR_IDANDACCOUNT_BACK arrives while
 * LocalDataManager.PlayerAccount equals the submitted account. The listener exists only between
 * ShowUI and CloseUI, and each show clears the inputs and the pending account.
 */
using UnityEngine;

/// <summary>
/// 注册小号: 输入账号和两次密码, 以新账号登录(newaccount 1); 成功后关闭
/// </summary>
public class RegisterACountPanel : UIbase
{
    private UIInput _accountInput;
    private UIInput _passwordInput;
    private UIInput _surePasswordInput;
    //等待注册结果的账号
    private string _registerAccount;

    public override void Init()
    {
        base.Init();
        _OPLogicBase.GetComponent<UILabel>("Label_Title").text = "注册小号";
        _accountInput = _OPLogicBase.GetComponent<UIInput>("Input_Account");
        _passwordInput = _OPLogicBase.GetComponent<UIInput>("Input_Password");
        _surePasswordInput = _OPLogicBase.GetComponent<UIInput>("Input_SurePassword");
        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_RegisterSure")).onClick = OnRegister;
        UIEventListener.Get(_OPLogicBase.GetGameObject("Sprite_FuzzyBG")).onClick = OnClose;
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        base.ShowUI(uiName, arg);
        _accountInput.value = string.Empty;
        _passwordInput.value = string.Empty;
        _surePasswordInput.value = string.Empty;
        // Reset on every show, so a back event that arrives before the user presses register is
        // ignored.
        _registerAccount = null;
        EventDispatcher.Instance.AddEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnRegisterBack);
    }

    public override void CloseUI()
    {
        base.CloseUI();
        EventDispatcher.Instance.RemoveEventListener(LoginEvent.SVR_IDANDACCOUNT_BACK, OnRegisterBack);
    }

    private void OnRegister(GameObject go)
    {
        // All spaces are removed from the account; the password is used exactly as typed.
        string account = StrUtil.TrimAll(_accountInput.value);
        string password = _passwordInput.value;
        // On a failed check, nothing is sent.
        if (!StrUtil.CheckInputAccount(account, password))
        {
            return;
        }
        if (password != _surePasswordInput.value)
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("两次输入的密码不一致");
            return;
        }
        // Recorded before the request so OnRegisterBack can match the result to this attempt.
        _registerAccount = account;
        NetworkUpdater.instance.HttpReqLogo(Singleton<PlayerHandle>.Instance.OnRecordIDAndAccountLogo, account, password, 1);
    }

    private void OnRegisterBack(BaseEvent evt)
    {
        // Events for any other account leave the panel open.
        if (_registerAccount == null || _registerAccount != LocalDataManager.PlayerAccount)
        {
            return;
        }
        Singleton<PopMessageItemMgr>.Instance.ShowMsg("注册成功");
        // Closes through the same path as the background click.
        OnClose(null);
    }

    private void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.Register);
    }
}
