// Stand-in for the A* Pathfinding Project's ConstantPath: every node reachable from a start point
// within a maximum path cost (Int3 units, 1000 per world unit).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    /// <summary>
    /// Like ABPath in this stub, it is computed at once inside AstarPath.Update over the first
    /// loaded graph. allNodes is filled in order of non-decreasing cost, and vectorPath gets each
    /// reached node's position.
    /// </summary>
    public class ConstantPath : Path
    {
        public Vector3 originalStartPoint;
        public int maxGScore;
        /// <summary>The reachable nodes, the start node first.</summary>
        public List<GraphNode> allNodes = new List<GraphNode>();

        public static ConstantPath Construct(Vector3 start, int maxGScore, Action<Path> callback)
        {
            ConstantPath p = new ConstantPath();
            p.originalStartPoint = start;
            p.maxGScore = maxGScore;
            p.callback = callback;
            return p;
        }

        internal override void Calculate(NavGraph graph)
        {
            GraphNode start = graph.GetNearestWalkable(originalStartPoint);
            if (start == null)
            {
                Fail("no walkable node near the start");
                return;
            }
            int[] g = new int[graph.nodes.Length];
            for (int i = 0; i < g.Length; i++)
            {
                g[i] = int.MaxValue;
            }
            bool[] closed = new bool[graph.nodes.Length];
            PriorityQueue<GraphNode, int> open = new PriorityQueue<GraphNode, int>();
            List<GraphNode> neighbours = new List<GraphNode>(8);
            List<int> costs = new List<int>(8);
            g[start.index] = 0;
            open.Enqueue(start, 0);
            while (open.Count > 0)
            {
                GraphNode cur = open.Dequeue();
                if (closed[cur.index])
                {
                    continue;
                }
                closed[cur.index] = true;
                allNodes.Add(cur);
                graph.GetNeighbours(cur, neighbours, costs);
                for (int k = 0; k < neighbours.Count; k++)
                {
                    GraphNode next = neighbours[k];
                    int cost = g[cur.index] + costs[k];
                    if (cost <= maxGScore && !closed[next.index] && cost < g[next.index])
                    {
                        g[next.index] = cost;
                        open.Enqueue(next, cost);
                    }
                }
            }
            for (int i = 0; i < allNodes.Count; i++)
            {
                vectorPath.Add((Vector3)allNodes[i].position);
            }
        }
    }
}
