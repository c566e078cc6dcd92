/*
 * Runs the battle screen: BattlePanel finds its child views on named scene objects in Init, then
 * on ShowUI subscribes to battle events and starts a one-second timer, and on CloseUI
 * unsubscribes. Handlers read current values from singleton models such as BattleDataModel,
 * BallCmdModel and PlayerMgr; only a few BattleEvent flags are read from the events themselves.
 * BattleRankView builds ten RankItem rows once and refills them from the top-player list, stacking
 * the player's own row and the watcher count beneath the list. BombAndPowerView shows the bomb
 * count sprite and up to three power slots, animating increases. WatchPlayerExitLogicView counts
 * down from three and then sends the game back to the Login stage.
 */
using UnityEngine;
using System.Collections.Generic;
using usercmd;

#region BattlePanel

/// <summary>
/// Init must run before ShowUI, since ShowUI uses the views and labels created here without null
/// checks, apart from the bomb and power view.
/// </summary>
public class BattlePanel : UIbase
{
    /// <summary>
    /// Handle of the repeating clock-label timer; 0 means none has been added yet.
    /// </summary>
    private uint _timerID;
    private UILabel _timeLabel;
    private BombAndPowerView _bombAndPowerView;
    private BattleRankView _rankView;
    private BattleOperateView _operateView;
    private WatchPlayerExitLogicView _exitView;
    private UILabel _pingLabel;
    private UISprite _pingSprite;
    private MicView _micView;
    private TeamArrowView _teamArrowView;

    /// <summary>
    /// Colour for ping below 100 ms; NetStatColor1 is used from 100 to 199 ms and NetStatColor2
    /// from 200 ms up.
    /// </summary>
    public static Color NetStatColor0 = new Color(0.402343750f, 0.898437500f, 0, 1);

    public static Color NetStatColor1 = new Color(0.910156250f, 0.812500000f, 0, 1);

    public static Color NetStatColor2 = new Color(0.878906250f, 0.125000000f, 0, 1);
	
	public override void Init()
	{
		base.Init();
        isFilm = true;
		_timeLabel = _OPLogicBase.GetComponent<UILabel>("Label_Time");
		
		_bombAndPowerView = new BombAndPowerView();
		_bombAndPowerView.SetDisplayObject(_OPLogicBase.GetGameObject("Power"));
		
		_rankView = new BattleRankView();
		_rankView.SetDisplayObject(_OPLogicBase.GetGameObject("Sprite_RankingList"));
		
		_operateView = new BattleOperateView();
		_operateView.SetDisplayObject(_OPLogicBase.GetGameObject("OperateLogic"));
		
		_pingLabel = _OPLogicBase.GetComponent<UILabel>("Label_Ping");
		_pingSprite = _OPLogicBase.GetComponent<UISprite>("Sprite_Ping");
		
		// Paints the ping readout once, right after its label and sprite are found; the handler
		// ignores its event argument, so null is enough.
		OnPingChange(null);
		
		_exitView = new WatchPlayerExitLogicView();
		_exitView.SetDisplayObject(_OPLogicBase.GetGameObject("Sprite_WatchExit"));
		
		// Mic
		GameObject micViewGameObj = _OPLogicBase.GetGameObject("GameObj_Mic");
		// Reuses a MicView already on the object and adds one only if absent, so the object ends
		// up with exactly one.
		_micView = micViewGameObj.GetComponent<MicView>();
		if(_micView == null){
			_micView = micViewGameObj.AddComponent<MicView>();
		}
		
        //TeamArrow
        GameObject arrowGameObj = _OPLogicBase.GetGameObject("GameObj_Arrow");
        _teamArrowView = arrowGameObj.GetComponent<TeamArrowView>();
        if (_teamArrowView == null)
        {
            _teamArrowView = arrowGameObj.AddComponent<TeamArrowView>();
        }
	}
	
	
    /// <summary>
    /// Reads the latest ping from BallCmdModel, truncates it to int and colours both the sprite and
    /// the label by band; for example, 150 gives NetStatColor1 and the text "150ms". Only the label
    /// is null-checked, and the sprite is written in the same branch.
    /// </summary>
    private void OnPingChange(BaseEvent evt)
    {
        if(_pingLabel != null)
        {
            int pingTime = (int)Singleton<BallCmdModel>.Instance.m_pingTime;
            if (pingTime < 100)
            {
                _pingSprite.color = NetStatColor0;
                _pingLabel.color = NetStatColor0;
            }
            else if (pingTime < 200)
            {
                _pingSprite.color = NetStatColor1;
                _pingLabel.color = NetStatColor1;
            }
            else
            {
                _pingSprite.color = NetStatColor2;
                _pingLabel.color = NetStatColor2;
            }

            _pingLabel.text = pingTime + "ms";
        }
    }

