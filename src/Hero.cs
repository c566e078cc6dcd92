/*
 * The locally controlled player. It extends Player with server requests for respawn and bomb
 * throws, and sends UI events when a skill starts, when the hero dies, and when its detention
 * status changes. In watching mode it sends no respawn request and no death event.
 */
using UnityEngine;


public class Hero:Player
{
    public Hero(UnitType type)
        :base(type)
    { }
    protected override void CheckDead()
    {
        if(m_playerModelData.m_playerData.BDead)
        {
            // Outside watching mode a dead hero asks the server to revive it; when watching, only
            // the behaviour tree is marked dead.
            if (Singleton<BattleDataModel>.Instance.m_intBattleMode != BattleType.WATCHING)
                NetworkUpdater.instance.ReqPlayerReLife();
            else
                _bhTreeData.SetDead();
        }
    }

    protected override void OnAvatarComplete()
    {
        base.OnAvatarComplete();
        Singleton<EffectManager>.Instance.Add(_resModel.transform, "pop_glow", EffectType.Non, 0.0f);
        Singleton<EffectManager>.Instance.Add(this.transform, "pop_kaichang", EffectType.Time, 2.5f);
    }

    //玩家请求投掷Bomb
    public void ReqBomb()
    {
        // No throw while the hero is being carried by a bullet.
        if (m_UnitBindBulletState == UnitBindBulletState.Flying)
            return;
        if (BHTreeData == null || BHTreeData.m_blIsDead)
            return;
        // Positions go to the server as integer hundredths, truncated toward zero: x = 1.239 is
        // sent as 123.
        int x = (int)(this.position.x * 100.0f);
        int z = (int)(this.position.z * 100.0f);
        NetworkUpdater.instance.ReqMsgBombAdd(x, z);
    }

    //玩家释放技能
    public override void CastSkill(uint skillID,uint skillCD)
    {
        base.CastSkill(skillID,skillCD);

        //通知UI，开始冷却读条
        BattleEvent be = new BattleEvent(BattleEvent.Start_Skill_CD);
        be.m_skillCDTime = skillCD;
        be.m_skillID = skillID;
        EventDispatcher.Instance.DispatchEvent(be);
    }
    public override void OnDeath(uint killerID)
    {
        // Before the model loads, the death is only recorded in the player data.
        if (!m_blIsLoadFinished)
        {
            m_playerModelData.m_playerData.BDead = true;
            return;
        }

        BHTreeData.SetDead();

        // Spectators get the behaviour-tree death but no Hero_Death event.
        if (Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.WATCHING)
            return;

        EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Hero_Death));
    }
    public override void ShowHelpStatu(bool value)
    {
        base.ShowHelpStatu(value);
        BattleEvent be = new BattleEvent(BattleEvent.HERO_ONDETENTION_STATU);
        be.m_blIsOnDetention = value;
        EventDispatcher.Instance.DispatchEvent(be);
    }
    public override bool IsSameTeamWithHero()
    {
        // The local hero always counts as its own teammate, whatever the battle mode.
        return true;
    }
}
