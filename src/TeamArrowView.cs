/*
 * Shows arrows at the screen edge that point toward teammates who are off screen. Each Update,
 * once the hero has loaded and belongs to a team, it creates an arrow for each new teammate id
 * from the "arrow" template child. Each arrow is moved and turned toward the teammate's viewport
 * position, pulled into a 2.5%–97.5% margin, and is shown only when that position lies outside the
 * open margin. Arrows for ids that have left the team are removed, one per frame. Hide and Show
 * toggle the whole object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeamArrowView : MonoBehaviour
{
    Dictionary<ulong, Transform> _dictTeamMem;
    GameObject _arrowObjPrefab;
    private bool _blIsArrowShow = true;

    void Awake()
    {
        _dictTeamMem = new Dictionary<ulong, Transform>();
        _arrowObjPrefab = this.transform.Find("arrow").gameObject;
    }

    /// <summary>
    /// The bounds are strict, so a value equal to min or max counts as out of range.
    /// </summary>
    public static bool InRange(float value, float min, float max)
    {
        if (value > min && value < max)
        {
            return true;
        }
        return false;
    }
    private Vector3 view;
    private Vector3 GetUIPos(Vector3 pos,ref bool isshow)
    {
        view = Camera.main.WorldToViewportPoint(pos);

        // A teammate at viewport x = 1.3 is clamped to 0.975, which fails the strict check, so the
        // arrow shows. At (0.5, 0.5) the point is unchanged and the arrow hides.
        view.x = Mathf.Clamp(view.x, 0.025f, 0.975f);
        view.y = Mathf.Clamp(view.y, 0.025f, 0.975f);
        view.z = 0;
        if (InRange(view.x, 0.025f, 0.975f) && InRange(view.y, 0.025f, 0.975f))
        {
            isshow = false;
        }
        else
        {
            isshow = true;
        }
      // The clamped viewport point is mapped to world space through the UI camera at z = 0.
      return UICamera.currentCamera.ViewportToWorldPoint(view);
    }

    void Update()
    {
        if (PlayerMgr.HeroTeamID == 0 || Singleton<PlayerMgr>.Instance.m_hero == null || Singleton<PlayerMgr>.Instance.m_hero.m_blIsLoadFinished == false)
        {
            return;
        }
        List<ulong> teamMemIDLst = Singleton<PlayerMgr>.Instance.m_teamMemID;

        foreach (ulong id in teamMemIDLst)
        {
            // A teammate whose player is not created yet gets no arrow until it is.
            if (Singleton<PlayerMgr>.Instance.GetPlayer(id) == null)
            {
                continue;
            }
            // The flag is reset for each teammate and then set by GetUIPos.
            _blIsArrowShow = true;
            if (!this._dictTeamMem.ContainsKey(id))
            {
                GameObject ar = GameObject.Instantiate(_arrowObjPrefab);
                ar.transform.parent = this.transform;
                ar.transform.localScale = Vector3.one;
                _dictTeamMem.Add(id, ar.transform);

                _dictTeamMem[id].position = GetUIPos(Singleton<PlayerMgr>.Instance.GetPlayer(id).position,ref _blIsArrowShow);
                
                // Rotating local +x onto the arrow's local position turns it outward from the
                // parent's origin toward the teammate.
                _dictTeamMem[id].rotation = Quaternion.FromToRotation(Vector3.right, _dictTeamMem[id].localPosition);
            }
            else
            {
                // The factor deltaTime × 12 closes about a fifth of the gap per frame at 60 fps;
                // Lerp caps it at 1 for frames longer than 1/12 s.
                _dictTeamMem[id].position = Vector3.Lerp(_dictTeamMem[id].position, GetUIPos(Singleton<PlayerMgr>.Instance.GetPlayer(id).position,ref _blIsArrowShow), Time.deltaTime * 12);
                _dictTeamMem[id].rotation = Quaternion.Lerp(_dictTeamMem[id].rotation, Quaternion.FromToRotation(Vector3.right, _dictTeamMem[id].localPosition), Time.deltaTime * 12);
            }
            if (!_blIsArrowShow)
            {
                if (_dictTeamMem[id].gameObject.activeInHierarchy)
                {
                    _dictTeamMem[id].gameObject.SetActive(false);
                }
            }
            else
            {
                if (!_dictTeamMem[id].gameObject.activeInHierarchy)
                {
                    _dictTeamMem[id].gameObject.SetActive(true);
                }
            }
        }



        // A count mismatch triggers cleanup. The break is needed because removing an entry while
        // enumerating the keys would throw on the next step, so at most one arrow goes per frame.
        if (_dictTeamMem.Count != teamMemIDLst.Count)
        {

            foreach (ulong id in _dictTeamMem.Keys)
            {
                if (!teamMemIDLst.Contains(id))
                {
                    GameObject.Destroy(_dictTeamMem[id].gameObject);
                    _dictTeamMem.Remove(id);
                    break;
                }
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
}
