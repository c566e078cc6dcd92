// 替身: NGUI 的 UISprite —— 保存图集中的图片名与填充量
public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}