    /// <summary>
    /// Each listener here has a matching removal in RemoveEvent, and both must use the same method
    /// references, or the removal fails to match.
    /// </summary>
    void AddEvent()
    {
		EventDispatcher.Instance.AddEventListener(BattleEvent.Refresh_TopPlayers, OnRefreshTopPlayers);
		EventDispatcher.Instance.AddEventListener(BattleEvent.Ping_Change, OnPingChange);
        EventDispatcher.Instance.AddEventListener(BattleEvent.View_Exit_Match,OnViewedExitMatch);
        EventDispatcher.Instance.AddEventListener(BattleEvent.Watcher_Change, OnWatcherChange);
        // Deleting any earlier timer first keeps a second ShowUI without a CloseUI from running
        // two clock timers.
        if (_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
		_timerID = TimerHeap.AddTimer(0, 1000, OnUpdateTime);
    }

    /// <summary>
    /// Called from CloseUI; without it the panel's handlers keep running on events after the panel
    /// is closed.
    /// </summary>
    void RemoveEvent()
    {
		EventDispatcher.Instance.RemoveEventListener(BattleEvent.Refresh_TopPlayers, OnRefreshTopPlayers);
		EventDispatcher.Instance.RemoveEventListener(BattleEvent.Ping_Change, OnPingChange);
        EventDispatcher.Instance.RemoveEventListener(BattleEvent.View_Exit_Match, OnViewedExitMatch);
        EventDispatcher.Instance.RemoveEventListener(BattleEvent.Watcher_Change, OnWatcherChange);
        if (_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
    }

    /// <summary>
    /// Formats the remaining battle time from BattleDataModel.GetLastTime through
    /// QQMath.GetCountTime, once per timer tick and on demand.
    /// </summary>
    private void OnUpdateTime()
    {
        _timeLabel.text = QQMath.GetCountTime(Singleton<BattleDataModel>.Instance.GetLastTime());
    }

    /// <summary>
    /// A top-player refresh also updates the clock, so both change in the same frame.
    /// </summary>
    private void OnRefreshTopPlayers(BaseEvent evt)
    {
        OnUpdateTime();
        _rankView.RefreshRankData();
    }

    //观战人数刷新
    void OnWatcherChange(BaseEvent evt)
    {
        _rankView.RefreshWatcher();
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        // Only uiName reaches the base class; arg is passed on to the operate view alone.
        base.ShowUI(uiName);
        AddEvent();
        // Fills the clock, rankings and bomb and power display immediately, so the panel does not
        // wait for the first timer tick or event.
        OnUpdateTime();
        _rankView.RefreshRankData();
        if (_bombAndPowerView != null)
        {
            _bombAndPowerView.OnInitHeroPowerAndBomb();
        }
        _operateView.Show(arg);

        // The team arrow is shown only in TEAM mode and is hidden again for any other mode on each
        // show.
        if (Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.TEAM)
        {
            _teamArrowView.Show();
        }
        else
        {
            _teamArrowView.Hide();
        }

    }

    /// <summary>
    /// Starts the exit countdown when the watched match ends; a missing view is logged and ignored.
    /// </summary>
    void OnViewedExitMatch(BaseEvent evt)
    {
        if (_exitView == null)
        {
            Debuger.LogWarning("[BattlePanel.OnViewedExitMatch() => 退出观战提示界面为null..]");
            return;
        }

        _exitView.Show();
    }

    public override void CloseUI()
    {
        base.CloseUI();
        RemoveEvent();
    }
}

#endregion

#region WatchPlayerExitLogicView(观战退出确认界面展现逻辑)
/// <summary>
/// Countdown overlay: Show starts a one-second timer, and when the count reaches zero the view
/// tears down the battle UI and returns to login.
/// </summary>
class WatchPlayerExitLogicView : UIBaseView
{
    private UILabel _labelCDTime = null;
    private uint _timerID = 0;
    /// <summary>
    /// Seconds left; set to 3 in Show and decremented once per tick.
    /// </summary>
    private uint _exitTime = 0;


    public WatchPlayerExitLogicView()
        : base()
    {
    }

    protected override void InitView()
    {
        // The label is looked up before base.InitView runs.
        _labelCDTime = this._opLogicBase.GetComponent<UILabel>("Label_ExitCDTime");
        base.InitView();
    }

    public override void Show(object arg = null)
    {
        // Ticks show 3, 2, 1 and then 0, and the tick that finds 0 leaves the match, so the exit
        // comes on the fourth tick.
        base.Show(arg);

        if (_timerID > 0)
        {
            TimerHeap.DelTimer(_timerID);
        }
        // Any timer left from an earlier Show is deleted first, so only one countdown ever runs.
        // The first tick comes at once and shows 3.
        _timerID = TimerHeap.AddTimer(0, 1000, OnExitTimeUpdate);

        _exitTime = 3;
        this.DisplayObject.SetActive(true);
        // Passes false to the camera manager's follow toggle while the countdown is shown.
        Singleton<CameraMgr>.Instance.StopOrContinueFollow(false);

        _labelCDTime.text = _exitTime.ToString();
    }

    void OnExitTimeUpdate()
    {
        _labelCDTime.text = _exitTime.ToString();
        if (_exitTime <= 0)
        {
            OnExitWatchMatch();
            return;
        }

        // _exitTime is unsigned. The check above returns at 0, so this never decrements below
        // zero.
        _exitTime--;
    }

    /// <summary>
    /// The timer is deleted first so no further ticks arrive. The Login panel is then opened before
    /// BattleUI is closed and the stage machine is switched to Login.
    /// </summary>
    void OnExitWatchMatch()
    {
        TimerHeap.DelTimer(_timerID);
        this.DisplayObject.SetActive(false);
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Login);
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.BattleUI);
        Singleton<GameStageMachine>.Instance.ChangeStage(GameStageMachine.StageType.Login);
    }
}
#endregion

