using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色模型管理: 按职业配置的模型异步加载, 下一帧回调; 回调前删除则取消
/// </summary>
public class AvatarManager : Singleton<AvatarManager>
{
    public GameAvatar Create(List<string> pars, Action<GameObject> onLoaded)
    {
        GameAvatar avatar = new GameAvatar();
        avatar.m_pars = pars;
        avatar.m_onLoaded = onLoaded;
        RoleConfig cfg = Singleton<ConfigManager>.Instance.GetRoleConfig(int.Parse(pars[1]));
        if (cfg != null)
        {
            avatar.m_modelName = cfg.Model;
        }
        MainEntry.Instance.StartCoroutine(Load(avatar));
        return avatar;
    }

    private IEnumerator Load(GameAvatar avatar)
    {
        yield return null;

        if (avatar.m_blDeleted)
        {
            yield break;
        }

        if (avatar.m_modelName == null)
        {
            Debuger.LogWarning("[AvatarManager.Load() => 职业:" + avatar.m_pars[1] + "没有模型配置]");
        }
        else
        {
            avatar.m_model = Singleton<GameResMgr>.Instance.GetNpcPrefabByName(avatar.m_modelName);
        }

        if (avatar.m_onLoaded != null)
        {
            avatar.m_onLoaded(avatar.m_model);
        }
    }

    /// <summary>
    /// 取消未完成的加载; 已加载的模型挂在单位下, 随单位销毁
    /// </summary>
    public void Delete(GameAvatar avatar)
    {
        if (avatar == null)
        {
            return;
        }
        avatar.m_blDeleted = true;
        avatar.m_onLoaded = null;
        avatar.m_model = null;
    }
}
