/*
 * Base for scene units. The constructor creates an empty container GameObject; subclasses take
 * their data in InitData, run InitBase, and then place a display model under the container through
 * LoadModel or AddResModelToContainer, which marks the unit loaded and alive. A unit can be bound
 * to a bullet and follow it until the bullet's object is gone. Dispose returns the display model
 * to the pool and destroys the container; position reads and writes go through the container,
 * while rotation and forward use the display model.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//若需要删除单位，需调用Dispose
public class UnitBase:IDisposable
{
    protected Transform _transform;
    protected GameObject _modelContainer;//模型容器

    protected GameObject _resModel;//实际显示模型

    protected ulong _uid;//唯一标准 //玩家使用uid服务器唯一标识角色，NPC使用模版id
    protected UnitType _type;

    //所显示的资源名
    public string m_resName
    {
        get; protected set;
    }
    /// <summary>
    /// Set only by AddResModelToContainer, once a model has been attached.
    /// </summary>
    public bool m_blIsLoadFinished
    {
        get;
        private set;
    }

    //出生位置
    public Vector3 m_bornPosition
    {
        get;
        protected set;
    }

    //所在格子
    public AStarNode m_astarNode
    {
        get;
        protected set;
    }
    //该值能反映该物体是否可爆炸
    public bool m_blCanExplode
    {
        get;
        protected set;
    }

    //是否存活
    public bool m_blIsAlive
    {
        get;
        protected set;
    }


    //绑定的特效
    public Dictionary<string, EffectNode> m_dicBindEffects = new Dictionary<string, EffectNode>();

    public UnitBase(UnitType type)
    {
        _type = type;
        _modelContainer = new GameObject();
        _transform = _modelContainer.transform;
        _uid = 0;
        // Every unit starts out explodable.
        m_blCanExplode = true;
    }

    public UnitBindBulletState m_UnitBindBulletState;//绑定子弹的状态，飞行中时跟随子弹移动
    public Bullet m_bindBullet;//绑定的Bullet

    /// <summary>
    /// Binding sets the Flying state; the unit follows only while UpdateBindBullet is called each
    /// frame.
    /// </summary>
    public void OnSetbullet(Bullet bullet)
    {
        m_bindBullet = bullet;
        m_UnitBindBulletState = UnitBindBulletState.Flying;
    }

    protected virtual void InitBase()
    { }
    public virtual void InitData<T>(T arg)
    { }
    protected virtual void LoadModel()
    {
        AddResModelToContainer();
    }
    public virtual void Update()
    {

    }

    //处理绑定的Bullet，用于改变该单位的状态
    public void UpdateBindBullet()
    {
        if (m_bindBullet != null)
        {
            if (m_UnitBindBulletState == UnitBindBulletState.Flying)
            {
                //飞行状态，并且该对象已经为null，那么表示该对象已经消灭
                if (m_bindBullet.m_gameObj == null && m_UnitBindBulletState != UnitBindBulletState.None)
                {
                    // A destroyed bullet object compares equal to null in Unity, so the binding is
                    // dropped before its transform would be read.
                    m_UnitBindBulletState = UnitBindBulletState.None;
                    m_bindBullet = null;
                    return;
                }

                //跟随炸弹位置进行变化
                this.position = m_bindBullet.m_gameObj.transform.position;
            }
        }
        else if (m_UnitBindBulletState != UnitBindBulletState.None)
        {
            // A Flying state with no bullet is reset and logged as an error.
            m_UnitBindBulletState = UnitBindBulletState.None;
            m_bindBullet = null;
            Debuger.LogError("bullet state=none by bindbulletnone");
        }
    }

    public virtual void Dispose()
    {
        // The model is handed back first, while _resModel is still set.
        ReturnResToPool();
        if(_transform != null)
        {
            // Detached first, so the container leaves its parent before it is destroyed.
            _transform.parent = null;
            // DestroyImmediate removes it within this call, unlike Destroy, which waits until the
            // end of the frame.
            GameObject.DestroyImmediate(_modelContainer);
            _modelContainer = null;
            _transform = null;
        }
    }
    protected virtual void ReturnResToPool()
    {
        if (_resModel != null)
        {
            // The pool receives the unit itself, not just the model.
            Singleton<GameUnitResPool>.Instance.ReturnUnitRes(this);
            _resModel = null;
        }
    }
    public UnitType Type
    {
        get { return _type; }
    }
    public ulong Uid
    {
        get { return _uid; }
    }

    /// <summary>
    /// rotAngle is degrees about Y; the default of 0 keeps the model's facing.
    /// </summary>
    protected void AddResModelToContainer(float scale = 1, float rotAngle = 0)
    {
        // With no model nothing happens, and the unit stays not loaded and not alive.
        if (_resModel == null)
            return;
        _resModel.transform.parent = _transform;
        _resModel.transform.localPosition = Vector3.zero;
        _resModel.transform.localScale = Vector3.one * scale;
        // rotAngle 90 turns the model 90 degrees about the container's Y axis.
        _resModel.transform.localEulerAngles = Vector3.up * rotAngle;

        // This is the only place where the loaded and alive flags become true.
        m_blIsLoadFinished = true;
        m_blIsAlive = true;
    }

    public GameObject ResModel
    {
        get { return _resModel; }
    }

    public Transform transform
    {
        get { return _transform; }
    }
    public virtual Vector3 position
    {
        get
        {
            // After Dispose, position reads as zero and writes are ignored.
            if (transform == null) return Vector3.zero;
            return transform.position;
        }
        set
        {
            if (transform != null)
            {
                transform.position = value;
            }
        }
    }

    public virtual Quaternion rotation
    {
        get
        {
            if (_resModel == null) return Quaternion.identity;
            return _resModel.transform.rotation;
        }
        set
        {
            if (_resModel == null) return;
            _resModel.transform.rotation = value;
        }
    }
    public Vector3 forward
    {
        get
        {
            // Without a model, forward is Vector3.one, which is not a unit vector.
            if (_resModel == null) return Vector3.one;
            return _resModel.transform.forward;
        }
    }

    public enum UnitBindBulletState
    {
        None = 0,
        Flying = 1,
    }
}
