/*
 * Holds the social relation data: new-item counters per tab, the friend or follow list, the enemy
 * list and the ban list. Each Req method sends an HTTP request through NetworkUpdater; on success
 * it stores the result and invokes the callback. Errors or null replies return silently and leave
 * the old data. Counters are raised from server status and zeroed locally per tab; both paths
 * dispatch RELATION_NUMCHANGE so badges can re-read RelationNum.
 */
using System;
using System.Collections.Generic;
using usercmd;
public class RelationDataModel : Singleton<RelationDataModel>
{
    public RetRelationStat m_relationStatuData { get; private set; }

	/// <summary>
	/// 关系列表
	/// </summary>
	public List<RelationUser> m_lstRelationUser { get; private set; }

    public List<RetBlackList.BlackUser> m_lstEnemyData { get; private set; }

    public List<RetBanInfoList.BanInfoMsg> m_lstBansData { get; private set; }
    public void ShowRelation()
    {
        // The panel opens only after the status request succeeds; a failed request shows nothing.
        Action callBack = () => {
            UIManager.Instance.ShowUI(GamePanelResName.Relation);
        };
        ReqRelationStatu(callBack);
    }

    public uint m_uintFansAddNum { get; private set; }

    public uint m_uintFollowsAddNum { get;private set; }

    public uint m_uintEnemyAddNum { get;private set; }

    public uint m_uintBansAddNum { get; private set; }

	/// <summary>
	/// Sort comparison for relation users. When both have the same State and a non-empty Msg, they
	/// are ordered ascending by the first comma-separated field of Msg parsed as UInt64. Otherwise
	/// a higher State sorts first; for example, State 3 against 1 gives a negative result, so the
	/// State 3 user comes first.
	/// </summary>
	int Compare(RelationUser one, RelationUser two)
    {
		//战斗状态判断
		//战斗状态相同、战斗ID不为空
		if (two.State == one.State && !string.IsNullOrEmpty(one.Msg) && !string.IsNullOrEmpty(two.Msg)) 
		{
			return UInt64.Parse(one.Msg.Split(',')[0]).CompareTo(UInt64.Parse(two.Msg.Split(',')[0]));
		}

		//在线、在线战斗、游戏大厅、离线排序
		return (int)(two.State - one.State);

    }

    /// <summary>
    /// Total of the four new-item counters.
    /// </summary>
    public UInt32 RelationNum { get { return m_uintFollowsAddNum + m_uintFansAddNum + m_uintEnemyAddNum + m_uintBansAddNum;} }

    public void ReqRelationStatu(Action callBack, bool showLoading = true)
    {
        Action<RetRelationStat, RetErrorMsg> HttpReRelationStatCallBack = (RetRelationStat msg, RetErrorMsg err) =>
        {
            if (err != null || msg == null)
            {
                return;
            }
            m_relationStatuData = msg;
            // A counter is overwritten only when the server reports a positive value; a zero keeps
            // the local count, so counters drop only through ClearAddNumByType.
            if (m_relationStatuData.FollowAddNum > 0)
            {
                m_uintFollowsAddNum = m_relationStatuData.FollowAddNum;
            }
            if (m_relationStatuData.FansAddNum > 0)
            {
                m_uintFansAddNum = m_relationStatuData.FansAddNum;
            }
            if (m_relationStatuData.BlackAddNum > 0)
            {
                m_uintEnemyAddNum = m_relationStatuData.BlackAddNum;
            }
            if (m_relationStatuData.BansAddNum > 0)
            {
                m_uintBansAddNum = m_relationStatuData.BansAddNum;
            }
            EventDispatcher.Instance.DispatchEvent(new LoginEvent(LoginEvent.RELATION_NUMCHANGE));
            if (callBack != null)
            {
                callBack();
            }
        };
        NetworkUpdater.instance.HttpReRelationStat(HttpReRelationStatCallBack, showLoading);
    }

