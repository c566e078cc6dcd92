/*
 * Concrete behaviour tree selectors and the move sequence for a fighter. Each selector's DoCheck
 * reads FighterBHTreeData and returns itself when its state applies: control data set, dead, alive
 * and still, moving, or a skill id set. OnBegin plays the matching action and starts any child,
 * Update drives the child and OnEnd stops it. The move sequence either eases the fighter toward
 * the server target or moves it locally and reports its position.
 */
using UnityEngine;
using System;

public class BHTreeCtrlSelector : BHTreeSelectorBase
{
    public BHTreeCtrlSelector(Fighter fighter) : base(fighter) 
    {
        _selectorType = BHTreeSelectorType.Ctrl;
    }

    protected override void AddChild()
    {
        base.AddChild();

        _childList.Add(new BHTreeMoveSequence(_fighter));
    }

    public override BHTreeSelectorBase DoCheck()
    {
        // OnBegin relies on this check, because it reads m_ctrlAction from the control data
        // without a null test.
        if (_fighter.BHTreeData.m_ctrlDataModel != null)
        {
            return this;
        }
        return null;
    }

    public override void OnBegin()
    {
        //角色进入控制状态
        string action = _fighter.BHTreeData.m_ctrlDataModel.m_ctrlAction;
        if (action != null)
        {
            _fighter.PlayAction(action);
        }

        //如果角色移动中,则进入移动行为流
        if (_fighter.BHTreeData.IsMoving)
        {
            _childList[0].OnBegin();
        }
        base.OnBegin();
    }

    public override void Update()
    {
        if (_fighter.BHTreeData.IsMoving)
        {
            // If movement starts only after OnBegin, the child is driven without its OnBegin, so
            // the move starts without the immediate position report.
            _childList[0].Update();
        }
        // A move that stops under control is ended, so its last position is reported.
        else if (_childList[0].IsRunning)
        {
            _childList[0].OnEnd();
        }
        base.Update();
    }

    public override void OnEnd()
    {
        // Ending control also ends a move still running, which for client movement reports the
        // final position.
        if (_childList[0].IsRunning)
        {
            _childList[0].OnEnd();
        }
        base.OnEnd();
    }
}

public class BHTreeDeadSeletor : BHTreeSelectorBase
{
    private FrameTick _hideTransframeTick;

    public BHTreeDeadSeletor(Fighter fighter) : base(fighter) 
    {
        _selectorType = BHTreeSelectorType.Death;
    }

    public override BHTreeSelectorBase DoCheck()
    {
        if (_fighter.BHTreeData.m_blIsDead)
        {
            return this;
        }
        return base.DoCheck();
    }

    public override void OnBegin()
    {
        base.OnBegin();

        _fighter.PlayAction("3");
        if (_fighter is Hero)
        {
            // Only the hero gets the dead panel after 3.5 seconds, the death sound and the bomb
            // and power reset.
            _tick = new FrameTick(3.5f, OnShowDeadPanel, false, true);

            //死亡音效
            SoundManager.instance.PlayEffectSound(SoundType.Death);

            //重置主角炸弹数量和威力数量
            Singleton<BattleDataModel>.Instance.ReSetBombAndPowerNum();
        }
        // The 5 second tick calls an empty handler.
        _hideTransframeTick = new FrameTick(5f, OnRemovePlayer, false, true);
    }

    //角色死亡，不用显示，创建的时候已经不显示
    private void OnRemovePlayer()
    {
        
    }

    private void OnShowDeadPanel()
    {
        if(Singleton<BattleDataModel>.Instance.ShowDeadPanel)
        {
            Singleton<UIManager>.Instance.ShowUI(GamePanelResName.HeroDead, null);
        }
    }

    public override void Update()
    {
        if (_hideTransframeTick != null && _hideTransframeTick.Enabled)
        {
            _hideTransframeTick.Update();
        }
        base.Update();
    }

    public override void OnEnd()
    {
        // Ending before the ticks fire disposes them; for example, a revive within 3.5 seconds
        // shows no dead panel.
        if (_hideTransframeTick != null)
        {
            _hideTransframeTick.Dispose();
        }
        _hideTransframeTick = null;
        base.OnEnd();
    }
}

//角色默认闲置状态
public class BHTreeIdleSeletor : BHTreeSelectorBase
{
    float offsetTime = 0;

    bool _isMoveAction = true;
    bool _isIdleAction = true;

