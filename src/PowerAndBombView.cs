/*
 * Shows the hero's bomb and power counts as rows of icons: up to three power sprites and ten bomb
 * sprites, found under fixed child paths. SetTransform collects them, subscribes to the change and
 * reset events, and draws the current counts at once. Each handler reads the counts from
 * BattleDataModel, not from the event, and activates the first N icons of its list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PowerAndBombView
{

    List<GameObject> _lstPower;
    List<GameObject> _lstBomb;
    Transform _figureTransform;
    public PowerAndBombView()
    {

    }



    public void SetTransform(Transform tf)
    {
        _figureTransform = tf;
        _lstBomb = new List<GameObject>();
        _lstPower = new List<GameObject>();
        // Children are named Sprite_Power1 to Sprite_Power3. A missing one is logged and skipped,
        // so the list gets shorter and later icons move down an index.
        for (int i = 1; i <= 3; i++)
        {
            string name = "PowerItem/Sprite_Power" + i;
            Transform fd = _figureTransform.Find(name);
            if (fd == null)
            {
                Debuger.LogWarning("[PowerAndBombView.SetTransform() => 找不到PowerItem]");
                continue;
            }
            _lstPower.Add(fd.gameObject);
        }

        for (int i = 1; i <= 10; i++)
        {
            string name = "NumberItem/Sprite_Bomb" + i;
            Transform fd = _figureTransform.Find(name);
            if (fd == null)
            {
                Debuger.LogWarning("[PowerAndBombView.SetTransform() => 找不到BombItem]");
                continue;
            }
            _lstBomb.Add(fd.gameObject);
        }

        EventDispatcher.Instance.AddEventListener(BattleEvent.Hero_BombNum_Change, OnHeroBombChange);
        EventDispatcher.Instance.AddEventListener(BattleEvent.Hero_PowerNum_Change, OnHeroPowerChange);
        EventDispatcher.Instance.AddEventListener(BattleEvent.Hero_PowerAndBombNum_Reset, OnResetHeroPowerAndBomb);
        // The first draw passes a null event, which the handlers never read.
        OnResetHeroPowerAndBomb(null);
    }




    void OnHeroBombChange(BaseEvent evt)
    {
        uint bombNum = Singleton<BattleDataModel>.Instance.m_HeroBombNum;
        for (int i = 0; i < _lstBomb.Count; i++)
        {
            // With 4 bombs, icons 0 to 3 are on and the rest are off; a count above the list
            // length turns all of them on.
            _lstBomb[i].SetActive(i < bombNum);
        }
    }
    void OnHeroPowerChange(BaseEvent evt)
    {
        uint powerNum = Singleton<BattleDataModel>.Instance.m_HeroPowerNum;
        for (int i = 0; i < _lstPower.Count; i++)
        {
            _lstPower[i].SetActive(i < powerNum);
        }
    }

    void OnResetHeroPowerAndBomb(BaseEvent evt)
    {
        uint bombNum = Singleton<BattleDataModel>.Instance.m_HeroBombNum;
        uint powerNum = Singleton<BattleDataModel>.Instance.m_HeroPowerNum;
        for (int i = 0; i < _lstBomb.Count; i++)
        {
            _lstBomb[i].SetActive(i < bombNum);
        }
        for (int i = 0; i < _lstPower.Count; i++)
        {
            _lstPower[i].SetActive(i < powerNum);
        }
    }


}
