using UnityEngine;

/// <summary>
/// 碰撞矩形(xz平面): m_rect.x/width 对应 x, m_rect.y/height 对应 z
/// </summary>
public class Rectangle
{
    public Vector3 m_vec3Center;
    public Rect m_rect;
}