    public BHTreeIdleSeletor(Fighter fighter)
        : base(fighter)
    {
        _selectorType = BHTreeSelectorType.Idle;
    }

    public override BHTreeSelectorBase DoCheck()
    {
        // Idle also matches while control data or a skill id is set; only death and movement
        // exclude it.
        if (_fighter.BHTreeData.m_blIsDead)
        {
            return null;
        }

        if (_fighter.BHTreeData.IsMoving)
        {
            return null;
        }

        return this;
    }

    public override void OnBegin()
    {
        
        // A hero whose joystick is pushed but who is not yet moving plays action "2" instead of
        // "1".
        if (JoyStickMgr.Instance.m_joyStickMoved && _fighter == Singleton<PlayerMgr>.Instance.m_hero)
        {
            _fighter.PlayAction("2");
            _isMoveAction = true;
            _isIdleAction = false;
        }
        else
        {
            _fighter.PlayAction("1");
            _isMoveAction = false;
            _isIdleAction = true;
        }
        base.OnBegin();
    }

    public override void Update()
    {
        _fighter.UpdateTest();
        offsetTime += Time.deltaTime;
        // offsetTime only accumulates and wraps to zero after 0.4 seconds, and nothing else reads
        // it.
        if (offsetTime > 0.4f)
        {
            offsetTime = 0;

        }
        if ( JoyStickMgr.Instance.m_joyStickMoved && _fighter == Singleton<PlayerMgr>.Instance.m_hero)
        {
            // The flags make each action play once per switch; the early returns skip base.Update,
            // so the node status stays Start until the first switch.
            if (_isMoveAction)
            {
                return;
            }
            _fighter.PlayAction("2");
            _isMoveAction = true;
            _isIdleAction = false;
        }
        else
        {
            if (_isIdleAction)
            {
                return;
            }
            _fighter.PlayAction("1");
            _isMoveAction = false;
            _isIdleAction = true;
        }
        base.Update();
    }
}

public class BHTreeMoveSeletor : BHTreeSelectorBase
{
    public BHTreeMoveSeletor(Fighter fighter) : base(fighter) 
    {
        _selectorType = BHTreeSelectorType.Move;
    }

    protected override void AddChild()
    {
        base.AddChild();

        _childList.Add(new BHTreeMoveSequence(_fighter));
    }

    public override BHTreeSelectorBase DoCheck()
    {
        if (_fighter.BHTreeData.IsMoving)
        {
            return this;
        }
        return base.DoCheck();
    }

    public override void OnBegin()
    {
        _fighter.PlayAction("2");
        // OnBegin always begins the child move sequence, and Update runs it after the selector's
        // own tick.
        _currSequence = _childList[0] as BHTreeSquenceBase;
        _currSequence.OnBegin();
        base.OnBegin();
    }

    public override void Update()
    {
        base.Update();
        if (_currSequence != null)
        {
            _currSequence.Update();
        }
    }

    public override void OnEnd()
    {
        base.OnEnd();
        for (int i = 0; i < _childList.Count; i++)
        {
            _childList[i].OnEnd();
        }
    }
}

//目前释放技能不会有交接点
public class BHTreeSkillSelector : BHTreeSelectorBase
{
    SkillConfig _skillCfg;

    public BHTreeSkillSelector(Fighter fighter) : base(fighter) 
    {
        _selectorType = BHTreeSelectorType.Skill;
    }

    public override BHTreeSelectorBase DoCheck()
    {
        // The selector stays active until OnSkillActionEnd sets the skill id back to 0 after
        // SkillActTime.
        if (_fighter.BHTreeData.m_skillID > 0)
        {
            return this;
        }
        return null;
    }

    public override void OnBegin()
    {
        // SetSkillData stores only ids that have a config, so this lookup is expected to succeed.
        _skillCfg = SkillConfig.Get((int)_fighter.BHTreeData.m_skillID);
        _fighter.PlayAction(_skillCfg.SkillAction.ToString());
        // The tick lives in the base _tick, so the inherited Update advances it and OnEnd disposes
        // it.
        _tick = new FrameTick(_skillCfg.SkillActTime, OnSkillActionEnd, false, true);

        //播放放置炸弹技能,服务器强制设置速度为0(不再是8)
        //闪现技能不受控制
        if (_fighter.BHTreeData.m_skillID == 1005 && _fighter.m_moveBySever)
        {
            _fighter.BHTreeData.Stop();
        }

        base.OnBegin();
    }

    private void OnSkillActionEnd()
    {
        _fighter.BHTreeData.SetSkillData(0);
        _skillCfg = null;
    }
}