#region 战斗界面排行榜视图
/// <summary>
/// One ranking row bound to a prefab instance; its 1-based rank is fixed at construction and only
/// the name and kill count change afterwards.
/// </summary>
class RankItem 
{
    private GameObject _firstTitleBG; //第一 前三名排行背景
    private GameObject _secondTitleBG; //第二
    private GameObject _thirdTitleBG; //第三

    private UILabel _userNameLabel; //玩家姓名
    private UILabel _killerCountLabel; //击杀个数
    private UILabel _rankLabel;
    private GameObject _displayObj;
    /// <summary>
    /// Set only by ShowOrHide; SetData reactivates the row while this is false but does not set it.
    /// </summary>
    private bool _blIsShow;
    public RankItem(GameObject displayObj,uint index)
    {
        _displayObj = displayObj;
        Init(index);
		_blIsShow = false;
    }


    /// <summary>
    /// Only ranks 1, 2 and 3 switch on a medal background; other rows leave those children as the
    /// prefab has them.
    /// </summary>
    private void Init(uint index)
    {
        Transform display = _displayObj.transform;
        _firstTitleBG = display.Find("1St").gameObject;
        _secondTitleBG = display.Find("2St").gameObject;
        _thirdTitleBG = display.Find("3St").gameObject;
        _userNameLabel = display.Find("Label_RankingList").GetComponent<UILabel>();
        _killerCountLabel = display.Find("Label_KillCount").GetComponent<UILabel>();
        _rankLabel = display.Find("Label_Ranking").GetComponent<UILabel>();
        if (index == 1)
        {
            _firstTitleBG.SetActive(true);
        }
        else if (index == 2)
        {
            _secondTitleBG.SetActive(true);
        }
        else if (index == 3)
        {
            _thirdTitleBG.SetActive(true);
        }
        _rankLabel.text = index.ToString();
    }

