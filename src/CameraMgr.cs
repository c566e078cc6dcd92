/*
 * Keeps the main camera behind one Fighter: SetFollower snaps it to the target and fixes its
 * height, and Update, called from PlayerMgr.Update, eases it toward the target.
 */
using UnityEngine;

public class CameraMgr : Singleton<CameraMgr>
{
    private bool _blFollowing;
    private Fighter _follower;
    private float _flCamY;
    public CameraMgr() { }

    public void SetFollower(Fighter fighter)
    {
        _follower = fighter;
        _blFollowing = true;
        // The camera starts 2.7 units behind on z at its current height, and that height is kept
        // in _flCamY for all later updates.
        Camera.main.transform.position = new Vector3(0, Camera.main.transform.position.y, -2.7f) + _follower.position;
        _flCamY = Camera.main.transform.position.y;
    }

    public void StopOrContinueFollow(bool value)
    {
        _blFollowing = value;
    }


    public void Update()
    {
        if (!_blFollowing || _follower == null)
        {
            return;
        }
        Vector3 tarPos = new Vector3(_follower.position.x, _flCamY, _follower.position.z - 2.7f);
        // Each call closes 75% of the remaining gap, so a 4-unit gap becomes 1, then 0.25.
        Camera.main.transform.position = Vector3.Lerp(Camera.main.transform.position, tarPos, 0.75f);
    }

    public void Clear()
    {
        _follower = null;
        _blFollowing = false;
    }
}
