/*
 * Turns touch drags on an on-screen stick, or WASD and arrow keys, into a ground-plane move
 * direction for the local hero, and decides when that direction is committed. The UI callbacks
 * (OnPress, OnDragStart, OnDrag, OnDragEnd) move the stick knob and show or hide the panel. Each
 * frame Update first writes _vectJoyStickDir in CheckHeroMoveDir. CheckSendMoveToServer then
 * compares it with _lastJoystickDir and, throttled by _timeOffset, either sends a move request or
 * snaps the direction to an axis and applies it locally. Keys then trigger bombs, NPC pushes and
 * skills. All of this is skipped while OperationValid is false: watching mode, or a hero that is
 * missing, not loaded or dead.
 */
using UnityEngine;
using System;

public class JoyStickMgr : MonoBehaviour
{

    /// <summary>
    /// Assigned in Start, so it stays null until this component has started.
    /// </summary>
    public static JoyStickMgr Instance;
    public Transform StickTF;
    public UIPanel mUIPanel;
    public float minDragMoveDir = 15f;
    /// <summary>
    /// Set only by OnDragStart and cleared by press, release, click, drag end and enable. While
    /// true, the knob position drives direction and movement keys are ignored.
    /// </summary>
    public bool m_blIsDraging = false;
    /// <summary>
    /// OnDrag drops any single drag delta shorter than this, in screen pixels.
    /// </summary>
    private float m_flMinDragDist = 3f;
    /// <summary>
    /// Radius the knob's local position is clamped to in OnDrag.
    /// </summary>
    public float MaxLength = 200;
    private float SqrMaxLength;//等于MaxLength平方

    /// <summary>
    /// Countdown that resets _vStartPos to the current pointer every 0.5 s in Update.
    /// </summary>
    private float _fCurrDragTime = 0;
    private Vector2 _vCurrPos = Vector2.zero;
    private Vector2 _vStartPos = Vector2.zero;
    private Vector2 m_vectCurDrag = Vector2.zero;
    private Vector2 m_vectDirection = Vector2.zero;
    /// <summary>
    /// Axis directions on the ground plane (X/Z); the stick's screen Y maps to world Z.
    /// </summary>
    private Vector3 _vectUpDir = new Vector3(0, 0, 1);
    private Vector3 _vectDownDir = new Vector3(0, 0, -1);
    private Vector3 _vectRightDir = new Vector3(1, 0, 0);
    private Vector3 _vectLeftDir = new Vector3(-1, 0, 0);
    /// <summary>
    /// Snap tolerances in degrees for OnGetAdjustDir: a direction within 15° of an axis becomes
    /// exactly that axis.
    /// </summary>
    private float _fltIngoreAngleUp = 15f;
    private float _fltIngoreAngleDown = 15f;
    private float _fltIngoreAngleRight = 15f;
    private float _fltIngoreAngleLeft = 15f;
    /// <summary>
    /// Current direction, unit length or zero, on x/z. CheckHeroMoveDir writes it each frame, and
    /// OnGetAdjustDir may overwrite it with the snapped form.
    /// </summary>
    public Vector3 _vectJoyStickDir = Vector3.zero;
    /// <summary>
    /// Last committed direction; differences from _vectJoyStickDir decide whether and how a new
    /// move is applied.
    /// </summary>
    private Vector3 _lastJoystickDir = Vector3.zero;
    /// <summary>
    /// Seconds since the last commit; gates how often each branch of CheckSendMoveToServer may
    /// commit.
    /// </summary>
    private float _timeOffset;

