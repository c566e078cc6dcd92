/*
 * Builds and caches a map's grid layout from its XML config. The root element carries the origin,
 * the size and the npc ids used for walls and boxes, and each row element becomes one line of
 * cells, read character by character. The first request for a map id parses and stores the result,
 * and later requests return that same object. A missing config logs an error and returns null
 * without caching anything, so the next request looks it up again.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 地图格子配置 (Xml/SceneGrid_地图id): 每个 row 一行格子, 字符 # 墙, b 箱子, S 出生点, . 空地
/// </summary>
public class SceneGridCfgMgr : Singleton<SceneGridCfgMgr>
{
    private Dictionary<uint, MapGridData> _dictGridData = new Dictionary<uint, MapGridData>();

    public MapGridData GetSceneGridDataByMapID(uint mapID)
    {
        MapGridData data;
        if (_dictGridData.TryGetValue(mapID, out data))
        {
            return data;
        }

        XmlDocument xml = Singleton<GameResMgr>.Instance.GetXmlByName("SceneGrid_" + mapID);
        if (xml == null)
        {
            Debuger.LogError("[SceneGridCfgMgr.GetSceneGridDataByMapID() => 地图格子配置未找到, mapID:" + mapID + "]");
            return null;
        }

        XmlElement root = xml.DocumentElement;
        data = new MapGridData();
        data.m_mapID = mapID;
        // int.Parse throws on a missing or non-numeric attribute; nothing here catches it, and the
        // map is then not cached.
        data.m_startX = int.Parse(root.GetAttribute("StartX"));
        data.m_startZ = int.Parse(root.GetAttribute("StartZ"));
        data.m_cols = int.Parse(root.GetAttribute("Cols"));
        data.m_rows = int.Parse(root.GetAttribute("Rows"));
        int wallNpc = int.Parse(root.GetAttribute("WallNpc"));
        int boxNpc = int.Parse(root.GetAttribute("BoxNpc"));

        XmlNodeList rows = root.GetElementsByTagName("row");
        // Only the first Rows row elements are read, each for Cols characters; fewer rows, or a
        // trimmed line shorter than Cols, throws an out-of-range exception. Example: with Cols 3,
        // the row "#b." yields a wall, then a box, then a plain cell.
        for (int z = 0; z < data.m_rows; z++)
        {
            string line = rows[z].InnerText.Trim();
            for (int x = 0; x < data.m_cols; x++)
            {
                GridCellData cell = new GridCellData();
                cell.m_cellX = x;
                cell.m_cellZ = z;
                // Any character other than #, b or S leaves the cell at its default type and
                // object, so '.' and unknown characters are treated alike.
                switch (line[x])
                {
                    case '#':
                        cell.m_cellType = GridCellData.GridCellType.UnDestroy;
                        cell.m_cellObj = wallNpc;
                        break;
                    case 'b':
                        cell.m_cellType = GridCellData.GridCellType.Destroy;
                        cell.m_cellObj = boxNpc;
                        break;
                    case 'S':
                        cell.m_cellType = GridCellData.GridCellType.Born;
                        break;
                }
                // Cells are appended row by row, so cell (x, z) sits at index z * Cols + x; with
                // Cols 10, cell (3, 2) is at index 23.
                data.m_gridCellList.Add(cell);
            }
        }

        _dictGridData.Add(mapID, data);
        return data;
    }
}
