using UnityEngine;

//墙壁
public class Segment
{
    //序号
    public int m_index;

    //线段起点
    public Vector3 m_vSeg1 = Vector3.zero;

    //线段终点
    public Vector3 m_vSeg2 = Vector3.zero;

    //法线向量
    public Vector3 m_vNormal = Vector3.zero;


}
