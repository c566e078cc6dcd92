// 替身: NGUI 的 UIWidget —— 控件公共状态: 颜色, 宽高, 深度
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public int depth;

    public float alpha { get { return color.a; } set { color.a = value; } }
}
