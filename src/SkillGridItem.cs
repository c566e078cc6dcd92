/*
 * Wraps one skill tile in the skill selection grid. The constructor fills the icon and name from
 * its SkillConfig. Refresh sets one of three states by comparing the skill's id with a blocked id
 * and a selected id. Clicks reach m_callBack only in the Normal state, so the tile already chosen,
 * or the one held by the other slot, cannot be picked again. _status starts as Normal until
 * Refresh runs.
 */
using UnityEngine;

public class SkillGridItem
{
    public enum SkillGridItemType : int
    {
        Normal = 0,
        UnEnable = 1,
        Selected = 2
    }

    public delegate void SkillGridItemClickCallBack(SkillGridItem arg);
    private GameObject _selectFlag;
    private UITexture _skillIcon;
    private UILabel _skillName;
    private GameObject _unEnable;
    private SkillGridItemType _status;
    private GameObject _displayObj;

    public SkillGridItem(GameObject obj, SkillConfig cfg)
    {
        _displayObj = obj;
        Transform trans = obj.transform;
        // The prefab must contain these four named children, because Find returns null for a
        // missing one and the next member access throws.
        _selectFlag = trans.Find("Sprite_Choice").gameObject;
        _skillIcon = trans.Find("Texture_Skill01").GetComponent<UITexture>();
        _skillName = trans.Find("Label_Name1").GetComponent<UILabel>();
        _unEnable = trans.Find("Sprite_UnEnable").gameObject;
        m_skillCfg = cfg;
        // Init reads m_skillCfg, so the config is assigned first.
        Init();
        UIEventListener.Get(_displayObj).onClick = OnClickSkill;
    }

    private void OnClickSkill(GameObject go)
    {
        if (_status == SkillGridItemType.UnEnable || _status == SkillGridItemType.Selected)
            return;
        if (m_callBack != null)
        {
            m_callBack(this);
        }
    }

    public SkillConfig m_skillCfg
    {
        get;
        private set;
    }

    /// <summary>
    /// Only the owner sets the callback; the item only invokes it.
    /// </summary>
    public SkillGridItemClickCallBack m_callBack
    {
        private get;
        set;
    }


    private void Init()
    {
        _skillIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(m_skillCfg.SkillIcon);
        _skillName.text = m_skillCfg.SkillName;
    }

    public void Refresh(int unEnableSkillID, int selectedSkillID)
    {
        // The blocked id is tested first, so it wins over selection. For example, Refresh(5, 5) on
        // skill 5 gives UnEnable.
        if (unEnableSkillID == m_skillCfg.Id)
        {
            _status = SkillGridItemType.UnEnable;
            _selectFlag.SetActive(false);
            _unEnable.SetActive(true);
        }
        else if (selectedSkillID == m_skillCfg.Id)
        {
            _status = SkillGridItemType.Selected;
            _selectFlag.SetActive(true);
            _unEnable.SetActive(false);
        }
        else
        {
            _status = SkillGridItemType.Normal;
            _selectFlag.SetActive(false);
            _unEnable.SetActive(false);
        }
    }


}
