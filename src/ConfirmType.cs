/// <summary>
/// 确认框按钮: 只有确定 / 确定和取消
/// </summary>
public enum ConfirmType
{
    SingleBtn,
    DoubleBtn,
}
