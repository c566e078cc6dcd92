/*
 * Loads game assets and returns new instances for prefabs. Assets come from Resources when
 * MainEntry.m_flIsDev is set and no bundle is forced, and from asset bundles otherwise. NPC
 * prefabs come from a single NPC bundle that LoadNpcAssetBundler must have loaded first, while
 * scene bundles are cached per map ID by LoadSceneAssetBundler. UnLoadNpcAssetBundle releases both
 * the NPC bundle and every cached scene bundle.
 */
using System.Collections.Generic;
using System.Xml;
using System;

using UnityEngine;
using UnityEngine.SceneManagement;

public class GameResMgr : Singleton<GameResMgr>
{
    /// <summary>
    /// 场景npc资源包
    /// </summary>
    private AssetBundle _npcAssetBundle;

    /// <summary>
    /// 缓存已经加载的地图资源   key: mapID
    /// </summary>
    private Dictionary<uint, AssetBundle> _dictMapABRes;

    public GameResMgr()
    {
        _dictMapABRes = new Dictionary<uint, AssetBundle>();
    }

    /// <summary>
    /// Always reads from Resources, whatever the dev flag, and returns a new instance or null.
    /// </summary>
    public GameObject GetOwnerUIResourceObject(string name)
    {
        GameObject resObj = Resources.Load<GameObject>(AssetPathUtil.GetGameUIPath(name));
        if (resObj == null)
        {
            Debuger.LogError("[GameResMgr.GetOwnerUIResourceObject() => 母包里的资源：" + name + "未找到!!!!]");
            return null;
        }

        return GameObject.Instantiate(resObj);
    }

    public GameObject GetUIPrefabByName(string name, bool forceUseABRes = false)
    {
        // Outside dev mode, or when forced, the object comes straight from ResManager, with no
        // not-found log here.
        if (forceUseABRes || !MainEntry.m_flIsDev)
        {
            return ResManager.GetGameObj(name);
        }

        GameObject resObj = Resources.Load<GameObject>(AssetPathUtil.GetGameUIPath(name));
        if (resObj == null)
        {
            Debuger.LogError("[GameResMgr.GetUIPrefabByName() => 界面资源：" + name + "未找到!!!!]");
            return null;
        }
        
        return GameObject.Instantiate(resObj);
    }

    public GameObject GetNpcPrefabByName(string name, bool forceUserABRes = false)
    {
        GameObject resObj = null;
        if (forceUserABRes || !MainEntry.m_flIsDev)
        {
            // Until LoadNpcAssetBundler has completed, bundle lookups only log a warning and the
            // method returns null.
            if (_npcAssetBundle == null)
            {
                Debuger.LogWarning("[GameResMgr.GetNpcPrefabByName() => 场景npc assetbundle资源未加载到!!!]");
            }
            else 
            {
                resObj = _npcAssetBundle.LoadAsset(name) as GameObject;
            }
        }
        else
        {
            resObj = Resources.Load<GameObject>(AssetPathUtil.GetGameNpcPath(name));
        }

        if (resObj == null)
        {
            Debuger.LogWarning("[GameResMgr.GetNpcPrefabByName() => 场景NPC资源" + name + "未找到!!!]");
            return null;
        }
        
        //该资源可能已经做过缓存了
        MaterialCacheMgr.Instance.OnCheckCacheMaterial(resObj);

        // Each call instantiates a fresh copy and never returns the source prefab itself, so the
        // caller owns the result.
        return GameObject.Instantiate(resObj);
    }

    /// <summary>
    /// Returns the texture asset itself, not a copy, and null without logging when it is missing.
    /// </summary>
    public Texture GetTextureByName(string name, bool forceUserABRes = false)
    {
        Texture tex = null;
        if (forceUserABRes || !MainEntry.m_flIsDev)
        {
            tex = ResManager.GetResouse<Texture>(name);
        }
        else 
        {
            string path = AssetPathUtil.GetIconPath(name);
            tex = Resources.Load<Texture>(path);
        }

        return tex;
    }

