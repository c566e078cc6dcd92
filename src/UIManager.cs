/*
 * Keeps one instance of each panel, created in the constructor and keyed by its GamePanelResName
 * string, and routes all show and close requests through them. m_openUIbaseList tracks which
 * panels are open and m_dictShowPanelName records a shown flag per name; each show or close path
 * updates both. Showing a panel first closes every open panel whose isFilm is false, so film
 * panels can stay beneath a newly shown one. Battle entry and exit close everything and then show
 * the battle or login panel. AddChild and RemoveChild attach, hide or destroy panel GameObjects
 * under the UI camera.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : Singleton<UIManager>
{
    public Dictionary<string, UIbase> m_uIbaseDic = new Dictionary<string, UIbase>();
    public List<UIbase> m_openUIbaseList = new List<UIbase>();
    public Dictionary<string, bool> m_dictShowPanelName = new Dictionary<string, bool>();

    private Transform _uiParent = null;

    /// <summary>
    /// Looked up on first use and cached; a GameObject named "UI Root" with a child "Camera" must
    /// exist by then.
    /// </summary>
    private Transform UIParent
    {
        get
        {
            if (_uiParent == null)
            {
                GameObject uiRoot = GameObject.Find("UI Root");
                _uiParent = uiRoot.transform.FindChild("Camera").transform;
            }
            return _uiParent;
        }
    }


    public UIManager()
    {
        // Each name can be registered only once, since Dictionary.Add throws on a duplicate key;
        // names not added here are ignored by ShowUI and CloseUI.
        m_uIbaseDic.Add(GamePanelResName.Login, new LoginPanel());
        m_uIbaseDic.Add(GamePanelResName.GameOver, new GameOverPanel());
        m_uIbaseDic.Add(GamePanelResName.HeroDead, new HeroDeadPanel());
        m_uIbaseDic.Add(GamePanelResName.BattleUI, new BattlePanel());

        m_uIbaseDic.Add(GamePanelResName.UserInfo, new UserCenterPanel());
        m_uIbaseDic.Add(GamePanelResName.SelectCarrer, new SelectCarrerPanel());
        m_uIbaseDic.Add(GamePanelResName.Notice, new NoticePanel());
        
        m_uIbaseDic.Add(GamePanelResName.SkillReady, new SkillReadyPanel());
        m_uIbaseDic.Add(GamePanelResName.SkillIntro, new SkillIntroPanel());

        m_uIbaseDic.Add(GamePanelResName.PersionalInfo, new PersionalInfoPanel());
        m_uIbaseDic.Add(GamePanelResName.Relation, new RelationPanel());

        m_uIbaseDic.Add(GamePanelResName.Team, new TeamPanel());
        m_uIbaseDic.Add(GamePanelResName.Invite, new InvitePanel());

        m_uIbaseDic.Add(GamePanelResName.Register, new RegisterACountPanel());

        m_uIbaseDic.Add(GamePanelResName.RankPanel, new RankPanel());
    }


    /// <summary>
    /// 显示UI
    /// </summary>
    /// <param name="uibaseName">UIbaseBase名字</param>
    /// <param name="arg">参数</param>
    public void ShowUI(string uibaseName, object arg = null)
    {
        // Unknown names are ignored without error.
        if (m_uIbaseDic.ContainsKey(uibaseName))
        {
            // Runs before the target is shown; if the target is itself an open non-film panel, it
            // is closed and then shown again.
            CloseFilmUI();            
            m_uIbaseDic[uibaseName].ShowUI(uibaseName, arg);
            // A film panel shown again while open is listed once, so one Remove in CloseUI clears it.
            if (!m_openUIbaseList.Contains(m_uIbaseDic[uibaseName]))
                m_openUIbaseList.Add(m_uIbaseDic[uibaseName]);
            // Keys stay after a close with the value false, so this branch adds a name only the
            // first time it is shown.
            if (m_dictShowPanelName.ContainsKey(uibaseName))
            {
                m_dictShowPanelName[uibaseName] = true;
            }
            else
            {
                m_dictShowPanelName.Add(uibaseName, true);
            }
        }
    }

    /// <summary>
    /// 关闭UI
    /// </summary>
    /// <param name="uibaseName">UIbaseBase名字</param>
    public void CloseUI(string uibaseName)
    {
        if(m_uIbaseDic.ContainsKey(uibaseName))
        {
            m_uIbaseDic[uibaseName].CloseUI();
            // The panel is closed even if it was not open; List.Remove then does nothing.
            m_openUIbaseList.Remove(m_uIbaseDic[uibaseName]);
            if (m_dictShowPanelName.ContainsKey(uibaseName))
            {
                m_dictShowPanelName[uibaseName] = false;
            }
        }
    }

    /// <summary>
    /// 关闭所有面板
    /// </summary>
    public void CloseUIPanel()
    {
        // Walks backwards so removing the current entry doesn't shift entries not yet visited;
        // film panels close too, and only the login panel stays.
        for(int i = m_openUIbaseList.Count-1;i >= 0;i--)
        {
            UIbase uiBase = m_openUIbaseList[i];
            if (uiBase.m_strUIName != GamePanelResName.Login)
            {
                uiBase.CloseUI();
                m_openUIbaseList.Remove(uiBase);
                if (m_dictShowPanelName.ContainsKey(uiBase.m_strUIName))
                {
                    m_dictShowPanelName[uiBase.m_strUIName] = false;
                }
            }
        }
    }
    
    public void CloseFilmUI()
    {
        if (null == m_openUIbaseList || m_openUIbaseList.Count <= 0)
        {
            return;
        }
        // Backwards for the same reason as in CloseUIPanel, and only non-film panels are closed.
        for (int i = m_openUIbaseList.Count - 1; i >= 0; i--)
        {
            UIbase uiBase = m_openUIbaseList[i];
            if (!uiBase.isFilm)
            {
                uiBase.CloseUI();
                m_openUIbaseList.Remove(uiBase);
                if (m_dictShowPanelName.ContainsKey(uiBase.m_strUIName))
                {
                    m_dictShowPanelName[uiBase.m_strUIName] = false;
                }
            }
        }
    }

    /// <summary>
    /// 进入战斗
    /// </summary>
    public void OnEnterBattle()
    {
        // Clears the personal info panel's static close-and-show fields before everything closes.
        PersionalInfoPanel.close_Show_PanelArg = null;
        PersionalInfoPanel.Close_Show_PanelName = string.Empty;
        CloseAllOpenUI();
        ShowUI(GamePanelResName.BattleUI);
        Singleton<AddFollowTipsMgr>.Instance.RemoveAddTips();
    }

    /// <summary>
    /// 退出战斗
    /// </summary>
    public void OnExitBattle()
    {
        // The login panel is reopened after everything is closed.
        CloseAllOpenUI();
        ShowUI(GamePanelResName.Login);
    }

    /// <summary>
    /// Closes every open panel, film panels too, and empties the open list with their flags.
    /// </summary>
    private void CloseAllOpenUI()
    {
        // Every panel is closed first and the list is cleared once afterwards, because removing
        // inside a foreach would break the enumerator.
        foreach (UIbase item in m_openUIbaseList)
        {
            item.CloseUI();
            // Indexer assignment, so a missing key is added rather than throwing.
            m_dictShowPanelName[item.m_strUIName] = false;
        }
        m_openUIbaseList.Clear();
    }

    public void AddChild(GameObject displayObject)
    {
        // Always activates, even when the object is already attached.
        if (!displayObject.activeSelf)
        {
            displayObject.SetActive(true);
        }

        // An object that already has a parent keeps its position and scale; only the first attach
        // resets them.
        if (displayObject.transform.parent != null)
        {
            return;
        }

        displayObject.transform.parent = UIParent;
        displayObject.transform.localPosition = Vector3.zero;
        displayObject.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// By default the object is only deactivated for reuse; with onlyHide false it is destroyed
    /// immediately and the caller's reference must not be used again.
    /// </summary>
    public void RemoveChild(GameObject displayObject, bool onlyHide = true)
    {
        if (onlyHide)
        {
            displayObject.SetActive(false);
        }
        else
        {
            GameObject.DestroyImmediate(displayObject);
        }
    }
   
}


/// <summary>
/// 定义游戏中所有的面板名字
/// </summary>
public class GamePanelResName
{
    //3D迎宾镜头
    public static readonly string Loading = "pop_Loading";
    //滚动公告
    public static readonly string ScrollMsg = "Pop_SeverNoticMsg";
    //头顶昵称条
    public static readonly string NameBar = "Pop_NameBar";
    //大厅界面，主要用于注册、登录
    public static readonly string Login = "Pop_LoginPanel";
    //游戏结束面板
    public static readonly string GameOver = "Pop_GameOverPanel";
    //死亡面板
    public static readonly string HeroDead = "Pop_HeroDeadPanel";
    //战斗界面
    public static readonly string BattleUI = "Pop_BattlePanel";
    //用户个人中心面板
    public static readonly string UserInfo = "Pop_UserInfoPanel";
    //选择职业面板
    public static readonly string SelectCarrer = "Pop_SelectRolePanel";
    //提示面板
    public static readonly string Notice = "Pop_NoticePanel";
    //编队上场面板
    public static readonly string SkillReady = "Pop_SkillReady";

    //英雄技巧事例
    public static readonly string SkillIntro = "Pop_SkillPanel";

    //个人信息面板
    public static readonly string PersionalInfo = "Pop_HomepagePanel";

    //我的关系界面
    public static readonly string Relation = "Pop_NexusPanel";

    //战队界面
    public static readonly string Team = "Pop_TeamPanel";
    //战队邀请界面
    public static readonly string Invite = "Pop_InvitedPanel";

    //注册小号界面
    public static readonly string Register = "Pop_RegistrationPanel";

    //排行榜面板
    public static readonly string RankPanel = "Pop_RankPanel";

}

/// <summary>
/// Resource name constants for pop-up message items.
/// </summary>
public class GamePopItemResName
{
    public static readonly string WARNING = "Pop_SensitiveWordsPanel";
    public static readonly string COMMON = "Pop_CommonPanel";
}

/// <summary>
/// Resource name constants for the two confirm dialog variants, without and with a title.
/// </summary>
public class GameConfirmResName
{
    public static readonly string NOTITLE_ALERT = "Pop_NoTitleConfirmPanel";
    public static readonly string INCLUDE_TITLE_ALERT = "Pop_TitleConfirmPanel";
}
