// Stand-in for the A* Pathfinding Project's NavGraph: a grid of nodes that paths are searched over.
// A grid is width x depth square cells of nodeSize world units; cell (cx, cz) has its node at
// origin + ((cx + 0.5) * nodeSize, 0, (cz + 0.5) * nodeSize). Neighbours are the 8 around a cell;
// a diagonal step needs both side cells walkable. Step costs are in Int3 units (1000 per world unit).
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class NavGraph
    {
        public int width;
        public int depth;
        public float nodeSize;
        public Vector3 origin;
        public GraphNode[] nodes;

        private static readonly int[] dx = { 1, -1, 0, 0, 1, 1, -1, -1 };
        private static readonly int[] dz = { 0, 0, 1, -1, 1, -1, 1, -1 };

        public NavGraph(int width, int depth, float nodeSize, Vector3 origin, bool[] walkable)
        {
            this.width = width;
            this.depth = depth;
            this.nodeSize = nodeSize;
            this.origin = origin;
            nodes = new GraphNode[width * depth];
            for (int z = 0; z < depth; z++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = z * width + x;
                    Vector3 p = origin + new Vector3((x + 0.5f) * nodeSize, 0, (z + 0.5f) * nodeSize);
                    nodes[i] = new GraphNode(i, new Int3(p), walkable == null || walkable[i]);
                }
            }
        }

        /// <summary>The node of the cell that holds the point, or null when the point is off the grid.</summary>
        public GraphNode GetNode(Vector3 p)
        {
            int x = Mathf.FloorToInt((p.x - origin.x) / nodeSize);
            int z = Mathf.FloorToInt((p.z - origin.z) / nodeSize);
            if (x < 0 || z < 0 || x >= width || z >= depth)
            {
                return null;
            }
            return nodes[z * width + x];
        }

        /// <summary>The walkable node nearest to the point (on the XZ plane), or null when none is walkable.</summary>
        public GraphNode GetNearestWalkable(Vector3 p)
        {
            GraphNode node = GetNode(p);
            if (node != null && node.Walkable)
            {
                return node;
            }
            GraphNode best = null;
            float bestDist = float.MaxValue;
            for (int i = 0; i < nodes.Length; i++)
            {
                if (!nodes[i].Walkable)
                {
                    continue;
                }
                Vector3 q = (Vector3)nodes[i].position;
                float d = (q.x - p.x) * (q.x - p.x) + (q.z - p.z) * (q.z - p.z);
                if (d < bestDist)
                {
                    bestDist = d;
                    best = nodes[i];
                }
            }
            return best;
        }

        /// <summary>Adds the walkable neighbours of a node and the cost of stepping to each.</summary>
        internal void GetNeighbours(GraphNode node, List<GraphNode> result, List<int> costs)
        {
            result.Clear();
            costs.Clear();
            int x = node.index % width;
            int z = node.index / width;
            int straight = Mathf.RoundToInt(nodeSize * Int3.Precision);
            int diagonal = Mathf.RoundToInt(nodeSize * Int3.Precision * 1.41421356f);
            for (int k = 0; k < 8; k++)
            {
                int nx = x + dx[k];
                int nz = z + dz[k];
                if (!IsWalkable(nx, nz))
                {
                    continue;
                }
                if (k >= 4 && (!IsWalkable(x + dx[k], z) || !IsWalkable(x, z + dz[k])))
                {
                    continue;
                }
                result.Add(nodes[nz * width + nx]);
                costs.Add(k < 4 ? straight : diagonal);
            }
        }

        /// <summary>Estimated cost between two nodes (octile distance in Int3 units).</summary>
        internal int Heuristic(GraphNode a, GraphNode b)
        {
            int ax = a.index % width, az = a.index / width;
            int bx = b.index % width, bz = b.index / width;
            int ddx = Mathf.Abs(ax - bx), ddz = Mathf.Abs(az - bz);
            float cells = Mathf.Max(ddx, ddz) + 0.41421356f * Mathf.Min(ddx, ddz);
            return Mathf.RoundToInt(cells * nodeSize * Int3.Precision);
        }

        /// <summary>True when the straight line between two points crosses walkable cells only.</summary>
        public bool IsClearLine(Vector3 a, Vector3 b)
        {
            Vector3 d = b - a;
            d.y = 0;
            int steps = Mathf.CeilToInt(d.magnitude / (nodeSize * 0.25f));
            for (int i = 0; i <= steps; i++)
            {
                Vector3 p = steps == 0 ? a : a + d * (i / (float)steps);
                GraphNode n = GetNode(p);
                if (n == null || !n.Walkable)
                {
                    return false;
                }
            }
            return true;
        }

        private bool IsWalkable(int x, int z)
        {
            return x >= 0 && z >= 0 && x < width && z < depth && nodes[z * width + x].Walkable;
        }
    }
}
