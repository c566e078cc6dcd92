/*
 * Models a rectangular wall from a centre, forward and right axes, a width and a height. The
 * constructor works out the four corners, and Init turns them into four Segments numbered 1 to 4,
 * each carrying an outward normal, which OnCheckCollision walks through.
 */
using System.Collections.Generic;
using UnityEngine;

public class Obstacle
{
    //墙线段集合
    public List<Segment> m_lstSegment = new List<Segment>();

    //左上
    private Vector3 _vLeftTop = Vector3.zero;

    //右上
    private Vector3 _vRightTop = Vector3.zero;

    //左下
    private Vector3 _vLeftBottom = Vector3.zero;

    //右下
    private Vector3 _vRightBottom = Vector3.zero;

    //中心点
    public Vector3 m_vCenter = Vector3.zero;

    public Vector3 m_vForward = Vector3.zero;

    public Vector3 m_vRight = Vector3.zero;

    /// <summary>
    /// Corners sit half the height along forward and half the width along right. Centre (0,0,0),
    /// forward (0,0,1), right (1,0,0), width 2 and height 4 give left top (-1,0,2) and right bottom
    /// (1,0,-2). Extents scale with the lengths of forward and right, so unit axes give a
    /// width-by-height box.
    /// </summary>
    public Obstacle(Vector3 center, Vector3 forward, Vector3 right, float width, float height)
    {
        m_vCenter = center;
        m_vRight = right;
        m_vForward = forward;
        m_vRight = right;

        _vLeftTop = center + forward / 2 * height - right / 2 * width;
        _vRightTop = center + forward / 2 * height + right / 2 * width;
        _vLeftBottom = center - forward / 2 * height - right / 2 * width;
        _vRightBottom = center - forward / 2 * height + right / 2 * width;

        // Init runs last because CreateSegment reads the corners and m_vForward and m_vRight.
        Init();

    }

    /// <summary>
    /// Edges go top, right, bottom, left. Each call appends, so calling Init again adds four more
    /// segments.
    /// </summary>
    public void Init()
    {
        CreateSegment(1, _vLeftTop, _vRightTop);
        CreateSegment(2, _vRightTop, _vRightBottom);
        CreateSegment(3, _vRightBottom, _vLeftBottom);
        CreateSegment(4, _vLeftBottom, _vLeftTop);
    }

    //创建线段
    public void CreateSegment(int index, Vector3 seg1, Vector3 seg2)
    {
        Segment segment = new Segment();
        segment.m_index = index;
        segment.m_vSeg1 = seg1;
        segment.m_vSeg2 = seg2;

        // Normals point outward: top gets forward, right gets right, and bottom and left get their
        // negatives. An index outside 1 to 4 keeps a zero normal.
        if (index == 1)
        {
            segment.m_vNormal = m_vForward;
        }
        else if (index == 2)
        {
            segment.m_vNormal = m_vRight;
        }
        else if (index == 3)
        { 
            segment.m_vNormal = -m_vForward;
        }
        else if (index == 4)
        { 
            segment.m_vNormal = -m_vRight;
        }

        m_lstSegment.Add(segment);
    }

    //获取右线法线距离
    public float GetRightLineDst(CircleRanger circle, int index)
    {
        // Callers pass the 1-based segment index, so the list position is one less.
        Segment segment = m_lstSegment[index - 1];

        float dst = 0;

        return dst;
    }

    //检测碰撞
    public bool OnCheckCollision(CircleRanger circle)
    {
        //含有线段集合
        List<Segment> lstSeg = new List<Segment>();

        for (int i = 0; i < m_lstSegment.Count; i++)
        {
            Segment segment = m_lstSegment[i];
            float dst = GetRightLineDst(circle, segment.m_index);
            if (dst < circle.m_fRadius)
            {
                lstSeg.Add(segment);
            }
        }

        for (int i = 0; i < lstSeg.Count; i++)
        {
            Segment segment = lstSeg[i];
        }
        return false;
    }
}
