// 替身: NGUI 的 TweenAlpha —— 同一物体上控件或面板的透明度从 from 到 to
using UnityEngine;

public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    /// <summary>
    /// Setting value here only stores it, whereas in NGUI the setter writes the alpha of the
    /// tweened widget or panel.
    /// </summary>
    public float value { get; set; }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
        foreach (UIWidget w in GetComponents<UIWidget>()) w.alpha = value;
        foreach (UIPanel p in GetComponents<UIPanel>()) p.alpha = value;
    }
}
