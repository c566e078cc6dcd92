/*
 * On entering the login stage, it leaves the battle UI and sends the login HTTP request, whose
 * reply goes to PlayerHandle.OnRecordIDAndAccountLogo.
 */
using UnityEngine;

/// <summary>
/// 登录阶段: 显示登录界面, 向服务器请求账号
/// </summary>
public class LoginStage : GameStage
{
    public LoginStage()
        : base()
    {
        _stageType = GameStageMachine.StageType.Login;
    }

    public override void Begin()
    {
        base.Begin();
        Singleton<UIManager>.Instance.OnExitBattle();
        NetworkUpdater.instance.HttpReqLogo(Singleton<PlayerHandle>.Instance.OnRecordIDAndAccountLogo, null, null);
    }
}
