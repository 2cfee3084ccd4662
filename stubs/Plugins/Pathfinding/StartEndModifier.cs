// Stand-in for the A* Pathfinding Project's StartEndModifier: puts a found path's first point on the
// exact start and its last point on the exact end (when the end lies on the end node's cell).
using UnityEngine;

namespace Pathfinding
{
    public class StartEndModifier
    {
        /// <summary>Modifiers with a higher priority run first.</summary>
        public int priority;

        public void Apply(Path p)
        {
            ABPath ab = p as ABPath;
            if (ab == null || ab.vectorPath.Count == 0)
            {
                return;
            }
            ab.vectorPath[0] = ab.startPoint;
            NavGraph graph = AstarPath.active != null && AstarPath.active.astarData.graphs.Length > 0 ? AstarPath.active.astarData.graphs[0] : null;
            if (graph != null && graph.GetNode(ab.endPoint) == ab.endNode)
            {
                ab.vectorPath[ab.vectorPath.Count - 1] = ab.endPoint;
            }
        }
    }
}
