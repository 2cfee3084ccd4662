/*
 * Finds a random reachable point around a center by running an A* ConstantPath search and passing
 * one reached node's position to a callback. Start adds one component per callback to
 * Main.Instance's GameObject and records it in a static dictionary keyed by that callback. Add
 * stores the settings and starts a coroutine that queues the path. OnPathComplete picks the point
 * and calls Clear, which destroys the component. A failed search reports Vector3.zero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using Pathfinding;
using System;

/// <summary>
/// 范围查询工具
/// 在中心位置的一定范围内找到一个可以走的点
/// 底层使用seeker寻路
/// </summary>
public class ConstantPathUtil : MonoBehaviour
{
    private Action<Vector3> callBack;
    private Vector3 center;
    private int searchLength;

    /// <summary>
    /// 方法字典
    /// </summary>
    private static Dictionary<Action<Vector3>, ConstantPathUtil> functionDict = new Dictionary<Action<Vector3>, ConstantPathUtil>();

    /// <summary>
    /// 从某一个点，从一定范围内取一个点
    /// </summary>
    /// <param name="function"></param>
    /// <param name="center"></param>
    /// <param name="searchLength"></param>
    public static void Start(Action<Vector3> function, Vector3 center, int searchLength)
    {
        //清空之前的分配
        Clear(function);

        if (function == null)
            return;
        if (Main.Instance == null)
            return;

        // Each search gets its own component so it can run its own coroutine. When Main.Instance
        // is null, no search starts and the callback never runs.
        ConstantPathUtil pathUtil = Main.Instance.gameObject.AddComponent<ConstantPathUtil>();

        pathUtil.Add(function, center, searchLength);
        functionDict.Add(function, pathUtil);
    }

    /// <summary>
    /// 清空寻路查找
    /// </summary>
    /// <param name="function"></param>
    public static void Clear(Action<Vector3> function)
    {
        if (function == null)
            return;

        // Delegates compare by target and method, so calling Start again with the same handler
        // replaces the pending search.
        if (functionDict.ContainsKey(function))
        {
            ConstantPathUtil pathUtil = functionDict[function];

            functionDict.Remove(function);

            Destroy(pathUtil);
            // Destroy only takes effect at the end of the frame and the path may still finish
            // later. Nulling the callback makes OnPathComplete ignore that result.
            pathUtil.callBack = null;
        }
    }


    public void Add(Action<Vector3> function, Vector3 center, int searchLength)
    {
        this.callBack = function;
        this.searchLength = searchLength;
        this.center = center;

        StartCoroutine(Constant());
    }

    IEnumerator Constant()
    {
        // Create a new constant path search starting at the specified point
        ConstantPath constPath = ConstantPath.Construct(center, searchLength, OnPathComplete);

        // Wait for the path to complete
        AstarPath.StartPath(constPath, false);
        yield return constPath.WaitForPath();
    }

    void OnPathComplete(Pathfinding.Path path)
    {
        if (callBack != null)
        {
            if (path.error)
            {
                callBack(Vector3.zero);
            }
            else
            {
                if (path.GetType() == typeof(ConstantPath))
                {
                    ConstantPath p = path as ConstantPath;
                    //取数组里面一个点
                    List<GraphNode> nodes = p.allNodes;
                    // Random.value can be exactly 1, and the Min keeps the index inside the list.
                    // With 5 nodes and a value of 0.6, 4 * 0.6 = 2.4, which floors to node 2.
                    float randomF = (nodes.Count - 1) * UnityEngine.Random.value;
                    int randomInt = Mathf.Min(Mathf.FloorToInt(randomF), nodes.Count - 1);
                    Vector3 randomPos;
                    randomPos = (Vector3)nodes[randomInt].position;

                    callBack(randomPos);
                }
                // Once a successful search has delivered its point, this removes the dictionary
                // entry and the component.
                Clear(callBack);
            }
        }
    }
}
