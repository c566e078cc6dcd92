/*
 * Converts between world positions and map cells and wraps the scene's A* data. InitAStarData
 * stores the grid and replaces the A* instance. The grid conversions, bounds checks and node
 * lookups all read those two fields, so InitAStarData must run first; if it has not, GetAStarNode
 * only warns and returns null. Move-way codes also map here to yaw angles.
 */
using System.Collections.Generic;
using UnityEngine;

public class SceneInterface : Singleton<SceneInterface>
{
    public const string ToonShader = "Toon/Basic";

    #region inited in InitAStarData func

    /// <summary>
    /// 地图数据
    /// </summary>
    private MapGridData _gridData = null;

    /// <summary>
    /// A星数据
    /// </summary>
    private AStarUtils _astar = null;

    /// <summary>
    /// A星实例
    /// </summary>
    public AStarUtils Astar
    {
        get { return _astar; }
    }

    public MapGridData GridData
    {
        get { return _gridData; }
    }

    #endregion

    public SceneInterface()
    { }

    public float MoveWayToAngle(uint way)
    {
        // Way 2 gives 90 degrees, 4 gives 180 and 1 gives -90; every other value, 3 included,
        // gives 0.
        if (way == 2)
        {
            return 90.0f;
        }

        if (way == 4)
        {
            return 180.0f;
        }

        if (way == 1)
        {
            return -90f;
        }

        return 0.0f;
    }

    public Vector3 MoveWayToVec3(uint way)
    {
        return Vector3.up * MoveWayToAngle(way);
    }

    public void InitAStarData(MapGridData gridData)
    {
        _gridData = gridData;

        // Any previous A* instance is disposed before the new one is built.
        if (_astar != null)
        {
            _astar.Dispose();
            _astar = null;
        }
        _astar = new AStarUtils(gridData, false);
    }

    public Vector3 CellPosToVector3(int cellX, int cellZ)
    {
        // Cell x grows with world x, while cell z grows as world z falls. With start (-5, 5), cell
        // (2, 3) is at (-3, 0, 2).
        int x = _gridData.m_startX + cellX;
        int z = _gridData.m_startZ - cellZ;
        return new Vector3(x, 0, z);
    }

    public bool CheckPosInMap(Vector3 pos)
    {
        int i_px = (int)(pos.x*100);
        int i_pz = (int)(pos.z*100);
        // Works in hundredths and allows half a cell beyond the outer cell centres. With startX 0
        // and 10 columns, x from -0.5 to 9.5 passes.
        int startScopeX = _gridData.m_startX*100;
        int startScopeZ = _gridData.m_startZ*100;
        int endScopeX = (_gridData.m_startX + _gridData.m_cols - 1)*100;
        int endScopeZ = (_gridData.m_startZ - _gridData.m_rows + 1)*100;
        bool outlineX = i_px < startScopeX - 50 || i_px > endScopeX + 50;
        bool outlineZ = i_pz > startScopeZ + 50 || i_pz < endScopeZ - 50;
        if (outlineX || outlineZ)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public bool CheckOutX(int x)
    {
        // Returns true when x is a valid column index.
        return x >= 0 && x < _astar.numCols;
    }

    public bool CheckOutZ(int z)
    {
        return z >= 0 && z < _astar.numRows;
    }

    public bool CheckTimeout(float curTime)
    {
        // curTime is an absolute deadline on the realtimeSinceStartup clock.
        return Time.realtimeSinceStartup >= curTime;
    }

    public int GetIndex(int x, int z)
    {
        AStarNode node = GetAStarNode(x, z);
        if (node == null)
        {
            // Returns -1 for a cell with no node or no A* data.
            return -1;
        }

        return node.m_intGridIndex;
    }

    public int GetIndex(Vector3 pos)
    {
        int cellx = 0; 
        int cellz = 0;
        GetCell(pos, ref cellx, ref cellz);
        return GetIndex(cellx, cellz);
    }

    public AStarNode GetAStarNode(int x, int z)
    {
        if (_astar == null)
        {
            Debug.LogWarning("场景A星数据没有生成...");
            return null;
        }
        AStarNode curNode = _astar.GetNode(x, z);
        if (curNode == null)
        {
            return null;
        }

        return curNode;
    }

    public List<int> GetNearNodes(int x, int z)
    {
        AStarNode curNode = GetAStarNode(x, z);
        if (curNode == null)
        {
            // Returns null, not an empty list, when the cell or its neighbours are missing.
            return null;
        }

        IList<AStarNode> curList = Astar.GetAdjacentNodes(curNode);
        if (curList == null || curList.Count == 0)
        {
            return null;
        }

        List<int> result = new List<int>();
        foreach (AStarNode node in curList)
        {
            result.Add(GetIndex(node.m_cellX, node.m_cellZ));
        }

        return result;
    }

    public void GetCell(Vector3 pos, ref int cellx, ref int cellz)
    {
        // Inverse of CellPosToVector3, with each cell spanning half a unit either side of its
        // centre. With start (-5, 5), position (-3, 0, 2) gives (int)2.5 = 2 and (int)3.5 = 3.
        // Results are clamped into 0 to m_cols and 0 to m_rows.
        cellx = (int)(pos.x - (_gridData.m_startX - 0.5f));
        cellx = Mathf.Max(0, cellx);
        cellx = Mathf.Min(cellx, _gridData.m_cols);

        cellz = (int)(_gridData.m_startZ + 0.5f - pos.z);
        cellz = Mathf.Max(0, cellz);
        cellz = Mathf.Min(cellz, _gridData.m_rows);
    }

    public void ChangeShader(Transform trans, string shaderName, string color)
    {
        if (trans == null)
        {
            return;
        }

        SkinnedMeshRenderer sm = trans.GetComponent<SkinnedMeshRenderer>();
        if (sm == null || sm.material == null || sm.material.shader == null)
        {
            return;
        }

        sm.material.shader = Shader.Find(shaderName);
        sm.material.color = StrUtil.StringToColor(color);
    }
}
