/*
 * Renders one row of a ranking list and opens that player's profile when the row is tapped.
 * InitView binds the row's labels, head texture and two sex markers from its display object. The
 * two public Show methods, one for eaten counts and one for fan counts, pass their record's fields
 * into FillData in the same order, and FillData writes the text, background and icon. The row
 * keeps the shown player's id so the click handler can hand it to the profile panel.
 */
using usercmd;
using UnityEngine;

class BigRankItem : UIBaseView
{
    private UISprite _backGround;
    private UILabel _rankLabel;
    private UILabel _nameLabel;
    private UILabel _addLabel;
    private UILabel _totalLabel;
    private UITexture _icon;
    private GameObject _sexManObj;
    private GameObject _sexWomenObj;
    /// <summary>
    /// Id of the player last passed to FillData; the click handler reads it.
    /// </summary>
    private ulong _uid;
	public BigRankItem()
	{
	
	}

    protected override void InitView()
    {
        base.InitView();

        _backGround = DisplayObject.GetComponent<UISprite>();
        _rankLabel = _opLogicBase.GetComponent<UILabel>("Label_Ranking");
        _nameLabel = _opLogicBase.GetComponent<UILabel>("Label_Name");
        _addLabel = _opLogicBase.GetComponent<UILabel>("Label_Up");
        _totalLabel = _opLogicBase.GetComponent<UILabel>("Label_Sum");
        _icon = _opLogicBase.GetComponent<UITexture>("Texture_Head");
        _sexManObj = _opLogicBase.GetGameObject("Texture_Man");
        _sexWomenObj = _opLogicBase.GetGameObject("Texture_Women");

        UIEventListener.Get(DisplayObject).onClick = OnShowPersionData;
        DisplayObject.SetActive(true);
    }

    public void ShowKillerData(RetEatNumRankList.EatUser value, uint rank, bool showAddLabel)
    {
        _addLabel.gameObject.SetActive(showAddLabel);
        FillData(value.Id, rank, value.Account, value.Icon, value.IncEatNum, value.AllEatNum, value.Sex);
    }

    public void ShowFansData(RetFansNumRankList.FansUser value, uint rank, bool showAddLabel)
    {
        _addLabel.gameObject.SetActive(showAddLabel);
        FillData(value.Id, rank, value.Account, value.Icon, value.IncFanNum, value.AllFanNum, value.Sex);
    }

    private void FillData(ulong uid, uint rank, string name, uint icon, uint addCount, uint totalCount, uint sex)
    {
        _uid = uid;
        // The local player's own row gets every label prefixed with an NGUI colour tag and a
        // different background sprite, so it stands out in the list.
        bool isMine = LocalDataManager.ID == uid;
        if (isMine)
        {
            _rankLabel.text = "[c5d6fe]" + rank;
            _nameLabel.text = "[c5d6fe]"+name;
            _addLabel.text = "[c5d6fe]" + addCount;
            _totalLabel.text = "[c5d6fe]" + totalCount;
            _backGround.spriteName = "frame_03";
        }
        else
        {
            _rankLabel.text = rank.ToString();
            _nameLabel.text = name;
            _addLabel.text = addCount.ToString();
            _totalLabel.text = totalCount.ToString();
            _backGround.spriteName = "list_01";
        }
        // Icon ids outside 1001..1006 fall back to 1001. For example, 1007 loads texture "1001_3",
        // while 1004 loads "1004_3".
        if (icon < 1001 || icon > 1006)
            icon = 1001;
        _icon.mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(icon + "_3");
        // Sex 0 shows only the man marker; any other value shows only the women marker.
        bool isMan = sex == 0;
        _sexManObj.SetActive(isMan);
        _sexWomenObj.SetActive(!isMan);
    }

    private void OnShowPersionData(GameObject go)
    {
        // Tells the profile panel to go back to the rank panel, with an empty argument, when it
        // closes.
        PersionalInfoPanel.Close_Show_PanelName = GamePanelResName.RankPanel;
        PersionalInfoPanel.close_Show_PanelArg = string.Empty;
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.PersionalInfo, _uid);
    }
}
