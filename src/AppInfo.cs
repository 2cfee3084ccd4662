/*
 * Per-object record of a module id, its runtime and parent transforms, its name and whether a
 * red-dot check applies.
 */
using UnityEngine;

public class AppInfo : MonoBehaviour
{
    [SerializeField]
    public int id;
    //运行时对象
    [SerializeField]
    public Transform transform;
    //运行父对象（如果这个对象和自己的父对象已经被释放会有放在这来一起释放）
    [SerializeField]
    public Transform parentTransform;

    public string moduleName;
    //需要检测是否要显示红点
    [SerializeField]
    public bool needRedPoint = true;
}
