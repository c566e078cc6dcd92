/*
 * Shows the four relation lists. ShowUI fills each tab's total and new counts from
 * RelationDataModel and reopens the last tab. Switching tabs rebuilds the list: all rows are
 * destroyed and the model is asked for that tab's data. Replies can arrive out of order, so each
 * request carries a serial number and only the latest may add rows. Every row opens that player's
 * profile and records this panel as the one to return to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using usercmd;

/// <summary>
/// 我的关系界面: 关注/粉丝/仇人/黑名单四个页签(总数和新增数), 当前页签的列表; 点一行打开该玩家主页, 关闭主页后回到这里
/// </summary>
public class RelationPanel : UIbase
{
    //PlayerGameState对应的状态文字
    private static readonly string[] STATE_LANG = { "143", "263", "142", "750", "111", "751", "4200" };

    private Dictionary<RelationTabType, Tab> _dictTab;
    /// <summary>
    /// Kept across shows, so reopening the panel returns to the tab used last.
    /// </summary>
    private RelationTabType _curTabType = RelationTabType.Attent;

    private UIGrid _itemContainer;
    private GameObject _itemPrefab;
    private List<GameObject> _lstItem;
    private GameObject _noDataObj;
    private GameObject _friendObj;
    private UILabel _friendLabel;
    //请求序号: 只接受最后一次请求的列表
    private int _intReqSerial;

    public override void Init()
    {
        base.Init();
        _dictTab = new Dictionary<RelationTabType, Tab>();
        AddTab(RelationTabType.Attent, "Button_Attent", "关注");
        AddTab(RelationTabType.Fans, "Button_Fans", "粉丝");
        AddTab(RelationTabType.Enemy, "Button_Enemy", "仇人");
        AddTab(RelationTabType.Black, "Button_Black", "黑名单");

        _itemContainer = _OPLogicBase.GetComponent<UIGrid>("Grid_RankList");
        _itemPrefab = _OPLogicBase.GetGameObject("UI_RecordRankItem");
        _itemPrefab.SetActive(false);
        _lstItem = new List<GameObject>();
        _noDataObj = _OPLogicBase.GetGameObject("Label_NoData");
        _noDataObj.GetComponent<UILabel>().text = "暂无数据";

        _friendObj = _OPLogicBase.GetGameObject("Button_Friend");
        // A separate finder rooted at the friend button keeps the label lookup inside that
        // button's subtree.
        OPLogicBase friendLogic = new OPLogicBase();
        friendLogic.SetPanelRoot(_friendObj);
        _friendLabel = friendLogic.GetComponent<UILabel>("Label_Friend");

        UIEventListener.Get(_friendObj).onClick = OnChangeFriendOnly;
        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_AddFriend")).onClick = OnAddFriend;
        UIEventListener.Get(_OPLogicBase.GetGameObject("Button_OFF")).onClick = OnClose;
    }

    private void AddTab(RelationTabType type, string objName, string tabName)
    {
        Tab tab = new Tab(type);
        tab.SetDisplayObject(_OPLogicBase.GetGameObject(objName));
        OPLogicBase tabLogic = new OPLogicBase();
        tabLogic.SetPanelRoot(tab.DisplayObject);
        tabLogic.GetComponent<UILabel>("Label_TabName").text = tabName;
        // m_callBack is handed to Tab; the click handler below ignores clicks on the tab already
        // shown.
        tab.m_callBack = OnChangeTab;
        //点页签按钮本身也切换
        UIEventListener.Get(tab.DisplayObject).onClick = go =>
        {
            // type is a parameter of this call, so each tab's closure keeps its own tab type.
            if (type != _curTabType) OnChangeTab(type);
        };
        _dictTab.Add(type, tab);
    }

    public override void ShowUI(string uiName, object arg = null)
    {
        base.ShowUI(uiName, arg);
        RetRelationStat stat = Singleton<RelationDataModel>.Instance.m_relationStatuData;
        RelationDataModel model = Singleton<RelationDataModel>.Instance;
        if (stat != null)
        {
            // The follow count depends on the friend-only flag: mutual friends when it is set, all
            // follows otherwise.
            _dictTab[RelationTabType.Attent].ResetCount(LocalDataManager.isReqFriend ? stat.FriendNum : stat.FollowNum, model.m_uintFollowsAddNum);
            _dictTab[RelationTabType.Fans].ResetCount(stat.FansNum, model.m_uintFansAddNum);
            _dictTab[RelationTabType.Enemy].ResetCount(stat.BlackNum, model.m_uintEnemyAddNum);
            _dictTab[RelationTabType.Black].ResetCount(stat.BansNum, model.m_uintBansAddNum);
        }
        // The current tab's list is requested again on every show.
        OnChangeTab(_curTabType);
    }

    private void OnChangeTab(RelationTabType tabType)
    {
        _curTabType = tabType;
        foreach (Tab tab in _dictTab.Values)
        {
            tab.ChangeStatu(_curTabType);
        }
        _friendLabel.text = LocalDataManager.isReqFriend ? "好友(互相关注)" : "全部关注";
        // The friend toggle appears only on the follow tab.
        _friendObj.SetActive(_curTabType == RelationTabType.Attent);
        RefreshList();
    }

    /// <summary>
    /// 清空后按页签请求列表
    /// </summary>
    private void RefreshList()
    {
        ClearAllItem();
        _noDataObj.SetActive(false);
        // Example: opening follows (serial 1) and then quickly fans (serial 2); when the follow
        // reply arrives, 1 != 2, so it adds nothing.
        int serial = ++_intReqSerial;
        RelationDataModel model = Singleton<RelationDataModel>.Instance;
        switch (_curTabType)
        {
            case RelationTabType.Attent:
                model.ReqFriendOrFollowList(() =>
                {
                    // Follow rows come from model.m_lstRelationUser, not from a callback argument.
                    if (serial != _intReqSerial) return;
                    foreach (RelationUser user in model.m_lstRelationUser)
                    {
                        AddItem(user.Id, user.Account, user.Icon, user.Sex, GetStateText(user.State), false);
                    }
                    ListDone();
                }, 0, 100);
                break;
            case RelationTabType.Fans:
                model.ReqFansList(lstFans =>
                {
                    if (serial != _intReqSerial) return;
                    foreach (RetFansList.FanUser user in lstFans)
                    {
                        // Only fan rows can carry the new marker, set when IsNew is positive.
                        AddItem(user.Id, user.Account, user.Icon, user.Sex, GetStateText(user.State), user.IsNew > 0);
                    }
                    ListDone();
                }, 0, 100);
                break;
            case RelationTabType.Enemy:
                model.ReqEnemyList(() =>
                {
                    if (serial != _intReqSerial) return;
                    foreach (RetBlackList.BlackUser user in model.m_lstEnemyData)
                    {
                        // Enemy rows append to the state text how many times that player has
                        // killed you.
                        AddItem(user.Id, user.Account, user.Icon, user.Sex, GetStateText(user.State) + "  击杀你" + user.BeKillNum + "次", false);
                    }
                    ListDone();
                });
                break;
            case RelationTabType.Black:
                model.ReqBansList(() =>
                {
                    if (serial != _intReqSerial) return;
                    foreach (RetBanInfoList.BanInfoMsg user in model.m_lstBansData)
                    {
                        // Black-list rows pass sex -1 and an empty state, which hides both gender
                        // icons.
                        AddItem(user.Id, user.Account, user.Icon, -1, string.Empty, false);
                    }
                    ListDone();
                });
                break;
        }
    }

    private string GetStateText(uint state)
    {
        // Indexed by the PlayerGameState value; a state at or past the table length gets empty
        // text instead of an exception.
        return state < STATE_LANG.Length ? LanguageManager.GetLanguage(STATE_LANG[state]) : string.Empty;
    }

    /// <summary>
    /// 一行: 账号, 头像, 性别(0男, 其他女, -1不显示), 状态, 新粉丝标记; 点击打开该玩家主页
    /// </summary>
    private void AddItem(ulong uid, string account, uint icon, long sex, string state, bool isNew)
    {
        GameObject go = NGUITools.AddChild(_itemContainer.gameObject, _itemPrefab);
        go.name = account;
        go.SetActive(true);
        OPLogicBase logic = new OPLogicBase();
        logic.SetPanelRoot(go);
        logic.GetComponent<UILabel>("Label_Name").text = account;
        logic.GetComponent<UILabel>("Label_State").text = state;
        // Ids outside 1001..1006 fall back to 1001, the same rule NoteItem uses.
        if (icon < 1001 || icon > 1006)
            icon = 1001;
        logic.GetComponent<UITexture>("Texture_Head").mainTexture = Singleton<GameResMgr>.Instance.GetTextureByName(icon + "_3");
        // Sex 0 shows the male icon, a positive value the female one, and a negative value
        // neither.
        logic.GetGameObject("Texture_Man").SetActive(sex == 0);
        logic.GetGameObject("Texture_Women").SetActive(sex > 0);
        logic.GetGameObject("Sprite_New").SetActive(isNew);
        UIEventListener.Get(go).onClick = (GameObject obj) =>
        {
            // Static fields read by PersionalInfoPanel, set before the profile opens so that
            // closing it reopens this panel with no argument.
            PersionalInfoPanel.Close_Show_PanelName = GamePanelResName.Relation;
            PersionalInfoPanel.close_Show_PanelArg = null;
            Singleton<UIManager>.Instance.ShowUI(GamePanelResName.PersionalInfo, uid);
        };
        _lstItem.Add(go);
    }

    private void ListDone()
    {
        _noDataObj.SetActive(_lstItem.Count == 0);
        // Reposition runs once after all rows are added.
        _itemContainer.Reposition();
    }

    private void ClearAllItem()
    {
        for (int i = _lstItem.Count - 1; i >= 0; i--)
        {
            // Destroy takes effect only after the current frame, so rows are detached first; this
            // empties the grid at once for the next Reposition.
            _lstItem[i].transform.parent = null;
            GameObject.Destroy(_lstItem[i]);
        }
        _lstItem.Clear();
    }

    /// <summary>
    /// 关注页签: 在"全部关注"和"只看好友(互相关注)"之间切换
    /// </summary>
    private void OnChangeFriendOnly(GameObject go)
    {
        LocalDataManager.isReqFriend = !LocalDataManager.isReqFriend;
        // Only the flag changes here. The label and list are rebuilt by OnChangeTab, which this
        // method does not call.
        Singleton<RelationDataModel>.Instance.ShowRelation();
    }

    private void OnAddFriend(GameObject go)
    {
        Singleton<UIComInputPanelMgr>.Instance.ShowAddFriendInput();
    }

    private void OnClose(GameObject go)
    {
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.Relation);
    }
}
