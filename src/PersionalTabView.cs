/*
 * Builds the three profile tabs and keeps exactly one selected. User tab changes are reported
 * through m_tabChange, and the close button shuts the profile panel. A tab's index doubles as its
 * TabType value, so tabNames must stay in TabType order.
 */
using System;
using UnityEngine;

/// <summary>
/// 个人主页公共部分: 资料/比赛/留言三个页签和关闭按钮
/// </summary>
public class PersionalTabView : UIBaseView
{
    public Action<TabType> m_tabChange;

    private PersionalGameTab[] _tabs;

    protected override void InitView()
    {
        base.InitView();
        string[] tabNames = { "Button_Home", "Button_Game", "Button_Guestbook" };
        _tabs = new PersionalGameTab[tabNames.Length];
        for (int i = 0; i < tabNames.Length; i++)
        {
            // Each tab is constructed selected only if its index equals TabType.Info.
            _tabs[i] = new PersionalGameTab(i, i == (int)TabType.Info);
            _tabs[i].SetDisplayObject(_opLogicBase.GetGameObject(tabNames[i]));
            _tabs[i].m_tabCallBack = OnClickTab;
            //点页签按钮本身也切换
            int tabIndex = i;
            // The lambda uses the copy tabIndex because every closure would otherwise share the
            // single for-loop variable i and see its final value.
            UIEventListener.Get(_tabs[i].DisplayObject).onClick = go => OnClickTab(tabIndex);
        }
        //面板默认显示资料页签
        ChangeSelectedTab(TabType.Info);

        UIEventListener.Get(_opLogicBase.GetGameObject("Button_OFF")).onClick = OnClose;
    }

    private void OnClickTab(int tabIndex)
    {
        // Selection updates before listeners are told; the initial selection in InitView notifies
        // no one.
        ChangeSelectedTab((TabType)tabIndex);
        if (m_tabChange != null)
        {
            m_tabChange((TabType)tabIndex);
        }
    }

    private void ChangeSelectedTab(TabType tab)
    {
        for (int i = 0; i < _tabs.Length; i++)
        {
            _tabs[i].ChangeSelectedStatu(i == (int)tab);
        }
    }

    private void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.PersionalInfo);
    }
}
