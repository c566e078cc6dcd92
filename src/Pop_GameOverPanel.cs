/*
 * Binds the game-over panel's widgets by name: the play-again button, the ranking grid and the row
 * template that is cloned once per player. When m_gameobj is unset, it takes the logic base's root
 * object.
 */
using UnityEngine;
using usercmd;

public class Pop_GameOverPanel : UIbase
{

    //对应NGUIPanel下的所有二级名称
    public GameObject Button_OneMore;
	public UIGrid Grid_RankList;
	public GameObject UI_RankItem;

	//初始化
	public override void Init()
	{
		if (m_gameobj == null)
		{
			m_gameobj = _OPLogicBase.m_gameObj;
		}


        Button_OneMore = _OPLogicBase.GetGameObject("Button_OneMore");
		Grid_RankList = _OPLogicBase.GetGameObject("Grid_RankList").GetComponent<UIGrid>();
		UI_RankItem = _OPLogicBase.GetGameObject("UI_RankItem");

	}
}
