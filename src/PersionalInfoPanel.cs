/*
 * Profile panel for one player id, with three tab views (info, match, note); only one is visible
 * at a time. ShowUI parses the id, stores it in PersionalDataModel and reshows the current tab. On
 * close, it can reopen another panel whose name and argument sit in static fields.
 */
using System;
using Assets.Script.Module.PersionalPanel.UI.Item;
using UnityEngine;

public class PersionalInfoPanel : UIbase
{
    private ulong _uid;

    private PersionalTabView _tabView;
    private PersionalInfoView _infoView;
    private PersionalMatchView _matchView;
    private PersionalNoteView _noteView;
    private TabType _curTabType;

    /// <summary>
    /// These are set by callers before the panel closes, and cleared once that panel has been
    /// reopened.
    /// </summary>
    public static string Close_Show_PanelName = string.Empty;
    public static object close_Show_PanelArg;
    public override void Init()
    {
        isFilm = true;
        base.Init();
        _tabView = new PersionalTabView();
        _tabView.SetDisplayObject(_OPLogicBase.GetGameObject("GameObj_Common"));


        _infoView = new PersionalInfoView();
        _infoView.SetDisplayObject(_OPLogicBase.GetGameObject("GameObj_Home"));

        _matchView = new PersionalMatchView();
        _matchView.SetDisplayObject(_OPLogicBase.GetGameObject("GameObj_Game"));

        _noteView = new PersionalNoteView();
        _noteView.SetDisplayObject(_OPLogicBase.GetGameObject("GameObj_Guestbook"));

        _tabView.m_tabChange = OnChangeTab;
        // Init runs before ShowUI, so this first call passes the default id 0.
        OnChangeTab(TabType.Info);

    }

    public override void ShowUI(string uiName, object arg = null)
    {
        // arg must be non-null and its text a valid ulong, or this throws.
        _uid = ulong.Parse(arg.ToString());
        Singleton<PersionalDataModel>.Instance.m_uid = _uid;
        base.ShowUI(uiName, arg);
        // The last selected tab is kept when the panel is shown again.
        OnChangeTab(_curTabType);
    }

    public override void CloseUI()
    {
        base.CloseUI();

        if (!String.IsNullOrEmpty(Close_Show_PanelName))
        {
            Action action = (() =>
                {
                    Singleton<UIManager>.Instance.ShowUI(Close_Show_PanelName, close_Show_PanelArg);
                    Close_Show_PanelName = string.Empty;
                    close_Show_PanelArg = null;
                });
            // The other panel opens only from the callback of the relation-status request. Its
            // name and argument are cleared after use, so it reopens once.
            Singleton<RelationDataModel>.Instance.ReqRelationStatu(action);
        }
    }
    private void OnChangeTab(TabType tab)
    {
        _curTabType = tab;
        // Each case shows one view with the id and hides the other two.
        switch (_curTabType)
        {
            case TabType.Info:
                _infoView.Show(_uid);
                _matchView.Hide(null);
                _noteView.Hide(null);
                break;
            case TabType.Match:
                _matchView.Show(_uid);
                _infoView.Hide(null);
                _noteView.Hide(null);
                break;
            case TabType.Note:
                _noteView.Show(_uid);
                _infoView.Hide(null);
                _matchView.Hide(null);
                break;
        }
    }
}
