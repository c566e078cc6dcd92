/*
 * Binds one MatchData to a match-record row. setObj finds the labels under the given object and
 * shows it; SetData then writes rank, kills, deaths, money and time. setObj must run first, since
 * SetData uses the labels it found.
 */
using System;
using UnityEngine;
using usercmd;

/// <summary>
/// 比赛记录的一行: 名次, 击杀, 死亡, 金币, 时间
/// </summary>
public class RecordRankItem : ItemBase
{
    private UILabel _rankLabel;
    private UILabel _killLabel;
    private UILabel _deadLabel;
    private UILabel _moneyLabel;
    private UILabel _timeLabel;

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        _rankLabel = _OPLogicBase.GetComponent<UILabel>("Label_Ranking");
        _killLabel = _OPLogicBase.GetComponent<UILabel>("Label_Kill");
        _deadLabel = _OPLogicBase.GetComponent<UILabel>("Label_Died");
        _moneyLabel = _OPLogicBase.GetComponent<UILabel>("Label_Token");
        _timeLabel = _OPLogicBase.GetComponent<UILabel>("Label_Time");
        // The row is made visible whenever it is bound, whatever its earlier active state.
        obj.SetActive(true);
    }

    public void SetData(RetMatchList.MatchData data)
    {
        _rankLabel.text = data.Rank.ToString();
        _killLabel.text = data.KillNum.ToString();
        _deadLabel.text = data.DeadNum.ToString();
        // 金币为0显示"--"
        _moneyLabel.text = data.Money > 0 ? data.Money.ToString() : "--";
        // Time为比赛时间(Unix秒)
        _timeLabel.text = DateTimeOffset.FromUnixTimeSeconds(data.Time).LocalDateTime.ToString("MM-dd HH:mm");
    }
}
