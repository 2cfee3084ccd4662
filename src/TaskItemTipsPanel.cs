using UnityEngine;

/// <summary>
/// UI_TASK_ITEM_TIPS: a small picture tip of a reward (TaskTipsAlignData: the icon's resource id
/// and the object pressed), put above the pressed object while it is held; the screens hide it on
/// release.
/// </summary>
public class TaskItemTipsPanel : AppModule
{
    private const float OFFSET_Y = 150f;

    private UITexture icon;

    protected override void OnAwake()
    {
        icon = transform.Find("icon").GetComponent<UITexture>();
    }

    protected override void OnShow()
    {
        TaskTipsAlignData alignData = data as TaskTipsAlignData;
        if (alignData == null)
        {
            return;
        }
        TextureLoader.Load(AssetUtil.GetItemIconUrl(alignData.ID), (Texture2D tex) =>
        {
            if (icon != null)
            {
                icon.mainTexture = tex;
            }
        });
        if (alignData.SelectGo != null)
        {
            Vector3 pos = alignData.SelectGo.transform.position;
            transform.position = new Vector3(pos.x, pos.y + OFFSET_Y, transform.position.z);
        }
    }
}
