// 替身: NGUI 的 UIPanel —— 保存整块面板的透明度
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    float mAlpha = 1f;

    public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
}
