/*
 * Moves one thrown object along a curve to a target and marks itself dead on arrival. Init names
 * it after its type and id, the same key BulletMgr uses, and places its GameObject under the
 * shared root. BulletMgr calls Update each frame until m_bDead is set, then calls Destroy.
 */
using UnityEngine;

public class Bullet 
{
    public float m_fAngle;
    public GameObject m_gameObj;
    public bool m_bDead;
    public string m_strName;
    public float m_fMoveSpeed = 2.5f;
    public Vector3 m_kStartPos = Vector3.zero;
    public Vector3 m_kTargetPos = Vector3.zero;

    public void Init(uint id,BulletType type,Vector3 startPos,Vector3 endPos,float speed,float angle = 0)
    {
        m_kStartPos = startPos; 
        m_kTargetPos = endPos;
        m_fMoveSpeed = speed;
        m_fAngle = angle;
        m_strName = BulletMgr.Instance.GetTypeName(type)+id.ToString();
        if (type == BulletType.Dart)
        {
            m_gameObj = Singleton<GameResMgr>.Instance.GetNpcPrefabByName("p_fx_feibiao", false);
        }
        else
        {
            // For owner types the owner found by id is told about the bullet, and its position
            // replaces the passed start point; if no owner is found, the passed point is kept.
            if (type == BulletType.NpcBox)
            {
                Npc npc = Singleton<NpcMgr>.Instance.GetNpc(id);
                if (npc != null)
                {
                    npc.OnSetbullet(this);
                    m_kStartPos = npc.position;
                }
            }
            else if (type == BulletType.Bomb)
            {
                Bomb bomb = Singleton<BombMgr>.Instance.GetBomb(id);
                if (bomb != null)
                {
                    bomb.OnSetbullet(this);
                    m_kStartPos = bomb.position;
                }
            }
            else if (type == BulletType.Player)
            {
                Player player = Singleton<PlayerMgr>.Instance.GetPlayer(id);
                if (player!=null)
                {
                    // A player throw uses a 45 degree arc, whatever angle was passed.
                    m_fAngle = 45;
                    player.OnSetbullet(this);
                    m_kStartPos = player.position;
                    Singleton<EffectManager>.Instance.Add(player.transform, "p_fx_buff_speed", EffectType.Time, 0.8f);
                }
            }
            m_gameObj = new GameObject(m_strName);

        }
        m_gameObj.name = m_strName;
        // BulletMgr.Init must have created the root before any bullet is made.
        m_gameObj.transform.parent = BulletMgr.Instance.m_bulletObjRoot.transform;
        m_gameObj.transform.position = m_kStartPos;
    }

    public void Update()
    {
        float dis = Vector3.Distance(m_gameObj.transform.position,m_kTargetPos);

        if (dis < 0.2f)
        {
            m_gameObj.transform.position = m_kTargetPos;
            m_bDead = true;
            return;
        }

        m_gameObj.transform.LookAt(m_kTargetPos);
        // The tilt shrinks once the target is nearer than one unit: with m_fAngle 45 it is 45
        // degrees at 3 units and 22.5 at 0.5 units, so the path flattens on arrival.
        float angle = -m_fAngle * Mathf.Min(1, Vector3.Distance(m_gameObj.transform.position, m_kTargetPos)); //与直线的距离成反比
        m_gameObj.transform.rotation = m_gameObj.transform.rotation * Quaternion.Euler(Mathf.Clamp(angle, -90, 90), 0, 0);
        // Each call steps speed times 0.02, for example 0.1 units at speed 5, and never goes past
        // the target.
        m_gameObj.transform.Translate(Vector3.forward * Mathf.Min(m_fMoveSpeed * 0.02f, dis));//应该传过来物品的飞行速度

    }

    public void Destroy()
    {
        if (m_gameObj != null)
        {
            Object.Destroy(m_gameObj);
        }
    }
}