    /// <summary>
    /// In TEAM mode the name comes straight from the message. Otherwise the local Player's name is
    /// preferred, with the message name as a fallback, and the hero's own row is wrapped in NGUI
    /// [u] tags, so a hero named Ann shows as "[u]Ann[/u]".
    /// </summary>
    public void SetData(usercmd.MsgPlayer value)
    {
        BattleDataModel m = Singleton<BattleDataModel>.Instance;
        _killerCountLabel.text = value.KillNum.ToString();

        string name = string.Empty;
        if (m.m_intBattleMode == BattleType.TEAM)
        {
            name = value.name;
        }
        else
        {
            Player player = Singleton<PlayerMgr>.Instance.GetPlayer(value.Id);
            string n = player == null ? value.name : player.m_playerModelData.m_playerData.name;
            name = value.Id == PlayerMgr.HeroIDInRoom ? "[u]" + n + "[/u]" : n;
        }

        _userNameLabel.text = name;
        if (!_blIsShow)
            _displayObj.SetActive(true);
    }

    /// <summary>
    /// Used to hide rows beyond the current number of top players.
    /// </summary>
    public void ShowOrHide(bool isShow)
    {
        _displayObj.SetActive(isShow);
        _blIsShow = isShow;
    }
}

/// <summary>
/// Ranking panel: ten reusable rows, a background sized to the filled rows, and, outside TEAM mode,
/// a self row and a watcher label placed below it.
/// </summary>
public class BattleRankView : UIBaseView
{
    private GameObject _rankItemPrefab;
    private GameObject _selfRankObj;
    private GameObject _watchObj;

    private UISprite _rankItemBG;
    private UILabel _watchLabel;
    private UILabel _selfRankLabel; //玩家排名
    private UILabel _selfNameLabel; //玩家名字
    private UILabel _selfKillLabel; //击杀个数
    private UIGrid _rankItemGrid;

    /// <summary>
    /// Height in UI units of one row, used to size the background.
    /// </summary>
    private const int fixedHeight = 30;

    private List<RankItem> _lstRankItem;
    public BattleRankView()
        : base()
    { }


    protected override void InitView()
    {
        base.InitView();
        _rankItemPrefab = this._opLogicBase.GetGameObject("RankItem");
        _selfRankObj = this._opLogicBase.GetGameObject("SelfRankItem");
        _watchObj = this._opLogicBase.GetGameObject("Sprite_Audience");

        _rankItemBG = this._opLogicBase.GetComponent<UISprite>("Sprite_BackGround");
        _watchLabel = this._opLogicBase.GetComponent<UILabel>("Watch_NumLabel");
        _selfRankLabel = this._opLogicBase.GetComponent<UILabel>("Self_RankLabel");
        _selfNameLabel = this._opLogicBase.GetComponent<UILabel>("Self_NameLabel");
        _selfKillLabel = this._opLogicBase.GetComponent<UILabel>("Self_KillLabel");
        _rankItemGrid = this._opLogicBase.GetComponent<UIGrid>("RankGrid");

        _lstRankItem = new List<RankItem>();

        RankItem item;
        GameObject obj;
        // Ten rows, ranked 1 to 10; RefreshRankData also loops and caps at 10, so both counts must
        // change together.
        for (uint i = 0; i < 10; i++)
        {
            obj = NGUITools.AddChild(_rankItemGrid.gameObject, _rankItemPrefab);
            item = new RankItem(obj, i + 1);
            _lstRankItem.Add(item);
        }

        // Lays out the newly added children in the grid.
        _rankItemGrid.Reposition();
    }

