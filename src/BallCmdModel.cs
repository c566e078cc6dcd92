/*
 * Applies server game messages to the client's players, bombs, NPCs, scene items and UI, and sends
 * the hero's movement requests. Positions and directions travel as integers scaled by
 * GAME_PRE_SIZE and are divided back into world units here. Most per-player handlers look the
 * player up in PlayerMgr and drop the message if it is missing. Move, stop and force-position
 * messages are also dropped for a player who is dead or has no BHTreeData. Buff messages for a
 * player still loading are parked on its model data. OnLoginResult stores the map ID and switches
 * to the Battle stage, and OnSceneResult then builds the scene. OnClientHeartBeat turns the time
 * since m_sendDataTime into the ping shown by listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using GameProtocol;
using usercmd;
using System;
using Iocp;

public class BallCmdModel : Singleton<BallCmdModel>
{
    /// <summary>
    /// Scale between world units and wire integers: a direction component of 0.707 is sent as 70,
    /// and a received position of 1250 becomes 12.5 units.
    /// </summary>
    public const float GAME_PRE_SIZE = 100.0f;

    #region 数据属性
    public uint m_mapID
    {
        get;
        set;
    }
    #endregion//数据属性

    #region 游戏相关
    /// <summary>
    /// Direction components are multiplied by 100 and truncated toward zero, so 0.999 becomes 99,
    /// while curPosX and curPosZ are forwarded without any scaling.
    /// </summary>
    public void ReqFighterMove(Vector3 dir, int curPosX, int curPosZ)
    { 
        int x = (int)(dir.x * GAME_PRE_SIZE);
        int z = (int)(dir.z * GAME_PRE_SIZE);
        NetworkUpdater.instance.ReqPlayerMove(x, z, curPosX, curPosZ);
    }

    public void AddPlayerMove(MsgPlayerMove moveData)
    {
        Fighter player = Singleton<PlayerMgr>.Instance.GetPlayer(moveData.Id);
        if (player == null || player.BHTreeData == null || player.BHTreeData.m_blIsDead)
        {
            return;
        }
        float x = (float)moveData.nextposx / GAME_PRE_SIZE;
        float z = (float)moveData.nextposz / GAME_PRE_SIZE;
        Vector3 nextPos = new Vector3(x, 0, z);
        // When the target equals the current position, Normalize yields the zero vector, and the
        // checks below then leave the facing unchanged.
        Vector3 dir = nextPos - player.position;
        dir.Normalize();
        // The local Hero's facing follows server moves only in watching mode; every other fighter
        // turns toward each non-zero move direction.
        if (player is Hero)
        {
            if ((Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.WATCHING) && dir != Vector3.zero)
            {
                player.SetMoveDirQuaternion(dir);
            }
        }
        else
        {
            if (dir != Vector3.zero)
            {
                player.SetMoveDirQuaternion(dir);
            }
        }
        // The false flag distinguishes an ordinary move from the stop handler, which passes true
        // for the same target.
        player.BHTreeData.SetMoveData(nextPos, false, TargetPosSetState.Server);
    }

    public void AddPlayerStop(MsgPlayerStop stopData)
    {
        Fighter player = Singleton<PlayerMgr>.Instance.GetPlayer(stopData.Id);
        if (player == null || player.BHTreeData == null || player.BHTreeData.m_blIsDead)
        {
            return;
        }
        float x = (float)stopData.nextposx / GAME_PRE_SIZE;
        float z = (float)stopData.nextposz / GAME_PRE_SIZE;
        // Facing comes from the message's X/Z direction, not from the position delta, and is
        // applied to other fighters or to a Hero flagged m_moveBySever.
        if ((player is Hero) == false || player.m_moveBySever)
        {
            Vector3 dir = new Vector3((float)stopData.X / GAME_PRE_SIZE, 0, (float)stopData.Z / GAME_PRE_SIZE);
            if (dir != Vector3.zero)
            {
                player.SetMoveDirQuaternion(dir);
            }
        }
        Vector3 nextPos = new Vector3(x, 0, z);
        player.BHTreeData.SetMoveData(nextPos, true, TargetPosSetState.Server);
        //设置服务器强制位置
        if (player is Hero && player.m_moveForceByServer)
        {
            // The Hero under server-forced movement is halted right after its final target is set,
            // so it does not keep walking locally.
            player.BHTreeData.Stop();
        }
    }

    public void ForceSetPlayerPosition(MsgForceSetPlayerPosition posionData)
    {
        Fighter player = Singleton<PlayerMgr>.Instance.GetPlayer(posionData.Id);
        if (player == null || player.BHTreeData == null || player.BHTreeData.m_blIsDead)
        {
            return;
        }
        float x = (float)posionData.posx / GAME_PRE_SIZE;
        float z = (float)posionData.posz / GAME_PRE_SIZE;

        Vector3 dir = new Vector3((float)posionData.X / GAME_PRE_SIZE, 0, (float)posionData.Z / GAME_PRE_SIZE);
        if (dir != Vector3.zero)
        {
            player.SetMoveDirQuaternion(dir);
        }
        Vector3 nextPos = new Vector3(x, 0, z);
        //设置服务器强制位置
        if (player.m_moveForceByServer)
        {
            // Example: player at (10,0,10), message posx 1050, posz 1000 gives (10.5,0,10); the
            // distance is 0.5, so the player walks there instead of being teleported.
            double dis = ColliderMath2D.Distance(player.position.x, player.position.z, x, z);
            if (dis < 1)
            {
                player.BHTreeData.SetMoveData(nextPos, false, TargetPosSetState.Server);
            }
            else
            {
                // Teleport path: the collision circle centre is moved along with the position so
                // hit tests use the new spot at once.
                player.position = nextPos;
                player.m_circle.m_vec3Center = nextPos;
            }
        }
        else
        {
            player.ForceSetPosition(nextPos);
        }
        // Recorded on every accepted message, whichever of the three position paths was taken.
        player.BHTreeData.tempClientPosOnServer = nextPos;
    }

    public void ReqLoadSceneComplete()
    {
        NetworkUpdater.instance.ReqLoadSceneComplete();
    }

    public void OnLoginResult(MsgLoginResult result)
    {
        // The loading screen opened here stays up until OnSceneResult closes it once the scene is
        // built.
        Singleton<LoadingMgr>.Instance.ShowLoadingContent("正在载入场景资源,请稍等");
        m_mapID = result.MapId;
        Singleton<GameStageMachine>.Instance.ChangeStage(GameStageMachine.StageType.Battle);
    }

    public void OnSceneResult(MsgSceneResult msg)
    {
        if (msg == null)
        {
            return;
        }
        // Bomb and power counts are set before the hero is created; NPCs created here get false,
        // unlike later cell objects in AddCellObj.
        Singleton<BattleDataModel>.Instance.InitHeroBombAndPowerNum(msg.Self.BombNum, msg.Self.PowerNum);
        Singleton<PlayerMgr>.Instance.CreateHero(msg.Self);
        Singleton<PlayerMgr>.Instance.CreatePlayer(msg.Others);
        Singleton<SceneMgr>.Instance.CreateProp(msg.Sitems);
        Singleton<BombMgr>.Instance.CreateBomb(msg.Bombs);
        Singleton<NpcMgr>.Instance.CreateNpc(msg.Objs,false);
        Singleton<UIManager>.Instance.OnEnterBattle();
        // Network checking starts only after every scene entity and the battle UI exist, and the
        // loading screen closes last.
        NetManager.instance.StartTimeNetCheck();
        Singleton<LoadingMgr>.Instance.CloseLoading();
    }

    /// <summary>
    /// 玩家重生
    /// </summary>
    public void AddPlayerReLife(MsgRelife relife)
    { 
        // Unlike the move handlers, rebirth and death do not check BHTreeData or the dead flag
        // before delegating to the player.
        Player player = Singleton<PlayerMgr>.Instance.GetPlayer(relife.Id);
        if (player == null)
        {
            Debuger.LogWarning("[BallCmdModel.AddPlayerReLife() => 未找到Player, uid:" + relife.Id + "]");
            return;
        }
        player.OnRelife(relife);
    }

    /// <summary>
    /// 玩家死亡
    /// </summary>
    public void AddPlayerDeath(MsgDeath death)
    {
        Player player = Singleton<PlayerMgr>.Instance.GetPlayer(death.Id);
        if (player == null)
        {
            Debuger.LogWarning("[BallCmdModel.AddPlayerDeath() => 未找到Player, uid:" + death.Id + "]");
            return;
        }
        player.OnDeath(death.killid);
    }

    /// <summary>
    /// 自己死亡
    /// </summary>
    /// <param name="death"></param>
    public void AddHeroDeath(DeathBox death)
    {
        // In watching mode a death only shows a message; no death state is applied to any player.
        if (Singleton<BattleDataModel>.Instance.m_intBattleMode == BattleType.WATCHING)
        {
            Singleton<PopMessageItemMgr>.Instance.ShowMsg("您正在观战的玩家被人炸死了", PopType.Common);
            return;
        }
        Player player = Singleton<PlayerMgr>.Instance.GetPlayer(death.Id);
        if (player == null)
        {
            return;
        }
        // A player still loading only gets the dead flag on its model data; SetDead and storing
        // the hero's death data are skipped.
        if (player.m_blIsLoadFinished == false)
        {
            player.m_playerModelData.m_playerData.BDead = true;
            return;
        }
        //是自身本人
        if (player is Hero)
        {
            Singleton<BattleDataModel>.Instance.SetMsgDeath(death);
        }
        player.BHTreeData.SetDead();
    }

    public void SetPlayerSpeed(uint id, float speed)
    {
        Player player = Singleton<PlayerMgr>.Instance.GetPlayer(id);
        if (player == null)
        {
            return;
        }
        // Speed is applied as given, without the GAME_PRE_SIZE scaling used for positions.
        player.MoveSpeed = speed;
    }

    public void AddBomb(List<MsgBomb> bombLists)
    {
        Singleton<BombMgr>.Instance.CreateBomb(bombLists);
    }

    public void RemoveBomb(MsgBombExp bombExp)
    {
        Singleton<BombMgr>.Instance.OnMsgBombExp(bombExp);
    }

    public void AddPlayer(MsgPlayer player)
    {
        Singleton<PlayerMgr>.Instance.CreatePlayer(player);
    }

    /// <summary>
    /// 15.	房间结束
    /// </summary>
    /// <param name="msg"></param>
    public void RoomEnd(MsgEndRoom msg)
    {
        //关闭游戏界面
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.BattleUI);
        //关闭复活界面
        Singleton<UIManager>.Instance.CloseUI(GamePanelResName.HeroDead);
        // End-of-room data is stored before the GameOver panel opens, and all player movement is
        // stopped after it.
        Singleton<BattleDataModel>.Instance.SetMsgEndRoom(msg);
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.GameOver, null);
        Singleton<PlayerMgr>.Instance.StopAllPlayerMove();
    }

    public void RemovesPlayer(ulong id)
    {
        Singleton<PlayerMgr>.Instance.RemovePlayer(id);
    }

    public void AddCellObj(List<MsgSceneObj> objs)
    {
        // NPCs arriving mid-game pass true, while the initial scene load in OnSceneResult passes
        // false.
        Singleton<NpcMgr>.Instance.CreateNpc(objs, true);
    }

    public void OnKillObj(uint id)
    {
        Singleton<NpcMgr>.Instance.KillNpc(id);
    }

    public void OnSceneObjPush(MsgSceneObjPush msg)
    {
        Singleton<NpcMgr>.Instance.MoveNpc(msg);
    }

    public void AddSceneItem(List<MsgSceneItem> items)
    {
        Singleton<SceneMgr>.Instance.CreateProp(items);
    }

    public void RemoveSceneItem(List<SItemDelInfo> items)
    {
        Singleton<SceneMgr>.Instance.RemoveProp(items);
    }

    public void OnPlayerStartSkill(MsgSkill msg)
    {
        Player player = Singleton<PlayerMgr>.Instance.GetPlayer(msg.PlayerId);
        if (player == null)
        {
            Debuger.LogWarning("[BallCmdModel.OnPlayerStartSkill() => 未找到Player, uid:" + msg.PlayerId + "]");
            return;
        }
        //玩家未初始化完成
        if (player.m_blIsLoadFinished == false)
        {
            return;
        }
        player.CastSkill(msg.SkillId,msg.CD);
    }

    public void OnBuffStart(MsgStartBuff msg)
    {
        Player player = Singleton<PlayerMgr>.Instance.GetPlayer(msg.PlayerId);
        if (player == null)
        {
            Debuger.LogWarning("[BallCmdModel.OnBuffStart() => 未找到Player, uid:" + msg.PlayerId + "]");
            return;
        }

        //玩家未初始化完成
        if (player.m_blIsLoadFinished == false)
        {
            // Buffs arriving during loading are kept on the model data instead of the buff
            // manager.
            player.m_playerModelData.AddBuff(msg);
            return;
        }

        player.m_buffMgr.OnAddBuff(msg);
    }

    public void OnBuffEnd(MsgEndBuff buff)
    {
        Player player = Singleton<PlayerMgr>.Instance.GetPlayer(buff.PlayerId);
        if (player == null)
        {
            Debuger.LogWarning("[BallCmdModel.OnBuffEnd() => 未找到Player, uid:" + buff.PlayerId + "]");
            return;
        }

        //玩家未初始化完成
        if (player.m_blIsLoadFinished == false)
        {
            player.m_playerModelData.RemoveBuff(buff);
            return;
        }
        player.m_buffMgr.OnRemoveBuff(buff);
    }

    /// <summary>
    /// m_sendDataTime is not assigned in this class; the ping is only meaningful once the heartbeat
    /// sender sets it.
    /// </summary>
    public DateTime m_sendDataTime;
    public DateTime m_flRecHeartTime;
    /// <summary>
    /// Ping in milliseconds, starting at 10 until the first heartbeat reply arrives.
    /// </summary>
    public double m_pingTime = 10;

    public void OnClientHeartBeat(ClientHeartBeat msg)
    {
        // The message contents are not read; the round trip is the time since the send.
        m_flRecHeartTime = DateTime.Now;
        // Example: send at 12:00:00.000 and reply at 12:00:00.085 give a ping of 85.
        m_pingTime = m_flRecHeartTime.Subtract(m_sendDataTime).TotalMilliseconds;
        EventDispatcher.Instance.DispatchEvent(new BattleEvent(BattleEvent.Ping_Change));
    }

    #endregion//游戏相关
}
