using UnityEngine;

/// <summary>
/// "有人关注了你"的提示: 战斗外收到关注推送时显示, 点查看打开我的关系界面; 进入战斗时移除
/// </summary>
public class AddFollowTipsMgr : Singleton<AddFollowTipsMgr>
{
    private GameObject _tipsObj;

    public void ShowAddFollow()
    {
        if (_tipsObj == null)
        {
            _tipsObj = Singleton<GameResMgr>.Instance.GetUIPrefabByName("Pop_AddFollowTipsItem");
            OPLogicBase logic = new OPLogicBase();
            logic.SetPanelRoot(_tipsObj);
            logic.GetComponent<UILabel>("Label_FollowTips").text = "有新的玩家关注了你";
            UIEventListener.Get(logic.GetGameObject("Button_Look")).onClick = OnLook;
            UIEventListener.Get(logic.GetGameObject("Button_Close")).onClick = OnClose;
        }
        Singleton<UIManager>.Instance.AddChild(_tipsObj);
        //粉丝数变了, 刷新关系提示数
        Singleton<RelationDataModel>.Instance.ReqRelationStatu(null, false);
    }

    public void RemoveAddTips()
    {
        if (_tipsObj != null)
        {
            Singleton<UIManager>.Instance.RemoveChild(_tipsObj);
        }
    }

    private void OnLook(GameObject go)
    {
        RemoveAddTips();
        Singleton<RelationDataModel>.Instance.ShowRelation();
    }

    private void OnClose(GameObject go)
    {
        RemoveAddTips();
    }
}
