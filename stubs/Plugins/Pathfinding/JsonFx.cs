// Stand-in for the A* Pathfinding Project's bundled JsonFx namespace: some src/ files import it but call
// nothing from it, so only the namespace is kept here.
namespace Pathfinding.Serialization.JsonFx
{
    internal static class JsonFxNamespace
    {
    }
}
