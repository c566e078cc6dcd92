/*
 * Loads the "Pop_PowerTips" UI prefab, caches its position, alpha and scale tweens, and leaves the
 * object hidden after construction.
 */
using UnityEngine;

public class PowerAddEffectItem
{
    GameObject _displayObject;
    TweenPosition _tweenPos;
    TweenAlpha _tweenAlpha;
    TweenScale _tweenScale;

    public PowerAddEffectItem()
    {
        _displayObject = Singleton<GameResMgr>.Instance.GetUIPrefabByName("Pop_PowerTips", false);
        _tweenAlpha = _displayObject.GetComponent<TweenAlpha>();
        _tweenPos = _displayObject.GetComponent<TweenPosition>();
        _tweenScale = _displayObject.GetComponent<TweenScale>();
        _displayObject.SetActive(false);
    }



    public void Show()
    {
        
    }
}
