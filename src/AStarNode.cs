/// <summary>
/// A星格子节点, m_intGridIndex = m_cellZ * 列数 + m_cellX (与 MapGridData.m_gridCellList 下标相同)
/// </summary>
public class AStarNode
{
    public int m_cellX;
    public int m_cellZ;
    public int m_intGridIndex;

    public AStarNode(int cellX, int cellZ, int gridIndex)
    {
        m_cellX = cellX;
        m_cellZ = cellZ;
        m_intGridIndex = gridIndex;
    }
}
