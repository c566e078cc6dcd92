/// <summary>
/// 特效类型: Non 不会自动消失, Time 到时自动消失
/// </summary>
public enum EffectType
{
    Non,
    Time,
}
