/*
 * Lazily created singleton whose Update is the entry point for the hero collision pass in
 * CollisionCheckMgr.
 */
using UnityEngine;

public class SrvMoveMgr {
    public SrvMoveMgr(){

    }
    private static SrvMoveMgr m_instance = null;
    /// <summary>
    /// Created on first access, in the same way as CollisionCheckMgr.Instance.
    /// </summary>
    public static SrvMoveMgr Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new SrvMoveMgr();

            return m_instance;
        }
    }

    public void OnSendSrvMove(ulong id, Vector3 dir, float fSpeed)
    {
        Fighter player = PlayerMgr.Instance.GetPlayer(id);
        if (player != null)
        {

        }
    }

    public void OnRecvMovePlayer(ulong id, Vector3 dir, float fSpeed)
    {
        Fighter player = PlayerMgr.Instance.GetPlayer(id);
        if (player != null)
        {

        }
    }

    public Vector3 OnGetNewDir(ulong id)
    {
        return Vector3.zero;
    }

    public void Update()
    {
        // The collision pass runs only as often as this Update is called.
        CollisionCheckMgr.Instance.Update();
    }

    public void Clear(){

    }
}
