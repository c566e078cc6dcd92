using System;
using UnityEngine;
using usercmd;

/// <summary>
/// 账号修改框(Pop_UpdateUserPanel), 按步骤显示: 修改密码, 绑定手机, 修改账号(先手机验证, 再输入新账号)
/// </summary>
public class AccountModifyView : UIBaseView
{
    public const int STEP_PASSWORD = 0;
    public const int STEP_BINDTEL = 1;
    public const int STEP_CHECKTEL = 2;
    public const int STEP_NEWACCOUNT = 3;

    private static readonly string[] STEP_TITLE = { "修改密码", "绑定手机", "修改账号", "修改账号" };
    private static readonly string[] STEP_OBJ = { "GameObj_Password", "GameObj_BindTel", "GameObj_CheckTel", "GameObj_NewAccount" };

    private GameObject[] _stepObjs;
    private UILabel _titleLabel;
    private UIInput _oldPasswordInput;
    private UIInput _newPasswordInput;
    private UILabel _curTelLabel;
    private UIInput _telInput;
    private UIInput _bindCodeInput;
    private UILabel _checkTelLabel;
    private UIInput _telCodeInput;
    private UIInput _newAccountInput;
    private int _step;

    protected override void InitView()
    {
        base.InitView();
        // 每一步的控件在该步的节点下找
        _stepObjs = new GameObject[STEP_OBJ.Length];
        OPLogicBase[] stepLogic = new OPLogicBase[STEP_OBJ.Length];
        for (int i = 0; i < STEP_OBJ.Length; i++)
        {
            _stepObjs[i] = _opLogicBase.GetGameObject(STEP_OBJ[i]);
            stepLogic[i] = new OPLogicBase();
            stepLogic[i].SetPanelRoot(_stepObjs[i]);
        }
        _titleLabel = _opLogicBase.GetComponent<UILabel>("Label_Title");
        _oldPasswordInput = stepLogic[STEP_PASSWORD].GetComponent<UIInput>("Input_OldPassword");
        _newPasswordInput = stepLogic[STEP_PASSWORD].GetComponent<UIInput>("Input_NewPassword");
        _curTelLabel = stepLogic[STEP_BINDTEL].GetComponent<UILabel>("Label_CurTel");
        _telInput = stepLogic[STEP_BINDTEL].GetComponent<UIInput>("Input_Tel");
        _bindCodeInput = stepLogic[STEP_BINDTEL].GetComponent<UIInput>("Input_BindCode");
        _checkTelLabel = stepLogic[STEP_CHECKTEL].GetComponent<UILabel>("Label_CheckTel");
        _telCodeInput = stepLogic[STEP_CHECKTEL].GetComponent<UIInput>("Input_TelCode");
        _newAccountInput = stepLogic[STEP_NEWACCOUNT].GetComponent<UIInput>("Input_NewAccount");

        UIEventListener.Get(stepLogic[STEP_PASSWORD].GetGameObject("Button_PasswordSure")).onClick = OnChangePassword;
        UIEventListener.Get(stepLogic[STEP_BINDTEL].GetGameObject("Button_GetBindCode")).onClick = OnGetBindCode;
        UIEventListener.Get(stepLogic[STEP_BINDTEL].GetGameObject("Button_BindSure")).onClick = OnBindTel;
        UIEventListener.Get(stepLogic[STEP_CHECKTEL].GetGameObject("Button_GetTelCode")).onClick = OnGetTelCode;
        UIEventListener.Get(stepLogic[STEP_CHECKTEL].GetGameObject("Button_TelCodeSure")).onClick = OnSubmitTelCode;
        UIEventListener.Get(stepLogic[STEP_NEWACCOUNT].GetGameObject("Button_AccountSure")).onClick = OnChangeAccount;
        UIEventListener.Get(_opLogicBase.GetGameObject("Sprite_FuzzyBG")).onClick = OnClose;
    }

    /// <summary>
    /// arg为步骤(STEP_*)
    /// </summary>
    public override void Show(object arg = null)
    {
        base.Show(arg);
        ShowStep(arg == null ? STEP_PASSWORD : int.Parse(arg.ToString()));
        Singleton<UIManager>.Instance.AddChild(DisplayObject);
    }

    private void ShowStep(int step)
    {
        _step = step;
        for (int i = 0; i < _stepObjs.Length; i++)
        {
            _stepObjs[i].SetActive(i == step);
        }
        _titleLabel.text = STEP_TITLE[step];
        _oldPasswordInput.value = string.Empty;
        _newPasswordInput.value = string.Empty;
        _bindCodeInput.value = string.Empty;
        _telCodeInput.value = string.Empty;
        _newAccountInput.value = string.Empty;

        if (step == STEP_BINDTEL)
        {
            _curTelLabel.text = string.Empty;
            NetworkUpdater.instance.ChangetelAskTel((UserTel msg, RetErrorMsg err) =>
            {
                if (msg != null && _step == STEP_BINDTEL)
                {
                    _curTelLabel.text = string.IsNullOrEmpty(msg.Tel) ? "未绑定手机" : "当前绑定手机：" + msg.Tel;
                }
            });
        }
        else if (step == STEP_CHECKTEL)
        {
            _checkTelLabel.text = string.Empty;
            NetworkUpdater.instance.HttpAcceptAskChangeAccount((RetAskChangeAcc msg, RetErrorMsg err) =>
            {
                if (err != null)
                {
                    NetworkUpdater.ErrCodeTips(err.RetCode, err);
                    return;
                }
                if (msg != null && _step == STEP_CHECKTEL)
                {
                    _checkTelLabel.text = string.IsNullOrEmpty(msg.Tel) ? "请先绑定手机" : "验证码将发送到手机：" + msg.Tel;
                }
            }, NetworkUpdater.GetDeviceInfo());
        }
    }

