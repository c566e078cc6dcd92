// 替身: NGUI 的 UISlider —— 保存 0..1 的进度值
using UnityEngine;

public class UISlider : MonoBehaviour
{
    float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}
