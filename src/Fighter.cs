/*
 * Base for moving characters that tie a model to behaviour-tree control, a shadow, a name bar and
 * swappable materials. OnAvatarComplete builds the tree data, tree manager and buff manager, then
 * runs the CheckDead, InitNameBar and InitShadow hooks. Update either hands control to
 * UpdateBindBullet or advances the fade timer, the tree, the circle, the A* node and the turn
 * toward _decQua. ForceSetPosition and UpdateForceSetPositionTime share _lastForcePos and
 * _lastForceSetTime to drop small repeated forced moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fighter : UnitBase, ICollider
{
    #region fields
    /// <summary>
    /// 动作树
    /// </summary>
    protected BHTreeManager _bhTreeMgr;

    /// <summary>
    /// 动作树数据
    /// </summary>
    protected FighterBHTreeData _bhTreeData;

    /// <summary>
    /// 3d剪影
    /// </summary>
    protected GameAvatar _avatar;

    /// <summary>
    /// 姓名板
    /// </summary>
    protected GameObject _nameBar;

    /// <summary>
    /// NamebarTool
    /// </summary>
    protected NamebarTool _nameBarTool;

    /// <summary>
    /// Holds the target facing; SetMoveDirQuaternion sets it and UpdateDirection approaches it a
    /// step per frame.
    /// </summary>
    protected Quaternion _decQua;

    protected GameObject _objShadow;

    protected Animator _animator;

    public bool m_moveBySever;

    public bool m_moveForceByServer;

    /// <summary>
    /// Stores the Time.fixedTime of the last applied forced move; 0 means no such move within the
    /// last half second.
    /// </summary>
    private float _lastForceSetTime;
    #endregion

    #region properties

    public Circle m_circle
    {
        get;
        set;
    }

    public BuffMgr m_buffMgr
    {
        get;
        protected set;
    }

    #endregion

    #region constructors and destructor

    public Fighter(UnitType type) 
        : base(type)
    {
        m_moveBySever = true;
        m_moveForceByServer = false;
    }
    #endregion

    #region public methods
    protected virtual void OnAvatarComplete()
    {
        _bhTreeData = new FighterBHTreeData(this);
        _bhTreeMgr = new BHTreeManager(this);
        m_buffMgr = new BuffMgr(this);

        CheckDead();

        InitNameBar();

        InitShadow();
    }

    protected virtual void InitShadow()
    {
        // The shadow is created once and parented to this unit. Its scale is 1.5 times the
        // model's, so _resModel must already be loaded.
        if (_objShadow == null)
        {
            _objShadow = Singleton<GameResMgr>.Instance.GetOwnerUIResourceObject("hero_shadow");
            _objShadow.transform.parent = this.transform;
            _objShadow.transform.localScale = _resModel.transform.localScale * 1.5f;
        }
    }

    /// <summary>
    /// 检查死亡
    /// </summary>
    protected virtual void CheckDead() { }

    /// <summary>
    /// 初始名字栏
    /// </summary>
    protected virtual void InitNameBar()
    { }

    public override void Update()
    {
        base.Update();
        if (m_bindBullet != null)
        {
            UpdateBindBullet();
        }
        else
        {
            // 设置动作过度
            if (_startAnimTime < _stdAnimFadeTime)
            {
                // The timer stops growing once it reaches the 0.1 s fade time, and it does not
                // advance while a bullet is bound.
                _startAnimTime += Time.deltaTime;
            }

            if (_bhTreeMgr != null)
            {
                _bhTreeMgr.Update(); 
            }

            if (m_circle != null){
                m_circle.m_vec3Center = position;
            }

            UpdateNode();
            UpdateDirection();
        }

        if (_objShadow != null)
        {
            _objShadow.transform.position = position + new Vector3(0, 0.015f, 0);
        }

        UpdateForceSetPositionTime();
    }

    protected virtual void UpdateDirection()
    {
        if (_resModel != null)
        {
            if (!rotation.Equals(_decQua))
            {
                // Lerp clamps t, so at 60 fps t is 0.2 and each frame closes a fifth of the
                // remaining turn. At 12 fps or slower it snaps straight to the target.
                rotation = Quaternion.Lerp(rotation, _decQua, 12 * Time.deltaTime);
            }
        }
    }

    public void SetMoveDirQuaternion(Vector3 dir)
    {
        _decQua = Quaternion.LookRotation(dir);
    }

    private float _moveSpeed = 3.0f;

    /// <summary>
    /// 移动速度
    /// </summary>
    public virtual float MoveSpeed
    {
        get { return _moveSpeed; }
        set { _moveSpeed = value; }
    }

    protected virtual void UpdateNode()
    {
        int nCellX = 0, nCellZ = 0;
        Singleton<SceneInterface>.Instance.GetCell(position, ref nCellX, ref nCellZ);

        // m_astarNode is refreshed every frame and is null when the cell has no node or no A* data
        // exists.
        m_astarNode = Singleton<SceneInterface>.Instance.GetAStarNode(nCellX, nCellZ);
    }

    public FighterBHTreeData BHTreeData
    {
        get { return _bhTreeData; }
    }

    public BHTreeManager BHTreeMgr
    {
        get { return _bhTreeMgr; }
    }

    private float _stdAnimFadeTime = 0.1f;
    private float _startAnimTime;

    public void PlayAction(string nextClipName)
    {
        // If the previous action began under 0.1 s ago, the new clip cross-fades in 0.01 s on
        // layer 0 from normalized time 0.01, instead of the normal 0.1 s fade.
        if (_startAnimTime < _stdAnimFadeTime)
        {
            _animator.CrossFade(nextClipName, 0.01f, 0, 0.01f);
        }
        else
        {
            _animator.CrossFade(nextClipName, 0.1f);
        }

        // Updating by zero time applies the transition at once; the timer then restarts for the
        // next call.
        _animator.Update(0.0f);
        _startAnimTime = 0.0f;
    }

    public Dictionary<string, Material> m_dicCachedMats = new Dictionary<string, Material>();

    public void SaveCharacterCachedMat()
    {
        // Only the first call stores the renderer's material, under the key
        // OnChangeMat("Character") can reapply.
        if (!m_dicCachedMats.ContainsKey("Character"))
        {
            SkinnedMeshRenderer sm = _resModel.GetComponent<SkinnedMeshRenderer>();
            if (sm != null)
            {
                m_dicCachedMats.Add("Character", sm.material);
            }
        }
    }

    public void OnChangeMat(string name)
    {
        Material matCopy = null;
        // The first use of a name clones the shared cached material and keeps the clone; later
        // calls reuse it, so this fighter edits only its own copy.
        if (!m_dicCachedMats.ContainsKey(name))
        {
            Material mat = MaterialCacheMgr.Instance.GetCacheMaterial(name);
            matCopy = Material.Instantiate(mat);
            m_dicCachedMats.Add(name, matCopy);
        }
        else
        {
            matCopy = m_dicCachedMats[name];
        }

        if (matCopy != null)
        {
            SkinnedMeshRenderer sm = _resModel.GetComponent<SkinnedMeshRenderer>();
            if (sm != null)
            {
                sm.material = matCopy;
            }
        }
    }

    public void AddCachedMat(string name, Material mat)
    {
        // Existing entries win; a second material under the same name is ignored.
        if (!m_dicCachedMats.ContainsKey(name))
        {
            m_dicCachedMats.Add(name, mat);
        }
    }

    /// <summary>
    /// 设置影子是否激活
    /// </summary>
    /// <param name="bActive"></param>
    public void SetShadowActive(bool bActive)
    {
        if (_objShadow != null)
        {
            _objShadow.SetActive(bActive);
        }
    }

    /// <summary>
    /// 设置姓名板是否激活
    /// </summary>
    /// <param name="bActive"></param>
    public void SetNameBarActive(bool bActive)
    {
        if (_nameBar != null)
        {
            _nameBar.SetActive(bActive);
        }
    }

    private Vector3 _lastForcePos = Vector3.zero;
    /// <summary>
    /// 强制设置位置
    /// </summary>
    /// <param name="pos"></param>
    public void ForceSetPosition(Vector3 pos)
    { 
        // Distance is measured on x-z only. While the half-second window is open, a move under 0.3
        // from the last forced position is dropped: after (1,1), a move to (1.2,1) is skipped but
        // (1.5,1) applies. m_circle must be set.
        double dis = ColliderMath2D.Distance(_lastForcePos.x, _lastForcePos.z, pos.x, pos.z);

        if (dis < 0.3 && _lastForceSetTime != 0)
        {
        }
        else
        {
            position = pos;
            m_circle.m_vec3Center = pos;
            _lastForcePos = pos;
            _lastForceSetTime = Time.fixedTime;
        }
    }

    public void UpdateForceSetPositionTime()
    {
        // Clears the timestamp once more than 0.5 s has passed; after that, any forced position
        // applies.
        if (_lastForceSetTime != 0 && Time.fixedTime - _lastForceSetTime > 0.5)
        {
            _lastForceSetTime = 0;
        }
    }

    #endregion

    #region destructor

    public override void Dispose()
    {
        // Owned parts are released before base.Dispose, and the shadow is destroyed immediately
        // rather than at the end of the frame.
        m_dicCachedMats.Clear();
        _animator = null;
        if (_avatar != null)
        {
            AvatarManager.Instance.Delete(_avatar);
            _avatar = null;
        }

        if (_bhTreeMgr != null)
        {
            _bhTreeMgr.Dispose();
            _bhTreeMgr = null;
        }

        if (m_buffMgr != null)
        {
            m_buffMgr.Dispose();
            m_buffMgr = null;
        }

        _bhTreeData = null;

        if (_objShadow != null)
        {
            Object.DestroyImmediate(_objShadow);
            _objShadow = null;
        }

        base.Dispose();
    }
    #endregion

    public virtual bool IsSameTeamWithHero()
    {
        return false;
    }

    public void UpdateTest()
    {
        
    }

    public void ReportMovePosition() 
    { 
        // Positions go to the server as truncated hundredths: x 3.456 sends 345 and -0.019 sends
        // -1.
        int nx = (int)(position.x * 100);
        int nz = (int)(position.z * 100);

        Singleton<BallCmdModel>.Instance.ReqFighterMove(BHTreeData.m_vectNormalMoveDir, nx, nz);
    }

    public virtual void ShowHelpStatu(bool value) 
    { 
    }

    public virtual void ShowSpeakStatu(bool value)
    {
        if (null == _nameBarTool)
        {
            return;
        }
        _nameBarTool.SetVolObjStatu(value);
    }
}
