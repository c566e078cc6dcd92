// 房间用的地图 (客户端读的同一个 Xml/SceneGrid_<地图id>.xml): 墙, 箱子, 出生点与开局道具; 位置为百分之一单位
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GameServer
{
    public class RoomMap
    {
        public uint Id;
        public int StartX, StartZ, Cols, Rows, BoxNpc;
        private readonly List<string> rows = new List<string>();
        public readonly List<int[]> Spawns = new List<int[]>();   // 出生点 {x, z}
        public readonly List<int[]> Boxes = new List<int[]>();    // 箱子 {x, z}
        public readonly List<int[]> Props = new List<int[]>();    // 开局道具 {道具配置 id, x, z}

        public static RoomMap Load(uint id)
        {
            var xml = new XmlDocument();
            xml.Load(Path.Combine(AppContext.BaseDirectory, "Xml", "SceneGrid_" + id + ".xml"));
            XmlElement root = xml.DocumentElement;
            var m = new RoomMap
            {
                Id = id, StartX = int.Parse(root.GetAttribute("StartX")), StartZ = int.Parse(root.GetAttribute("StartZ")),
                Cols = int.Parse(root.GetAttribute("Cols")), Rows = int.Parse(root.GetAttribute("Rows")), BoxNpc = int.Parse(root.GetAttribute("BoxNpc")),
            };
            foreach (XmlElement row in root.GetElementsByTagName("row"))
            {
                string line = row.InnerText.Trim();
                for (int x = 0; x < line.Length; x++)
                {
                    if (line[x] == 'S')
                    {
                        m.Spawns.Add(new[] { x, m.rows.Count });
                    }
                    else if (line[x] == 'b')
                    {
                        m.Boxes.Add(new[] { x, m.rows.Count });
                    }
                }
                m.rows.Add(line);
            }
            foreach (XmlElement p in root.GetElementsByTagName("prop"))
            {
                m.Props.Add(new[] { int.Parse(p.GetAttribute("Id")), int.Parse(p.GetAttribute("X")), int.Parse(p.GetAttribute("Z")) });
            }
            return m;
        }

        // 地图外也算墙
        public bool Wall(int x, int z)
        {
            return x < 0 || z < 0 || x >= Cols || z >= Rows || rows[z][x] == '#';
        }

        // 位置所在格子与格子中心的位置
        public int CellX(int posx)
        {
            return (int)Math.Floor(posx / 100.0 - StartX + 0.5);
        }

        public int CellZ(int posz)
        {
            return (int)Math.Floor(StartZ - posz / 100.0 + 0.5);
        }

        public int PosX(int x)
        {
            return (StartX + x) * 100;
        }

        public int PosZ(int z)
        {
            return (StartZ - z) * 100;
        }
    }
}
