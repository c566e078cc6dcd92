/*
 * Shows one server buff on a client fighter from its start message and config. OnBegin sets a
 * control action, binds an effect and enters the client state chosen by ClientStatus. OnEnd undoes
 * these steps in the same order, plays an end effect and then Dispose clears every reference.
 * m_player has to be assigned before OnBegin, because each step reads it.
 */
using UnityEngine;

public class BuffExec : System.IDisposable
{
    public BuffExec(usercmd.MsgStartBuff data, BuffConfig cfg)
    {
        m_buffCfg = cfg;
        m_buffDataModel = data;
    }

    public Fighter m_player { get; set; }

    public BuffConfig m_buffCfg { get; protected set; }

    public usercmd.MsgStartBuff m_buffDataModel {get;protected set;}

    public virtual void OnBegin()
    {
        // A positive BuffAction becomes its number as a string and is stored as control data,
        // which the control selector plays as the fighter's action.
        if (m_buffCfg.BuffAction > 0)
        {
            FighterCtrlDataModel dataMode = new FighterCtrlDataModel();
            dataMode.m_ctrlAction = m_buffCfg.BuffAction.ToString();
            m_player.BHTreeData.SetCtrlStatus(dataMode);
        }

        // An empty name and the literal text "null" both mean the buff has no effect.
        if (!string.IsNullOrEmpty(m_buffCfg.BuffEffect) && m_buffCfg.BuffEffect != "null")
        {
            Singleton<EffectManager>.Instance.AddBindUnitFx(m_player, this.m_player.transform, m_buffCfg.BuffEffect, EffectType.Non, 0f);
        }

        AddBuffClientStatu();
    }

    protected virtual void AddBuffClientStatu()
    {
        // ClientStatus values other than the three constants add no special state.
        switch(m_buffCfg.ClientStatus)
        {
            case BuffClientStatu.BUFF_STEALTH:
                DoAddStealth();
                break;
            case BuffClientStatu.BUFF_OUTOFCONTROL:
                DoAddOutOfControl();
                break;
            case BuffClientStatu.BUFF_DETENTION:
                DoAddDetention();
                break;
        }
    }

    protected virtual void DoAddStealth()
    {
        // Teammates of the hero get one stealth material and everyone else gets another.
        if (m_player.IsSameTeamWithHero())
        {  
            m_player.OnChangeMat("mat_fx_transflow02");
        }
        else
        {
            m_player.OnChangeMat("mat_fx_transflow01");
        }

        m_player.SetShadowActive(false);
        m_player.SetNameBarActive(false);
    }

    protected virtual void DoAddOutOfControl()
    {
        //控制断线
        if (m_player is Hero)
        {
            // Only the hero is switched to server-driven movement, so its move sequence follows
            // the server target instead of local input.
            m_player.m_moveForceByServer = true;
        }
    }

    protected virtual void DoAddDetention()
    {
        m_player.ShowHelpStatu(true);
    }

    public virtual void OnEnd(usercmd.MsgEndBuff msg)
    {
        if (m_buffCfg.BuffAction > 0)
        {
            // This clears whatever control data the fighter holds, even data that another buff set
            // later.
            m_player.BHTreeData.SetCtrlStatus(null);
        }

        if (!string.IsNullOrEmpty(m_buffCfg.BuffEffect) && m_buffCfg.BuffEffect != "null")
        {
            Singleton<EffectManager>.Instance.DeleteBindUnitFx(m_player, m_buffCfg.BuffEffect);
        }

        if (!string.IsNullOrEmpty(m_buffCfg.BuffEndEffect) && m_buffCfg.BuffEndEffect != "null")
        {
            Singleton<EffectManager>.Instance.Add(m_player.transform, m_buffCfg.BuffEndEffect, EffectType.Time, 0.65f);
        }

        //客户端特殊状态处理
        RemoveBuffClientStatu();

        // Dispose runs last because the steps above still read m_buffCfg and m_player.
        Dispose();
    }

    protected virtual void RemoveBuffClientStatu()
    {
        switch (m_buffCfg.ClientStatus)
        {
            case BuffClientStatu.BUFF_STEALTH:
                RemoveStealthStatu();
                break;
            case BuffClientStatu.BUFF_OUTOFCONTROL:
                RemoveOutOfCtlStatu();
                break;
            case BuffClientStatu.BUFF_DETENTION:
                RemoveDetention();
                break;
        }
    }

    protected virtual void RemoveStealthStatu()
    {
        m_player.OnChangeMat("Character");
        m_player.SetShadowActive(true);
        m_player.SetNameBarActive(true);
    }

    protected virtual void RemoveOutOfCtlStatu()
    {
        //解除控制状态
        if (m_player is Hero)
        {
            m_player.m_moveForceByServer = false;
        }
    }

    protected virtual void RemoveDetention()
    {
        m_player.ShowHelpStatu(false);
    }

    /// <summary>
    /// Empty per-frame hook, called by BuffMgr.Update.
    /// </summary>
    public virtual void Update()
    {
        
    }

    public virtual void Dispose()
    {
        this.m_player = null;
        this.m_buffDataModel = null;
        this.m_buffCfg = null;
    }
}
