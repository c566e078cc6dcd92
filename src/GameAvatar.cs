using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色模型的加载句柄, 由AvatarManager创建和删除
/// </summary>
public class GameAvatar
{
    //参数: 0房间内id, 1职业
    public List<string> m_pars;
    public string m_modelName;
    public Action<GameObject> m_onLoaded;
    public GameObject m_model;
    //删除后不再回调
    public bool m_blDeleted;
}
