// 替身: NGUI 的 UITexture —— 保存所显示的贴图
using UnityEngine;

public class UITexture : UIWidget
{
    public Texture mainTexture;
}
