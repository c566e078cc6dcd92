/*
 * Loads asset bundles through Unity's WWW cache, keyed by URL. A bundle already held is passed
 * straight to the callback. Otherwise a coroutine started on MainEntry downloads it, keeps it on
 * success, and then calls back with the bundle, or null on failure, together with the caller's
 * tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源包加载: 已加载的包按地址缓存, 加载完成后带着请求时的tag回调
/// </summary>
public class ResmgrNative : Singleton<ResmgrNative>
{
    /// <summary>
    /// Passed as the version to every LoadFromCacheOrDownload call, so all bundles share one cache
    /// version.
    /// </summary>
    private const int AB_VERSION = 1;

    private Dictionary<string, AssetBundle> _dictBundles = new Dictionary<string, AssetBundle>();

    /// <summary>
    /// Dictionary.Values is a live view of the cache, not a copy, so it grows as later loads
    /// finish.
    /// </summary>
    public ICollection<AssetBundle> LoadedBundles
    {
        get { return _dictBundles.Values; }
    }

    public void LoadAssetBundleFromCache(string url, string tag, Action<AssetBundle, string> callBack)
    {
        AssetBundle ab;
        // On a cache hit the callback runs before this method returns; on a miss it runs in a
        // later frame.
        if (_dictBundles.TryGetValue(url, out ab))
        {
            callBack(ab, tag);
            return;
        }
        MainEntry.Instance.StartCoroutine(LoadBundle(url, tag, callBack));
    }

    private IEnumerator LoadBundle(string url, string tag, Action<AssetBundle, string> callBack)
    {
        WWW www = WWW.LoadFromCacheOrDownload(url, AB_VERSION);
        yield return www;

        // 加载失败回调null, 开发模式下资源走Resources
        AssetBundle ab = null;
        if (www.error == null)
        {
            ab = www.assetBundle;
            // Two requests for the same URL made before either finishes both download. The
            // ContainsKey check keeps the first bundle stored, so Add never throws on the
            // duplicate.
            if (ab != null && !_dictBundles.ContainsKey(url))
            {
                _dictBundles.Add(url, ab);
            }
        }
        else
        {
            Debuger.LogWarning("[ResmgrNative.LoadBundle() => 资源包加载失败:" + url + ", " + www.error + "]");
        }
        // Reached exactly once per coroutine, with null when the download reported an error or
        // produced no bundle.
        callBack(ab, tag);
    }
}