    private bool CheckEmpty(string value, string tips)
    {
        if (string.IsNullOrEmpty(value))
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg(tips);
            return true;
        }
        return false;
    }

    private void OnChangePassword(GameObject go)
    {
        string oldPassword = _oldPasswordInput.value;
        string newPassword = _newPasswordInput.value;
        if (CheckEmpty(newPassword, "请输入新密码"))
        {
            return;
        }
        // 密码都以MD5发送; 游客账号没有原密码, 原密码留空
        string oldMd5 = oldPassword.Length > 0 ? SecretInfo.ToMd5(oldPassword) : string.Empty;
        string newMd5 = SecretInfo.ToMd5(newPassword);
        Action<RetErrorMsg> changeBack = err =>
        {
            if (err != null && err.RetCode == 5)
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("原密码错误");
                return;
            }
            NetworkUpdater.CheckBack(() =>
            {
                LocalDataManager.PlayerPassword = newMd5;
                LocalDataManager.AddAccount(LocalDataManager.ID.ToString(), LocalDataManager.PlayerAccount, newMd5);
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("密码修改成功");
                OnClose(null);
            })(err);
        };
        NetworkUpdater.instance.HttpAccoptChangePasswd(changeBack, oldMd5, newMd5);
    }

    private void OnGetBindCode(GameObject go)
    {
        string tel = StrUtil.TrimAll(_telInput.value);
        if (CheckEmpty(tel, "请输入手机号"))
        {
            return;
        }
        NetworkUpdater.instance.HttpAccoptCheckBindTel(NetworkUpdater.CheckBack(() =>
        {
            NetworkUpdater.instance.HttpAccoptAskBindCode(NetworkUpdater.CheckBack(() =>
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("验证码已发送");
            }), tel);
        }), tel);
    }

    private void OnBindTel(GameObject go)
    {
        string tel = StrUtil.TrimAll(_telInput.value);
        string code = StrUtil.TrimAll(_bindCodeInput.value);
        if (CheckEmpty(tel, "请输入手机号") || CheckEmpty(code, "请输入验证码"))
        {
            return;
        }
        NetworkUpdater.instance.HttpAccoptBindTel(NetworkUpdater.CheckBack(() =>
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("手机绑定成功");
            OnClose(null);
        }), code, NetworkUpdater.GetDeviceInfo(), tel, LocalDataManager.PlayerPassword);
    }

    private void OnGetTelCode(GameObject go)
    {
        NetworkUpdater.instance.HttpAccoptAskTelCode(NetworkUpdater.CheckBack(() =>
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("验证码已发送");
        }));
    }

    private void OnSubmitTelCode(GameObject go)
    {
        string code = StrUtil.TrimAll(_telCodeInput.value);
        if (CheckEmpty(code, "请输入验证码"))
        {
            return;
        }
        NetworkUpdater.instance.HttpAccoptSubmitTelCode(NetworkUpdater.CheckBack(() =>
        {
            ShowStep(STEP_NEWACCOUNT);
        }), NetworkUpdater.GetDeviceInfo(), code);
    }

    /// <summary>
    /// 新账号先查重, 不存在才修改
    /// </summary>
    private void OnChangeAccount(GameObject go)
    {
        string name = StrUtil.TrimAll(_newAccountInput.value);
        if (CheckEmpty(name, "请输入新账号"))
        {
            return;
        }
        NetworkUpdater.instance.HttpAccoptCheckAccount((CheckAccountRet msg, RetErrorMsg err) =>
        {
            if (err != null)
            {
                NetworkUpdater.ErrCodeTips(err.RetCode, err);
                return;
            }
            if (msg == null)
            {
                return;
            }
            if (msg.Exist)
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("账号名已存在");
                return;
            }
            NetworkUpdater.instance.AccoptChangeAccount(NetworkUpdater.CheckBack(() =>
            {
                LocalDataManager.PlayerAccount = name;
                LocalDataManager.AddAccount(LocalDataManager.ID.ToString(), name, LocalDataManager.PlayerPassword);
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("账号修改成功");
                Singleton<UserInfoModel>.Instance.ReqUserDetailInfoData(false);
                OnClose(null);
            }), name, NetworkUpdater.GetDeviceInfo());
        }, name);
    }

    private void OnClose(GameObject go)
    {
        Hide();
    }
}
