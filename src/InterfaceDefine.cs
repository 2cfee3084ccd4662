/*
 * Declares small interfaces for UI and effect components, plus delegate types whose parameters are
 * Pathfinding types such as Path, GraphNode, NavGraph and Progress, or an AstarPath.
 */
using UnityEngine;

public interface IAnimationEffect
{
    /// <summary>
    /// Only a setter is declared, so code holding an IAnimationEffect can assign the GameObject but
    /// cannot read it back through the interface.
    /// </summary>
    GameObject gameObject { set; }
    bool IsFinish { get; }
    void Init();
    void Update();
    void Stop();
}

public interface IChatUserListPanel
{
    void Init(ChatPanel panel);
    void Dispose();
    RelationInfo ChatRelationInfo { get; set; }
}

public interface IGoldStateView
{
    Transform Trans { get; }
    void ChangeCountTime(int time);
    void ChangeProcess(uint current, uint max);
    void Over();
}

public interface ILuaWrap
{
    void Register();
}

public interface IPaopaoFloat
{
    void SetMoveRange();
    void Update();
    void Disappear();
    void FlyToBox();
    float FloatSpeed { get; }
    float InitScale { get; }
    bool IsFlyToBox { get; set; }
    bool IsDisappear { get; set; }
    void SetSpeed(float x, float y);
    void DragEndHandler();
}

/// <summary>
/// Returns an array of points rather than a single one, computed from the Path and the current
/// position.
/// </summary>
public delegate Vector3[] GetNextTargetDelegate(Pathfinding.Path p, Vector3 currentPosition);

public delegate void NodeDelegate(Pathfinding.GraphNode node);

public delegate void OnEndCallback();

public delegate void OnGraphDelegate(Pathfinding.NavGraph graph);

public delegate void OnPathDelegate(Pathfinding.Path p);

public delegate void OnScanDelegate(AstarPath script);

public delegate void OnScanStatus(Pathfinding.Progress progress);

public delegate void OnVoidDelegate();
