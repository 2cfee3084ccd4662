// Stand-in for the A* Pathfinding Project's scan progress value (only named by a delegate in src/).
namespace Pathfinding
{
    public struct Progress
    {
    }
}
