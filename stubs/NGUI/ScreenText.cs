// 替身: NGUI 的绘制 —— 不出像素, 把 "UI Root" 下激活的界面列成文字给人和测试读
using System.Text;
using UnityEngine;

public static class ScreenText
{
    // 每个激活的面板一行 "[面板名]", 其下按层级顺序每项一行:
    //   标签名: 文字 / 输入框名 (input): 文字 / 图片名 (sprite|texture): 图名 / 没填满的图片名 (fill): 填充比例 / 下拉框名 (popup: 项1|项2): 选中项
    public static string Describe()
    {
        StringBuilder sb = new StringBuilder();
        GameObject root = GameObject.Find("UI Root");
        if (root == null) return "(no UI Root)";
        foreach (Transform child in Children(root.transform))
        {
            if (child.GetComponents<UICamera>().Length > 0)
            {
                foreach (Transform panel in Children(child))
                    Panel(sb, panel, true);
            }
            else
            {
                Panel(sb, child, false);
            }
        }
        return sb.ToString().TrimEnd('\n');
    }

    static System.Collections.Generic.List<Transform> Children(Transform t)
    {
        var list = new System.Collections.Generic.List<Transform>();
        for (int i = 0; i < t.childCount; i++)
            if (t.GetChild(i).gameObject.activeSelf) list.Add(t.GetChild(i));
        return list;
    }

    // 相机下的面板总列出; 挂在 UI Root 下的其他物体有内容才列出
    static void Panel(StringBuilder sb, Transform panel, bool always)
    {
        StringBuilder items = new StringBuilder();
        Items(items, panel);
        if (always || items.Length > 0)
            sb.Append('[').Append(panel.name).Append("]\n").Append(items);
    }

    static void Items(StringBuilder sb, Transform t)
    {
        foreach (UILabel label in t.GetComponents<UILabel>())
            if (label.text.Length > 0) Line(sb, t.name, label.text);
        foreach (UIInput input in t.GetComponents<UIInput>())
            Line(sb, t.name + " (input)", input.value);
        foreach (UISprite sprite in t.GetComponents<UISprite>())
            if (!string.IsNullOrEmpty(sprite.spriteName)) Line(sb, t.name + " (sprite)", sprite.spriteName);
        foreach (UISprite sprite in t.GetComponents<UISprite>())
            if (sprite.fillAmount < 1) Line(sb, t.name + " (fill)", sprite.fillAmount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
        foreach (UITexture tex in t.GetComponents<UITexture>())
            if (tex.mainTexture != null) Line(sb, t.name + " (texture)", tex.mainTexture.name);
        foreach (UIPopupList pop in t.GetComponents<UIPopupList>())
            Line(sb, t.name + " (popup: " + string.Join("|", pop.items) + ")", pop.value);
        foreach (Transform child in Children(t))
            Items(sb, child);
    }

    static void Line(StringBuilder sb, string name, string text)
    {
        sb.Append("  ").Append(name).Append(": ").Append((text ?? string.Empty).Replace("\r", "").Replace("\n", "\\n")).Append('\n');
    }
}
