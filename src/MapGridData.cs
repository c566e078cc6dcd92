using System.Collections.Generic;

/// <summary>
/// 地图格子数据: 格子(x,z)的世界坐标为(m_startX + x, 0, m_startZ - z), 列表下标为 z * m_cols + x
/// </summary>
public class MapGridData
{
    public uint m_mapID;
    public int m_startX;
    public int m_startZ;
    public int m_cols;
    public int m_rows;
    public List<GridCellData> m_gridCellList = new List<GridCellData>();
}
