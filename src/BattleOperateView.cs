/*
 * Drives the battle control overlay: two skill buttons, each wrapped in a BattleSkillCtrlItem, a
 * bomb button, join and exit buttons for spectators, and a joystick. InitView looks up these
 * children by name, wires their click handlers and attaches the joystick. AddEvent and RemoveEvent
 * subscribe to hero death and detention events. Detention shows disable overlays, which the click
 * handlers check before acting. Show switches which controls are visible by battle mode, and
 * refreshes the skill buttons only outside watching mode.
 */
using UnityEngine;

public class BattleOperateView : UIBaseView
{
    BattleSkillCtrlItem _skill1Item;
    BattleSkillCtrlItem _skill2Item;
    GameObject _pushBombBtn;
    GameObject _joinMathBtn;
    GameObject _exitMathBtn;

    GameObject _pushDisableObj;

    public BattleOperateView()
    {

    }

    protected override void InitView()
    {
        // The index picks which local skill slot RefreshSkill reads and which shortcut-cast events
        // this button answers.
        _skill1Item = new BattleSkillCtrlItem(1);
        _skill1Item.SetDisplayObject(_opLogicBase.GetGameObject("Button_skill1"));

        _skill2Item = new BattleSkillCtrlItem(2);
        _skill2Item.SetDisplayObject(_opLogicBase.GetGameObject("Button_skill2"));

        _pushBombBtn = _opLogicBase.GetGameObject("Button_Release");
        _joinMathBtn = _opLogicBase.GetGameObject("Button_Play");
        _exitMathBtn = _opLogicBase.GetGameObject("Button_Exit");

        _pushDisableObj = _opLogicBase.GetGameObject("GameObj_ReleaseDisable");

        // Handlers are assigned with "=", so each replaces whatever click handler the listener
        // held before.
        UIEventListener.Get(_pushBombBtn).onClick = this.OnPushBomb;
        UIEventListener.Get(_joinMathBtn).onClick = this.OnJoinMath;
        UIEventListener.Get(_exitMathBtn).onClick = this.OnExitWath;
        InitJoyStick();
    }

    void OnJoinMath(GameObject go)
    {
        // Joins the battle currently being watched, identified by the watched uid held in
        // BattleDataModel.
        NetworkUpdater.instance.login(LocalDataManager.PlayerName, BattleType.JOIN, Singleton<BattleDataModel>.Instance.m_ulongWatchUID, 0, false);
    }

    void OnExitWath(GameObject go)
    {
        // Leaving spectating opens the login panel, closes the battle UI and moves the stage
        // machine back to Login.
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Login);
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.BattleUI);
        Singleton<GameStageMachine>.Instance.ChangeStage(GameStageMachine.StageType.Login);
    }

    void InitJoyStick()
    {
        // The joystick component goes on the "Mask" object; its stick transform and UI panel come
        // from the "Stick" and "TouchControl" children.
        GameObject joyMask = _opLogicBase.GetGameObject("Mask");
        GameObject go = _opLogicBase.GetGameObject("TouchControl");
        GameObject stickGameObj = _opLogicBase.GetGameObject("Stick");
        JoyStickMgr joystick = joyMask.AddComponent<JoyStickMgr>();
        joystick.StickTF = stickGameObj.transform;
        joystick.mUIPanel = go.GetComponent<UIPanel>();
    }

    void OnPushBomb(GameObject go)
    {
        // The release-disable overlay is active while the hero is detained, so a visible overlay
        // swallows the bomb click.
        if (_pushDisableObj.activeInHierarchy)
        {
            return;
        }

        // Without a hero the click does nothing.
        if (Singleton<PlayerMgr>.Instance.m_hero != null)
        {
         
            Singleton<PlayerMgr>.Instance.m_hero.ReqBomb();
        }
    }

    protected override void AddEvent()
    {
        // RemoveEvent must remove these same two handlers, or the listeners would outlive the
        // view.
        EventDispatcher.Instance.AddEventListener(BattleEvent.Hero_Death, OnHeroDeath);
        EventDispatcher.Instance.AddEventListener(BattleEvent.HERO_ONDETENTION_STATU, OnHeroDetentionChange);
    }

    protected override void RemoveEvent()
    {
        EventDispatcher.Instance.RemoveEventListener(BattleEvent.Hero_Death, OnHeroDeath);
        EventDispatcher.Instance.RemoveEventListener(BattleEvent.HERO_ONDETENTION_STATU, OnHeroDetentionChange);
    }

    void OnHeroDetentionChange(BaseEvent e)
    {
        // Events that are not BattleEvent carry no detention flag and are ignored.
        var pData = e as BattleEvent;
        if (pData == null)
        {
            return;
        }
        // One flag drives both skill overlays and the bomb overlay together, so all three lock and
        // unlock at once.
        _skill1Item.ChangeDisableStatu(pData.m_blIsOnDetention);
        _skill2Item.ChangeDisableStatu(pData.m_blIsOnDetention);
        _pushDisableObj.SetActive(pData.m_blIsOnDetention);
    }

    void OnHeroDeath(BaseEvent evt)
    {
        // On death both skill buttons drop any running cooldown, which hides their bars and stops
        // their timers.
        _skill1Item.ClearSkillCD();
        _skill2Item.ClearSkillCD();
    }

    public override void Show(object arg = null)
    {
        base.Show(arg);
        // Watching hides the skill and bomb buttons and shows join and exit. Each SetActive is
        // guarded by the current state, so only controls in the wrong state are touched.
        if (Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.WATCHING)
        {
            if (_skill1Item.DisplayObject.activeSelf)
            {
                _skill1Item.DisplayObject.SetActive(false);
            }
            if (_skill2Item.DisplayObject.activeSelf)
            {
                _skill2Item.DisplayObject.SetActive(false);
            }
            if (!_exitMathBtn.activeSelf)
            {
                _exitMathBtn.SetActive(true);
            }
            if (!_joinMathBtn.activeSelf)
            {
                _joinMathBtn.SetActive(true);
            }
            if (_pushBombBtn.activeSelf)
            {
                _pushBombBtn.SetActive(false);
            }
        }
        else
        {
            if (!_skill1Item.DisplayObject.activeSelf)
            {
                _skill1Item.DisplayObject.SetActive(true);
            }
            if (!_skill2Item.DisplayObject.activeSelf)
            {
                _skill2Item.DisplayObject.SetActive(true);
            }
            if (!_pushBombBtn.activeSelf)
            {
                _pushBombBtn.SetActive(true);
            }
            if (_exitMathBtn.activeSelf)
            {
                _exitMathBtn.SetActive(false);
            }
            if (_joinMathBtn.activeSelf)
            {
                _joinMathBtn.SetActive(false);
            }
            // RefreshSkill reloads a skill's config and icon only when the slot's skill has
            // changed.
            this._skill1Item.RefreshSkill();
            this._skill2Item.RefreshSkill();

        }
    }
}
