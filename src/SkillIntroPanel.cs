/*
 * Lets the player pick the skill for one of the two skill slots. Init builds one SkillGridItem for
 * each SkillConfig entry, plus the detail pane and the close handler. ShowUI reads the slot index
 * from its argument and loads this slot's skill and the other slot's skill from LocalDataManager.
 * A grid click writes the chosen id into the slot and refreshes every tile and the pane. Closing
 * reopens SkillReady.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillIntroPanel : UIbase
{
    private List<SkillGridItem> _lstGridSkillItem;
    private UIGrid _skillGrid;
    private GameObject _closeBtn;
    private int _skillIndex;   //我选择的技能按钮
    private int _unSelectedSkillID;
    private int _currSkillID;
    private SkillIntroItem _skillIntroItem;

    public override void Init()
    {
        base.Init();
        InitGridSkillItem();
    }

    private void InitGridSkillItem()
    {
        _skillGrid = _OPLogicBase.GetGameObject("Grid_RankList").GetComponent<UIGrid>();
        var item = _OPLogicBase.GetGameObject("UI_SkillItem");
        _lstGridSkillItem = new List<SkillGridItem>();
        SkillGridItem gridItem;
        GameObject loadItem;
        foreach (SkillConfig cfg in SkillConfig.Get().Values)
        {
            // Null entries and entries with id 0 get no tile.
            if (cfg == null || cfg.Id == 0 )
                continue;

            loadItem = NGUITools.AddChild(_skillGrid.gameObject, item);
            // The clone is activated explicitly, so it shows even if the template object is
            // inactive.
            loadItem.SetActive(true);
            gridItem = new SkillGridItem(loadItem, cfg);
            gridItem.m_callBack = OnChangeSkill;
            _lstGridSkillItem.Add(gridItem);
            
        }
        _skillGrid.Reposition();

        var obj = _OPLogicBase.GetGameObject("Skill");
        _skillIntroItem = new SkillIntroItem(obj);

        _closeBtn = _OPLogicBase.GetGameObject("Sprite_FuzzyBG");
        UIEventListener.Get(_closeBtn).onClick = OnClose;
    }

    private void OnChangeSkill(SkillGridItem item)
    {
        _currSkillID = item.m_skillCfg.Id;
        // Slot 1 writes Skill1 and any other index writes Skill2, matching the split in ShowUI.
        if (_skillIndex == 1)
        {
            LocalDataManager.Skill1 = _currSkillID;
        }
        else
        {
            LocalDataManager.Skill2 = _currSkillID;
        }
        RefreshGridItem();
    }
    private void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.SkillIntro);
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.SkillReady);
        // The slot index is cleared on close; the next ShowUI sets it again.
        _skillIndex = 0;
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        base.ShowUI(uiName);
        // The argument must be a non-null numeric slot index, as SkillItem passes 1 or 2.
        _skillIndex = int.Parse(arg.ToString());
        // The other slot's skill becomes the blocked id. For example, with Skill1=101 and
        // Skill2=102, opening slot 1 shows 101 as Selected and 102 as UnEnable.
        if (_skillIndex == 1)
        {
            _currSkillID = LocalDataManager.Skill1;
            _unSelectedSkillID = LocalDataManager.Skill2;
        }
        else
        {
            _currSkillID = LocalDataManager.Skill2;
            _unSelectedSkillID = LocalDataManager.Skill1;
        }
        RefreshGridItem();
    }
    private void RefreshGridItem()
    {
        foreach (SkillGridItem item in _lstGridSkillItem)
        {
            item.Refresh(_unSelectedSkillID, _currSkillID);
        }
        // The detail pane follows the current slot's skill.
        _skillIntroItem.SetSkillID(_currSkillID);
    }

}
