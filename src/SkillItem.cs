/*
 * One of the two skill buttons on the ready panel, showing the icon and name of the skill in its
 * slot. A click swaps SkillReady for SkillIntro and passes m_skillIndex, which
 * SkillIntroPanel.ShowUI parses as the slot to edit.
 */
using UnityEngine;

public class SkillItem
{
    private UITexture _skillIcon;
    private UILabel _skillName;
    private int _skillID;
    private GameObject _displayObj;

    public SkillItem(GameObject obj, int index)
    {
        _displayObj = obj;
        m_skillIndex = index;
        Transform trans = obj.transform;
        _skillIcon = trans.Find("Texture_Skill").GetComponent<UITexture>();
        _skillName = trans.Find("Label_Name").GetComponent<UILabel>();
        UIEventListener.Get(_displayObj).onClick = OnOpenSkillIntroPanel;
    }

    public SkillConfig m_skillCfg
    {
        get;
        private set;
    }

    public int m_skillIndex
    {
        get;
        private set;
    }

    private void OnOpenSkillIntroPanel(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.SkillReady);
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.SkillIntro, m_skillIndex);
    }

    public void SetSkill(int skillID)
    {
        if (_skillID == skillID)
            return;
        m_skillCfg = SkillConfig.Get(skillID);
        // For an unknown id a warning is logged, and the icon and name keep whatever they showed
        // before.
        if (m_skillCfg == null)
        {
            Debuger.LogWarning("[SkillItem.SetSkill() => 技能ID" + skillID + "找不到配置...]");
            return;
        }
        _skillIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(m_skillCfg.SkillIcon);
        _skillName.text = m_skillCfg.SkillName;
    }
}
