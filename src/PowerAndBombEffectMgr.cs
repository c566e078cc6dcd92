/*
 * Shows floating UI popups: a bomb-gain popup whose style depends on how quickly bombs arrive, and
 * a power popup plus a fly effect aimed at a given position. Each popup is loaded, added under
 * UIManager, and tweened upward from a random start. When its alpha tween finishes it is removed,
 * and then the optional callback runs.
 */
using UnityEngine;

public class PowerAndBombEffectMgr : Singleton<PowerAndBombEffectMgr>
{
    /// <summary>
    /// Real time of the previous bomb popup; it starts at 0, so the first popup uses style 1 unless
    /// the game has run for 3 s or less.
    /// </summary>
    private float _lastShowTime;
    public void ShowBombAddEffect(System.Action callBack, uint num)
    {
        // A gap over 3 s uses style 1, over 1 s style 2, otherwise style 3. Example: a bomb 2 s
        // after the previous one gets Pop_Power2 and sprite bomb2_number_ plus num.
        float subTime = Time.realtimeSinceStartup - _lastShowTime;
        _lastShowTime = Time.realtimeSinceStartup;
        string prefabName;
        string spriteName;
        if (subTime > 3)
        {
            prefabName = "Pop_Power1";
            spriteName = "bomb1_number_" + num;
        }
        else if (subTime > 1)
        {
            prefabName = "Pop_Power2";
            spriteName = "bomb2_number_" + num;
        }
        else
        {
            prefabName = "Pop_Power3";
            spriteName = "bomb3_number_" + num;
        }
        GameObject bombEffect = Singleton<GameResMgr>.Instance.GetUIPrefabByName(prefabName);

        System.Action onFinished = () =>
            {
                Singleton<UIManager>.Instance.RemoveChild(bombEffect);
                if (callBack != null)
                    callBack();
            };
        UISprite sprite = bombEffect.transform.Find("Powerbomb/PowerX/Number").GetComponent<UISprite>();
        sprite.spriteName = spriteName;
        Singleton<UIManager>.Instance.AddChild(bombEffect);
        // Start x lies in [-100,100] and y in [135,175]; the popup then rises 75 units.
        float posX = UnityEngine.Random.Range(-100f, 100f);//初始位置随机一下
        float posY = UnityEngine.Random.Range(-10f, 30f) + 145f;
        TweenPosition tp = bombEffect.GetComponent<TweenPosition>();
        tp.from = new Vector3(posX, posY, 0);
        tp.to = new Vector3(posX, posY + 75);
        // Removal and the callback run when the alpha tween finishes.
        bombEffect.GetComponent<TweenAlpha>().AddOnFinished(new EventDelegate.Callback(onFinished));
    }

    public void ShowPowerAndEffect(System.Action callBack, Vector3 powerPos)
    {
        GameObject powerDisplayObj = Singleton<GameResMgr>.Instance.GetUIPrefabByName("Pop_PowerTips");
        // Loaded from the NPC prefabs but still added under UIManager at the end.
        GameObject powerFlyDisplayObj = Singleton<GameResMgr>.Instance.GetNpcPrefabByName("pop_boll_plus1");
        System.Action remove = () =>
        {
            // Both objects are removed together when the text popup's alpha tween ends.
            Singleton<UIManager>.Instance.RemoveChild(powerDisplayObj);
            Singleton<UIManager>.Instance.RemoveChild(powerFlyDisplayObj);
            if (callBack != null)
                callBack();
        };
        Singleton<UIManager>.Instance.AddChild(powerDisplayObj);
        // Start x lies in [-100,100] and y in [135,175]; the popup then rises 70 units.
        float posX = UnityEngine.Random.Range(-100f, 100f);//初始位置随机一下
        float posY = UnityEngine.Random.Range(-10f, 30f) + 145f;
        TweenPosition tp = powerDisplayObj.GetComponent<TweenPosition>();
        tp.from = new Vector3(posX, posY, 0);
        tp.to = new Vector3(posX, posY + 70, 0);
        powerDisplayObj.GetComponent<TweenAlpha>().AddOnFinished(new EventDelegate.Callback(remove));


        //飞行动画
        posY = 40;
        posX = 5;
        // Motion is split across two tweens: glow moves x from 5 to powerPos.x, and its child Quad
        // moves y from 40 to powerPos.y, so together they carry it to the target.
        TweenPosition t1 = powerFlyDisplayObj.transform.Find("glow").GetComponent<TweenPosition>();
        TweenPosition t2 = powerFlyDisplayObj.transform.Find("glow/Quad").GetComponent<TweenPosition>();
        t1.from = new Vector3(posX, 0, 0);
        t1.to = new Vector3(powerPos.x, 0, 0);
        t2.from = new Vector3(0, posY, 0);
        t2.to = new Vector3(0, powerPos.y, 0);
        // Attached only after both tweens have their endpoints set.
        Singleton<UIManager>.Instance.AddChild(powerFlyDisplayObj);
    }
     
}
