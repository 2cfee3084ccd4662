// Stand-in for the A* Pathfinding Project's ABPath: the shortest path between two points (A* search
// over the graph's walkable nodes). Fails when the end cannot be reached.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    /// <summary>
    /// The search runs at once on the main thread inside AstarPath.Update, over the first loaded
    /// graph only. The library can also run path searches on worker threads.
    /// </summary>
    public class ABPath : Path
    {
        public Vector3 startPoint;
        public Vector3 endPoint;
        public GraphNode startNode;
        public GraphNode endNode;

        public static ABPath Construct(Vector3 start, Vector3 end, Action<Path> callback)
        {
            ABPath p = new ABPath();
            p.startPoint = start;
            p.endPoint = end;
            p.callback = callback;
            return p;
        }

        internal override void Calculate(NavGraph graph)
        {
            startNode = graph.GetNearestWalkable(startPoint);
            endNode = graph.GetNearestWalkable(endPoint);
            if (startNode == null || endNode == null)
            {
                Fail("no walkable node near the start or end");
                return;
            }
            int n = graph.nodes.Length;
            int[] g = new int[n];
            int[] parent = new int[n];
            bool[] closed = new bool[n];
            for (int i = 0; i < n; i++)
            {
                g[i] = int.MaxValue;
                parent[i] = -1;
            }
            PriorityQueue<GraphNode, int> open = new PriorityQueue<GraphNode, int>();
            List<GraphNode> neighbours = new List<GraphNode>(8);
            List<int> costs = new List<int>(8);
            g[startNode.index] = 0;
            open.Enqueue(startNode, graph.Heuristic(startNode, endNode));
            while (open.Count > 0)
            {
                GraphNode cur = open.Dequeue();
                if (closed[cur.index])
                {
                    continue;
                }
                closed[cur.index] = true;
                if (cur == endNode)
                {
                    break;
                }
                graph.GetNeighbours(cur, neighbours, costs);
                for (int k = 0; k < neighbours.Count; k++)
                {
                    GraphNode next = neighbours[k];
                    int cost = g[cur.index] + costs[k];
                    if (!closed[next.index] && cost < g[next.index])
                    {
                        g[next.index] = cost;
                        parent[next.index] = cur.index;
                        open.Enqueue(next, cost + graph.Heuristic(next, endNode));
                    }
                }
            }
            if (!closed[endNode.index])
            {
                Fail("the end cannot be reached from the start");
                return;
            }
            for (int i = endNode.index; i != -1; i = parent[i])
            {
                path.Add(graph.nodes[i]);
            }
            path.Reverse();
            for (int i = 0; i < path.Count; i++)
            {
                vectorPath.Add((Vector3)path[i].position);
            }
        }
    }
}
