/*
 * Keeps a list of visual effects that end on a timer or when marked from outside, and drives them
 * each frame; it also has helpers that spawn a flying soul and attach one-off effects. Each Add
 * variant builds an EffectNode and appends it to the list; the node instantiates its prefab
 * through GameResMgr, either at once or after a delay. Update must be called every frame: live
 * nodes update themselves, while nodes marked dead are disposed and dropped in the same pass.
 * Unit-bound effects are also recorded in the unit's m_dicBindEffects so DeleteBindUnitFx can end
 * them by name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EffectNode : IDisposable
{
    public EffectType m_EffectType;
    public GameObject m_ObjEffect = null;
    private float m_fWaitTime = 0.0f;
    public bool m_bIsDead;
    private float _deleyShowTime;
    private string _effectName;    
    private Transform _effectParent;

    private bool _blLoadDisplayObject;

    public EffectNode() { }

    /// <summary>
    /// Both deadlines are absolute real times counted from this call. A node set at 100s with
    /// deleyTime 2 and time 3 creates its object once the 102s deadline is reached and, if it is of
    /// type Time, is marked dead at 103s, one second later.
    /// </summary>
    public virtual void Set(Transform parent, string effect, EffectType type, float deleyTime = 0.0f, float time = 0.0f)
    {
        m_EffectType = type;
        m_fWaitTime = Time.realtimeSinceStartup + time;
        _deleyShowTime = Time.realtimeSinceStartup + deleyTime;  
        _effectName = effect;
        _effectParent = parent;

        _blLoadDisplayObject = false;

        // A zero delay loads the prefab immediately; otherwise Update loads it once the delay
        // deadline is reached.
        if (deleyTime == 0)
        {
            CreateEffectDisplayObject();
        }
    }

    /// <summary>
    /// If the prefab is not found, m_ObjEffect stays null, but the node still counts as loaded and
    /// lives on without a visible object.
    /// </summary>
    private void CreateEffectDisplayObject()
    {
        _blLoadDisplayObject = true;

        m_ObjEffect = GameResMgr.Instance.GetNpcPrefabByName(_effectName);
        if (m_ObjEffect != null)
        {
            m_ObjEffect.transform.parent = _effectParent;
            m_ObjEffect.transform.localPosition = Vector3.zero;
            m_ObjEffect.transform.localEulerAngles = Vector3.zero;
            m_ObjEffect.transform.localScale = Vector3.one;
        }
    }

    /// <summary>
    /// Destroys the instantiated object at once and resets the timers, so the node holds no scene
    /// reference after removal.
    /// </summary>
    public void Dispose()
    {
        if (m_ObjEffect != null)
        {
            UnityEngine.Object.DestroyImmediate(m_ObjEffect);
            m_ObjEffect = null;
        }
        m_bIsDead = false;
        m_fWaitTime = 0;
        _deleyShowTime = 0.0f;

        _blLoadDisplayObject = false;
        _effectParent = null;
    }

    /// <summary>
    /// Only nodes of type Time end themselves here; other types stay alive until m_bIsDead is set
    /// from outside, as DeleteBindUnitFx does.
    /// </summary>
    public virtual void Update()
    {
        if (!_blLoadDisplayObject)
        {
            if (!SceneInterface.Instance.CheckTimeout(_deleyShowTime))
            {
                return;
            }

            CreateEffectDisplayObject();
        }

        if (m_EffectType == EffectType.Time && m_bIsDead == false && SceneInterface.Instance.CheckTimeout(m_fWaitTime))
        {
            m_bIsDead = true;
        }
    }
}

public class EffectManager: Singleton<EffectManager>
{
    private List<EffectNode> _EffectList;

    public EffectManager()
    {
        _EffectList = new List<EffectNode>();
    }

    public EffectNode Add(Transform parent, string effect, EffectType type, float time = 0)
    {
        EffectNode node = new EffectNode();
        node.Set(parent, effect, type, 0.0f, time);
        _EffectList.Add(node);
        return node;
    }

    public EffectNode AddDeleyShowEffect(Transform parent, string effect, EffectType type, float deleyTime, float time = 0)
    {
        EffectNode node = new EffectNode();
        node.Set(parent, effect, type, deleyTime, time);
        _EffectList.Add(node);
        return node;
    }

    public EffectNode AddBindUnitFx(UnitBase u, Transform parent, string effect, EffectType type, float time = 0)
    {
        EffectNode node = new EffectNode();
        node.Set(parent, effect, type, 0.0f, time);
        _EffectList.Add(node);

        // Only the first node per effect name is recorded on the unit; a second one with the same
        // name still plays, but DeleteBindUnitFx cannot reach it.
        if (!u.m_dicBindEffects.ContainsKey(effect))
        {
            u.m_dicBindEffects.Add(effect, node);
        }

        return node;
    }

    /// <summary>
    /// Marks the node dead rather than destroying it; the next manager Update disposes it and
    /// removes it from the list.
    /// </summary>
    public void DeleteBindUnitFx(UnitBase u, string effect)
    {
        if (u.m_dicBindEffects.ContainsKey(effect))
        {
            EffectNode node = u.m_dicBindEffects[effect];
            node.m_bIsDead = true;
            u.m_dicBindEffects.Remove(effect);
        }
    }

    public void Update()
    {
        if (_EffectList == null || _EffectList.Count == 0)
            return;

        for (int i = 0; i < _EffectList.Count; ++i)
        {
            if (!_EffectList[i].m_bIsDead)
            {
                _EffectList[i].Update();
            }
            else
            {
                // Removing at i shifts later nodes down, so the index is stepped back to visit the
                // next node.
                _EffectList[i].Dispose();
                _EffectList.RemoveAt(i);
                --i;
            }
        }
    }

    /// <summary>
    /// Disposes every node whatever its state, including nodes still waiting out their delay.
    /// </summary>
    public void Clear()
    {
        if (_EffectList.Count == 0)
        {
            return;
        }

        for (int i = 0; i < _EffectList.Count; i++ )
        {
            _EffectList[i].Dispose();
        }

        _EffectList.Clear();
    }

    /// <summary>
    /// Spawns the "linghun_" prefab for fromPlayer's role at fromPlayer and flies it toward
    /// toPlayer. With a null toPlayer the target stays at its default, so the caller sets m_kTarPos
    /// and calls Init again, as OnTestEmitSoul does.
    /// </summary>
    public GameObject OnCreateFlySoul(Player fromPlayer, Player toPlayer)
    {
        GameObject obj = GameResMgr.Instance.GetNpcPrefabByName("linghun_" + fromPlayer.m_playerModelData.m_roleCfg.Id);
        if (obj != null)
        {
            // Positions must be set before Init, which builds the waypoints from m_kStartPos and
            // m_kTarPos.
            Trajory traj = obj.AddComponent<Trajory>();
            if (traj != null)
            {
                traj.m_kStartPos = fromPlayer.position;
                if (toPlayer != null)
                {
                    traj.m_kTarPos = toPlayer.position;
                    traj.m_tarFighter = toPlayer;
                }
                traj.transform.position = traj.m_kStartPos;
                traj.Init();
            }
        }
        return obj;
    }

    public void OnCreateBindFx(GameObject obj, string name, bool bBind)
    {
        GameObject fx = GameResMgr.Instance.GetNpcPrefabByName(name);
        if (fx == null)
            return;

        // Bound effects are parented at zero local offset and follow obj; unbound ones are only
        // placed at obj's current position.
        if (bBind)
        {
            fx.transform.parent = obj.transform;
            fx.transform.localPosition = Vector3.zero;
        }
        else
        {
            fx.transform.position = obj.transform.position;
        }
    }

    public void OnTestEmitSoul()
    {
        Hero hero = PlayerMgr.Instance.m_hero;
        GameObject obj = OnCreateFlySoul(hero, null);
        if (obj != null)
        {
            Trajory traj = obj.GetComponent<Trajory>();
            if (traj != null)
            {
                // No target fighter is set here, so the soul ends at this point ten units ahead of
                // the hero and spawns no absorb effect on arrival.
                traj.m_kTarPos = hero.position + hero.transform.forward * 10.0f;
                traj.Init();
            }
        }
    }
}

public class EffectName
{
    public static readonly string Npc_Tips = "pop_fangkuai_tishi";
}
