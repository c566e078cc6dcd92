using UnityEngine;

/// <summary>
/// 场景碰撞: 主角不能走出地图边界
/// </summary>
public class ColliderScene
{
    private MapGridData _gridData;

    public void Init(MapGridData gridData)
    {
        _gridData = gridData;
    }

    public void Clear()
    {
        _gridData = null;
    }

    /// <summary>
    /// 主角下一步(圆)超出地图时, 把碰撞移动方向截到边界上并返回true
    /// </summary>
    public bool CheckScene(Hero hero)
    {
        FighterBHTreeData data = hero.BHTreeData;
        float step = hero.MoveSpeed * Time.deltaTime;
        Vector3 dir = data.m_vectNormalMoveDir;
        if (_gridData == null || hero.m_circle == null || step <= 0 || dir == Vector3.zero)
        {
            data.m_blIsSrvCollision = false;
            return false;
        }

        //格子中心为 (startX + x, startZ - z), 格子边长1
        float r = hero.m_circle.m_fRadius;
        float minX = _gridData.m_startX - 0.5f + r;
        float maxX = _gridData.m_startX + _gridData.m_cols - 0.5f - r;
        float maxZ = _gridData.m_startZ + 0.5f - r;
        float minZ = _gridData.m_startZ - _gridData.m_rows + 0.5f + r;

        Vector3 pos = hero.position;
        Vector3 next = pos + dir * step;
        Vector3 clamp = new Vector3(Mathf.Clamp(next.x, minX, maxX), next.y, Mathf.Clamp(next.z, minZ, maxZ));
        bool hit = clamp != next;
        if (hit)
        {
            Vector3 newDir = (clamp - pos) / step;
            newDir.y = 0;
            data.m_vectCollisionMoveDir = newDir;
        }
        data.m_blIsSrvCollision = hit;
        return hit;
    }
}
