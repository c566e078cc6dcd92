/*
 * Drives one day, week or month sub-tab button, showing either its selected or its unselected look
 * and reporting clicks to its owner through a callback.
 */
using System;
using UnityEngine;

class RankSubTab:UIBaseView
{
     private GameObject _selectedObj;
     private GameObject _unSelectedObj;
     private bool _blIsSelected;
     public RankSubTab(RankSubTabType tab, Action<RankSubTab> callBack)
    {
        m_subTabType = tab;
        _actionCallBack = callBack;
    }
    public RankSubTabType m_subTabType { get; private set; }
    private Action<RankSubTab> _actionCallBack { get; set; }

    protected override void InitView()
    {
        base.InitView();

        _selectedObj = _opLogicBase.GetGameObject("Seleted");
        _unSelectedObj = _opLogicBase.GetGameObject("UnSelected");
        // Only the unselected look has a click handler, so tapping an already selected tab does
        // nothing.
        UIEventListener.Get(_unSelectedObj).onClick = OnSelectedTab;
    }

    private void OnSelectedTab(GameObject go)
    {
        if (_actionCallBack != null)
            _actionCallBack(this);
    }

    public void CheckSelectedStatu(RankSubTabType tab)
    {
        // The owner passes the same current type to each sub-tab; only the one whose own type
        // matches turns on its selected look.
        _blIsSelected = tab == m_subTabType;
        _selectedObj.SetActive(_blIsSelected);
        _unSelectedObj.SetActive(!_blIsSelected);
    }

    public override void Dispose()
    {
        base.Dispose();
        _actionCallBack = null;
    }
}
