/*
 * Places a bomb unit from a server message and keeps a square collision outline around it.
 * InitData reads the BombDataModel, positions the bomb and its A* node in InitBase, and loads the
 * team-dependent model. It then builds m_circle, and from it derives m_collideBox and the four
 * edge planes in m_listTotalPlanes. Update keeps the circle on the unit's position and regenerates
 * the box and planes whenever the bomb moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bomb : UnitBase
{
    public Circle m_circle;
    public Rectangle m_collideBox;
    public List<ColliderPlane> m_listTotalPlanes;

    public Bomb(UnitType type)
        : base(type)
    {}

    public BombDataModel m_bombDataModel
    {
        get;
        private set;
    }

    public override void InitData<T>(T arg)
    {
        // arg must be a BombDataModel; any other type leaves the property null, and InitBase then
        // fails on its first access. The circle is made after InitBase because it copies
        // m_bornPosition.
        m_bombDataModel = arg as BombDataModel;

        InitBase();
        LoadModel();

        m_circle = new Circle();
        m_circle.m_vec3Center = m_bornPosition;
        m_circle.m_fRadius = 0.5f;

        m_collideBox = new Rectangle();
        m_listTotalPlanes = new List<ColliderPlane>();
        CreateBox();
    }

    private ColliderPlane CreatePlane(Vector3 p1, Vector3 p2)
    {
        ColliderPlane plane = new ColliderPlane();
        Vector3 p3 = p1 + Vector3.up;
        // The normal is up crossed with the edge, then normalized. For edge p1 to p2 along +x it
        // is (0,0,-1), so with the corner order used in CreateBox every normal points out of the
        // box.
        plane._vecNormal = Vector3.Cross(p3 - p1, p2 - p1).normalized;
        plane._vec_0 = p1;
        plane._vec_1 = p2;

        return plane;
    }

    private void CreateBox()
    {
        // Builds a fixed 1 by 1 square on the x-z plane, with rect.y holding world z. A centre of
        // (3.5, 2.0) gives corners (3, 1.5), (4, 1.5), (4, 2.5) and (3, 2.5).
        m_collideBox.m_vec3Center = m_circle.m_vec3Center;
        m_collideBox.m_rect.x = m_circle.m_vec3Center.x - 0.5f;
        m_collideBox.m_rect.y = m_circle.m_vec3Center.z - 0.5f;
        m_collideBox.m_rect.width = 1;
        m_collideBox.m_rect.height = 1;

        Vector3 p1 = new Vector3(m_collideBox.m_rect.x, 0, m_collideBox.m_rect.y);
        Vector3 p2 = new Vector3(m_collideBox.m_rect.x + m_collideBox.m_rect.width, 0, m_collideBox.m_rect.y);
        Vector3 p3 = new Vector3(m_collideBox.m_rect.x + m_collideBox.m_rect.width, 0, m_collideBox.m_rect.y + m_collideBox.m_rect.height);
        Vector3 p4 = new Vector3(m_collideBox.m_rect.x, 0, m_collideBox.m_rect.y + m_collideBox.m_rect.height);

        m_listTotalPlanes.Clear();
        m_listTotalPlanes.Add(CreatePlane(p1, p2));
        m_listTotalPlanes.Add(CreatePlane(p2, p3));
        m_listTotalPlanes.Add(CreatePlane(p3, p4));
        m_listTotalPlanes.Add(CreatePlane(p4, p1));
    }

    protected override void InitBase()
    {
        base.InitBase();

        // Message coordinates are in hundredths of a unit, so Realposx 350 becomes x 3.5; y is
        // fixed at 0.05.
        m_bornPosition = new Vector3(m_bombDataModel.m_msgBombData.Realposx / 100.0f, 0.05f, m_bombDataModel.m_msgBombData.Realposz / 100.0f);

        int cellx = 0; 
        int cellz = 0;
        Singleton<SceneInterface>.Instance.GetCell(m_bornPosition, ref cellx, ref cellz);
        m_astarNode = Singleton<SceneInterface>.Instance.GetAStarNode(cellx, cellz);
    }

    protected override void LoadModel()
    {
        Player player = Singleton<PlayerMgr>.Instance.GetPlayer(m_bombDataModel.m_msgBombData.ownerid);
        if (player != null && player.IsSameTeamWithHero())
        {
            m_resName = m_bombDataModel.m_bombCfg.SelfResModel;

            if (m_bombDataModel.m_msgBombData.ownerid == PlayerMgr.HeroIDInRoom)
            {
                SoundManager.instance.PlayEffectSound(SoundType.Put);
            }
        }
        else
        {
            m_resName = m_bombDataModel.m_bombCfg.OtherResModel;
        }

        _resModel = Singleton<GameUnitResPool>.Instance.GetUnitRes(m_resName);
        _uid = m_bombDataModel.m_msgBombData.id;
        AddResModelToContainer(1, 1);
    }

    public override void Update()
    {
        if( m_bindBullet != null)
        {
            UpdateBindBullet();
        }

        if (m_circle != null)
        {
            // The box is rebuilt only when the bomb has moved, after the centre is updated.
            if (!m_circle.m_vec3Center.Equals(position))
            {
                m_circle.m_vec3Center = position;
                CreateBox();
            }
        }
    }
}
