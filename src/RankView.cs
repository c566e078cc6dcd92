/*
 * Shows the list part of the ranking screen, where three sub-tabs pick a day, week or month period
 * and rows come from a shared data model. Show and sub-tab clicks both lead to RefreshView. It
 * updates the sub-tab looks and the add-count column, removes the old rows, then asks the data
 * model for the list. The answer arrives in one of two callbacks, which build one BigRankItem per
 * entry and relayout the grid. Rows are rebuilt from the prefab on every refresh rather than
 * reused.
 */
using System.Collections.Generic;
using usercmd;
using UnityEngine;

public class RankView : UIBaseView
{
    private RankTabType _curTabType;
    private RankSubTab _dayRankTab;
    private RankSubTab _weekRankTab;
    private RankSubTab _monthRankTab;

    /// <summary>
    /// Rows currently shown; ClearAllRankItem empties it before each request.
    /// </summary>
    private List<BigRankItem> _lstRankItem;
    private RankSubTabType _curSubTabType;
    /// <summary>
    /// Template row cloned under the grid for every entry.
    /// </summary>
    private GameObject _rankItemPrefab;
    private UIGrid _rankItemGrid;
    private GameObject _noDataFlag;
    private UIPlayTween _playTween;
    private GameObject _addLabelObj;
    private UIScrollView _scrollView;
    public RankView()
    {

    }

    protected override void InitView()
    {
        base.InitView();
        // Each sub-tab calls ChangeTab with itself when its unselected look is tapped.
        _dayRankTab = new RankSubTab(RankSubTabType.Day, ChangeTab);
        _dayRankTab.SetDisplayObject(_opLogicBase.GetGameObject("Button_Day"));
        _weekRankTab = new RankSubTab(RankSubTabType.Week, ChangeTab);
        _weekRankTab.SetDisplayObject(_opLogicBase.GetGameObject("Button_Week"));
        _monthRankTab = new RankSubTab(RankSubTabType.Month, ChangeTab);
        _monthRankTab.SetDisplayObject(_opLogicBase.GetGameObject("Button_Month"));

        _addLabelObj = _opLogicBase.GetGameObject("Label_Add");
        _noDataFlag = _opLogicBase.GetGameObject("Label_NoData");
        _rankItemGrid = _opLogicBase.GetComponent<UIGrid>("Grid_RankList");
        _rankItemPrefab = _opLogicBase.GetGameObject("UI_RecordRankItem");
        _scrollView = _opLogicBase.GetComponent<UIScrollView>("RankListPanel");
        // May be null; ShowTween checks for that.
        _playTween = DisplayObject.GetComponent<UIPlayTween>();
        _lstRankItem = new List<BigRankItem>();
    }

    public void ShowTween()
    {
        if (_playTween != null)
        {
            _playTween.resetOnPlay = true;
            _playTween.includeChildren = true;
            _playTween.Play(true);
        }
    }

    private void ChangeTab(RankSubTab tab)
    {
        _curSubTabType = tab.m_subTabType;
        RefreshView();
    }

    public void Show(RankTabType tab)
    {
        // Switching the main ranking resets the period to Day; calling Show again with the same
        // ranking keeps the current period.
        if (_curTabType != tab)
        {
            _curTabType = tab;
            _curSubTabType = RankSubTabType.Day;
        }
        RefreshView();
    }

    private void RefreshView()
    {
        _dayRankTab.CheckSelectedStatu(_curSubTabType);
        _weekRankTab.CheckSelectedStatu(_curSubTabType);
        _monthRankTab.CheckSelectedStatu(_curSubTabType);

        // The month list has no increase column, so its header is hidden; the rows hide their own
        // add label in the same case.
        if (_curSubTabType == RankSubTabType.Month)
        {
            _addLabelObj.SetActive(false);
        }
        else if (!_addLabelObj.activeInHierarchy)
        {
            _addLabelObj.SetActive(true);
        }


        // Old rows are removed before the request, so an empty answer leaves the list empty.
        ClearAllRankItem();
        if (_curTabType == RankTabType.Killer)
        {
            Singleton<RankDataModel>.Instance.GetKillerRankDataByType(_curSubTabType, KillerRankDataBack);
        }
        else
        {
            Singleton<RankDataModel>.Instance.GetFansRankDataByType(_curSubTabType, FansRankDataBack);
        }
    }

    private void KillerRankDataBack(List<RetEatNumRankList.EatUser> value)
    {
        // A null or empty list only shows the no-data label; the grid is not repositioned.
        if (value == null || value.Count == 0)
        {
            if (!_noDataFlag.activeInHierarchy)
            {
                _noDataFlag.SetActive(true);
            }
            return;
        }

        if (_noDataFlag.activeInHierarchy)
        {
            _noDataFlag.SetActive(false);
        }

        for (int i = 0; i < value.Count; i++)
        {
            BigRankItem item = new BigRankItem();
            GameObject rankItemObj = NGUITools.AddChild(_rankItemGrid.gameObject, _rankItemPrefab);
            item.SetDisplayObject(rankItemObj);
            // Ranks follow list order starting at 1, so the data model's order decides each
            // placing.
            item.ShowKillerData(value[i], (uint)(i + 1), _curSubTabType != RankSubTabType.Month);
            _lstRankItem.Add(item);
        }

        // The grid is laid out before the scroll reset, so the reset sees the new rows.
        _rankItemGrid.Reposition();
        _scrollView.ResetPosition();
    }

    private void FansRankDataBack(List<RetFansNumRankList.FansUser> value)
    {
        if (value == null || value.Count == 0)
        {
            if (!_noDataFlag.activeInHierarchy)
            {
                _noDataFlag.SetActive(true);
            }
            return;
        }

        if (_noDataFlag.activeInHierarchy)
        {
            _noDataFlag.SetActive(false);
        }

        for (int i = 0; i < value.Count; i++)
        {
            BigRankItem item = new BigRankItem();
            GameObject rankItemObj = NGUITools.AddChild(_rankItemGrid.gameObject, _rankItemPrefab);
            item.SetDisplayObject(rankItemObj);
            item.ShowFansData(value[i], (uint)(i + 1), _curSubTabType != RankSubTabType.Month);
            _lstRankItem.Add(item);
        }

        _rankItemGrid.Reposition();
        _scrollView.ResetPosition();
    }

    private void ClearAllRankItem()
    {
        if (_lstRankItem.Count == 0)
            return;

        // Disposes each row, starting from the last.
        for (int i = _lstRankItem.Count - 1; i >= 0; i--)
        {
            _lstRankItem[i].Dispose();
            _lstRankItem.RemoveAt(i);
        }
        _lstRankItem.Clear();
    }
}
