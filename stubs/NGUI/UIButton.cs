// 替身: NGUI 的 UIButton —— 常态图片名, 点击时(组件启用才)执行 onClick
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public string normalSprite;
    public List<EventDelegate> onClick = new List<EventDelegate>();

    void OnClick()
    {
        if (enabled) EventDelegate.Execute(onClick);
    }
}
