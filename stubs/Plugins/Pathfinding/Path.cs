// Stand-in for the A* Pathfinding Project's Path: a search request that AstarPath runs on its graph
// (one frame after it is started) and then hands to its callback.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Pathfinding
{
    public class Path
    {
        public bool error;
        public string errorLog = string.Empty;
        /// <summary>Nodes the path passes, first to last.</summary>
        public List<GraphNode> path = new List<GraphNode>();
        /// <summary>World points the path passes, first to last.</summary>
        public List<Vector3> vectorPath = new List<Vector3>();

        internal Action<Path> callback;
        internal bool done;
        internal bool canceled;

        /// <summary>Coroutine step that ends once the path has been calculated (or has failed).</summary>
        public IEnumerator WaitForPath()
        {
            while (!done)
            {
                yield return null;
                if (!done && AstarPath.active == null)
                {
                    Fail("no AstarPath object in the scene");
                    Complete();
                }
            }
        }

        internal virtual void Calculate(NavGraph graph)
        {
        }

        internal void Fail(string message)
        {
            error = true;
            errorLog = message;
        }

        internal void Complete()
        {
            if (done)
            {
                return;
            }
            done = true;
            if (!canceled && callback != null)
            {
                callback(this);
            }
        }
    }
}
