// Stand-in for the A* Pathfinding Project's FunnelModifier: straightens a found path by dropping every
// point that can be skipped along a straight walkable line.
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class FunnelModifier : MonoBehaviour
    {
        /// <summary>Modifiers with a higher priority run first.</summary>
        public int priority;

        public void Apply(Path p)
        {
            NavGraph graph = AstarPath.active != null && AstarPath.active.astarData.graphs.Length > 0 ? AstarPath.active.astarData.graphs[0] : null;
            List<Vector3> points = p.vectorPath;
            if (graph == null || points.Count < 3)
            {
                return;
            }
            List<Vector3> result = new List<Vector3>();
            int i = 0;
            result.Add(points[0]);
            while (i < points.Count - 1)
            {
                int next = i + 1;
                for (int j = points.Count - 1; j > i + 1; j--)
                {
                    if (graph.IsClearLine(points[i], points[j]))
                    {
                        next = j;
                        break;
                    }
                }
                result.Add(points[next]);
                i = next;
            }
            p.vectorPath = result;
        }
    }
}