    /// <summary>
    /// 打开对应页面后清除数量
    /// </summary>
    public void ClearAddNumByType(RelationTabType tab)
    {
        // The Black tab clears the bans counter. Any other tab clears nothing, but the change
        // event still fires.
        switch (tab)
        {
            case RelationTabType.Attent:
                {
                    m_uintFollowsAddNum = 0;
                    break;
                }
            case RelationTabType.Fans:
                {
                    m_uintFansAddNum = 0;
                    break;
                }
            case RelationTabType.Enemy:
                {
                    m_uintEnemyAddNum = 0;
                    break;
                }
            case RelationTabType.Black:
                {
                    m_uintBansAddNum = 0;
                    break;
                }
            default:
                {
                    break;
                }
        }

        EventDispatcher.Instance.DispatchEvent(new LoginEvent(LoginEvent.RELATION_NUMCHANGE));
    }

	/// <summary>
	/// 请求好友或关注列表
	/// </summary>
	public void ReqFriendOrFollowList(Action callBack, uint min = 0, uint max = 100)
	{
		Action<RetFriendList, RetErrorMsg> HttpReqFirendListCallBack = (RetFriendList msg, RetErrorMsg err) =>
		{
			if (err != null || msg == null)
			{
				return;
			}

		    this.m_lstRelationUser = msg.Players;
            if (callBack != null)
            {
                callBack();
            }
        };
		Action<RetFollowList, RetErrorMsg> HttpReqFollowListCallBack = (RetFollowList msg, RetErrorMsg err) =>
        {
            if (err != null || msg == null)
            {
                return;
            }
            this.m_lstRelationUser = msg.Players;
            if (callBack != null)
            {
                callBack();
            }
        };
		// The stored isReqFriend flag picks the endpoint; both callbacks write the same
		// m_lstRelationUser.
		if(LocalDataManager.isReqFriend){
			NetworkUpdater.instance.HttpReqFirendList (HttpReqFirendListCallBack, min, max);
		}else {
			NetworkUpdater.instance.HttpReqFollowList (HttpReqFollowListCallBack,min,max);
		}
	}
    /// <summary>
    /// 请求粉丝列表
    /// </summary>
	public void ReqFansList(Action<List<RetFansList.FanUser>> callBack, uint min = 0, uint max = 5)
    {
        // Fans are not cached; the list goes straight to the callback, and the default range is 0
        // to 5.
        Action<RetFansList, RetErrorMsg> HttpReqFansListCallBack = (RetFansList msg, RetErrorMsg err) =>
        {
            if (err != null || msg == null)
            {
                return;
            }

            if (callBack != null)
            {
				callBack(msg.players);
            }
        };
        NetworkUpdater.instance.HttpReqFansList(HttpReqFansListCallBack, min, max);
    }

    /// <summary>
    /// 敌人列表
    /// </summary>
    public void ReqEnemyList(Action callBack)
    {
        Action<RetBlackList, RetErrorMsg> HttpReqEnemyListCallBack = (RetBlackList msg, RetErrorMsg err) =>
        {
            if (msg == null || err != null)
            {
                return;
            }

            m_lstEnemyData = msg.players;
            // Reversed in place after being stored, so m_lstEnemyData is in the reverse of the
            // server's order.
            m_lstEnemyData.Reverse();
            if (callBack != null)
            {
                callBack();
            }
        };
        NetworkUpdater.instance.HttpReqEnemyList(HttpReqEnemyListCallBack);
    }

    /// <summary>
    /// 黑名单列表
    /// </summary>
    public void ReqBansList(Action callBack)
    {
        Action<RetBanInfoList, RetErrorMsg> HttpReqBansListCallBack = (RetBanInfoList msg, RetErrorMsg err) =>
        {
            if (msg == null || err != null)
            {
                return;
            }
            // Kept exactly as received, with no reordering.
            m_lstBansData = msg.Data;

            if (callBack != null)
            {
                callBack();
            }
        };
        NetworkUpdater.instance.HttpReqBansList(HttpReqBansListCallBack);
    }

}
