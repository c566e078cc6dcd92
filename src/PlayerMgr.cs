/*
 * Owns the local hero and every other player in a match. Other players are stored twice, by room
 * Id in _dictPlayers and by account Uid in _dictPlayersWithUID, while the hero sits apart in
 * m_hero and its room Id, team and Uid are published as statics that BombMgr reads. CreateHero
 * must run before CreatePlayer, since it sets HeroIDInRoom and HeroTeamID and creates the team
 * list that CreatePlayer fills. Update ticks players, then the hero, then the camera; Clear undoes
 * all of it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using usercmd;

public class PlayerMgr : Singleton<PlayerMgr>
{
    #region 字段
    public Hero m_hero;
    /// <summary>
    /// Other players by room Id; the hero is never stored here.
    /// </summary>
    private Dictionary<ulong, Player> _dictPlayers;
    /// <summary>
    /// The same player objects keyed by account Uid.
    /// </summary>
    private Dictionary<ulong, Player> _dictPlayersWithUID;

    public static uint HeroIDInRoom { get; private set; }
    public static uint HeroTeamID { get; private set; }
    public static ulong HeroUID { get; private set; }
    #endregion


    #region 属性

    /// <summary>
    /// Room Ids of players on the hero's team; null until CreateHero and again after Clear.
    /// </summary>
    public List<ulong> m_teamMemID { get; private set; }

    /// <summary>
    /// False while watching a match or before a hero exists.
    /// </summary>
    public bool blIsHeroSelf
    {
        get
        {                        
            if (BattleDataModel.Instance.m_intBattleMode == BattleType.WATCHING || m_hero == null)
            {                
                return false;
            }
            return true;
        }
       
    }

     #endregion

    #region Con Func

    public PlayerMgr()
    {
        this._dictPlayers = new Dictionary<ulong, Player>();
        this._dictPlayersWithUID = new Dictionary<ulong, Player>();
    }

    #endregion

    #region 玩家操作

    /// <summary>
    /// 根据玩家Id获取玩家对象
    /// </summary>
    public Player GetPlayer(ulong uid)
    {
        // The hero answers for HeroIDInRoom; anyone else comes from _dictPlayers, or null when
        // absent.
        if (m_hero != null && uid == PlayerMgr.HeroIDInRoom)
        {
            return m_hero;
        }
        else
        {
            if (!_dictPlayers.ContainsKey(uid))
            {
                return null;
            }
            return _dictPlayers[uid];
        }      
    }

    /// <summary>
    /// 根据玩家uid获取玩家对象
    /// </summary>
    public Player GetPlayerWithUID(ulong uid)
    {
        // Same lookup by account Uid, checking the hero's own Uid first.
        if (m_hero != null && m_hero.m_playerModelData.m_playerData.Uid == uid)
        {
            return m_hero;
        }
        else
        {
            if (_dictPlayersWithUID.ContainsKey(uid))
            {
                return _dictPlayersWithUID[uid];
            }
            return null;
        }
    }

    /// <summary>
    /// 创建主角
    /// </summary>
    public void CreateHero(usercmd.MsgPlayer value)
    {
        m_teamMemID = new List<ulong>();
        // A previous hero is disposed first, so only one exists at a time.
        if (m_hero != null)
        {
            m_hero.Dispose();
            m_hero = null;
        }
        HeroIDInRoom = value.Id;
        PlayerMgr.HeroTeamID = value.tname;
        PlayerMgr.HeroUID = value.Uid;
        BattleDataModel.Instance.m_blIsSpeaked = value.IsSpeaked;
        PlayerDataModel hePlayerModel = new PlayerDataModel(value);
        m_hero = UnitFactory.Instance.CreateUnit<Hero, PlayerDataModel>(UnitType.Hero, hePlayerModel);

        //观战模式设置为服务器控制移动模式
        if (BattleDataModel.Instance.m_intBattleMode == BattleType.WATCHING)
        {
            m_hero.m_moveBySever = true;
        }
        else
        {
            m_hero.m_moveBySever = false;
        }
        // The camera snaps to the new hero right away.
        CameraMgr.Instance.SetFollower(m_hero);
    }

    /// <summary>
    /// 创建玩家
    /// </summary>
    public void CreatePlayer(List<usercmd.MsgPlayer> value)
    {
        for (int i = 0; i < value.Count; i++)
        {
            CreatePlayer(value[i]);
        }
    }

    public void CreatePlayer(usercmd.MsgPlayer value)
    {
               
        // A message for the hero itself is ignored here, since CreateHero handles the hero.
        if (m_hero != null && value.Id == PlayerMgr.HeroIDInRoom)
        {
           return;
        }
        // A repeated room Id replaces the old player, which is disposed first; the UID map is
        // written with the indexer below for the same reason.
        if (_dictPlayers.ContainsKey(value.Id))
        {
            Debuger.LogWarning("[PlayerMgr.CreatePlayer() => 创建相同ID:" + value.Uid + "玩家....]");
            _dictPlayers[value.Id].Dispose();
            _dictPlayers.Remove(value.Id);
        }
        PlayerDataModel model = new PlayerDataModel(value);
        Player player = UnitFactory.Instance.CreateUnit<Player, PlayerDataModel>(UnitType.Player, model);

        _dictPlayers.Add(value.Id, player);

        // Team tracking applies only when the hero's team is above 0, and each Id is added once;
        // with HeroTeamID 3, tname 3 adds the Id and tname 2 does not.
        if (PlayerMgr.HeroTeamID > 0 && value.tname == PlayerMgr.HeroTeamID && m_teamMemID.IndexOf(value.Id) == -1)
        {
            m_teamMemID.Add(value.Id);
        }

        _dictPlayersWithUID[value.Uid] = player;
       
    }

    /// <summary>
    /// 移除玩家
    /// </summary>
    public void RemovePlayer(ulong uid)
    {
        // The uid parameter is a room Id, matching _dictPlayers keys. The hero is removed only in
        // watching mode, which also clears HeroIDInRoom and raises the exit event; otherwise a
        // removal for the hero is ignored.
        if (uid == HeroIDInRoom)
        {
            if (BattleDataModel.Instance.m_intBattleMode == BattleType.WATCHING)
            {
                m_hero.Dispose();
                m_hero = null;
                HeroIDInRoom = 0;
                Debuger.LogWarning("[PlayerMgr.RemovePlayer() => 删除主角....]");
                EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.View_Exit_Match));
            }
            return;
        }
        
        if (!_dictPlayers.ContainsKey(uid))
        {
            Debuger.LogWarning("[PlayerMgr.RemovePlayer() => 未找到uid:" + uid + "的玩家..]");
            return;
        }

        Player player = _dictPlayers[uid];
        // The account Uid is read from the player itself so its second index entry can be cleared.
        ulong playerUid = player.m_playerModelData.m_playerData.Uid;
        if(_dictPlayersWithUID.ContainsKey(playerUid))
        {
            _dictPlayersWithUID.Remove(playerUid);
        }
        player.Dispose();
        _dictPlayers.Remove(uid);
        if(m_teamMemID.IndexOf(uid) != -1)
        {
            m_teamMemID.Remove(uid);
        }
    }

    #endregion


    #region 实时更新 & 清除
    public void Update()
    {
        if (_dictPlayers != null && _dictPlayers.Count > 0)
        {
            Dictionary<ulong, Player>.ValueCollection values = _dictPlayers.Values;
            foreach (Player item in values)
            {
                item.Update();
            }
        }
        // The hero updates only once loaded, and the camera goes last so it follows the hero's
        // latest position.
        if (m_hero != null && m_hero.m_blIsLoadFinished)
        {
            m_hero.Update();
        }

        CameraMgr.Instance.Update();
    }

    public void StopAllPlayerMove()
    {
        if (_dictPlayers != null && _dictPlayers.Count > 0)
        {
            Dictionary<ulong, Player>.ValueCollection values = _dictPlayers.Values;
            foreach (Player item in values)
            {
                // Players still loading are skipped.
                if (item.m_blIsLoadFinished)
                {
                    item.BHTreeData.Stop();
                }
             
            }
        }
        if (m_hero != null && m_hero.m_blIsLoadFinished)
        {
            m_hero.BHTreeData.Stop();
        }
    }
    #endregion

    #region 清理
    public void Clear()
    {
        // The camera drops its follower before the hero is disposed.
        CameraMgr.Instance.Clear();

        if (_dictPlayers != null && _dictPlayers.Count > 0)
        {
            Dictionary<ulong, Player>.ValueCollection values = _dictPlayers.Values;
            foreach (Player item in values)
            {
                item.Dispose();
            }
            _dictPlayers.Clear();
        }

        if (_dictPlayersWithUID != null)
        {
            _dictPlayersWithUID.Clear();
        }
        // The hero statics reset only when a hero existed.
        if (m_hero != null)
        {
            m_hero.Dispose();
            m_hero = null;
            HeroIDInRoom = 0;
            HeroTeamID = 0;
            HeroUID = 0;
        }
        if(m_teamMemID != null)
        {
            m_teamMemID.Clear();
        }
        m_teamMemID = null;
    }
    #endregion
}
