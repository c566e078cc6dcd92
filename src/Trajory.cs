/*
 * Moves a game object along a wavy path from a start point to a target, which is either a fixed
 * position or a moving fighter. Callers set the public positions and then call Init, which
 * precomputes randomly raised and shifted waypoints. Unity's per-frame Update then steers toward
 * each waypoint in turn and destroys the object on arrival.
 */
using UnityEngine;
using System.Collections.Generic;

public class Trajory : MonoBehaviour
{
    private List<Vector3> _lstStepTarPos = new List<Vector3>();
    private int _nCurStep = 0;
    private Vector3 _kStepTargetPos = Vector3.zero;

    public Fighter m_tarFighter = null;
    public Vector3 m_kTarPos = Vector3.zero;
    public Vector3 m_kStartPos = Vector3.zero;
    public float m_fAngle = 15;
    public float m_fMoveSpeed = 2.5f;
    public int m_nStep = 2;
    public float m_fMaxXYLength = 1.0f;

    private void Awake()
    {

    }

    public void Init()
    {
        _lstStepTarPos.Clear();

        //calc direction vect;
        Vector3 dirVect = m_kTarPos - m_kStartPos;
        float dis = Vector3.Distance(m_kTarPos, m_kStartPos);
        float stepDis = dis / m_nStep;

        _nCurStep = 0;

        dirVect.Normalize();
        // With m_nStep 2 and a 10-unit flight, points sit at 0 and 5 units along the line. Each is
        // raised 0.8 to 2.8 times m_fMaxXYLength and shifted sideways up to 0.8 times it, and the
        // target is appended as a third entry.
        for (int i = 0; i < m_nStep; ++i)
        {
            Vector3 pos = m_kStartPos + i * stepDis * dirVect;

            Vector3 up = Vector3.Cross(dirVect, new Vector3(1.0f, 0, 0));
            Vector3 left = Vector3.Cross(dirVect, new Vector3(0, 1.0f, 0));

            float rnum = Random.Range(-0.8f, 0.8f);
            float upnum = Random.Range(0.8f, 2.8f);
            up = new Vector3(0.0f, 1.0f, 0.0f);

            pos = pos + up * upnum * m_fMaxXYLength + left * rnum * m_fMaxXYLength;

            _lstStepTarPos.Add(pos);
        }

        _lstStepTarPos.Add(m_kTarPos);
    }

    private void Update()
    {
        UpdateMutiStep();
    }

    private void UpdateMutiStep()
    {
        if (_lstStepTarPos.Count < 1)
            return;

        _kStepTargetPos = _lstStepTarPos[_nCurStep];

        // From step m_nStep - 1 on, the aim is replaced by the final target, tracking the
        // fighter's current position when one is set.
        if (m_tarFighter != null)
        {
            if (_nCurStep >= m_nStep - 1)
                _kStepTargetPos = m_tarFighter.position;
        }
        else
        {
            if (_nCurStep >= m_nStep - 1)
                _kStepTargetPos = m_kTarPos;
        }

        float dis = Vector3.Distance(transform.position, _kStepTargetPos);
        // Arrival within 0.2 units advances to the next waypoint. At the last one the object
        // destroys itself, first attaching an absorb effect to the fighter if there is one.
        if (dis < 0.2f)
        {
            if (_nCurStep < _lstStepTarPos.Count - 1)
            {
                ++_nCurStep;
            }
            else
            {
                if (m_tarFighter != null)
                {
                    EffectManager.Instance.OnCreateBindFx(m_tarFighter.transform.gameObject, "p_fx_linghun_xishou", true);
                }
                Destroy(gameObject);
            }
        }
        else
        {
            transform.LookAt(_kStepTargetPos);
            // Pitches up by m_fAngle degrees, scaled down inside 1 unit of the waypoint, so the
            // flight arcs and straightens near it.
            float angle = -m_fAngle * Mathf.Min(1.0f, Vector3.Distance(transform.position, _kStepTargetPos));
            transform.rotation = transform.rotation * Quaternion.Euler(Mathf.Clamp(angle, -90f, 90f), 0.0f, 0.0f);
           
            // Moves a fixed 0.033 of m_fMoveSpeed per frame, capped at dis so it cannot overshoot;
            // the step is not scaled by frame time.
            transform.Translate(Vector3.forward * Mathf.Min(m_fMoveSpeed * 0.033f, dis));
        }
    }
}
