// 替身: NGUI 的 NGUIText —— 颜色标记 "[RRGGBB]文字[-]"
using UnityEngine;

public static class NGUIText
{
    public static string EncodeColor(string text, Color c)
    {
        return "[" + Hex(c.r) + Hex(c.g) + Hex(c.b) + "]" + text + "[-]";
    }

    static string Hex(float v)
    {
        return Mathf.RoundToInt(Mathf.Clamp01(v) * 255f).ToString("X2");
    }
}
