/// <summary>
/// 地图格子
/// </summary>
public class GridCellData
{
    public enum GridCellType
    {
        //空地
        None = 0,
        //不可破坏(墙)
        UnDestroy = 1,
        //可破坏(箱子), 由服务器创建
        Destroy = 2,
        //出生点
        Born = 3,
    }

    public GridCellType m_cellType;
    //格子上的NPC配置id
    public int m_cellObj;
    public int m_cellX;
    public int m_cellZ;
}