public class BHTreeMoveSequence : BHTreeSquenceBase
{
    float updateHeroMovePositionTimeOffset = 0;

    public BHTreeMoveSequence(Fighter fighter) : base(fighter) 
    {
 
    }

    private Vector3 _vectNetPos;
    private Vector3 _vectCurPos;
    private float _flDistance;

    private Vector3 _lastMoveDir = Vector3.zero;
    private Vector3 _veloce = Vector3.zero;

    public override void OnBegin()
    {
        base.OnBegin();

        _lastMoveDir = Vector3.zero;

        //服务器确定位置的
        if (_fighter.m_moveBySever || _fighter.m_moveForceByServer)
        {
            // Server-driven fighters chase the server target; others move locally and report at
            // once, restarting the report timer.
            DoMove();
        }
        else
        {
            //和服务器同步的移动
            updateHeroMovePositionTimeOffset = 0;
            _fighter.ReportMovePosition();
            DoClientMove();
        }
    }

    private void DoMove()
    {
        _vectNetPos = _fighter.BHTreeData.m_vectSvrTargetPos;
        _vectCurPos = _fighter.position;
        _flDistance = Vector3.Distance(_vectCurPos, _vectNetPos);

        Vector3 dir = _vectNetPos - _vectCurPos;
        dir.Normalize();

        //移动过去
        float moveOffset = _fighter.BHTreeData.m_fMoveSpeed * Time.deltaTime;

        // Far gaps close by a fixed share: at 0.02 seconds per frame, 8 times 0.02 gives 16% of
        // the gap per frame.
        if (_flDistance >= 5f)
        {
            _fighter.position = Vector3.Lerp(_vectCurPos, _vectNetPos, 8 * Time.deltaTime);
        }


        else if (_flDistance > 0.15f)
        {
            // Both middle ranges use speed times frame time as the share, for example 6 times 0.02
            // gives 12% of the gap.
            _fighter.position = Vector3.Lerp(_vectCurPos, _vectNetPos, moveOffset);
        }
        else if (_flDistance > 0.02f)
        {
            _fighter.position = Vector3.Lerp(_vectCurPos, _vectNetPos, moveOffset);
        }
        else if (_fighter.BHTreeData.m_blSrvStop)
        {
            // Within 0.02 units the fighter snaps to the target only once the server has sent
            // stop; otherwise it stays where it is.
            _fighter.position = _vectNetPos;
            _fighter.BHTreeData.Stop();
        }
    }

    public void DoClientMove()
    {
        //碰撞后移动
        _lastMoveDir = _fighter.BHTreeData.m_blIsSrvCollision ? _fighter.BHTreeData.m_vectCollisionMoveDir : _fighter.BHTreeData.m_vectNormalMoveDir;

        // At MoveSpeed 6 and 0.02 seconds, a unit direction moves the fighter 0.12 units.
        _fighter.position += _lastMoveDir * Time.deltaTime * _fighter.MoveSpeed;

        _fighter.UpdateTest();

        updateHeroMovePositionTimeOffset += Time.deltaTime;
        // Reports are throttled to one after more than 0.1 seconds, about every sixth or seventh
        // frame at 60 frames per second.
        if (updateHeroMovePositionTimeOffset > 0.1)
        {
            _fighter.ReportMovePosition();

            updateHeroMovePositionTimeOffset = 0;
        }
    }

    public override void Update()
    {
        base.Update();

        //服务器确定位置的
        if (_fighter.m_moveBySever || _fighter.m_moveForceByServer)
        {
            // The mode is checked each frame, so a buff that switches a hero to server control
            // changes its movement mid-run.
            DoMove();
        }
        else
        {
            //和服务器位置无关
            DoClientMove();
        }
    }

    public override void OnEnd()
    {
        base.OnEnd();

        _fighter.UpdateTest();

        // Only client movement sends a final position report.
        if (!_fighter.m_moveBySever && !_fighter.m_moveForceByServer)
        {
            _fighter.ReportMovePosition();
        }
    }
}


/// <summary>
/// Stores the fighter for sequences, and DoCheck returns null unless overridden.
/// </summary>
public class BHTreeSquenceBase : BHTreeNodeBase
{
    protected Fighter _fighter;
    public BHTreeSquenceBase(Fighter fighter) 
    {
        _fighter = fighter;
    }

    public virtual BHTreeSquenceBase DoCheck()
    {
        return null;
    }
}
