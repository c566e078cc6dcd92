/*
 * Pre-game panel showing the player's role head and two skill slots. It opens in Login mode, or in
 * Team mode when coming from the team panel, as chosen by the ShowUI argument. ShowUI sets the
 * mode and button text, subscribes to USER_CHANGE_CARRER (CloseUI unsubscribes) and calls Refresh.
 * When no role id is stored, Refresh requests user details; otherwise it shows the head icon and
 * the skills. Empty skill slots are filled from the role's default skill list.
 */
using System;
using UnityEngine;

public class SkillReadyOpenType
{
    /// <summary>
    /// Login takes the default value 0.
    /// </summary>
    public static readonly uint Login ;
    public static readonly uint Team = 1;
}
public class SkillReadyPanel : UIbase
{
    private SkillItem _skill1Item;
    private SkillItem _skill2Item;
    private UserHeadItem _userHeadItem;
    private GameObject _homeBtn;
    private GameObject _startBtn;
    private uint _openType;
    private UILabel _landLabel;

    private float _fltWaitTime;

    public override void Init()
    {
        isFilm = true; 
        base.Init();
        GameObject skill1BtnObj = _OPLogicBase.GetGameObject("Button_Skill01");
        GameObject skill2BtnObj = _OPLogicBase.GetGameObject("Button_Skill02");
        // These indices 1 and 2 are the slot numbers that SkillIntroPanel maps to Skill1 and
        // Skill2.
        _skill1Item = new SkillItem(skill1BtnObj, 1);
        _skill2Item = new SkillItem(skill2BtnObj, 2);

        GameObject roleBtn = _OPLogicBase.GetGameObject("Button_roles");
        _userHeadItem = new UserHeadItem(roleBtn);

        _homeBtn = _OPLogicBase.GetGameObject("Button_Home");
        _startBtn = _OPLogicBase.GetGameObject("Button_Land");
        _landLabel = _OPLogicBase.GetComponent<UILabel>("Label_Land");

        UIEventListener.Get(_homeBtn).onClick = OnClose;
        UIEventListener.Get(_startBtn).onClick = OnStartGame;
    }

    private void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.SkillReady);
        _fltWaitTime = 0;
        // In Login mode, closing only hides this panel.
        if (_openType == SkillReadyOpenType.Team)
        {
            Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Team);

        }
    }

    private void OnStartGame(GameObject go)
    {
        // In Team mode the main button only confirms and returns to the team panel.
        if (_openType == SkillReadyOpenType.Team)
        {
            OnClose(null);
            return;
        }
        // _fltWaitTime is set 10 seconds past now after each login call and reset to 0 on close.
        // It gates this branch through CheckTimeout.
        if (Singleton<SceneInterface>.Instance.CheckTimeout(_fltWaitTime))
        {
            NetworkUpdater.instance.login(LocalDataManager.PlayerName, BattleType.PERSONAL, 0);
            _fltWaitTime = Time.realtimeSinceStartup + 10;
            Singleton<UserInfoModel>.Instance.m_blMathlstDataIsDirty = true;
        }
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        if (arg != null)
        {
            // A null argument keeps the previous _openType, which is Login (0) if no type was ever
            // given.
            _openType = uint.Parse(arg.ToString());
        }
        base.ShowUI(uiName);
        if (_openType == SkillReadyOpenType.Team)
        {
            _landLabel.text = "确定";
        }
        else
        {
            _landLabel.text = "进入游戏";
        }
        // A listener is added on every ShowUI and removed in CloseUI, so each show must be matched
        // by a close.
        EventDispatcher.Instance.AddEventListener(PersionalDataEvent.USER_CHANGE_CARRER, OnRoleInfoChange);

        Refresh();
    }
    public override void Refresh()
    {
        // A CarrerId of 0 means no role is known yet, so user details are requested instead of
        // drawing the head and skills.
        if (LocalDataManager.CarrerId == 0)
        {
            Singleton<UserInfoModel>.Instance.ReqUserDetailInfoData(true);
        }
        else
        {
            _userHeadItem.RefreshRoleIcon((uint)LocalDataManager.CarrerId);
            CheckRoleSkills();
        }
    }

    public override void CloseUI()
    {
        base.CloseUI();
        EventDispatcher.Instance.RemoveEventListener(PersionalDataEvent.USER_CHANGE_CARRER, OnRoleInfoChange);
    }

    private void CheckRoleSkills()
    {
        // Defaults are loaded only when a slot is 0 and a role is set. For example, Skills
        // "101|102" gives Skill1=101 and Skill2=102. A missing config or fewer than two entries
        // returns before SetSkill, and a non-numeric entry throws FormatException.
        if (LocalDataManager.Skill1 == 0 ||
            LocalDataManager.Skill2 == 0)
        {
            if (LocalDataManager.CarrerId != 0)
            {
                RoleConfig roleCfg = Singleton<ConfigManager>.Instance.GetRoleConfig(LocalDataManager.CarrerId);
                if (roleCfg == null || String.IsNullOrEmpty(roleCfg.Skills))
                    return;
                string[] skills = roleCfg.Skills.Split('|');
                if (skills.Length < 2)
                    return;
                LocalDataManager.Skill1 = int.Parse(skills[0]);
                LocalDataManager.Skill2 = int.Parse(skills[1]);
            }
        }
        _skill1Item.SetSkill(LocalDataManager.Skill1);
        _skill2Item.SetSkill(LocalDataManager.Skill2);
    }

    private void OnRoleInfoChange(BaseEvent evt)
    {
        // This runs when CarrerItem reports a new role, redrawing the head and refilling empty
        // skill slots.
        _userHeadItem.RefreshRoleIcon((uint)LocalDataManager.CarrerId);
        CheckRoleSkills();
    }
}