    //刷新观战人数
    public void RefreshWatcher()
    {
        BattleDataModel battleData = Singleton<BattleDataModel>.Instance;

        // When m_intWatchMeNum is above zero, it is appended in brackets; for example, 5 and 2
        // give "观看人数：5(2)".
        if (battleData.m_intWatchMeNum > 0)
        {
            _watchLabel.text = "观看人数：" + battleData.m_intWatchNum.ToString() + "(" + battleData.m_intWatchMeNum.ToString() + ")";
               
        }
        else
        {
            _watchLabel.text = "观看人数：" + battleData.m_intWatchNum.ToString();
        }
    }

    //刷新数据列表
    public void RefreshRankData()
    {
        BattleDataModel mgr = Singleton<BattleDataModel>.Instance;
        List<MsgPlayer> lstTopPlayer = mgr.m_lstTopPlayers;
        // A null list returns early and leaves every row as it was; an empty list hides all rows
        // and the background.
        if (lstTopPlayer == null)
        {
            return;
        }
        //设置排行榜数据
        for (int i = 0; i < 10; i++)
        {
            if (i < lstTopPlayer.Count)
            {
                _lstRankItem[i].SetData(lstTopPlayer[i]);
            }
            else
            {
                // Rows past the list's end are hidden; any entries after the tenth are ignored.
                _lstRankItem[i].ShowOrHide(false);
            }
        }

        if (lstTopPlayer.Count == 0)
        {
            _rankItemBG.gameObject.SetActive(false);
        }
        else
        {
            _rankItemBG.gameObject.SetActive(true);
            // Example: 4 players give a background height of 4*30+10=130, and 12 players are
            // capped at 10 rows, giving 310.
            int itemCount = lstTopPlayer.Count > 10 ? 10 : lstTopPlayer.Count;
            _rankItemBG.height = (itemCount * fixedHeight) + 10;
        }

        // The Y coordinate just below the background; it uses the current height, which an empty
        // list leaves unchanged.
        float autoHeight = _rankItemBG.transform.localPosition.y - _rankItemBG.height - 2;

        if (mgr.m_intBattleMode == BattleType.TEAM)
        {
            _selfRankObj.SetActive(false);
        }
        else
        {
            // With no hero, the name label keeps its previous text while the kill count and rank
            // still update.
            if (Singleton<PlayerMgr>.Instance.m_hero != null)
            {
                _selfNameLabel.text = Singleton<PlayerMgr>.Instance.m_hero.m_playerModelData.m_playerData.name;
            }
            _selfKillLabel.text = Singleton<BattleDataModel>.Instance.m_intSelfKillNum.ToString();
            _selfRankLabel.text = Singleton<BattleDataModel>.Instance.m_intSelfRank.ToString();

            _selfRankObj.transform.localPosition = new Vector3(-115, autoHeight, 0);
            _selfRankObj.SetActive(true);
            // The watcher label goes 43 units below the self row; in TEAM mode it sits directly
            // under the background instead.
            autoHeight = _selfRankObj.transform.localPosition.y - 43;

        }
        _watchObj.transform.localPosition = new Vector3(-115, autoHeight, 0);

        RefreshWatcher();
    }


}

#endregion

#region 战斗界面炸弹及能量视图
/// <summary>
/// Shows the hero's bomb count as a digit sprite and the power count as lit slots. It listens to
/// hero power and bomb events from InitView onward, regardless of BattlePanel's ShowUI and CloseUI.
/// </summary>
public class BombAndPowerView : UIBaseView
{
    private List<GameObject> _lstPower;
    private UISprite _sprBombNum;
    private Vector3 _uiPowerStartPos;
    private TweenScale _tweenScale;
    private List<GameObject> _lstPowerBG;
    private GameObject _ballGameObj;

