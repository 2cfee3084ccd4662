// Stand-in for the A* Pathfinding Project's AstarPath: the scene's path finder. It holds the graph
// data (astarData) and, every frame, runs the paths started since the last frame and calls back.
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    /// <summary>The path finder of the scene (the last one woken).</summary>
    public static AstarPath active;

    public AstarData astarData = new AstarData();

    private static readonly List<Path> queue = new List<Path>();

    /// <summary>Queues a path; it is calculated on the next frame of the active AstarPath.</summary>
    public static void StartPath(Path p, bool pushToFront = false)
    {
        if (pushToFront)
        {
            queue.Insert(0, p);
        }
        else
        {
            queue.Add(p);
        }
    }

    protected virtual void Awake()
    {
        active = this;
    }

    protected virtual void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }

    protected virtual void Update()
    {
        if (active != this || queue.Count == 0)
        {
            return;
        }
        List<Path> batch = new List<Path>(queue);
        queue.Clear();
        NavGraph graph = astarData.graphs.Length > 0 ? astarData.graphs[0] : null;
        foreach (Path p in batch)
        {
            if (p.done)
            {
                continue;
            }
            if (p.canceled)
            {
                p.done = true;
                continue;
            }
            if (graph == null)
            {
                p.Fail("no graph loaded");
            }
            else
            {
                p.Calculate(graph);
            }
            p.Complete();
        }
    }
}