    void Start()
    {
        Instance = this;
        // The panel stays invisible until a press or drag start shows it.
        mUIPanel.alpha = 0;
        // Cached so OnDrag can compare against sqrMagnitude without a square root.
        SqrMaxLength = MaxLength * MaxLength;
    }
    void OnEnable()
    {
        m_blIsDraging = false;
        m_vectCurDrag = Vector2.zero;
    }
    void OnClick()
    {
        m_blIsDraging = false;
        m_vectCurDrag = Vector2.zero;
    }
    public void OnDragEnd()
    {
        m_blIsDraging = false;
        m_vectCurDrag = Vector2.zero;
        m_vectDirection = Vector2.zero;
        mUIPanel.alpha = 0;
    }
    void OnDragStart()
    {
        if (!OperationValid)
        {
            return;
        }
        m_blIsDraging = true;
        // The drag offset in OnDrag is measured from this anchor.
        _vStartPos = Input.mousePosition;
        _vCurrPos = _vStartPos;
        mUIPanel.alpha = 1;
    }
    public void OnPress(bool ispress)
    {
        if (!OperationValid)
        {
            return;
        }
        if (ispress)
        {
            m_blIsDraging = false;
            // Recenter the knob on every new press, then move the whole panel under the touch.
            StickTF.localPosition = Vector3.zero;
            mUIPanel.alpha = 1;
            _onStrictStickPos();
        }
        else
        {
            m_blIsDraging = false;
            mUIPanel.alpha = 0;
        }
    }
    void OnDrag(Vector2 delta)
    {
        // Example: a delta of (2,2) has length about 2.83, is under 3, and is ignored.
        if (delta.magnitude < m_flMinDragDist)
        {
            return;
        }
        _vCurrPos = Input.mousePosition;
        m_vectCurDrag = _vCurrPos - _vStartPos;
        m_vectDirection = m_vectCurDrag;

        // z is zeroed so the knob, which follows the last touch world position, stays in the UI
        // plane.
        UICamera.lastWorldPosition.z = 0;
        StickTF.position = UICamera.lastWorldPosition;
        // Example: with MaxLength 200, a local position (300,400) of length 500 becomes (120,160).
        if (StickTF.localPosition.sqrMagnitude > SqrMaxLength)
        {
            StickTF.localPosition = StickTF.localPosition.normalized * MaxLength;
        }
    }
    //使得摇杆限制在屏幕内
    void _onStrictStickPos()
    {
        UICamera.lastWorldPosition.z = 0;
        // Keeps the panel at least 10% of screen height above the bottom. On a 1080-pixel-high
        // screen, a touch at y = 50 is raised to 108, while x and screen depth are kept.
        float minY = Screen.height * 0.1f;
        Vector3 scrTemp = UICamera.lastWorldPosition;
        Vector3 posTemp = UICamera.mainCamera.WorldToScreenPoint(scrTemp);
        if (posTemp.y < minY)
        {
            posTemp.y = minY;
        }
        Vector3 posTarget = UICamera.mainCamera.ScreenToWorldPoint(posTemp);
        mUIPanel.transform.position = posTarget;
    }
    void CheckHeroShot()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space only requests a bomb once the hero exists and has finished loading.
            Hero hero = Singleton<PlayerMgr>.Instance.m_hero;
            if (hero == null || !hero.m_blIsLoadFinished)
            {
                return;
            }
            hero.ReqBomb();
        }
    }

    void CheckHeroPushNpc()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            Singleton<NpcMgr>.Instance.SelectNpcAndPush();
        }
    }
    void Update()
    {
        if (!OperationValid)
        {
            return;
        }
        // Order matters: the direction is computed before CheckSendMoveToServer reads it in the
        // same frame.
        CheckHeroMoveDir();
        CheckSendMoveToServer();
        CheckHeroShot();
        CheckHeroPushNpc();
        _fCurrDragTime -= Time.deltaTime;
        if (_fCurrDragTime < 0f)
        {
            _fCurrDragTime = 0.5f;
            _vStartPos = Input.mousePosition;
        }
    }
    private float CalcVectorAngle(Vector3 a, Vector3 b)
    {
        // Converts the dot product to degrees, which is exact for the unit vectors used here. With
        // a zero vector the dot is 0, so the result is 90.
        return Mathf.Acos(Vector3.Dot(a, b)) * 180f / Mathf.PI;
    }
    private void SetHeroDirection()
    {
        Hero hero = Singleton<PlayerMgr>.Instance.m_hero;
        // When the stick is idle, the hero keeps facing the last committed direction instead of a
        // zero vector.
        if (!Equals(_vectJoyStickDir, Vector3.zero))
        {
            hero.SetMoveDirQuaternion(_vectJoyStickDir);
        }
        else
        {
            hero.SetMoveDirQuaternion(_lastJoystickDir);
        }
    }
    private void CheckSendMoveToServer()
    {
        Hero hero = Singleton<PlayerMgr>.Instance.m_hero;

        if (hero == null || !hero.m_blIsLoadFinished)
        {
            return;
        }

        if (hero.m_UnitBindBulletState == UnitBase.UnitBindBulletState.Flying)
        {
            return;
        }
        if (hero.BHTreeData.m_blIsDead)
        {
            return;
        }
        // A turn of more than 30° while moving is committed at most every 20 ms. Example: last
        // (0,0,1) and now (1,0,0) gives 90°, so this branch runs.
        float angle = CalcVectorAngle(_vectJoyStickDir, _lastJoystickDir);
        if (angle > 30 && _vectJoyStickDir.magnitude > 0)
        {
            if (_timeOffset > 0.02f)
            {
                _timeOffset = 0;
                if (MainEntry.MoveByServer)
                {
                    // Position is sent as integer hundredths, truncated toward zero: 3.456 becomes
                    // 345 and -1.239 becomes -123.
                    int posX = (int)(hero.position.x * 100);
                    int posZ = (int)(hero.position.z * 100);
                    Singleton<BallCmdModel>.Instance.ReqFighterMove(_vectJoyStickDir, posX, posZ);
                    _lastJoystickDir = _vectJoyStickDir;
                    SetHeroDirection();
                }
                else
                {
                    // When movement is not server-driven, the direction is snapped and applied
                    // locally instead.
                    Vector3 vectAdjustedDir = OnGetAdjustDir();
                    _lastJoystickDir = vectAdjustedDir;
                }
            }
        }
        else if (Mathf.Abs(_vectJoyStickDir.magnitude - _lastJoystickDir.magnitude) > 0.05f ||
            Vector3.Angle(_lastJoystickDir, _vectJoyStickDir) > 10f && _vectJoyStickDir.magnitude > 0)
        {
            // Length changed by more than 0.05 (for example a release, 1 to 0) or a turn over 10°
            // while moving; committed at most every 50 ms. Because && binds tighter than ||, a
            // length change alone is enough.
            if (_timeOffset > 0.05f)
            {
                _timeOffset = 0;
                Vector3 vectAdjustedDir = OnGetAdjustDir();
                _lastJoystickDir = vectAdjustedDir;
            }
        }
        else if (_vectJoyStickDir.magnitude > 0 && Mathf.Abs(_vectJoyStickDir.magnitude - _lastJoystickDir.magnitude) < 0.05f)
        {
            // Steady movement only re-syncs _lastJoystickDir every 0.4 s, without touching the
            // hero.
            if (_timeOffset > 0.4f)
            {
                _lastJoystickDir = _vectJoyStickDir;
                _timeOffset = 0;
            }
        }


        // Grows every frame that reaches this point, including the frame of a reset, so each gate
        // measures time since the last commit.
        _timeOffset += Time.deltaTime;
    }
    public void ClearLastJoyStickDir()
    {
        // Only while dragging. With a zero last direction, the angle check sees 90° on the next
        // moving frame and recommits.
        if (m_blIsDraging)
        {
            _lastJoystickDir = Vector3.zero;
        }
    }
    /// <summary>
    /// 四舍五入产生摇杆方向
    /// </summary>
    private Vector3 OnGetAdjustDir()
    {
        Hero hero = Singleton<PlayerMgr>.Instance.m_hero;
        Vector3 vectAdjustedDir = _vectJoyStickDir;
        // Checks up, down, right, then left, and takes the first axis within its 15° tolerance;
        // otherwise the raw direction is kept. Example: (0.2,0,0.98) is about 11.5° from up and
        // becomes (0,0,1). A zero direction is 90° from every axis and stays zero.
        float angle = this.CalcVectorAngle(_vectJoyStickDir, _vectUpDir);
        if (angle <= _fltIngoreAngleUp)
        {
            vectAdjustedDir = _vectUpDir;
        }
        else
        {
            angle = this.CalcVectorAngle(_vectJoyStickDir, _vectDownDir);
            if (angle <= _fltIngoreAngleDown)
            {
                vectAdjustedDir = _vectDownDir;
            }
            else
            {
                angle = this.CalcVectorAngle(_vectJoyStickDir, _vectRightDir);
                if (angle <= _fltIngoreAngleRight)
                {
                    vectAdjustedDir = _vectRightDir;
                }
                else
                {
                    angle = this.CalcVectorAngle(_vectJoyStickDir, _vectLeftDir);
                    if (angle <= _fltIngoreAngleLeft)
                    {
                        vectAdjustedDir = _vectLeftDir;
                    }
                }

            }
        }
        _vectJoyStickDir = vectAdjustedDir;
        // Rotation is only set for a nonzero direction, but SetClientMoveData receives the
        // direction even when it is zero.
        if (!Equals(_vectJoyStickDir, Vector3.zero))
        {
            hero.SetMoveDirQuaternion(_vectJoyStickDir);
        }

        hero.BHTreeData.SetClientMoveData(_vectJoyStickDir);
        _lastJoystickDir = vectAdjustedDir;
        return vectAdjustedDir;
    }
    private void CheckHeroMoveDir()
    {
        Vector3 vectDir = Vector3.zero;
        if (m_blIsDraging)
        {
            // The knob's local x maps to world x and local y to world z. Normalizing gives any
            // nonzero offset unit length, so the distance dragged does not matter.
            m_vectDirection = StickTF.localPosition;
            m_vectDirection.Normalize();
            vectDir.x = m_vectDirection.x;
            vectDir.z = m_vectDirection.y;
            _vectJoyStickDir = vectDir;
            return;
        }
        // Keys are checked in this order and a later one overwrites an earlier one: holding W and
        // D gives right, never a diagonal.
        if (Input.GetKey("w") || Input.GetKey(KeyCode.UpArrow))
        {
            vectDir = _vectUpDir;
        }
        if (Input.GetKey("s") || Input.GetKey(KeyCode.DownArrow))
        {
            vectDir = _vectDownDir;
        }
        if (Input.GetKey("d") || Input.GetKey(KeyCode.RightArrow))
        {
            vectDir = _vectRightDir;
        }
        if (Input.GetKey("a") || Input.GetKey(KeyCode.LeftArrow))
        {
            vectDir = _vectLeftDir;
        }
        // J and K dispatch skill shortcut events with indices 1 and 2.
        if (Input.GetKeyDown("j"))
        {
            BattleEvent evt = new BattleEvent(BattleEvent.ShortCut_CastSkill);
            evt.m_skillIndex = 1;
            EventDispatcher.Instance.DispatchEvent(evt);
        }
        if (Input.GetKeyDown("k"))
        {
            BattleEvent evt = new BattleEvent(BattleEvent.ShortCut_CastSkill);
            evt.m_skillIndex = 2;
            EventDispatcher.Instance.DispatchEvent(evt);
        }
        _vectJoyStickDir = vectDir;
    }

    public bool m_joyStickMoved
    {
        get
        {
            // True whenever the current direction is nonzero, whether it came from the stick or
            // the keys.
            return !Equals(_vectJoyStickDir, Vector3.zero);
        }
    }

    private bool OperationValid
    {
        get
        {
            if (Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.WATCHING)
            {
                return false;
            }
            Hero hero = Singleton<PlayerMgr>.Instance.m_hero;
            if (hero == null || !hero.m_blIsLoadFinished)
            {
                return false;
            }
            if (hero.BHTreeData.m_blIsDead)
            {
                return false;
            }
            return true;
        }
    }
}
