/*
 * Geometry helpers for range, sector and direction tests on the XZ plane, reached through a lazily
 * created shared instance. Direction is reported as a code: 1 for -x, 2 for +x, 3 for +z, 4 for -z
 * and 0 for none. GetPointDirection picks the larger axis of the offset between two points, while
 * OnGetFourDir snaps a vector to an axis through OnGetAdjustDir.
 */
using UnityEngine;
using System;

public class MathInterface
{
    private Vector3 _vectUpDir = new Vector3(0.0f, 0.0f, 1.0f);
    private Vector3 _vectDownDir = new Vector3(0.0f, 0.0f, -1.0f);
    private Vector3 _vectRightDir = new Vector3(1.0f, 0.0f, 0.0f);
    private Vector3 _vectLeftDir = new Vector3(-1.0f, 0.0f, 0.0f);

    static private MathInterface m_instance = null;
    static public MathInterface Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new MathInterface();
            }
            return m_instance;
        }
    }

    public bool IsInRangeCircle(Circle circle1, Circle circle2, float r0)
    {
        if (circle1 == null || circle2 == null)
            return false;

        // Circles count as in range when their centres are closer than both radii plus r0 but more
        // than 0.5 apart. With radii 1 and 1 and r0 0.5, a distance of 2 passes, while 0.3 or 2.5
        // fails.
        float dis = Vector3.Distance(circle1.m_vec3Center, circle2.m_vec3Center);
        float r = circle1.m_fRadius + circle2.m_fRadius + r0;

        if (dis < r && dis > 0.5f)
            return true;
        else
            return false;
    }

    public bool IsInRangeCircleMin(Circle circle1, Circle circle2, float r0)
    {
        if (circle1 == null || circle2 == null)
            return false;

        // Same test as IsInRangeCircle without the 0.5 lower bound, so coincident centres count as
        // in range.
        float dis = Vector3.Distance(circle1.m_vec3Center, circle2.m_vec3Center);
        float r = circle1.m_fRadius + circle2.m_fRadius + r0;

        if (dis < r)
            return true;
        else
            return false;
    }

    //判断Forward夹角是否在一个扇形内
    //是 在 不是 不在
    public bool IsInAngleForward(float angle, Vector3 forward, Vector3 pos, Circle circle)
    {
        // Only the target direction is flattened; forward is used as given, so a tilted forward
        // widens the measured angle.
        Vector3 dir = circle.m_vec3Center - pos;
        dir.y = 0.0f;
        dir.Normalize();

        float agl = Vector3.Angle(dir, forward);

        // angle is the full sector width; for example, 90 accepts targets within 45 degrees on
        // either side of forward.
        float fangle = angle / 2.0f;
        if (agl <= fangle)
            return true;
        else
            return false;
    }

    public uint GetPointDirection(Vector3 p1, Vector3 p2)
    {
        // The coincidence test uses the full 3D distance, while the direction below looks only at
        // x and z.
        float distance = Vector3.Distance(p1, p2);

        //点重合
        if (distance < 0.001f)
        {
            return 0;
        }

        //转向量
        p2.x -= p1.x;
        p2.z -= p1.z;

        //求矢量绝对值
        float absX = Mathf.Abs(p2.x);
        float absZ = Mathf.Abs(p2.z);

        if (absX > absZ && p2.x > 0.0f)
        {
            //右
            return 2;
        }
        else if (absX > absZ && p2.x < 0.0f)
        {
            //左
            return 1;
        }
        else if (absX < absZ && p2.z > 0.0f)
        {
            //上
            return 3;
        }
        else if (absX < absZ && p2.z < 0.0f)
        {
            //下
            return 4;
        }
        else
        {
            // Reached when |x| equals |z|, such as an exact diagonal or points that differ only in
            // height.
            return 0;
        }
    }

    /// <summary>
    /// Returns the first axis within angle degrees of inDir, tested in the order +z, -z, +x, -x, or
    /// inDir unchanged if none is close enough.
    /// </summary>
    public Vector3 OnGetAdjustDir(Vector3 inDir, float angle)
    {
        Vector3 outDir = inDir;
        float angleUp = CalcVectorAngle(inDir, _vectUpDir);
        if (angleUp <= angle)
        {
            outDir = _vectUpDir;
        }
        else
        {
            float angleDown = CalcVectorAngle(inDir, _vectDownDir);
            if (angleDown <= angle)
            {
                outDir = _vectDownDir;
            }
            else
            {
                float angleRight = CalcVectorAngle(inDir, _vectRightDir);
                if (angleRight <= angle)
                {
                    outDir = _vectRightDir;
                }
                else
                {
                    float angleLeft = CalcVectorAngle(inDir, _vectLeftDir);
                    if (angleLeft <= angle)
                    {
                        outDir = _vectLeftDir;
                    }
                }
            }
        }

        return outDir;
    }

    /// <summary>
    /// For example, (3, 1) normalizes to about (0.95, 0, 0.32), about 18 degrees from +x, giving 2.
    /// A zero input stays zero, is 90 degrees from every axis and gives 0.
    /// </summary>
    public uint OnGetFourDir(float x, float z)
    {
        Vector3 dir = new Vector3(x, 0, z);
        dir.Normalize();
        Vector3 angledir = OnGetAdjustDir(dir, 45.0f);

        if (angledir == _vectUpDir)
        {
            return 3;
        }
        else if (angledir == _vectDownDir)
        {
            return 4;
        }
        else if (angledir == _vectRightDir)
        {
            return 2;
        }
        else if (angledir == _vectLeftDir)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Takes the arc cosine of the dot product directly, so a and b must be unit vectors for the
    /// result to be an angle in degrees.
    /// </summary>
    public float CalcVectorAngle(Vector3 a, Vector3 b)
    {
        return Mathf.Acos(Vector3.Dot(a, b)) * Mathf.Rad2Deg;
    }
}
