/*
 * Holds a circle's centre and radius; Update copies m_position onto m_gameObj's transform when one
 * is set.
 */
using UnityEngine;


public class CircleRanger
{

    //游戏对象
    public GameObject m_gameObj;

    //centerPoint
    public Vector3 m_position = Vector3.zero;

    //半径
    public float m_fRadius;

    public CircleRanger(GameObject obj, float r)
    {
        m_fRadius = r;
    }

    public void Update()
    {
        if (m_gameObj != null)
        {
            m_gameObj.transform.position = m_position;
        }
    }
}
