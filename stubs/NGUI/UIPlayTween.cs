// 替身: NGUI 的 UIPlayTween —— 播放目标(及子物体)上的全部 tween, 全部结束后执行 onFinished; 没有可播的立即结束
using System.Collections.Generic;
using UnityEngine;

public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;
    public bool resetOnPlay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    int mActive;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget == null ? gameObject : tweenTarget;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();
        mActive = tweens.Length;
        foreach (UITweener tw in tweens)
        {
            tw.Play(forward);
            if (resetOnPlay) tw.ResetToBeginning();
            EventDelegate.Add(tw.onFinished, OnTweenFinished, true);
        }
        if (mActive == 0) EventDelegate.Execute(onFinished);
    }

    void OnTweenFinished()
    {
        if (--mActive == 0) EventDelegate.Execute(onFinished);
    }
}
