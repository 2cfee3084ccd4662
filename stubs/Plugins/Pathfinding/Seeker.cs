// Stand-in for the A* Pathfinding Project's Seeker: starts a character's path searches, keeps only the
// latest one, and runs the path modifiers (start/end, then funnel) on each result before calling back.
using System;
using Pathfinding;
using UnityEngine;

public class Seeker : MonoBehaviour
{
    public StartEndModifier startEndModifier = new StartEndModifier();

    private Path current;

    public Path StartPath(Vector3 start, Vector3 end, Action<Path> callback)
    {
        CancelCurrentPathRequest();
        ABPath p = ABPath.Construct(start, end, null);
        p.callback = path => OnPathComplete(path, callback);
        current = p;
        AstarPath.StartPath(p);
        return p;
    }

    /// <summary>Drops the search in progress, so its result is never delivered.</summary>
    public void CancelCurrentPathRequest()
    {
        if (current != null && !current.done)
        {
            current.canceled = true;
        }
        current = null;
    }

    private void OnPathComplete(Path p, Action<Path> callback)
    {
        if (!p.error)
        {
            FunnelModifier funnel = GetComponent<FunnelModifier>();
            if (funnel != null && funnel.priority > startEndModifier.priority)
            {
                funnel.Apply(p);
                startEndModifier.Apply(p);
            }
            else
            {
                startEndModifier.Apply(p);
                if (funnel != null)
                {
                    funnel.Apply(p);
                }
            }
        }
        if (callback != null)
        {
            callback(p);
        }
    }
}
