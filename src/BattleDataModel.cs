/*
 * Keeps the client-side state of the current battle: the leaderboard the server sends, the
 * remaining room time, the death and end-of-room messages, follow status for listed players, and
 * the hero's bomb and power counters. Update methods overwrite the stored values and then dispatch
 * a BattleEvent, so UI listeners read the new values from this singleton. The countdown pairs the
 * server's remaining seconds with the local realtime clock taken when that value changed, so
 * GetLastTime can be polled between messages. Bomb and power counters are clamped to 10 and 3 and
 * frozen while IsDead is true. A list of placed bomb IDs makes sure only the hero's own bombs give
 * a bomb back.
 */
using usercmd;
using cs;
using System;
using System.Collections.Generic;
using UnityEngine;
public class BattleDataModel : Singleton<BattleDataModel>
{
    /// <summary>
    /// Holds one of the BattleType constants and starts at NONE (9999); ShowDeadPanel compares it
    /// against WATCHING.
    /// </summary>
    public int m_intBattleMode = BattleType.NONE;
    public UInt32 m_intWatchNum { get; private set; }//总观战人数
    public UInt32 m_intWatchMeNum { get; private set; }
    public UInt32 m_intSelfRank { get; private set; }//自己杀人排名
    public UInt32 m_intSelfKillNum { get; private set; }//自己击杀人数
    /// <summary>
    /// Remaining room seconds (EndTime) from the last ranking message; only meaningful together
    /// with SrcRoomTime.
    /// </summary>
    public uint RoomTime = 0;

    /// <summary>
    /// Time.realtimeSinceStartup taken when RoomTime last changed value; GetLastTime measures
    /// elapsed time from this baseline.
    /// </summary>
    public float SrcRoomTime = 0;
    public UInt64 m_ulongWatchUID { get; set; }//(被观战人) uid
    public UInt32 m_uintRoomID { get; set; }   //观战时房间 ID;       

    

