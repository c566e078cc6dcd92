// 替身: NGUI 的 UIScrollView —— 没有可滚动的画面, 内容总在起始位置
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
}
