using UnityEngine;

/// <summary>
/// 碰撞面: 竖直面, 底边从 _vec_0 到 _vec_1, 法线朝外
/// </summary>
public class ColliderPlane
{
    public Vector3 _vecNormal;
    public Vector3 _vec_0;
    public Vector3 _vec_1;
}
