/*
 * Singleton state machine that owns one LoginStage and one BattleStage, created by Init, and keeps
 * at most one of them current. ChangeStage ends the current stage before beginning the new one,
 * and Update forwards each frame to whichever stage is current.
 */
using UnityEngine;

//游戏阶段控制状态机
public class GameStageMachine: Singleton<GameStageMachine>
{
    public enum StageType
    {
        None = 0,

        Login,   //登陆阶段，选择模式，输入名字等操作

        Battle,    //战斗阶段
    };

    public StageType m_curStageType;

    //LoginStage,BattleStage
    public LoginStage m_loginStage;
    public BattleStage m_battleStage;
    
    public GameStage m_curStage;

    public GameStageMachine()
    {
    }
    /// <summary>
    /// Must run before ChangeStage; otherwise both stage fields are null and every change only logs
    /// a warning.
    /// </summary>
    public void Init()
    {
        m_loginStage = new LoginStage();
        m_battleStage = new BattleStage();
    }
    //查看当前阶段状态
    public bool CheckStage(StageType type)
    {
        // With no current stage, even StageType.None reports false.
        if (m_curStage == null)
            return false;
        else
            return m_curStageType == type;
    }
    public void Update()
    {
        if (m_curStage != null)
            m_curStage.Update();
    }
    public void ChangeStage(StageType type)
    {
        if (m_curStage != null)
        {
            // The type is cleared before End runs, so during End CheckStage matches only None.
            m_curStageType = StageType.None;
            m_curStage.End();
            m_curStage = null;
        }
        switch (type)
        {
            case StageType.Login:
                m_curStage = m_loginStage;
                break;

            case StageType.Battle:
                m_curStage = m_battleStage;
                break;
        }
        // None, or any type without a case, leaves no current stage after the old one has ended.
        if (m_curStage == null)
        {
            Debug.LogWarning("[GameStageMachine.Change() => can't find type " + type + " stage!!!!]");
            return;
        }
        
        if (m_curStage != null)
        {
            m_curStage.Begin();
            m_curStageType = type;
        }
    }
}