    public bool m_blIsSpeaked { get; set; }
    public List<MsgPlayer> m_lstTopPlayers { get; private set; }
    public void UpdateTopPlayers(MsgTop msg)
    {

        this.m_intWatchNum = msg.WatchRoomNum;
        this.m_intWatchMeNum = msg.WatchMeNum;
        // Stores the message's player list directly as the leaderboard.
        this.m_lstTopPlayers = msg.players;
        this.m_intSelfRank = msg.Rank;
        this.m_intSelfKillNum = msg.KillNum;
        // The baseline is reset only when EndTime differs, so a repeated EndTime keeps counting
        // down from the earlier baseline instead of restarting it.
        if (this.RoomTime != msg.EndTime)
        {
            this.SrcRoomTime = Time.realtimeSinceStartup;
            
        }
        this.RoomTime = msg.EndTime;
        EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Refresh_TopPlayers));
    }


    /// <summary>
    /// Team mode turns each team into a MsgPlayer row so the same leaderboard event and UI can show
    /// it: the name is the localized team name plus the member count in parentheses, and KillNum is
    /// copied.
    /// </summary>
    public void UpdateTeamTopPlayer(RetTeamRankList msg)
    {
        if (this.RoomTime != msg.EndTime)
        {
            this.SrcRoomTime = Time.realtimeSinceStartup;
        }
        this.RoomTime = msg.EndTime;
        this.m_intWatchNum = msg.WatchRoomNum;
        this.m_intWatchMeNum = msg.WatchMeNum;
        // A new list is built on every call, so a message with null Teams leaves an empty
        // leaderboard rather than the previous one.
        this.m_lstTopPlayers = new List<MsgPlayer>();

        if (msg.Teams != null)
        {
            for (int i = 0; i < msg.Teams.Count; i++)
            {
                MsgPlayer temp = new MsgPlayer();
                // The hero's own team name is coloured green with NGUIText.EncodeColor; for
                // example, a team with Num 3 shows as "<localized name>(3)".
                if (msg.Teams[i].Tname == PlayerMgr.HeroTeamID)
                {
                    temp.name = NGUIText.EncodeColor(LanguageManager.GetLanguage(msg.Teams[i].Tname.ToString()), Color.green) + string.Format("({0})", msg.Teams[i].Num);
                }
                else
                {
                    temp.name = LanguageManager.GetLanguage(msg.Teams[i].Tname.ToString()) + string.Format("({0})", msg.Teams[i].Num);
                }
                temp.KillNum = msg.Teams[i].KillNum;
                m_lstTopPlayers.Add(temp);
            }
        }
        
        EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Refresh_TopPlayers));
    }

    public uint GetLastTime()
    {
        // Elapsed whole seconds, because the cast to uint drops the fraction.
        uint intervalTime = (uint)(Time.realtimeSinceStartup - SrcRoomTime);
        // Floored at 0 so the subtraction cannot wrap. Example: RoomTime 120 with a baseline at
        // 50.0s, polled at 80.7s, gives an interval of 30 and returns 90; from an interval of 120
        // onward it returns 0.
        return RoomTime <= intervalTime ? 0 : RoomTime - intervalTime;
    }
	//被击杀的信息
    public DeathBox m_msgDeath { get; private set; }
    public bool m_blIsEndRoom { get; set; }
    public void SetMsgDeath(DeathBox msg)
    {
        m_msgDeath = msg;
    }
    //结束房间信息
    public MsgEndRoom m_msgEndRoom { get; private set; }
    public void SetMsgEndRoom(MsgEndRoom msg)
    {
        m_msgEndRoom = msg;
        // The flag is only ever raised here, and only when the end message lists at least one
        // player; a null or empty list leaves it as it was. Only Clear lowers it.
        if (m_msgEndRoom.players != null && m_msgEndRoom.players.Count > 0)
        {
            m_blIsEndRoom = true;
        }
    }
    /// <summary>
    /// Last successful follow-check reply. CheckIsFollowed dereferences it, so CheckIsFollowed
    /// should only run after the ReqCheckFollows callback has fired.
    /// </summary>
    RetCheckFollows _followData;
    public void ReqCheckFollows(Action callBack, string follows)
    {
        Action<RetCheckFollows, RetErrorMsg> HttpCheckFollowsCallBack = (RetCheckFollows data, RetErrorMsg err) =>
        {
            // On error nothing is stored and callBack is not invoked, so the caller receives no
            // signal at all.
            if (err == null)
            {
                _followData = data;
                if (callBack != null)
                {
                    callBack();
                }
            }
        };
        NetworkUpdater.instance.HttpCheckFollows(HttpCheckFollowsCallBack, follows);
    }

    /// <summary>
    /// Linear search that returns IsFollow of the first entry with a matching id; it returns false
    /// when the id is absent or the list is null or empty.
    /// </summary>
    public bool CheckIsFollowed(ulong id)
    {
        if (_followData.Follows == null || _followData.Follows.Count == 0)
        {
            return false;
        }
        for (int i = 0; i < _followData.Follows.Count; i++)
        {
            if(_followData.Follows[i].Id == id)
            {
                return _followData.Follows[i].IsFollow;
            }
        }
        return false;
    }
    public uint m_HeroBombNum { get; private set; }
    public uint m_HeroPowerNum { get; private set; }

    /// <summary>
    /// IDs of bombs the hero has placed, added by DecHeroBombNum; AddHeroBombNum gives a bomb back
    /// only for IDs in this list unless a pickup is being eaten.
    /// </summary>
    private List<uint> _lstheroBomb = new List<uint>();

    public void InitHeroBombAndPowerNum(uint bombNum, uint powerNum)
    {

        // Clamps the values to 10 bombs and 3 power without dispatching any event.
        this.m_HeroBombNum = bombNum > 10 ? 10 : bombNum;
        this.m_HeroPowerNum = powerNum > 3 ? 3 : powerNum;
    }

    /// <summary>
    /// Applies counts set by a buff. For example, bombNum 15 while holding 4 stores 10 and fires
    /// Hero_BombNum_Change. A powerNum of 0 is ignored so it cannot wipe power, and the power event
    /// turns the fly effect off.
    /// </summary>
    public void BuffChangeBombNumAndPowerNum(uint bombNum, uint powerNum, bool buffEnd)
    {
        if (this.m_HeroBombNum != bombNum)
        {
            if (bombNum > 10)
            {
                 bombNum = 10;
            }
            this.m_HeroBombNum = bombNum;
            EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Hero_BombNum_Change));
        }
        if (powerNum > 0 && this.m_HeroPowerNum != powerNum)
        {
            if (powerNum > 3)
            {
                powerNum = 3;
            }
            this.m_HeroPowerNum = powerNum;
            BattleEvent evt = new BattleEvent(BattleEvent.Hero_PowerNum_Change);
            evt.m_blShowPowerFlyEffect = false;
            EventDispatcher.Instance.DispatchEvent(evt);
        }

        if (buffEnd)
        {
            // When the buff ends, the placed-bomb IDs are forgotten, so a later
            // AddHeroBombNum(false, id) for a bomb placed earlier returns without incrementing.
            _lstheroBomb.Clear();
        }
        
        if (buffEnd)
        {
            Debuger.LogWarning("[buff设置炸弹和威力数量, bombNum:" + bombNum + ", powerNum:" + powerNum + "]");
        }
        
    }


	public void AddHeroBombNum(bool eatBuffer, uint bombID = 0)
	{
		if (IsDead) {
			return;
		}

        // eatBuffer true means picking up a bomb item and skips the ID check; otherwise bombID
        // must be one the hero placed.
        if (!eatBuffer && !_lstheroBomb.Contains(bombID))
        {
            return;
        }

        if (this.m_HeroBombNum >= 10)
        {
            return;
        }

        this.m_HeroBombNum++;
        this.m_HeroBombNum = this.m_HeroBombNum > 10 ? 10 : this.m_HeroBombNum;
        BattleEvent evt = new BattleEvent(BattleEvent.Hero_BombNum_Change);
        evt.m_eatBombBuff = eatBuffer;
        EventDispatcher.Instance.DispatchEvent(evt);
    }

    public void DecHeroBombNum(uint id)
    { 
        if (IsDead) {
			return;
		}

        // The ID is recorded even when the count is already 0, so that bomb can still give a bomb
        // back later.
        _lstheroBomb.Add(id);

        if (this.m_HeroBombNum == 0)
        {
            return;
        }
        this.m_HeroBombNum--;
        this.m_HeroBombNum = this.m_HeroBombNum < 0 ? 0 : this.m_HeroBombNum;
        EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Hero_BombNum_Change));
    }

    public void AddPowerNum()
    {
        if (IsDead) {
			return;
		}

        // Power never goes above 3; at the cap the call returns without firing an event.
        if (this.m_HeroPowerNum >= 3)
        {
            return;
        }
        this.m_HeroPowerNum++;
        this.m_HeroPowerNum = this.m_HeroPowerNum > 3 ? 3 : this.m_HeroPowerNum;
        EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Hero_PowerNum_Change));
    }

    public void ReSetBombAndPowerNum()//复活这里重置数量，还有游戏开始
    {
        // Sets both counters to 1, forgets placed bombs and fires a single combined reset event
        // instead of the separate change events.
        _lstheroBomb.Clear();

        this.m_HeroPowerNum = 1;
        this.m_HeroBombNum = 1;
        EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Hero_PowerAndBombNum_Reset));
    }

    /// <summary>
    /// Resets room timing, messages and counters without dispatching events. It leaves
    /// m_intBattleMode, watch counts, follow data and the placed-bomb list untouched.
    /// </summary>
    public void Clear()
    { 
        RoomTime = 0;
        SrcRoomTime = 0;
        m_msgDeath = null;
        m_blIsEndRoom = false;
        m_HeroBombNum = 1;
        m_HeroPowerNum = 1;
        m_msgEndRoom = null;
        m_uintRoomID = 0;
        if (m_lstTopPlayers != null)
        {
            m_lstTopPlayers.Clear();
            m_lstTopPlayers = null;
        }
    }

    public bool IsDead
    {
        get{
            Hero hero = PlayerMgr.Instance.m_hero;
            // A missing hero or missing BHTreeData counts as dead, so every bomb and power mutator
            // is a no-op until the hero exists.
            if (hero == null || hero.BHTreeData == null ||  hero.BHTreeData.m_blIsDead)
            {
                return true;
            }
            return false;
        }
    }

    public bool ShowDeadPanel {
        get
        {
            // True only while the room has not ended and the player is not spectating.
            if (!m_blIsEndRoom && m_intBattleMode != BattleType.WATCHING) { 
                return true;
            }
            return false;
        }
    }
}

/// <summary>
/// Integer mode constants stored in BattleDataModel.m_intBattleMode; NONE is 9999, apart from the
/// other values.
/// </summary>
public class BattleType
{
    public static readonly int NONE = 9999;
    public static readonly int JOIN = 1;
    public static readonly int WATCHING = 2;
    public static readonly int PERSONAL = 0;
    public static readonly int TEAM = 4;
    public static readonly int BLITZ = 5;
}
