/*
 * Keeps one Material per name so that renderers share it. GetCacheMaterial loads a missing
 * material from Resources in dev mode and from ResManager otherwise. OnCheckCacheMaterial
 * registers a prefab's materials as the shared copies, and OnCheckSetMatByCache swaps an
 * instance's materials for those copies.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 材质缓存: 同名材质只保留一份共用, 特效材质(隐身流光等)按名字取
/// </summary>
public class MaterialCacheMgr : Singleton<MaterialCacheMgr>
{
    //场景里要用到的特效材质
    private static readonly string[] FX_MATERIALS = new string[] { "mat_fx_transflow01", "mat_fx_transflow02" };

    private Dictionary<string, Material> _dictMats = new Dictionary<string, Material>();

    /// <summary>
    /// Loads the effect materials ahead of time so that later lookups find them in the cache.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < FX_MATERIALS.Length; i++)
        {
            GetCacheMaterial(FX_MATERIALS[i]);
        }
    }

    /// <summary>
    /// prefab上的材质换成缓存里的同名材质, 缓存里没有的加入缓存
    /// </summary>
    public void OnCheckCacheMaterial(GameObject prefab)
    {
        ShareMaterials(prefab, true);
    }

    /// <summary>
    /// 实例上的材质换成缓存里的同名材质
    /// </summary>
    public void OnCheckSetMatByCache(GameObject obj)
    {
        ShareMaterials(obj, false);
    }

    public Material GetCacheMaterial(string name)
    {
        Material mat;
        // The mat == null test also catches a cached material that Unity has since destroyed,
        // which is then loaded again.
        if (!_dictMats.TryGetValue(name, out mat) || mat == null)
        {
            if (MainEntry.m_flIsDev)
            {
                mat = Resources.Load<Material>(AssetPathUtil.GetMaterialPath(name));
            }
            else
            {
                mat = ResManager.GetResouse<Material>(name);
            }

            if (mat == null)
            {
                Debuger.LogError("[MaterialCacheMgr.GetCacheMaterial() => 材质:" + name + "未找到!!!]");
                // A material that cannot be found is replaced by a plain toon-shader material with
                // the requested name, and that is cached, so the error is logged once per name.
                mat = new Material(Shader.Find(SceneInterface.ToonShader));
                mat.name = name;
            }
            _dictMats[name] = mat;
        }
        return mat;
    }

    private void ShareMaterials(GameObject obj, bool addToCache)
    {
        if (obj == null)
        {
            return;
        }

        // Inactive children are included; only each renderer's sharedMaterial, its first slot, is
        // checked.
        Renderer[] renderers = obj.GetComponentsInChildren<Renderer>(true);
        for (int i = 0; i < renderers.Length; i++)
        {
            Material mat = renderers[i].sharedMaterial;
            if (mat == null)
            {
                continue;
            }
            Material cached;
            if (_dictMats.TryGetValue(mat.name, out cached) && cached != null)
            {
                renderers[i].sharedMaterial = cached;
            }
            else if (addToCache)
            {
                _dictMats[mat.name] = mat;
            }
        }
    }
}
