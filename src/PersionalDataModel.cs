/*
 * Fetches a player's detail info and match list over HTTP. The last successful result is cached in
 * a property and passed to the optional callback. A failed request keeps the previous cache and
 * skips the callback. Replies for any uid overwrite the same fields, so the cache holds the latest
 * reply, not necessarily data for m_uid.
 */
using System;
using usercmd;
public class PersionalDataModel : Singleton<PersionalDataModel>
{
    public ulong m_uid { get; set; }
    public RetDetailInfo m_detailData { get; private set; }

    public RetMatchList m_matchData { get; private set; }


    public void ReqPersionalData(ulong uid,Action<RetDetailInfo> callBack = null)
    {
        Action<RetDetailInfo, RetErrorMsg> HttpReqDetailInfoCallBack = (RetDetailInfo value, RetErrorMsg err) =>
        {
            if (err != null)
            {
                return;
            }
            m_detailData = value;
          
			if (callBack != null)
            {
                callBack(m_detailData);
            }
        };
        NetworkUpdater.instance.HttpReqDetailInfo(HttpReqDetailInfoCallBack, uid);
    }

    public void ReqPersionalMatchData(ulong uid, Action<RetMatchList> callBack = null)
    {
        Action<RetMatchList, RetErrorMsg> HttpReqMatchListCallBack = (RetMatchList value, RetErrorMsg err) =>
        {
            if (err != null)
            {
                return;
            }
            m_matchData = value;

            if (callBack != null)
            {
                callBack(m_matchData);
            }
        };
        NetworkUpdater.instance.HttpReqMathList(HttpReqMatchListCallBack, uid);
    }
}
