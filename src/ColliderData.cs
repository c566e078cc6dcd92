using System.Collections.Generic;

/// <summary>
/// 一张地图的碰撞数据: 每个格子一个矩形, key为格子index
/// </summary>
public class ColliderData
{
    public Dictionary<int, Rectangle> DicRect = new Dictionary<int, Rectangle>();
}
