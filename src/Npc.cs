/*
 * Clickable scene NPC built from an NpcDataModel. When the data asks for a warning, a pooled tip
 * effect is parented to the unit and a FrameTick delays the real model; otherwise the model loads
 * at once. Each frame it follows a bound bullet or eases toward the target set by MoveTo, and
 * keeps its collision circle centred on its position.
 */
using System;
using UnityEngine;

////场景上可点击触发的 => NPC卡牌，可点击触发的场景机关
public class Npc:FixedNpc
{
    GameObject _warnResModel;//警示


    FrameTick _warnFrameTick;
    public NpcDataModel m_npcDataModel
    {
        get;
        private set;
    }

    public Npc(UnitType type)
        :base(type)
    { }

    public override void InitData<T>(T arg)
    {
        m_npcDataModel = arg as NpcDataModel;
        // Also fills the base class's fixed-NPC model so inherited code sees the same data.
        m_fixedNpcDataModel = m_npcDataModel;
        InitBase();

        if (m_npcDataModel.m_blNeedWarning)
        {
            _warnResModel = Singleton<GameUnitResPool>.Instance.GetUnitRes(EffectName.Npc_Tips);
            _warnResModel.transform.parent = this.transform;
            // The tick, advanced in Update, drives OnWarnFinished, which returns the tip to the
            // pool and loads the real model.
            _warnFrameTick = new FrameTick(1.5f, OnWarnFinished, false, true);
        }
        else
            LoadModel();

        m_blCanExplode = true;
        _uid = m_npcDataModel.m_msgObj.id;
        // The target starts at the born position, so nothing moves until MoveTo or a bullet
        // changes it.
        _moveTargetPosition = m_bornPosition;
    }
    protected override void LoadModel()
    {
        base.LoadModel();
        _uid = m_npcDataModel.m_msgObj.id;
    }

    void OnWarnFinished()
    {
        // The tick is disposed and nulled first, so Update stops advancing it.
        _warnFrameTick.Dispose();
        _warnFrameTick = null;
        Singleton<GameUnitResPool>.Instance.ReturnUnitRes(EffectName.Npc_Tips, _warnResModel);
        _warnResModel = null;
        LoadModel();
    }



    Vector3 _moveTargetPosition;
    public override void Update()
    {
        base.Update();
        if(_warnFrameTick != null && _warnFrameTick.Enabled)
            _warnFrameTick.Update();
        // While thrown, the unit follows its bullet and stays where the bullet lands.
        if (m_bindBullet != null)
        {
            UpdateBindBullet();
            _moveTargetPosition = position;
        }
        else if (m_blCanExplode && !object.Equals(position, _moveTargetPosition))
        {
            // The step is 25 * deltaTime of the remaining distance; at 60 fps that is about 0.42
            // per frame, and at low frame rates Lerp clamps it to 1 so the unit snaps.
            position = Vector3.Lerp(position, _moveTargetPosition, 25 * Time.deltaTime);
        }
        if(m_circle != null)
            m_circle.m_vec3Center = position;
    }

    public void MoveTo(Vector3 targetPos,int cellX,int cellZ)
    {
        // Only the grid node changes at once; the position eases toward targetPos in Update.
        m_astarNode = Singleton<SceneInterface>.Instance.GetAStarNode(cellX, cellZ);
        _moveTargetPosition = targetPos;
    }
}
