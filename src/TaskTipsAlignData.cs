using UnityEngine;

/// <summary>
/// What the item tips shows (an item id) and where: beside the clicked object, aligned as given,
/// with an optional extra value.
/// </summary>
class TaskTipsAlignData : AlignData
{
    private int id;

    public TaskTipsAlignData(int id, GameObject go, AlignTypeEnum alignType, object data = null)
        : base(go, alignType, data)
    {
        this.id = id;
    }

    public int ID
    {
        get { return this.id; }
    }
}
