/*
 * Fills one row of the end-of-match ranking. setObj runs the base binding, then finds the follow
 * button and the "followed" label, hides both and wires the follow click. SetData fills the row
 * from an EndPlayer and marks the local player's row with its own background. CheckFollowStatu,
 * called once the follow query returns, shows either the button or the label for other players;
 * the local row keeps both hidden. Destroy unparents the row object and destroys it immediately.
 */
using System;
using Top.Data;
using UnityEngine;
using usercmd;

public class PlayerRankItem : UI_RankItem
{
    private CountryAndCityItem _countryItem;
    private EndPlayer _playerData;
    GameObject _followObj;
    UILabel _followedLabel;
    private bool _blIsSelf;
    public PlayerRankItem()
    {

    }

    public override void setObj(GameObject obj)
    {
        base.setObj(obj);
        _followObj = _OPLogicBase.GetGameObject("Button_guanzhu");
        _followedLabel = _OPLogicBase.GetComponent<UILabel>("Label_Followed");

        // The cloned row object is switched on here, since it is a copy of the template.
        _OPLogicBase.m_gameObj.SetActive(true);
        _followObj.SetActive(false);
        _followedLabel.gameObject.SetActive(false);
        UIEventListener.Get(_followObj).onClick = this.OnDoFollow;
        
    }


    private void OnDoFollow(GameObject go)
    {
        Action<RetErrorMsg> act = (RetErrorMsg err) => {
            // Only a non-null reply with RetCode 0 switches the row to "followed"; any other reply
            // leaves the button in place.
            if (err != null && err.RetCode == 0)
            {
                Singleton<PopMessageItemMgr>.Instance.ShowMsg("关注成功", PopType.Common);
                bool  blFollowed = true;
                _followedLabel.gameObject.SetActive(blFollowed);
                _followObj.SetActive(!blFollowed);
            }
         

        };
        NetworkUpdater.instance.HttpAddFollow(act, this._playerData.Uid);
    }
    public void SetData(EndPlayer data)
    {

        _blIsSelf = data.Uid == LocalDataManager.ID;

        this._playerData = data;
        Label_Name.text = data.Name;
        Label_Ranking.text = data.Rank.ToString();
        Label_Kill.text = data.KillNum.ToString();
        Label_Died.text = data.DeadNum.ToString();
        Sprite_OtherBG.spriteName =  _blIsSelf ? "frame_02" : "list_01";

        // A token count of zero shows "--".
        if (data.Money > 0)
        {
            Label_Token.text = data.Money.ToString();
        }
        else
        {
            Label_Token.text = "--";
        }

        

        _countryItem = new CountryAndCityItem();
        _countryItem.Set(Sprite_Position,Label_Position);
        // Location packs the country into the upper 16 bits and the city into the lower 16:
        // 0x00030015 gives country 3 and city 21.
        _countryItem.Rend(data.Location >> 16, data.Location & 0xffff);
    }

    public  void CheckFollowStatu()
    {
        if (_blIsSelf)
        {
            return;
        }
        bool blFollowed = Singleton<BattleDataModel>.Instance.CheckIsFollowed(this._playerData.Uid);
        _followedLabel.gameObject.SetActive(blFollowed);
        _followObj.SetActive(!blFollowed);
    }

    public override void Destroy()
    {
        base.Destroy();
        _countryItem = null;
        if (_OPLogicBase.m_gameObj != null)
        {
            // Unparenting first takes the row out of the grid's children at once.
            _OPLogicBase.m_gameObj.transform.parent = null;
            GameObject.DestroyImmediate(_OPLogicBase.m_gameObj);
            _OPLogicBase.m_gameObj = null;
        }
    }
}
