// Stand-in for the A* Pathfinding Project's Int3: a node position in fixed point (1000 per world unit).
using UnityEngine;

namespace Pathfinding
{
    public struct Int3
    {
        public const int Precision = 1000;

        public int x;
        public int y;
        public int z;

        public Int3(Vector3 v)
        {
            x = Mathf.RoundToInt(v.x * Precision);
            y = Mathf.RoundToInt(v.y * Precision);
            z = Mathf.RoundToInt(v.z * Precision);
        }

        public static explicit operator Vector3(Int3 p)
        {
            return new Vector3(p.x / (float)Precision, p.y / (float)Precision, p.z / (float)Precision);
        }

        public static explicit operator Int3(Vector3 v)
        {
            return new Int3(v);
        }
    }
}
