// Stand-in for the A* Pathfinding Project's AstarData: holds the graphs of the scene, read from the
// map's graph file (Conf/<mapId>.bytes) in this plain text form (UTF-8):
//   grid <width> <depth> <nodeSize> <originX> <originY> <originZ>
//   then, optionally, <depth> rows of <width> characters, the first row being z = 0:
//   '.' = walkable, 'x' = blocked. Without rows every cell is walkable.
// <origin> is the grid's lower-left corner in world units; lines starting with "//" are ignored.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace Pathfinding
{
    public class AstarData
    {
        public NavGraph[] graphs = new NavGraph[0];

        public void LoadFromCache(byte[] bytes)
        {
            graphs = new NavGraph[0];
            if (bytes == null || bytes.Length == 0)
            {
                Debug.LogWarning("AstarData: no graph data");
                return;
            }
            List<string> lines = new List<string>();
            foreach (string raw in Encoding.UTF8.GetString(bytes).Split('\n'))
            {
                string line = raw.Trim().TrimStart('\uFEFF');
                if (line.Length > 0 && !line.StartsWith("//"))
                {
                    lines.Add(line);
                }
            }
            string[] head = lines.Count > 0 ? lines[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries) : new string[0];
            if (head.Length < 7 || head[0] != "grid")
            {
                Debug.LogWarning("AstarData: graph data is not a grid");
                return;
            }
            int width = int.Parse(head[1], CultureInfo.InvariantCulture);
            int depth = int.Parse(head[2], CultureInfo.InvariantCulture);
            float nodeSize = float.Parse(head[3], CultureInfo.InvariantCulture);
            Vector3 origin = new Vector3(float.Parse(head[4], CultureInfo.InvariantCulture),
                float.Parse(head[5], CultureInfo.InvariantCulture), float.Parse(head[6], CultureInfo.InvariantCulture));
            bool[] walkable = null;
            if (lines.Count > 1)
            {
                walkable = new bool[width * depth];
                for (int z = 0; z < depth && z + 1 < lines.Count; z++)
                {
                    string row = lines[z + 1];
                    for (int x = 0; x < width && x < row.Length; x++)
                    {
                        walkable[z * width + x] = row[x] == '.';
                    }
                }
            }
            graphs = new NavGraph[] { new NavGraph(width, depth, nodeSize, origin, walkable) };
        }
    }
}
