// Stand-in for the A* Pathfinding Project's AIPath: a character that asks its Seeker for a path to its
// target and is steered along it. A subclass moves it each frame with the velocity CalculateVelocity
// gives (through its CharacterController) and turns it with RotateTowards; OnTargetReached is called
// once when the end of the path is reached.
using System.Collections;
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;

public class AIPath : MonoBehaviour
{
    /// <summary>Seconds between automatic path searches while canSearch is on.</summary>
    public float repathRate = 0.5f;
    public Transform target;
    public bool canSearch = true;
    public bool canMove = true;
    /// <summary>Walking speed in world units per second.</summary>
    public float Speed = 3;
    public float turningSpeed = 5;
    /// <summary>Distance to the end of the path inside which the character slows down.</summary>
    public float slowdownDistance = 0.6f;
    /// <summary>Distance to a path point inside which the character heads for the next one.</summary>
    public float pickNextWaypointDist = 2;
    /// <summary>Distance to the end of the path inside which the end counts as reached.</summary>
    public float endReachedDistance = 0.2f;

    protected CharacterController controller;
    protected Seeker seeker;
    /// <summary>Direction (on the ground plane) towards the point being walked to.</summary>
    protected Vector3 targetDirection;
    protected bool targetReached;

    private List<Vector3> path;
    private int currentWaypointIndex;
    private float lastRepath = -9999;

    protected virtual void Awake()
    {
        controller = GetComponent<CharacterController>();
    }

    protected void Start()
    {
        StartCoroutine(RepeatTrySearchPath());
    }

    private IEnumerator RepeatTrySearchPath()
    {
        while (true)
        {
            float wait = repathRate - (Time.time - lastRepath);
            if (wait <= 0)
            {
                if (canSearch && target != null)
                {
                    SearchPath();
                }
                wait = repathRate;
            }
            yield return new WaitForSeconds(Mathf.Max(wait, 0.05f));
        }
    }

    /// <summary>Asks the Seeker for a path from the feet to the target; the result arrives a frame later.</summary>
    public virtual void SearchPath()
    {
        if (target == null)
        {
            return;
        }
        lastRepath = Time.time;
        if (seeker == null)
        {
            seeker = GetComponent<Seeker>();
        }
        if (seeker != null)
        {
            seeker.StartPath(GetFeetPosition(), target.position, OnPathComplete);
        }
    }

    /// <summary>Drops the current path and any search in progress.</summary>
    public virtual void StopPath()
    {
        if (seeker != null)
        {
            seeker.CancelCurrentPathRequest();
        }
        path = null;
        targetReached = false;
    }

    public virtual void OnPathComplete(Path p)
    {
        if (p.error)
        {
            return;
        }
        path = p.vectorPath;
        currentWaypointIndex = path.Count > 1 ? 1 : 0;
        targetReached = false;
    }

    public virtual void OnTargetReached()
    {
    }

    public virtual Vector3 GetFeetPosition()
    {
        return transform.position;
    }

    /// <summary>
    /// The velocity that walks the character from currentPosition along the path: towards the current
    /// path point at Speed, slowing inside slowdownDistance of the end and never passing the end within
    /// one frame. Zero when there is no path, moving is off, or the end is reached.
    /// </summary>
    protected Vector3 CalculateVelocity(Vector3 currentPosition)
    {
        if (path == null || path.Count == 0 || !canMove)
        {
            return Vector3.zero;
        }
        int last = path.Count - 1;
        while (currentWaypointIndex < last && FlatDistance(currentPosition, path[currentWaypointIndex]) < pickNextWaypointDist)
        {
            currentWaypointIndex++;
        }
        Vector3 dir = path[currentWaypointIndex] - currentPosition;
        dir.y = 0;
        float dist = dir.magnitude;
        if (dist > 0.0001f)
        {
            targetDirection = dir;
        }
        if (currentWaypointIndex == last && dist <= endReachedDistance)
        {
            if (!targetReached)
            {
                targetReached = true;
                OnTargetReached();
            }
            return Vector3.zero;
        }
        float speed = Speed;
        if (currentWaypointIndex == last && slowdownDistance > 0 && dist < slowdownDistance)
        {
            speed *= dist / slowdownDistance;
        }
        if (currentWaypointIndex == last && Time.deltaTime > 0 && speed * Time.deltaTime > dist)
        {
            speed = dist / Time.deltaTime;
        }
        return dist > 0.0001f ? dir / dist * speed : Vector3.zero;
    }

    /// <summary>Turns the character towards dir (on the ground plane) at turningSpeed.</summary>
    protected virtual void RotateTowards(Vector3 dir)
    {
        dir.y = 0;
        if (dir.sqrMagnitude < 0.000001f)
        {
            return;
        }
        Quaternion rot = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), turningSpeed * Time.deltaTime);
        Vector3 euler = rot.eulerAngles;
        transform.rotation = Quaternion.Euler(0, euler.y, 0);
    }

    private static float FlatDistance(Vector3 a, Vector3 b)
    {
        a.y = 0;
        b.y = 0;
        return Vector3.Distance(a, b);
    }
}
