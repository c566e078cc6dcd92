/*
 * Runs one skill button of the battle overlay. InitView adds a CDComponent to the button, binds
 * the name label, icon and disable overlay, wires the click, and subscribes to the cooldown-start
 * and shortcut-cast events. RefreshSkill loads the SkillConfig for this button's slot. A cast,
 * from a click or a shortcut, passes several gates and then sends the hero's position and facing,
 * scaled by 100, to the server. A cooldown starts only when the server event names this button's
 * skill.
 */
using UnityEngine;

public class BattleSkillCtrlItem : UIBaseView
{

    UILabel _labelSkillName;
    UITexture _skillIcon;

    int _skillIndex;
    SkillConfig _skillCfg;


    CDComponent _cdCompont;

    GameObject _disableObj;

    public BattleSkillCtrlItem(int index)
    {
        _skillIndex = index;
    }
 
    public void ChangeDisableStatu(bool value)
    {
        _disableObj.SetActive(value);
    }

    void OnShutCutCastSkill(BaseEvent e)
    {
        var ba = e as BattleEvent;
        if (ba != null)
        {
            // Shortcut events carry a slot index; only the matching button casts, through the same
            // gates as a click.
            if (ba.m_skillIndex == this._skillIndex)
            {
                OnCastSkill(null);
            }
        }
    }

    void OnSkillStartCD(BaseEvent e)
    {
        var bt = e as BattleEvent;
        if (bt == null || Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.WATCHING)
        {
            return;
        }
        // The cooldown applies only if the event's skill id matches the loaded config.
        int skillID = (int)bt.m_skillID;
        if (skillID == _skillCfg.Id)
        {
            // The event time is divided by 1000 and truncated, so 2500 gives 2 seconds.
            int cdTime = (int)(bt.m_skillCDTime / 1000);
            // Current and total are equal, so the bar starts full.
            StartCDTime(cdTime, cdTime);
        }
    }


    void StartCDTime(int currTime, int totalTime)
    {
        _cdCompont.StartCD(currTime, totalTime);
    }



    protected override void InitView()
    {
        _cdCompont = this.DisplayObject.AddComponent<CDComponent>();
        _labelSkillName = _opLogicBase.GetComponent<UILabel>("SkillNameLabel");
         _skillIcon= _opLogicBase.GetComponent<UITexture>("Texture_skill");

         UIEventListener.Get(this.DisplayObject).onClick = this.OnCastSkill;

         _disableObj = _opLogicBase.GetGameObject("GameObj_Disable");

         // Registered once for the session, whatever the first battle's mode; while watching the
         // cooldown handler skips the events, so the spectator's buttons stay inert.
         EventDispatcher.Instance.AddEventListener(BattleEvent.Start_Skill_CD, OnSkillStartCD);
         EventDispatcher.Instance.AddEventListener(BattleEvent.ShortCut_CastSkill, OnShutCutCastSkill);

    }

    public void RefreshSkill()
    {
        // Index 1 reads Skill1; any other index reads Skill2.
        int skillID = this._skillIndex == 1 ? LocalDataManager.Skill1 : LocalDataManager.Skill2;
        // The same skill already loaded keeps its icon and config.
        if (this._skillCfg != null && this._skillCfg.Id == skillID)
        {
            return;
        }
        this._skillCfg = SkillConfig.Get(skillID);
        // The icon texture name is the config's SkillIcon plus "_1".
        _skillIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(_skillCfg.SkillIcon + "_1");
        this._labelSkillName.text = string.Empty;
    }

   
    public void ClearSkillCD()
    {
        _cdCompont.EndCD();
    }

    void OnCastSkill(GameObject go)
    {
       

        // Casting is refused while cooling down, while disabled, before the hero has loaded, or
        // while the hero's behaviour tree is already in its skill selector.
        if (_cdCompont.IsInCDStatus)
        {
            return;
        }
  
        if (_disableObj.activeInHierarchy)
        {
            return;
        }

        Hero hero = Singleton<PlayerMgr>.Instance.m_hero;
        if (hero == null || hero.m_blIsLoadFinished == false)
        {
            return;
        }

        if (hero.BHTreeMgr.IsInSelector(BHTreeSelectorType.Skill))
        {
            return;
        }

        // Positions are sent as hundredths, truncated: x = 1.234 becomes 123.
        int currX = (int)(hero.position.x * 100);
        int currZ = (int)(hero.position.z * 100);



        int dirX = (int)(hero.forward.x * 100);
        int dirZ = (int)(hero.forward.z * 100);

        // The target id comes from BombMgr's check against this skill's config and is sent as an
        // int.
        uint tarID =(uint)Singleton<BombMgr>.Instance.OnCheckSelectBombAndPush(this._skillCfg);
        // The scaled facing is reduced to one of four directions.
        uint way = MathInterface.Instance.OnGetFourDir(dirX, dirZ);

        Debuger.LogWarning("[BattleSkillCtrlItem.OnCastSkill() => 客户端释放技能,技能ID:" + _skillCfg.Id + ", way = " + way + ", vectX:" + dirX + ", vectZ:" + dirZ + ", currX:" + currX + ", currZ:" + currZ + ", tarid:" + tarID + "]");

        NetworkUpdater.instance.ReqCastSkill((uint)_skillCfg.Id, dirX, dirZ, currX, currZ, (int)tarID, way);
    }
}
