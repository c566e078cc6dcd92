using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单位碰撞: 主角与周围格子上的墙、箱子及炸弹的碰撞, 碰到时停在其边上或沿边滑动
/// </summary>
public class ColliderUnit
{
    private static ColliderUnit m_instance = null;
    public static ColliderUnit Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new ColliderUnit();

            return m_instance;
        }
    }

    public ColliderData m_ColliderData = new ColliderData();

    //本帧碰撞计算的起始方向及场景是否碰撞
    private Vector3 _startDir;
    private bool _sceneHit;

    public void Init(string mapId)
    {
        m_ColliderData = new ColliderData();
        MapGridData gridData = Singleton<SceneGridCfgMgr>.Instance.GetSceneGridDataByMapID(uint.Parse(mapId));
        if (gridData == null)
        {
            Debuger.LogWarning("[ColliderUnit.Init() => 地图:" + mapId + "的格子数据不存在]");
            return;
        }
        for (int z = 0; z < gridData.m_rows; z++)
        {
            for (int x = 0; x < gridData.m_cols; x++)
            {
                Rectangle rc = new Rectangle();
                rc.m_vec3Center = new Vector3(gridData.m_startX + x, 0, gridData.m_startZ - z);
                rc.m_rect = new Rect(rc.m_vec3Center.x - 0.5f, rc.m_vec3Center.z - 0.5f, 1, 1);
                m_ColliderData.DicRect[z * gridData.m_cols + x] = rc;
            }
        }
    }

    public void Clear()
    {
        m_ColliderData.DicRect.Clear();
    }

    /// <summary>
    /// 主角碰撞检测: 用碰撞后的方向设置 m_vectCollisionMoveDir, 有碰撞(含场景碰撞)时 m_blIsSrvCollision 为true
    /// </summary>
    public bool CheckCollider(List<int> cells, Hero hero, List<Rectangle> rects, bool sceneHit)
    {
        _sceneHit = sceneHit;
        _startDir = sceneHit ? hero.BHTreeData.m_vectCollisionMoveDir : hero.BHTreeData.m_vectNormalMoveDir;
        return ApplyMove(hero, rects);
    }

    /// <summary>
    /// 主角站在炸弹上(炸弹放在脚下)时, 该炸弹不阻挡, 可以走出来; 走出后炸弹又会阻挡
    /// </summary>
    public void CheckBombCollider(Bomb bomb, Hero hero, List<Rectangle> rects)
    {
        if (bomb.m_collideBox == null || hero.m_circle == null || !rects.Contains(bomb.m_collideBox))
        {
            return;
        }
        //只是相切不算站在炸弹上
        Vector3 push = ColliderMath2D.PushOutRect(hero.position, hero.m_circle.m_fRadius - 0.01f, bomb.m_collideBox.m_rect);
        if (push == Vector3.zero)
        {
            return;
        }
        rects.Remove(bomb.m_collideBox);
        ApplyMove(hero, rects);
    }

    /// <summary>
    /// 客户端移动预判定: 返回碰撞后的下一步位置, 不修改主角数据
    /// </summary>
    public Vector3 GetCheckColliderPos(List<int> cells, Hero hero, bool sceneHit)
    {
        Vector3 dir = sceneHit ? hero.BHTreeData.m_vectCollisionMoveDir : hero.BHTreeData.m_vectNormalMoveDir;
        Vector3 pos = hero.position;
        Vector3 next = pos + dir * hero.MoveSpeed * Time.deltaTime;
        if (hero.m_circle == null)
        {
            return next;
        }
        List<Rectangle> rects = new List<Rectangle>();
        if (cells != null)
        {
            foreach (int item in cells)
            {
                if (m_ColliderData.DicRect.ContainsKey(item) && Singleton<NpcMgr>.Instance.GetCollideNpc(item) != null)
                {
                    rects.Add(m_ColliderData.DicRect[item]);
                }
            }
        }
        foreach (var item in BombMgr.Instance._DicBombs)
        {
            //脚下的炸弹不阻挡
            Rectangle box = item.Value.m_collideBox;
            if (ColliderMath2D.PushOutRect(pos, hero.m_circle.m_fRadius - 0.01f, box.m_rect) == Vector3.zero)
            {
                rects.Add(box);
            }
        }
        bool hit;
        return Resolve(next, hero.m_circle.m_fRadius, rects, out hit);
    }

    private bool ApplyMove(Hero hero, List<Rectangle> rects)
    {
        bool hit = false;
        Vector3 dir = _startDir;
        float step = hero.MoveSpeed * Time.deltaTime;
        if (hero.m_circle != null && step > 0 && dir != Vector3.zero)
        {
            Vector3 pos = hero.position;
            Vector3 next = Resolve(pos + dir * step, hero.m_circle.m_fRadius, rects, out hit);
            if (hit)
            {
                dir = (next - pos) / step;
                dir.y = 0;
            }
        }
        hero.BHTreeData.m_vectCollisionMoveDir = dir;
        hero.BHTreeData.m_blIsSrvCollision = _sceneHit || hit;
        return hit;
    }

    //把下一步位置推出所有相交的矩形(几次迭代, 处理同时碰到两个矩形的情况)
    private Vector3 Resolve(Vector3 next, float radius, List<Rectangle> rects, out bool hit)
    {
        hit = false;
        for (int pass = 0; pass < 3; pass++)
        {
            bool moved = false;
            foreach (Rectangle rc in rects)
            {
                Vector3 push = ColliderMath2D.PushOutRect(next, radius, rc.m_rect);
                if (push != Vector3.zero)
                {
                    next += push;
                    moved = true;
                    hit = true;
                }
            }
            if (!moved)
            {
                break;
            }
        }
        return next;
    }
}
