// 替身: NGUI 的 UILabel —— 保存文本 (含 NGUI 颜色标记)
public class UILabel : UIWidget
{
    string mText = string.Empty;

    public string text { get { return mText; } set { mText = value ?? string.Empty; } }
}
