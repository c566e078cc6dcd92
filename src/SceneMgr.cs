/*
 * Owns scene props and runs scene set-up, per-frame update and teardown across the managers. Props
 * from server lists are built through UnitFactory and stored by Uid. Removal messages dispose them
 * and, when the hero picked one up, apply bomb-count or power gains. InitScene, Update and Clear
 * call the managers in a fixed order.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

public class SceneMgr : Singleton<SceneMgr>
{
    private Dictionary<ulong, Prop> _dictProp = null;

    public SceneMgr()
    { 
        _dictProp = new Dictionary<ulong, Prop>();
    }

    public void CreateProp(List<MsgSceneItem> lst)
    {
        if (lst == null || lst.Count == 0)
        {
            return;
        }

        foreach (MsgSceneItem r in lst)
        {
            CreateProp(r);
        }
    }

    public void CreateProp(MsgSceneItem value)
    {
        if (value == null)
        {
            return;
        }

        // A repeated id replaces the old prop, which is disposed first.
        if (_dictProp.ContainsKey(value.id))
        {
            _dictProp[value.id].Dispose();
            _dictProp.Remove(value.id);
        }

        PropDataModel data = new PropDataModel(value);
        Prop prop = Singleton<UnitFactory>.Instance.CreateUnit<Prop, PropDataModel>(UnitType.Prop, data);
        _dictProp.Add(prop.Uid, prop);
    }

    public void RemoveProp(List<SItemDelInfo> items)
    {
        if (items == null || items.Count == 0)
        {
            return;
        }

        foreach (SItemDelInfo v in items)
        {
            // Unknown ids are logged and skipped; the rest of the list is still processed.
            if (!_dictProp.ContainsKey(v.id))
            {
                Debuger.LogWarning("[SceneMgr.RemoveProp() => 删除场景道具，ID：" + v.id + "未找到...]");
                continue;
            }

            Prop prop = _dictProp[v.id];
            if (v.eater == PlayerMgr.HeroIDInRoom)
            {
                int effectType = prop.m_propDataModel.m_propCfg.EffectType;
                bool blNeedMarkup = true;
                // Only bomb-count and bomb-power props change battle data and play the buff sound;
                // other effect types are removed silently.
                if (effectType == PropEffectType.ADD_BOMB_NUM)
                {
                    Singleton<BattleDataModel>.Instance.AddHeroBombNum(true, 0u);
                }
                else if (effectType == PropEffectType.ADD_BOMB_POWER)
                {
                    Singleton<BattleDataModel>.Instance.AddPowerNum();
                }
                else
                {
                    blNeedMarkup = false;
                }

                if (blNeedMarkup)
                {
                    SoundManager.instance.PlayEffectSound(SoundType.Buff);
                }
            }

            prop.Dispose();
            _dictProp.Remove(v.id);
        }
    }

    public void InitScene(uint mapID)
    {
        // Grid data reaches SceneInterface before the unit roots and fixed NPCs are made. FixedNpc
        // placement looks up A* nodes, and SceneUtils.AddUnit parents units under those roots.
        MapGridData gridData = Singleton<SceneGridCfgMgr>.Instance.GetSceneGridDataByMapID(mapID);
        Singleton<SceneInterface>.Instance.InitAStarData(gridData);
        Singleton<SceneUtils>.Instance.InitScene();
        Singleton<NpcMgr>.Instance.CreateFixedNpc(gridData);
        CollisionCheckMgr.Instance.Init();
        SoundManager.instance.PlayBack(SoundType.Bk);
        BulletMgr.Instance.Init();

        MaterialCacheMgr.Instance.Init();
    }

    public void Update()
    {
        // Server moves are applied before players, NPCs, bombs and bullets update in the same
        // frame.
        SrvMoveMgr.Instance.Update();
        Singleton<PlayerMgr>.Instance.Update();
        Singleton<NpcMgr>.Instance.Update();
        Singleton<BombMgr>.Instance.Update();
        BulletMgr.Instance.Update();
    }

    public void Clear()
    {
        Singleton<PlayerMgr>.Instance.Clear();
        Singleton<NpcMgr>.Instance.Clear();
        Singleton<SceneUtils>.Instance.ClearSceneData();
        Singleton<BombMgr>.Instance.Clear();
        // Props are disposed before the dictionary is emptied. Unit resources are cleared only
        // after every manager has released its units.
        foreach (Prop prop in _dictProp.Values)
            prop.Dispose();
        _dictProp.Clear();
        BulletMgr.Instance.Destroy();
        SoundManager.instance.PlayBack(SoundType.None);
        Singleton<GameUnitResPool>.Instance.ClearAllUnitRes();
        Singleton<BattleDataModel>.Instance.Clear();
    }
}
