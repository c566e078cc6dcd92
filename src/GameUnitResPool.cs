/*
 * Recycles unit display objects by resource name so they can be reused instead of reloaded.
 * GetUnitRes takes the oldest pooled copy, or loads a new one through GameResMgr, and activates
 * it. ReturnUnitRes deactivates an object, parks it under the pool root and stores it, up to a cap
 * per name. InitFixedUnitRes prebuilds copies of three names, and ClearAllUnitRes destroys
 * everything that is pooled.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

using System;

/// <summary>
/// 单位资源回收&重利用
/// </summary>
public class GameUnitResPool :  Singleton<GameUnitResPool> 
{
    /// <summary>
    /// Per-name cap: once a name holds 100 pooled objects, further returns of that name are
    /// destroyed instead.
    /// </summary>
    private const int Res_Max_Len = 100;

    /// <summary>
    /// 单位资源池Key:资源名字 Value:资源数据
    /// </summary>
    private Dictionary<string, List<GameObject>> _dictUnitResPool;

    /// <summary>
    /// Objects waiting to be shown; Update activates them a few at a time, and ReturnUnitRes pulls
    /// an object out of this list before pooling it.
    /// </summary>
    private List<GameObject> _lstWaitShowDisplayobject;

    private Transform _fixedUnitObjParent;

    public GameUnitResPool()
    {
        _dictUnitResPool = new Dictionary<string, List<GameObject>>();
        _lstWaitShowDisplayobject = new List<GameObject>();
    }

    #region public
    /// <summary>
    /// 获得单位资源
    /// </summary>
    public GameObject GetUnitRes(string resName)
    {
        GameObject unitRes = null;
        if (_dictUnitResPool.ContainsKey(resName))
        {
            var resList = _dictUnitResPool[resName];
            if (resList != null && resList.Count > 0)
            {
                // Takes from the front of the list, so pooled objects are handed out in the order
                // they were returned.
                unitRes = resList[0];
                resList.RemoveAt(0);
            }
        }

        if (unitRes == null)
        {
            unitRes = GameResMgr.Instance.GetNpcPrefabByName(resName);
        }

        // Pooled objects are stored inactive, so they are reactivated here; a freshly loaded copy
        // is activated too if it came out inactive.
        if (unitRes != null && !unitRes.activeSelf)
        {
            unitRes.SetActive(true);
        }

        return unitRes;
    }

    /// <summary>
    /// 回收单位资源
    /// </summary>
    public void ReturnUnitRes(UnitBase unit)
    {
        if (unit == null)
        {
            return;
        }

        ReturnUnitRes(unit.m_resName, unit.ResModel);
    }

    /// <summary>
    /// 回收单位资源
    /// </summary>
    public void ReturnUnitRes(string resName, GameObject displayObject)
    {
        // Without a name the object cannot be filed, so it is destroyed; a null object is simply
        // ignored.
        if (string.IsNullOrEmpty(resName) || displayObject == null)
        {
            if(displayObject != null)
            {
                GameObject.DestroyImmediate(displayObject);
            }
            return;
        }

        List<GameObject> resList;

        if (_dictUnitResPool.ContainsKey(resName))
        {
            resList = _dictUnitResPool[resName];
            if (resList.Count >= Res_Max_Len)
            {
                GameObject.DestroyImmediate(displayObject);
                return;
            }
        }
        else
        {
            resList = new List<GameObject>();
            _dictUnitResPool.Add(resName, resList);
        }

        // Dropping the object from the wait list keeps Update from reactivating an object that now
        // sits in the pool.
        if (_lstWaitShowDisplayobject.Contains(displayObject))
        {
            _lstWaitShowDisplayobject.Remove(displayObject);
        }

        displayObject.SetActive(false);

        resList.Add(displayObject);

        displayObject.transform.SetParent(SceneUtils.Instance.m_resPoolRootTransform);
    }

    public void Update()
    {
        if (_lstWaitShowDisplayobject == null || _lstWaitShowDisplayobject.Count == 0)
        {
            return;
        }

        // At most five objects are shown per call; for example, twelve waiting objects take three
        // calls: 5, 5 and 2.
        int resLen = _lstWaitShowDisplayobject.Count > 5 ? 5 : _lstWaitShowDisplayobject.Count;

        for(int i = 0;i < resLen; i++)
        {
            if(_lstWaitShowDisplayobject[i] != null)
            {
                _lstWaitShowDisplayobject[i].SetActive(true);
                MaterialCacheMgr.Instance.OnCheckSetMatByCache(_lstWaitShowDisplayobject[i]);
            }
        }

        // Only the processed front entries are removed; null entries count toward the five as
        // well.
        _lstWaitShowDisplayobject.RemoveRange(0, resLen);
    }

    /// <summary>
    /// 切换场景是清空资源
    /// </summary>
    public void ClearAllUnitRes()
    {
        // Destroys the pooled objects, including the prebuilt fixed ones, and empties the
        // dictionary, which lets InitFixedUnitRes run again afterwards.
        if (_dictUnitResPool != null && _dictUnitResPool.Count > 0)
        {
            var resKeys = _dictUnitResPool.Keys;
            foreach (var key in resKeys)
            {
                List<GameObject> resList = _dictUnitResPool[key];
                if (resList == null)
                {
                }
                else
                {
                    for (int i = 0; i < resList.Count; i++)
                    {
                        if (resList[i] != null)
                        {
                            GameObject.DestroyImmediate(resList[i]);
                            resList[i] = null;
                        }
                    }
                }
            }

            _dictUnitResPool.Clear();
        }
    }
    #endregion

    #region 提前创建特定资源
    /// <summary>
    /// 固定单位资源节点
    /// </summary>
    private Transform FixedUnitObjParent
    {
        // Looked up once by path and cached; the scene must contain UI Root/ExplodePoolParent, or
        // the first access fails.
        get 
        {
            if (_fixedUnitObjParent == null) 
            {
                GameObject obj = GameObject.Find("UI Root/ExplodePoolParent");
                _fixedUnitObjParent = obj.transform;
            }
            return _fixedUnitObjParent;
        }
    }

    /// <summary>
    /// Dictionary.Add throws on an existing key, so this may run only while none of these three
    /// names is pooled: once before any of them is returned, and again only after ClearAllUnitRes.
    /// </summary>
    public void InitFixedUnitRes() 
    {
        string name = string.Empty;
        
        //炸弹
        name = "water_boll_boom";
        var list = CreatePoolObjByName(name, 40);
        _dictUnitResPool.Add(name, list);

        //box buff
        name = "buff_plus";
        list = CreatePoolObjByName(name, 40);
        _dictUnitResPool.Add(name, list);

        name = "buff_qianghua";
        list = CreatePoolObjByName(name, 40);
        _dictUnitResPool.Add(name, list);
    }

    private List<GameObject>CreatePoolObjByName(string name, int len) 
    {
        List<GameObject> lst = new List<GameObject>();
        GameObject obj;
        // Loading stops at the first failure, so the list may be shorter than len, or empty if the
        // prefab is missing.
        for(int i = 0;i < len; i++)
        {
            obj = GameResMgr.Instance.GetNpcPrefabByName(name);
            if (obj == null)
            {
                break;
            }
            obj.SetActive(false);
            obj.transform.SetParent(FixedUnitObjParent);
            lst.Add(obj);
        }

        return lst;
    }
    #endregion
}