    /// <summary>
    /// Previous bomb count, compared against each new count to decide whether to play the gain
    /// animation.
    /// </summary>
    private uint _lastNum = 1;
    public BombAndPowerView() : base() { }

    protected override void InitView()
    {
        base.InitView();
        _lstPower = new List<GameObject>();
        // The view's position plus the PowerItem offset, used as the base point for power
        // fly-effect targets.
        _uiPowerStartPos = DisplayObject.transform.localPosition;
        GameObject gameObj = this._opLogicBase.GetGameObject("PowerItem");
        _uiPowerStartPos += gameObj.transform.localPosition;
        GameObject obj;
        _ballGameObj = this._opLogicBase.GetGameObject("BombIcon");
        _lstPowerBG = new List<GameObject>();
        GameObject bgObj;

        // Objects named PowerItemBG1 to PowerItemBG3 become the power slots and PowerBG1 to
        // PowerBG3 their backgrounds. A missing slot is skipped with a warning, so the lists can
        // hold fewer than three entries and stay index-aligned only while every slot is found.
        for (int i = 1; i <= 3; i++)
        {
            obj = this._opLogicBase.GetGameObject("PowerItemBG"+i);
            if (obj == null)
            {
                Debuger.LogWarning("[BombAndPowerMgr.SetTransform() => 找不到能量显示对象!!!]");
                continue;
            }
            bgObj = this._opLogicBase.GetGameObject("PowerBG" + i); 
            _lstPower.Add(obj);
            _lstPowerBG.Add(bgObj);
        }
        _sprBombNum = this._opLogicBase.GetComponent<UISprite>("Sprite_Number");
        _tweenScale = _sprBombNum.GetComponent<TweenScale>();
        // Rewinds the scale tween each time it finishes, so the next bomb gain can play it from
        // the start.
        _tweenScale.onFinished.Add(new EventDelegate(OnPlayEnd));
        EventDispatcher.Instance.AddEventListener(BattleEvent.Hero_PowerNum_Change, OnHeroPowerChange);
        EventDispatcher.Instance.AddEventListener(BattleEvent.Hero_PowerAndBombNum_Reset, OnResetHeroPowerAndBomb);
        EventDispatcher.Instance.AddEventListener(BattleEvent.Hero_BombNum_Change, OnHeroBombChange);
    }

    public void OnInitHeroPowerAndBomb()
    {
        // _lastNum is set before ShowBombNum, so initialising or resetting never plays the gain
        // animation.
        _lastNum = Singleton<BattleDataModel>.Instance.m_HeroBombNum;
        ShowBombNum(Singleton<BattleDataModel>.Instance.m_HeroBombNum);
        ShowPowerNum(Singleton<BattleDataModel>.Instance.m_HeroPowerNum);
    }

    void OnResetHeroPowerAndBomb(BaseEvent evt)
    {
        OnInitHeroPowerAndBomb();
    }

    void OnHeroPowerChange(BaseEvent evt)
    {
        // The event is cast with as and used without a null check, so the dispatcher must send a
        // BattleEvent here.
        BattleEvent heroPowerChangeEvent = evt as BattleEvent;
        if (heroPowerChangeEvent.m_blShowPowerFlyEffect)
        {
            int powerNum = (int)Singleton<BattleDataModel>.Instance.m_HeroPowerNum;
            // The fly target is 45 units right per existing slot and 10 units down; for example, a
            // power count of 2 aims at start.x+45.
            Vector3 position = new Vector3(_uiPowerStartPos.x + (powerNum - 1) * 45, _uiPowerStartPos.y - 10, 0);
            // PowerAddEffectFinished is passed as the completion callback, so the slots update
            // only after the fly effect ends; without the effect they update at once.
            Singleton<PowerAndBombEffectMgr>.Instance.ShowPowerAndEffect(PowerAddEffectFinished, position);
        }
        else
        {
            PowerAddEffectFinished();
        }
    }

