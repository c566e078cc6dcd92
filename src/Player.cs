/*
 * Movable player unit built from a PlayerDataModel. InitData requires a role config, places the
 * unit from server coordinates in hundredths, and requests an avatar by player ID and career. When
 * the avatar arrives, the model is scaled, shaded and turned, and OnAvatarComplete replays the
 * buffs the player already had. Death and relife messages that come before the model has loaded
 * only update the stored dead flag. Team checks compare the player's team name with the hero's
 * team ID and apply only in team battles.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

////场景中创建可以移动的玩家 => Hero,Other(可移动玩家PVP或观战者，不能进行交互操作)
public class Player : Fighter
{
    public Player(UnitType type)
        : base(type)
    { }
    public PlayerDataModel m_playerModelData { get; protected set; }

    protected override void InitBase()
    {
        base.InitBase();
        // Server coordinates are hundredths: Realposx 250 gives x = 2.5.
        float x = m_playerModelData.m_playerData.Realposx / 100.0f;
        float z = m_playerModelData.m_playerData.Realposz / 100.0f;
        m_bornPosition = new Vector3(x, 0, z);
        _modelContainer.name = m_playerModelData.m_playerData.name;
        _modelContainer.layer = Const.Layer_Unit;
        m_circle = new Circle();
        m_circle.m_vec3Center = m_bornPosition;
        // The collision circle has a radius of 0.4 units and is centred on the unit.
        m_circle.m_fRadius = 0.4f;

        _uid = m_playerModelData.m_playerData.Id;
    }

    public override void InitData<T>(T arg)
    {
        m_playerModelData = arg as PlayerDataModel;
        if (m_playerModelData.m_roleCfg == null)
        {
            Debuger.LogWarning("[Player.InitData() => 玩家uid:" + m_playerModelData.m_playerData.Uid + ", 配置数据为空，无法初始化!!!]");
            // Without a role config the unit gets neither base setup nor an avatar.
            return;
        }

        InitBase();

        List<string> pars = new List<string>();
        pars.Add(m_playerModelData.m_playerData.Id.ToString());
        pars.Add(m_playerModelData.m_playerData.Carrer.ToString());
        // Avatar parameters, in order: player ID, then career.
        _avatar = AvatarManager.Instance.Create(pars, OnAvatarLoadBack);
    }

    protected virtual void OnAvatarLoadBack(GameObject go)
    {
        if (go == null)
        {
            Debuger.LogWarning("[Player.OnAvatarLoadBack() => avatar返回的显示对象为null]");
            return;
        }
        _resModel = go;
        // The 1-degree Y rotation given here is replaced by the facing set a few lines below.
        AddResModelToContainer(m_playerModelData.m_roleCfg.Scale, 1);
        Singleton<SceneInterface>.Instance.ChangeShader(_resModel.transform, SceneInterface.ToonShader, m_playerModelData.m_roleCfg.Color);

        _animator = _resModel.GetComponent<Animator>();

        // Sets the facing for move way 3 and records the resulting world rotation in _decQua.
        _resModel.transform.localEulerAngles = Singleton<SceneInterface>.Instance.MoveWayToVec3(3u);
        _decQua = _resModel.transform.rotation;

        OnAvatarComplete();
    }

    protected override void OnAvatarComplete()
    {
        base.OnAvatarComplete();
        SaveCharacterCachedMat();
        List<MsgStartBuff> buffs = m_playerModelData.m_playerData.Buffs;
        // Buffs that came with the player data are replayed through the buff manager once the
        // model exists.
        if (buffs.Count > 0)
        {//如果角色身上有效果，那么在角色加载完模型后，增加对应的特效
            for (int i = 0; i < buffs.Count; i++)
            {
                m_buffMgr.OnAddBuff(buffs[i]);
            }
        }

        // Colliders are cleared from both the display model and the shadow.
        CollisionCheckMgr.Instance.OnClearCollider(_resModel);
        CollisionCheckMgr.Instance.OnClearCollider(_objShadow);
    }
    protected override void InitNameBar()
    {
        // On a rebuild, the existing name bar is destroyed first.
        if (_nameBar != null)
            GameObject.Destroy(_nameBar);
        string name = string.Empty;
        uint tname = m_playerModelData.m_playerData.tname;
        // A team name of 0 means no team, so only the player name is shown.
        if (tname == 0)
        {
            //没有队伍名
            name = m_playerModelData.m_playerData.name;
        }
        else
        {
            //队伍名颜色:如果是同一个队伍，则为绿，如果不是同一个队伍，则为红
            string teamNameStr = "[" + LanguageManager.GetLanguage(tname.ToString()) + "]";
            // The bracketed team text is green when the team matches the hero's and red otherwise;
            // hero team 5 with player team 5 gives green.
            if(PlayerMgr.HeroTeamID == tname)
            {
                name = NGUIText.EncodeColor(teamNameStr, Color.green) + m_playerModelData.m_playerData.name;
            }
            else
            {
                name = NGUIText.EncodeColor(teamNameStr, Color.red) + m_playerModelData.m_playerData.name;
            }
        }
        _nameBar = NamebarTool.CreateNameBar(name, _resModel.transform, 0);
        _nameBarTool = _nameBar.GetComponent<NamebarTool>();
    }

    protected override void CheckDead()
    {
        if(m_playerModelData.m_playerData.BDead)
        {
            _bhTreeData.SetDead();
        }
    }
    /// <summary>
    /// Left empty so that Dispose does not return the avatar model to the unit pool.
    /// </summary>
    protected override void ReturnResToPool()
    { }

    //玩家释放技能
    public virtual void CastSkill(uint skillID,uint skillCD)
    {
        SkillConfig cfg = SkillConfig.Get((int)skillID);
        if(cfg == null)
        {
            Debuger.LogWarning("[Player.CastSkill() => 角色释放技能，但技能ID:" + skillID + "配置找不到...]");
            return;
        }
        BHTreeData.SetSkillData(skillID);
        //技能表现预前时间
        if (!string.IsNullOrEmpty(cfg.SkillEffectName) && cfg.SkillEffectName != "null")
        {
            // Skipped when the name is empty or the literal "null"; otherwise the effect shows
            // after SkillEffectPreTime.
            Singleton<EffectManager>.Instance.AddDeleyShowEffect(this.transform, cfg.SkillEffectName, EffectType.Non, cfg.SkillEffectPreTime, 0.0f);
        }
    }

    public virtual void OnDeath(uint killerID)
    {
        // Before the model loads, only the dead flag is stored.
        if (!m_blIsLoadFinished)
        {
            m_playerModelData.m_playerData.BDead = true;
            return;
        }

        BHTreeData.SetDead();

        //提示击杀信息
        if(killerID == PlayerMgr.HeroIDInRoom && Singleton<PlayerMgr>.Instance.m_hero != null)
        {
            // Only kills by the hero, while the hero exists, produce a message and the soul
            // effect.
            string msg = string.Empty;
            // In watching mode the message names the hero instead of addressing the viewer.
            if (Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.WATCHING)
                msg = Singleton<PlayerMgr>.Instance.m_hero.m_playerModelData.m_playerData.name + "成功击杀了" + m_playerModelData.m_playerData.name;
            else
                msg = "您成功击杀了" + m_playerModelData.m_playerData.name;
            if(Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.TEAM)
            {
                // In team mode, killing a teammate shows neither the message nor the soul effect.
                if (IsSameTeamWithHero())
                    return;
            }
            Singleton<PopMessageItemMgr>.Instance.ShowMsg(msg, PopType.Common);
            //灵魂特效移动
            Singleton<EffectManager>.Instance.OnCreateFlySoul(this, Singleton<PlayerMgr>.Instance.m_hero);
        }
    }

    public virtual void OnRelife(MsgRelife value)
    {
        // A revive before loading only clears the stored dead flag; position, behaviour tree and
        // effect are skipped.
        if(!m_blIsLoadFinished)
        {
            m_playerModelData.m_playerData.BDead = false;
            return;
        }
        // Revive coordinates use the same hundredths as spawn data.
        float x = value.Realposx / 100.0f;
        float z = value.Realposz / 100.0f;
        Vector3 pos = new Vector3(x, 0.0f, z);

        BHTreeData.ReLife();

        //复活时角色处于出生点
        this.position = pos;

        // Keeps the collision circle in step with the jump to the revive point.
        m_circle.m_vec3Center = pos;

        //重置行为树为Idle状态
        BHTreeMgr.ChangeSelectorByType(BHTreeSelectorType.Idle);

        //播放复活特效
        Singleton<EffectManager>.Instance.Add(this.transform, "pop_fuhuo", EffectType.Time, 2.0f);
    }

    public override bool IsSameTeamWithHero()
    {
        if (Singleton<BattleDataModel>.Instance.m_intBattleMode != BattleType.TEAM)
            return false;
        // Hero team 7 and tname 7 give true; outside team mode the result is always false.
        return PlayerMgr.HeroTeamID == m_playerModelData.m_playerData.tname;
    }

    public override void ShowHelpStatu(bool value)
    {
        // Help status changes only for the hero's teammates; for anyone else the call does
        // nothing.
        if (!IsSameTeamWithHero())
            return;

        _nameBarTool.SetHelpObjStatu(value);
        base.ShowHelpStatu(value);
    }
}
