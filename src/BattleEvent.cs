/*
 * Battle event carrying a type key from the string constants below, plus optional skill,
 * bomb-buff, power and detention fields that the sender fills before dispatch.
 */
using System;

public class BattleEvent : BaseEvent
{
    /// <summary>
    /// The power fly effect defaults to shown; every other payload field keeps its type default
    /// until it is set.
    /// </summary>
    public BattleEvent(string type) : base(type) 
    { 
        m_blShowPowerFlyEffect = true;
    }

    #region event name defines
    public static string Refresh_TopPlayers = "refreshTopPlayers";

    public static string Watcher_Change = "watcherChange";

    public static string Hero_BombNum_Change = "heroBombNumChange";

    public static string Hero_PowerNum_Change = "heroPowerNumChange";

    public static string Hero_PowerAndBombNum_Reset = "heroPowerAndBombNumReset";

    public static string Start_Skill_CD = "startSkillCD";

    public static string ShortCut_CastSkill = "shortCutCastSkill";

    public static string Hero_Death = "heroDeath";

    public static string Ping_Change = "pingChange";

    public static string View_Exit_Match = "viewedExitMatch";

    public static string HERO_ONDETENTION_STATU = "heroOnDetentionStatu";

    #endregion

    public bool m_eatBombBuff { get; set; }

    public UInt32 m_skillID { get; set; }

    public UInt32 m_skillCDTime { get; set; }

    public bool m_blShowPowerFlyEffect { get; set; }
    
    public int m_skillIndex { get; set; }

    public bool m_blIsOnDetention { get; set; }
}
