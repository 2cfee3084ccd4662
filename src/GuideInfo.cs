using UnityEngine;

/// <summary>
/// Marks an object as the target of a guide step. The guide looks targets up by id, points at
/// transform, and goes on once isClick is set (GuideUtils.UpdateGuideInfo sets it on a click).
/// data carries a step's extra condition, e.g. whether the target is usable.
/// </summary>
public class GuideInfo : MonoBehaviour
{
    public int id;
    public new Transform transform;
    public bool isClick;
    public object data;
}