    void PowerAddEffectFinished()
    {
        uint powerNum = Singleton<BattleDataModel>.Instance.m_HeroPowerNum;
        ShowPowerNum(powerNum);

        // Uses the power count as a 1-based slot index: a count of 3 targets the third slot. A
        // count above the number of slots found would index outside the list.
        Singleton<EffectManager>.Instance.Add(_lstPower[(int)Singleton<BattleDataModel>.Instance.m_HeroPowerNum - 1].transform, "pop_boll_plus3", EffectType.Time, 0.8f);

        // The slot and its background share the same 1-based index into the two aligned lists.
        GameObject powerItemObj = _lstPower[(int)powerNum - 1];
        GameObject powerItemBGObj = _lstPowerBG[(int)powerNum - 1];
        TweenRotation powerItemRotation = powerItemObj.GetComponent<TweenRotation>();
        if (powerItemRotation != null)
        {

            // Each item rewinds its rotation tween when it finishes, so the next power gain can
            // play it again. The rewind is added for one finish only, so the list does not grow.
            System.Action call = () => powerItemRotation.ResetToBeginning();
            powerItemRotation.enabled = true;

            EventDelegate.Add(powerItemRotation.onFinished, call.Invoke, true);
            powerItemRotation.PlayForward();
        }

        TweenRotation powerItemBGRotation = powerItemBGObj.GetComponent<TweenRotation>();
        if (powerItemBGRotation != null)
        {

            System.Action call = () => powerItemBGRotation.ResetToBeginning();

            // The background is rewound before playing as well as on finish; the slot relies only
            // on its rewind at finish.
            powerItemBGRotation.ResetToBeginning();
            powerItemBGRotation.enabled = true;

            EventDelegate.Add(powerItemBGRotation.onFinished, call.Invoke, true);
            powerItemBGRotation.PlayForward();
        }
    }

    void OnHeroBombChange(BaseEvent evt)
    {
        BattleEvent heroBombChangeEvent = evt as BattleEvent;
        // Both branches show the new count; eating a bomb buff also plays the bomb-add effect,
        // with no callback.
        if (!heroBombChangeEvent.m_eatBombBuff)
        {
            ShowBombNum(Singleton<BattleDataModel>.Instance.m_HeroBombNum);
        }
        else
        {
            Singleton<PowerAndBombEffectMgr>.Instance.ShowBombAddEffect(null, Singleton<BattleDataModel>.Instance.m_HeroBombNum);
            ShowBombNum(Singleton<BattleDataModel>.Instance.m_HeroBombNum);
        }
    }

    void ShowBombNum(uint num)
    {
        // The sprite name is built from the count, so "bomb_number_<count>" must exist in the
        // atlas.
        _sprBombNum.spriteName = "bomb_number_" + num;
        int width;
        int height;
        Vector3 pos;
        // Single digits use a 28x42 sprite at x 78; counts of 10 and up use a wider 44x40 sprite
        // at x 89.
        if (num < 10)
        {
            width = 28;
            height = 42;
            pos = new Vector3(78, -4, 0);
        }else
        {
            width = 44;
            height = 40;
            pos = new Vector3(89, -4, 0);
        }
        _sprBombNum.width = width;
        _sprBombNum.height = height;
        _sprBombNum.transform.localPosition = pos;
        // Only an increase plays the pop: 2 to 3 animates, while 3 to 2 just updates the digit.
        if (_lastNum < num)
        {
            _tweenScale.PlayForward();

            Singleton<EffectManager>.Instance.Add(_ballGameObj.transform, "pop_boll_plus2", EffectType.Time, 0.5f);
        }
        _lastNum = num;
    }

    void OnPlayEnd()
    {
        _tweenScale.ResetToBeginning();
    }

    void ShowPowerNum(uint num)
    {
        // Lights the first num slots and turns off the rest; for example, num 2 with three slots
        // lights slots 0 and 1.
        for (int i = 0; i < _lstPower.Count; i++)
        {
            _lstPower[i].SetActive(i < num);
        }
    }
}
#endregion
