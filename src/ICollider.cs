/// <summary>
/// 带碰撞圆的单位
/// </summary>
public interface ICollider
{
    Circle m_circle { get; set; }
}
