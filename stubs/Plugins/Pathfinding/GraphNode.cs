// Stand-in for the A* Pathfinding Project's GraphNode: one walkable or blocked cell of a graph.
namespace Pathfinding
{
    public class GraphNode
    {
        public Int3 position;
        public bool Walkable;

        // Index of the node in its graph's node array.
        internal int index;

        internal GraphNode(int index, Int3 position, bool walkable)
        {
            this.index = index;
            this.position = position;
            Walkable = walkable;
        }
    }
}
