/*
 * Runs the end-of-match result panel on the widgets bound by Pop_GameOverPanel. ShowUI builds one
 * PlayerRankItem row per player in the end-room message, asks which of the other players are
 * followed, and then disconnects. The follow answer arrives by callback and updates each row.
 * CloseUI destroys the rows and nulls the list, which the callback checks. "One more" clears the
 * end-room flag and returns to the Login stage.
 */
using System.Collections.Generic;
using UnityEngine;
using usercmd;

public class GameOverPanel : Pop_GameOverPanel
{
    List<PlayerRankItem> _lstOtherRank;
    GameObject _uiRankItem;

    public override void ShowUI(string uiName, object arg = null)
    {
        // The caller's arg is not passed on.
        base.ShowUI(uiName, null);
        InitData();

        NetManager.instance.Disconnect(true);
    }

    public override void CloseUI()
    {
        base.CloseUI();
        DisposeRankItem();
    }
    void DisposeRankItem()
    {
        if (_lstOtherRank != null)
        {
            // Each row's Destroy detaches and destroys its own GameObject before the slot is
            // cleared.
            for (int i = _lstOtherRank.Count - 1; i >= 0; i--)
            {
                _lstOtherRank[i].Destroy();
                _lstOtherRank[i] = null;
            }
            _lstOtherRank.Clear();
            _lstOtherRank = null;
        }
    }
    void InitData()
    {
        Singleton<PlayerMgr>.Instance.m_hero.BHTreeData.Stop();
        UIEventListener.Get(this.Button_OneMore).onClick = this.OnPlayOneMore;

        MsgEndRoom room = Singleton<BattleDataModel>.Instance.m_msgEndRoom;

        // With no message or player list, no rows are built, no follow query is sent and the list
        // stays null.
        if (room == null || room.players == null)
        {
            return;
        }

        _lstOtherRank = new List<PlayerRankItem>();

        PlayerRankItem playerRankItem;
        EndPlayer ep;
        string uidList = string.Empty;
        ulong selfID = LocalDataManager.ID;
        for (int i = 0; i < room.players.Count; i++)
        {
            ep = room.players[i];
            if (ep == null)
            {
                continue;
            }
            // The local player gets a row but is left out of the follow query. For players 7, 5
            // (self) and 9 the list is "7,9".
            if (ep.Uid != selfID)
            {
                if (!string.IsNullOrEmpty(uidList))
                {
                    uidList = uidList + "," + ep.Uid.ToString();
                }
                else
                {
                    uidList += ep.Uid.ToString();
                }
            }
            playerRankItem = new PlayerRankItem();
            // Rows are cloned from the UI_RankItem template under the grid and named by rank.
            GameObject go = NGUITools.AddChild(this.Grid_RankList.gameObject, UI_RankItem);
            go.name = room.players[i].Rank.ToString();
            playerRankItem.setObj(go);
            playerRankItem.SetData(room.players[i]);
            _lstOtherRank.Add(playerRankItem);
        }
        // Reposition lays out the newly added children in the grid.
        Grid_RankList.Reposition();
        // The query is sent even when only the local player is present and the list is empty.
        Singleton<BattleDataModel>.Instance.ReqCheckFollows(this.OnCheckFollowBack, uidList);
    }

    private void OnCheckFollowBack()
    {
        // The panel may have closed before the answer came, and its rows with it.
        if (_lstOtherRank == null)
        {
            return;
        }
        for (int i = 0; i < _lstOtherRank.Count; i++)
        {
            _lstOtherRank[i].CheckFollowStatu();
        }
    }

    private void OnPlayOneMore(GameObject go)
    {
        Singleton<BattleDataModel>.Instance.m_blIsEndRoom = false;
        Singleton<UIManager>.Instance.ShowUI(GamePanelResName.Login);
        Singleton<GameStageMachine>.Instance.ChangeStage(GameStageMachine.StageType.Login);

    }
}
