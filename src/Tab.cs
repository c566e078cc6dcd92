/*
 * A tab button in a relation tab bar, with selected and unselected visuals, count labels and a
 * pending-additions hint. A click on the unselected visual reports the tab's type through
 * m_callBack, and the owner then calls ChangeStatu on each tab. ResetCount updates the counts and
 * stores any pending addition count. ChangeStatu shows or hides the hint and clears the pending
 * count in RelationDataModel when this tab becomes selected.
 */
using UnityEngine;

class Tab : UIBaseView
{
    public delegate void TabCallBack(RelationTabType tabType);
    public TabCallBack m_callBack;
    private RelationTabType _tabType;
    private GameObject _selectObj;
    private GameObject _unSelectObj;
    private UILabel _selectTabCountLabel;
    private UILabel _unSelectCountLabel;
    private UILabel _selectedAddCountLabel;
    private UILabel _unSelectedAddCountLabl;
    private GameObject _selectedAddObj;
    private GameObject _unselectedAddObj;
    private uint _addCount;

    public Tab(RelationTabType type)
    {
        _tabType = type;
    }

    protected override void InitView()
    {
        base.InitView();
        _unSelectObj = _opLogicBase.GetGameObject("UnSeleted");
        _unSelectCountLabel = _opLogicBase.GetComponent<UILabel>("Label_NumUnSelected");
        _selectObj = _opLogicBase.GetGameObject("Selected");
        _selectTabCountLabel = _opLogicBase.GetComponent<UILabel>("Label_NumSelected");
        // Only the unselected visual listens, so clicking a tab that is already selected does
        // nothing.
        UIEventListener.Get(_unSelectObj).onClick = OnSelected;

        _selectedAddCountLabel = _opLogicBase.GetComponent<UILabel>("Label_SelectedHint");
        _selectedAddObj = _opLogicBase.GetGameObject("Texture_SelectedHint");

        _unSelectedAddCountLabl = _opLogicBase.GetComponent<UILabel>("Label_UnSelectedHint");
        _unselectedAddObj = _opLogicBase.GetGameObject("Texture_UnSelectedHint");
    }

    private void OnSelected(GameObject go)
    {
        if (m_callBack != null)
        {
            m_callBack(_tabType);
        }
    }

    public void ResetCount(uint value, uint addValue)
    {
        _unSelectCountLabel.text = value.ToString();
        _selectTabCountLabel.text = value.ToString();

        // An addValue of 0 leaves the earlier _addCount and hint text unchanged; only selection
        // clears them.
        if (addValue > 0)
        {
            _addCount = addValue;
            _unSelectedAddCountLabl.text = addValue.ToString();
            _selectedAddCountLabel.text = addValue.ToString();
        }
    }

    public void ChangeStatu(RelationTabType selectedTab)
    {
        bool selected = selectedTab == _tabType;
        _unSelectObj.SetActive(!selected);
        _selectObj.SetActive(selected);
        // Selecting the tab clears both the model's pending count for this type and the local
        // copy, so the hint hides.
        if (selected)
        {
            Singleton<RelationDataModel>.Instance.ClearAddNumByType(_tabType);
            _addCount = 0;
        }
        // Only the unselected-state hint is toggled here. For example, ResetCount(10, 3) followed
        // by ChangeStatu for another tab shows the hint with 3.
        if (_addCount > 0)
        {
            _unselectedAddObj.SetActive(true);
        }
        else
        {
            _unselectedAddObj.SetActive(false);
        }
    }

    public override void Dispose()
    {
        if (m_callBack != null)
        {
            m_callBack = null;
        }
        base.Dispose();
    }
}
