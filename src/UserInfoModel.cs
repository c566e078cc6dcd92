/*
 * Holds the player's own detail info from the server and the requests that change it. Replies
 * update m_retDetailInfo and LocalDataManager, then raise USER_DETAIL_INFO_CHANGE so that open
 * panels refresh.
 */
using System;
using System.Collections.Generic;
using usercmd;

/// <summary>
/// 自己的账号资料: 详细信息, 头像设置
/// </summary>
public class UserInfoModel : Singleton<UserInfoModel>
{
    public RetDetailInfo m_retDetailInfo { get; private set; }

    //比赛记录需要重新拉取
    public bool m_blMathlstDataIsDirty { get; set; }

    /// <summary>
    /// 请求自己的详细信息; 还没有职业时随机选一个并通知职业改变
    /// </summary>
    public void ReqUserDetailInfoData(bool showLoading)
    {
        Action<RetDetailInfo, RetErrorMsg> callBack = (RetDetailInfo msg, RetErrorMsg err) =>
        {
            // An error or an empty reply leaves the cached info and local data unchanged and
            // raises no event.
            if (err != null || msg == null)
            {
                return;
            }
            m_retDetailInfo = msg;
            LocalDataManager.UserIcon = (int)msg.Icon;
            // A CarrerId of 0 counts as unset; a random key from the role table is chosen, and
            // nothing is chosen if the table is empty.
            if (LocalDataManager.CarrerId == 0)
            {
                List<int> lstCarrer = new List<int>(RoleConfig.Get().Keys);
                if (lstCarrer.Count > 0)
                {
                    // Range(int, int) excludes its upper bound, so the index falls in 0..Count-1.
                    LocalDataManager.CarrerId = lstCarrer[UnityEngine.Random.Range(0, lstCarrer.Count)];
                    EventDispatcher.Instance.DispatchEvent(new PersionalDataEvent(PersionalDataEvent.USER_CHANGE_CARRER));
                }
            }
            EventDispatcher.Instance.DispatchEvent(new PersionalDataEvent(PersionalDataEvent.USER_DETAIL_INFO_CHANGE));
        };
        // The caller's loading flag is set on the shared NetManager just before this request is
        // sent.
        NetManager.instance.NeedLoading = showLoading;
        NetworkUpdater.instance.HttpReqDetailInfo(callBack, LocalDataManager.ID);
    }

    /// <summary>
    /// 设置头像(1001~1006), 成功后通知资料改变
    /// </summary>
    public void ReqSetIcon(int icon)
    {
        Action<RetErrorMsg> callBack = NetworkUpdater.CheckBack(() =>
        {
            LocalDataManager.UserIcon = icon;
            // If details were never loaded, they are fetched in full instead of patched; that
            // reply raises the change event itself.
            if (m_retDetailInfo == null)
            {
                ReqUserDetailInfoData(false);
                return;
            }
            m_retDetailInfo.Icon = (uint)icon;
            EventDispatcher.Instance.DispatchEvent(new PersionalDataEvent(PersionalDataEvent.USER_DETAIL_INFO_CHANGE));
        });
        NetworkUpdater.instance.HttpReqSetIcon(callBack, icon);
    }
}
