using System;
using UnityEngine;

/// <summary>
/// xz平面上的碰撞计算
/// </summary>
public class ColliderMath2D
{
    public static double Distance(float x1, float z1, float x2, float z2)
    {
        double dx = x2 - x1;
        double dz = z2 - z1;
        return Math.Sqrt(dx * dx + dz * dz);
    }

    /// <summary>
    /// 圆(中心pos,半径r)与矩形相交时, 返回把圆推到矩形外(相切)的位移, 不相交返回zero
    /// </summary>
    public static Vector3 PushOutRect(Vector3 pos, float r, Rect rc)
    {
        float qx = Mathf.Clamp(pos.x, rc.x, rc.x + rc.width);
        float qz = Mathf.Clamp(pos.z, rc.y, rc.y + rc.height);
        float dx = pos.x - qx;
        float dz = pos.z - qz;
        float d2 = dx * dx + dz * dz;
        if (d2 >= r * r)
        {
            return Vector3.zero;
        }
        if (d2 > 0.000001f)
        {
            float d = (float)Math.Sqrt(d2);
            return new Vector3(dx, 0, dz) * ((r - d) / d);
        }

        //圆心在矩形内: 从最近的边推出
        float left = pos.x - rc.x;
        float right = rc.x + rc.width - pos.x;
        float down = pos.z - rc.y;
        float up = rc.y + rc.height - pos.z;
        float min = Mathf.Min(Mathf.Min(left, right), Mathf.Min(down, up));
        if (min == left)
        {
            return new Vector3(-(left + r), 0, 0);
        }
        if (min == right)
        {
            return new Vector3(right + r, 0, 0);
        }
        if (min == down)
        {
            return new Vector3(0, 0, -(down + r));
        }
        return new Vector3(0, 0, up + r);
    }
}
