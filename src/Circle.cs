using UnityEngine;

/// <summary>
/// 碰撞圆(xz平面)
/// </summary>
public class Circle
{
    public Vector3 m_vec3Center;
    public float m_fRadius;
}
