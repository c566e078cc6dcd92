/*
 * Detail pane for one skill, showing the name in two labels, the description, the icon and an
 * optional preview object. SetSkillID ignores repeated ids, then loads the config and fills the
 * labels. It replaces any earlier preview with a new one placed under PreviewContainer.
 */
using System;
using UnityEngine;

public class SkillIntroItem
{
    private GameObject _displayObj;
    private UITexture _skillIcon;
    private UILabel _labelSkillName;
    private UILabel _labelSkillDes;
    private UILabel _labelSkillName2;
    private int _skillID;
    private SkillConfig _skillCfg;
    private GameObject _skillPreviewContainer;
    private GameObject _skillPreviewObj;

    public SkillIntroItem(GameObject go)
    {
        _displayObj = go;
        Init();
    }

    private void Init()
    {
        Transform trans = _displayObj.transform;
        _skillIcon = trans.Find("Texture_SkillIcon").GetComponent<UITexture>();
        _labelSkillName = trans.Find("Label_Name1").GetComponent<UILabel>();
        _labelSkillDes = trans.Find("Label_Explain").GetComponent<UILabel>();
        _labelSkillName2 = trans.Find("Label_Name2").GetComponent<UILabel>();
        _skillPreviewContainer = trans.Find("PreviewContainer").gameObject;
    }

    public void SetSkillID(int skillID)
    {
        // _skillID starts at 0, so a first call with 0 returns here without loading anything.
        if (_skillID == skillID)
            return;
        _skillID = skillID;
        _skillCfg = SkillConfig.Get(_skillID);
        // For an unknown id, _skillID is still updated but the labels and preview keep the
        // previous skill. A repeat call with that id then returns early.
        if (_skillCfg == null)
            return;
        _labelSkillDes.text = _skillCfg.Descrption;
        _labelSkillName.text = _skillCfg.SkillName;
        _labelSkillName2.text = _skillCfg.SkillName;
        _skillIcon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(_skillCfg.SkillIcon);

        // The old preview is destroyed before a new one is loaded, so only one sits in the
        // container.
        if (_skillPreviewObj != null)
        {
            UnityEngine.Object.DestroyImmediate( _skillPreviewObj);
            _skillPreviewObj = null;
        }
        // Both an empty value and the literal text "null" mean the skill has no preview.
        if (_skillCfg.SkillPreview != "null" && !String.IsNullOrEmpty(_skillCfg.SkillPreview))
        {
            _skillPreviewObj = Singleton<GameResMgr>.Instance.GetSkillPreviewByName(_skillCfg.SkillPreview);
            if (_skillPreviewObj == null)
                return;
            // Resetting the local transform puts the preview at the container's origin at unit
            // scale.
            _skillPreviewObj.transform.parent = _skillPreviewContainer.transform;
            _skillPreviewObj.transform.localPosition = Vector3.zero;
            _skillPreviewObj.transform.localScale = Vector3.one;
        }
    }
}