    public GameObject GetSkillPreviewByName(string name, bool forceUseABRes = false)
    { 
        GameObject resObj = null;
        if (forceUseABRes || !MainEntry.m_flIsDev)
        {
            resObj = ResManager.GetResouse<GameObject>(name);
        }
        else
        {
            string path = AssetPathUtil.GetSkillPreviewPath(name);
            resObj = Resources.Load<GameObject>(path);
        }

        if (resObj == null)
        {
            Debuger.LogWarning("[GameResMgr.GetSkillPreviewByName() => 未找到技能预览Prefabs, name:" + name + "]");
            return null;
        }

        return GameObject.Instantiate(resObj);
    }

    public XmlDocument GetXmlByName(string name, bool forceABRes = false)
    {
        TextAsset xmlRes;

        // The condition is written inverted relative to the other getters but selects the same
        // way: Resources only in dev mode without forcing.
        if (MainEntry.m_flIsDev && !forceABRes)
        {
            xmlRes = Resources.Load<TextAsset>(AssetPathUtil.GetGameXmlPath(name));
        }
        else
        {
            xmlRes = ResManager.GetResouse<TextAsset>(name);
        }

        if (xmlRes != null)
        {
            XmlDocument Xml = new XmlDocument();
            // A null resolver stops the parser from fetching external DTDs or entities referenced
            // by the XML.
            Xml.XmlResolver = null;
            Xml.LoadXml(xmlRes.text);
            return Xml;
        }

        return null;
    }

    /// <summary>
    /// 加载场景npc assetbundle资源
    /// </summary>
    public void LoadNpcAssetBundler(Action callBack = null)
    {
        // When the bundle is already loaded, the callback runs synchronously before returning;
        // otherwise it runs later from the load callback.
        if (_npcAssetBundle != null)
        {
            if(callBack != null)
            {
                callBack();
            }
            return;
        }

        ResmgrNative.Instance.LoadAssetBundleFromCache(AssetPathUtil.NPC_RES_URL, AssetPathUtil.NPC_RES_URL, (ab, tag) => 
        {
            // Callbacks whose tag differs from the requested path are ignored, so neither the
            // field nor the caller's callback is touched for them.
            if (!string.Equals(tag, AssetPathUtil.NPC_RES_URL))
            {
                return;
            }

            _npcAssetBundle = ab;

            if (callBack != null)
            {
                callBack();
            }
            return;
        });
    }

    /// <summary>
    /// 加载场景对应资源包
    /// </summary>
    public void LoadSceneAssetBundler(uint mapID, Action<AssetBundle> callBack)
    {
        // A map appears in the cache only after its first load callback has run, so requests made
        // while a load is still pending do not take this branch.
        if (_dictMapABRes.ContainsKey(mapID))
        {
            if(callBack != null)
            {
                callBack(_dictMapABRes[mapID]);
            }
            return;
        }

        string path = AssetPathUtil.GetGameScenePath(mapID.ToString());

        ResmgrNative.Instance.LoadAssetBundleFromCache(path, path, (ab, tag) =>
        {
            if (!string.Equals(tag, path))
            {
                return;
            }

            _dictMapABRes.Add(mapID, ab);

            if (callBack != null)
            {
                callBack(ab);
            }
            return;
        });
    }

    /// <summary>
    /// 场景npc资源解除
    /// </summary>
    public void UnLoadNpcAssetBundle(bool unloadAllLoadedObjects = true)
    {
        // Passing true also unloads assets already loaded from these bundles, as
        // AssetBundle.Unload does.
        if(_npcAssetBundle != null)
        {
            _npcAssetBundle.Unload(unloadAllLoadedObjects);
            _npcAssetBundle = null;
        }

        if(_dictMapABRes.Count > 0)
        {
            var abValues = _dictMapABRes.Values;
            foreach (var ab in abValues)
            {
                ab.Unload(unloadAllLoadedObjects);
            }
            _dictMapABRes.Clear();
        }
    }
}
