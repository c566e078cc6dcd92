/*
 * Fills the death screen from the death record that the battle model holds, starts a repeating
 * timer that shows the remaining battle time, and wires the three buttons. ShowUI deletes any
 * timer left from an earlier showing before it adds a new one, and CloseUI deletes the current
 * one. Play-on asks the server for a respawn and closes the panel. Return leads back to login, but
 * only while the game is in the battle stage, and the button is hidden in team mode.
 */
using UnityEngine;
using usercmd;

public class HeroDeadPanel : Pop_HeroDeadPanel
{
    //定时器ID
    private uint _timerID;

    #region override

    public override void ShowUI(string uiName, object arg = null)
    {
        // The arg passed in is dropped; the panel takes all its data from the battle model's death
        // record.
        base.ShowUI(uiName, null);
        //界面元素初始化
        DeathBox deadMsg = Singleton<BattleDataModel>.Instance.m_msgDeath;

        Label_KillMessage.text = "[a0bdff]你被[-][cbdef7][u]" + deadMsg.killName + "[/u][-][a0bdff]炸死了!";
        Label_Survival.text = QQMath.GetCountTime(deadMsg.LiveTime);

        Label_Died.text = deadMsg.DeadNum.ToString();
        Label_kill.text = deadMsg.KillNum.ToString();

        //界面事件绑定
        UIEventListener.Get(Button_PlayOn).onClick = OnPlayOnClicked;
        UIEventListener.Get(Button_Share).onClick = OnShareClicked;
        UIEventListener.Get(Button_Return).onClick = OnReturnLogin;

        //计时器处理
        if (_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
        // OnUpdateTime is the callback, and it rereads the model's remaining time each time it
        // runs.
        _timerID = TimerHeap.AddTimer(0, 1000, OnUpdateTime);
        // Return is hidden in TEAM mode and shown for every other mode.
        if (Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.TEAM)
        {
            Button_Return.SetActive(false);
        }
        else
        {
            Button_Return.SetActive(true);
        }
    }

    private void OnUpdateTime()
    {
        Label_Time.text = string.Format("{0}", QQMath.GetCountTime(Singleton<BattleDataModel>.Instance.GetLastTime()));
    }

    public override void CloseUI()
    {

        base.CloseUI();
        if (_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
    }

    #endregion

    #region 界面事件处理
    private void OnPlayOnClicked(GameObject go)
    {
        // The respawn request is sent before the panel closes itself by its resource name.
        NetworkUpdater.instance.ReqPlayerReLife();
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.HeroDead);
    }

	private void OnShareClicked(GameObject go)
    {
    }

	private void OnReturnLogin(GameObject go)
    {
        // Outside the Battle stage this click does nothing.
        if (Singleton<GameStageMachine>.Instance.m_curStageType == GameStageMachine.StageType.Battle)
        {
            Singleton<UIManager>.Instance.CloseUI(GamePanelResName.BattleUI);
            Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Login);
            Singleton<GameStageMachine>.Instance.ChangeStage(GameStageMachine.StageType.Login);
        }
    }
    #endregion
}
