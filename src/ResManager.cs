/*
 * Finds assets by name across the bundles that ResmgrNative lists as loaded and returns the first
 * hit; GetGameObj clones a prefab found this way.
 */
using UnityEngine;

/// <summary>
/// 从已加载的资源包里取资源
/// </summary>
public static class ResManager
{
    public static T GetResouse<T>(string name) where T : Object
    {
        foreach (AssetBundle ab in ResmgrNative.Instance.LoadedBundles)
        {
            // A same-named asset of another type gives null from the cast, and the search
            // continues; the bundle order decides which of several matches wins.
            T res = ab.LoadAsset(name) as T;
            if (res != null)
            {
                return res;
            }
        }
        Debuger.LogWarning("[ResManager.GetResouse() => 资源包里未找到资源:" + name + "]");
        return null;
    }

    /// <summary>
    /// 返回实例, 调用者不需再实例化
    /// </summary>
    public static GameObject GetGameObj(string name)
    {
        GameObject prefab = GetResouse<GameObject>(name);
        // Null when the prefab is missing, so callers must check the result before use.
        return prefab == null ? null : GameObject.Instantiate(prefab);
    }
}
