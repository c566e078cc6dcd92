/*
 * Wraps the killer and fans ranking HTTP requests. Each converts the tab type to its int value,
 * sends it, and passes the reply's player list to the callback. Errors and null replies are
 * dropped without calling back, and nothing is cached.
 */
using System;
using System.Collections.Generic;
using usercmd;

public class RankDataModel : Singleton<RankDataModel>
{
    public void GetKillerRankDataByType(RankSubTabType type, Action<List<RetEatNumRankList.EatUser>> callBack)
    {
        Action<RetEatNumRankList, RetErrorMsg> HttpKillerNumRankListCallBack = (RetEatNumRankList value, RetErrorMsg err) =>
        {
            if (err != null || value == null)
            {
                return;
            }
            if (callBack != null)
            {
                callBack(value.Players);
            }
        };
		// The enum's numeric value is sent unchanged as the ranking type.
		int rankType = (int)type;
		
		NetworkUpdater.instance.HttpKillerNumRankList (HttpKillerNumRankListCallBack, rankType);
    }

	public void GetFansRankDataByType(RankSubTabType type, Action<List<RetFansNumRankList.FansUser>> callBack)
    {
        Action<RetFansNumRankList, RetErrorMsg> HttpRetFansNumRankListCallBack = (RetFansNumRankList value, RetErrorMsg err) =>
        {
            if (err != null || value == null)
            {
                return;
            }
            if (callBack != null)
            {
                callBack(value.Players);
            }
        };
		int rankType = (int)type;
        NetworkUpdater.instance.HttpRetFansNumRankList(HttpRetFansNumRankListCallBack, rankType);
    }
}
