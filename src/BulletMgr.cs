/*
 * Owns every live thrown object. It creates bullets, finds them by type name plus id, advances
 * live ones each frame and destroys dead ones. Each bullet is kept in a list, which fixes the
 * update order, and in a dictionary used for lookups, and both are changed together. Init has to
 * run before the first bullet is created.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 道具抛出管理器
/// </summary>
public class BulletMgr 
{
    private static BulletMgr m_instance = null;

    /// <summary>
    /// Created lazily on first access and never reset.
    /// </summary>
    public static BulletMgr Instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new BulletMgr();
            }
            return m_instance;
        }
    }

    public GameObject m_bulletObjRoot;
    /// <summary>
    /// Indexed by the numeric BulletType value, so this order has to match the enum; a name such as
    /// "Bomb" with id 12 gives the key "Bomb12".
    /// </summary>
    public string[] m_arrBulletTypeName = new string[] {"Cell","Player","Bomb","Itembase","NpcBox","Dart"};

    private List<Bullet> _lstBullets  = new List<Bullet>();

    private Dictionary<string, Bullet> _dicBullets = new Dictionary<string, Bullet>();
   
    public void Init()
    {
        if (m_bulletObjRoot == null)
            m_bulletObjRoot = new GameObject("BulletObjRoot");
    }

    public string GetTypeName(BulletType type)
    {
        int index = (int)type;
        return m_arrBulletTypeName[index];
    }

    public void OnCreateBullet(uint id, BulletType type, Vector3 startPos, Vector3 endPos,float speed, float angle = 0)
    {
        string typename = GetTypeName(type);
        string name = typename + id.ToString();
        // A second create with the same type and id is ignored while the first bullet is alive.
        if (!_dicBullets.ContainsKey(name))
        {
            Bullet bullet = new Bullet();
            bullet.Init(id, type, startPos, endPos, speed,angle);
            _dicBullets.Add(name,bullet);
            _lstBullets.Add(bullet);
        }
    }

    //传坐标
    public void OnDestroyBullet(uint id, BulletType type,float x,float z)
    {
        Vector3 targetPos = new Vector3(x, 0, z);
        string typename = GetTypeName(type);
        string name = typename + id.ToString();
        if (_dicBullets.ContainsKey(name))
        {
            // The bullet is snapped to the server point at height 0 and flagged, and it is removed
            // on the next Update.
            _dicBullets[name].m_kTargetPos = targetPos;
            _dicBullets[name].m_gameObj.transform.position = targetPos;
            _dicBullets[name].m_bDead = true;
           
        }
    }

    public Bullet GetBullet(uint id, BulletType type)
    {
        string typename = GetTypeName(type);
        string name = typename + id.ToString();
        if (_dicBullets.ContainsKey(name))
        {
            return _dicBullets[name];
        }
        return null;
    }
   
    public void Update()
    {
        for (int i = 0; i < _lstBullets.Count; i++)
        {
            Bullet bullet = _lstBullets[i];
            if(bullet.m_bDead)
            {
                bullet.Destroy();
                // The index steps back after the removal, so the next bullet is not skipped.
                _lstBullets.Remove(bullet);
                _dicBullets.Remove(bullet.m_strName);
                bullet = null;
                i--;
            }
            else
            {
                bullet.Update();
            }
        }

        // The keyboard test runs after the bullet pass, so bullets it creates are first updated in
        // the next frame.
        _updateTest();
    }

    public void Destroy()
    {
        // The GameObjects are destroyed, then the list and the lookup dictionary are cleared.
        foreach (Bullet bullet in _lstBullets)
            bullet.Destroy();
        _lstBullets.Clear();
        _dicBullets.Clear();
    }

    //为测试
    private void _updateTest()
    {
        Hero hero = Singleton<PlayerMgr>.Instance.m_hero;
        if (hero == null)
            return;
        if (Input.GetKey(KeyCode.B))
        {
            // Because the name repeats for each hero id, holding B or N adds a new bullet only
            // after the previous one has died.
            Vector3 target = hero.forward * 5 + hero.position;
            OnCreateBullet((uint)hero.Uid, BulletType.Player, hero.position, target,5,0);

        }

        if (Input.GetKey(KeyCode.N))
        {
            Vector3 target = hero.forward * 5 + hero.position;
            OnCreateBullet((uint)hero.Uid, BulletType.Dart, hero.position, target, 5, 0);

        }
    }
}
