/*
 * Hosts the ranking screen, where two top tabs choose between the killer ranking and the fans
 * ranking and a close button hides the panel. Init binds the buttons and wraps the list area in a
 * RankView. ShowUI and each tab change call RefreshRankData, which first restyles the tabs and
 * then asks the view to load the chosen list. The chosen tab lives in a field, so it carries over
 * between openings of the panel.
 */
using usercmd;
using UnityEngine;

public class RankPanel : UIbase
{
    private GameObject _killTabObj;
    private GameObject _fansTabObj;
    private GameObject _closeObj;
    private RankView _rankView;

    /// <summary>
    /// Starts on the killer tab and is not reset when the panel is shown again.
    /// </summary>
    private RankTabType _curTabType = RankTabType.Killer;
    public override void Init()
    {
        base.Init();
        _killTabObj = _OPLogicBase.GetGameObject("Button_Kill");
        _fansTabObj = _OPLogicBase.GetGameObject("Button_Fans");
        _closeObj = _OPLogicBase.GetGameObject("Button_OFF");
        _rankView = new RankView();
        _rankView.SetDisplayObject(_OPLogicBase.GetGameObject("GameObj_Group"));

        UIEventListener.Get(_killTabObj).onClick = OnChangeTab;
        UIEventListener.Get(_fansTabObj).onClick = OnChangeTab;
        UIEventListener.Get(_closeObj).onClick = OnClose;
    }

    private void OnChangeTab(GameObject go)
    {
        // Any click source other than the kill tab counts as the fans tab.
        RankTabType tab = go == _killTabObj ? RankTabType.Killer : RankTabType.Fans;
        // Clicking the tab already shown does nothing, so no reload is requested.
        if (_curTabType == tab)
            return;
        _curTabType = tab;
        RefreshRankData();
    }

    private void RefreshRankData()
    {
        CheckTabStatu();
        _rankView.Show(_curTabType);
    }

    private void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(m_strUIName);
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        base.ShowUI(uiName, arg);
        RefreshRankData();
        // The entrance tween is started after the data request has been issued.
        _rankView.ShowTween();
    }

    /// <summary>
    /// Restyles both tabs as a pair. The current tab gets sprite slide_04, depth 3 and height 78,
    /// and sits 3 units higher (y 309 against 306); its collider and button are turned off so it
    /// cannot be clicked again. The other tab gets slide_03, depth 1 and height 70, and stays
    /// clickable. The x positions never change.
    /// </summary>
    private void CheckTabStatu()
    {
        UISprite killSprite = _killTabObj.GetComponent<UISprite>();
        UIButton killBt = _killTabObj.GetComponent<UIButton>();

        UISprite fansSprite = _fansTabObj.GetComponent<UISprite>();
        UIButton fansBt = _fansTabObj.GetComponent<UIButton>();

        if (_curTabType == RankTabType.Killer)
        {
            killSprite.spriteName = "slide_04";
            killSprite.depth = 3;
            killSprite.height = 78;
            _killTabObj.GetComponent<BoxCollider>().enabled = false;
            _killTabObj.transform.localPosition = new Vector3(-503, 309, 0);
            killBt.normalSprite = "slide_04";
            killBt.enabled = false;


            fansSprite.spriteName = "slide_03";
            fansSprite.depth = 1;
            fansSprite.height = 70;
            _fansTabObj.GetComponent<BoxCollider>().enabled = true;
            _fansTabObj.transform.localPosition = new Vector3(-258, 306, 0);
            fansBt.normalSprite = "slide_03";
            fansBt.enabled = true;
        }
        else
        {
            killSprite.spriteName = "slide_03";
            killSprite.depth = 1;
            killSprite.height = 70;
            _killTabObj.GetComponent<BoxCollider>().enabled = true;
            _killTabObj.transform.localPosition = new Vector3(-503, 306, 0);
            killBt.normalSprite = "slide_03";
            killBt.enabled = true;


            fansSprite.spriteName = "slide_04";
            fansSprite.depth = 3;
            fansSprite.height = 78;
            _fansTabObj.GetComponent<BoxCollider>().enabled = false;
            _fansTabObj.transform.localPosition = new Vector3(-258, 309, 0);
            fansBt.normalSprite = "slide_04";
            fansBt.enabled = false;
        }
    }
}
