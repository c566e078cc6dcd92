/*
 * Keeps one fighter's active buffs, keyed by the per-instance Id of the server message rather than
 * the config BuffId. Adding creates the buff through BuffFactory, binds it to the fighter and
 * begins it. Removing ends the buff and drops it, and Update ticks every buff each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuffMgr : System.IDisposable
{
    public BuffMgr(Fighter player) 
    {
        m_player = player;
        _dictBuffs = new Dictionary<uint, BuffExec>();
    }

    public Fighter m_player { get; private set; }

    //Buff管理
    private Dictionary<uint, BuffExec> _dictBuffs;

    /// <summary>
    /// True for any prop-change buff.
    /// </summary>
    public bool HasPropChangeBuff()
    {
        if (_dictBuffs.Count == 0)
        {
            return false;
        }

        Dictionary<uint, BuffExec>.ValueCollection buffDatas = _dictBuffs.Values;
        foreach (BuffExec buffExec in buffDatas)
        {
            if (buffExec.m_buffCfg.BuffType == BuffFactory.Buff_PropChange)
            {
                return true;
            }
        }
        return false;
    }

    public void OnAddBuff(usercmd.MsgStartBuff msg)
    {
        // A repeated start message for an Id already held is ignored, so OnBegin does not run
        // twice for one instance.
        if (_dictBuffs.ContainsKey(msg.Id))
        {
            return;
        }

        BuffExec buff = Singleton<BuffFactory>.Instance.CreateBuff(msg);

        if (buff == null)
        {
            // Unknown configs and unhandled buff types produce null and are dropped.
            return;
        }
        buff.m_player = m_player;
        _dictBuffs.Add(msg.Id, buff);

        buff.OnBegin();
    }

    public void OnRemoveBuff(usercmd.MsgEndBuff msg)
    {
        if (!_dictBuffs.ContainsKey(msg.Id))
        {
            Debuger.LogWarning("[BuffMgr.OnRemoveBuff() => 删除Buff,但未找到相应id:" + msg.Id + "的Buff..]");
            return;
        }

        _dictBuffs[msg.Id].OnEnd(msg);
        _dictBuffs.Remove(msg.Id);
    }


    public void Update()
    {
        if (_dictBuffs.Count > 0)
        {
            Dictionary<uint, BuffExec>.ValueCollection buffDatas = _dictBuffs.Values;
            foreach (BuffExec buffExec in buffDatas)
            {
                buffExec.Update();
            }
        }
    }

    //清空Buff
    public void ClearAllBuff()
    {
        if (_dictBuffs != null && _dictBuffs.Count > 0)
        {
            Dictionary<uint, BuffExec>.KeyCollection buffKeyDatas = _dictBuffs.Keys;
            foreach (uint buffId in buffKeyDatas)
            {
                // Only Dispose is called, not OnEnd, so the effects, materials and control states
                // set by the buffs are not reversed here.
                _dictBuffs[buffId].Dispose();
            }

            _dictBuffs.Clear();
        }
    }

    public void Dispose()
    {
        ClearAllBuff();
        // After Dispose the dictionary is null, so no other member may be called.
        _dictBuffs = null;
    }
}
