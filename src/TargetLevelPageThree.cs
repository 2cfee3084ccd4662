/*
 * Shows one target entry as a set of images that can be swiped, with a row of page dots and the
 * items under Bouns. Init stores the entry id and schedules UpdateRemainingTime with SetInterval.
 * That pass reads the entry's config, adds one dot per image, shows the first image, fills the
 * Bouns items and then clears its own schedule. Pressing and releasing on the image compares
 * pointer x positions to step pageCount, which both SetTexture and SetPointSpriteName read. Remove
 * destroys the dots and the Bouns buttons, so the next Init does not stack a second set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 目标界面第三页
/// </summary>
public class TargetLevelPageThree : MonoBehaviour
{

    /// <summary>
    /// 获取组件
    /// </summary>
    void Awake()
    {
        grid = CommonUtil.GetComponent<UIGrid>(transform, "point");
        tex = CommonUtil.GetComponent<UITexture>(transform, "Texture");
        bouns = transform.Find("Bouns");
        lingqu = transform.Find("lingqu");
        image = transform.Find("changeImage");
        label_Rule = CommonUtil.GetComponent<UILabel>(transform, "Label/Label_Rule");

        // Claim clicks go straight to the controller; this page only reflects the claim state
        // through SetButton.
        UIEventListener.Get(lingqu.gameObject).onClick = TargetLevelController.Instance.LingQu;
        UIEventListener.Get(image.gameObject).onPress = OnPressClick;
        // The page starts hidden; TargetLevelSystem activates it when the selected entry's
        // OpenType maps to page3.
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 界面初始化
    /// </summary>
    public void Init(int id)
    {
        this.id = id;
        grid.GetChildList().Clear();
        SetInterval.Start(UpdateRemainingTime, 0.1f, true);
    }

    /// <summary>
    /// 界面卸载
    /// </summary>
    public void Remove()
    {
        foreach (Transform item in grid.GetChildList())
        {
            Destroy(item.gameObject);
        }
        UIButton[] children = bouns.GetComponentsInChildren<UIButton>();
        foreach (UIButton child in children)
        {
            Destroy(child.gameObject);
        }
        SetInterval.Clear(UpdateRemainingTime);
    }

    /// <summary>
    /// 状态更新
    /// </summary>
    private void UpdateRemainingTime()
    {
        TargetLevelConf conf = SingletonInstance<ConfigManager>.Instance.TargetLevelConfDictionary[id];

        if (conf != null)
        {
            list = conf.Image;
            // The view always restarts at the first image, which matches the first dot below being
            // given the current-page sprite.
            pageCount = 0;
            for (int i = 0; i < conf.Image.Count; i++)
            {
                GameObject childGameObject = Main.Instance.StartLoadGrid("targetPoint");
                if (i == 0)
                {
                    childGameObject.GetComponent<UISprite>().spriteName = "porn";
                }
                childGameObject.transform.localPosition = new Vector3(0, 0, 0);
                childGameObject.transform.localScale = new Vector3(1, 1, 1);
                grid.AddChild(childGameObject.transform);
            }
            SetTexture(list[pageCount]);
        }
        grid.Reposition();
        grid.repositionNow = true;
        SetPointSpriteName();
        FactionItemBouns.Instance.ReMoveBounsDirt(FactionBounsEnum.FACTION_TYPE_9);
        FactionItemBouns.Instance.AddBounsDirt(FactionBounsEnum.FACTION_TYPE_9, conf.Bouns);
        FactionItemBouns.Instance.ShowItem(FactionBounsEnum.FACTION_TYPE_9, bouns, 0);
        // Clearing its own SetInterval registration ends the schedule that Init started, after
        // this single pass.
        SetInterval.Clear(UpdateRemainingTime);
    }

    /// <summary>
    /// 设置背景图片
    /// </summary>
    public void SetTexture(int iconId)
    {
        // The texture is assigned in the load callback, not by the time this method returns.
        TextureLoader.Load(AssetUtil.GetItemIconUrl(iconId), delegate(Texture2D texture)
        {
            tex.mainTexture = texture;
        });

    }

    /// <summary>
    /// 图片点击事件
    /// </summary>
    public void OnPressClick(GameObject go, bool isPress)
    {
        //按下上一张
        if (isPress)
        {
            // Records the press position; the release branch compares against it to choose a
            // direction.
            mouseX = Input.mousePosition.x;
        }
        else
        {
            //按下的位置小于放开的位置
            if (mouseX < Input.mousePosition.x)
            {
                // Releasing to the right of the press goes back one image, and pageCount is
                // clamped at 0. With pageCount 0, the decrement gives -1, which becomes 0, and the
                // first image is loaded again.
                pageCount--;
                if (pageCount <= 0)
                {
                    pageCount = 0;
                }
                SetTexture(list[pageCount]);
                SetPointSpriteName();
            }
            else if (mouseX > Input.mousePosition.x)
            {
                // Releasing to the left goes forward. With 3 images and pageCount 2, the increment
                // gives 3, which is clamped back to 2. An equal release position changes nothing.
                pageCount++;
                if (pageCount >= list.Count)
                {
                    pageCount = list.Count - 1;
                }
                SetTexture(list[pageCount]);
                SetPointSpriteName();
            }
        }
    }

    /// <summary>
    /// 设置点的状态
    /// </summary>
    public void SetPointSpriteName()
    {

        for (int i = 0; i < grid.GetChildList().Count; i++)
        {
            // Every dot is reset first, so only the one at pageCount ends up with the current-page
            // sprite.
            grid.GetChild(i).GetComponent<UISprite>().spriteName = "poln";
        }
        grid.GetChild(pageCount).GetComponent<UISprite>().spriteName = "porn";
    }

    /// <summary>
    /// 设置领取按钮
    /// </summary>
    public void SetButton(int state)
    {
        TargetLevelController.targetLevelSys.SetButton(state, lingqu);
    }

    private UITexture tex;
    private Transform bouns;
    private Transform lingqu;
    private UIGrid grid;
    private UILabel label_Rule;
    private float mouseX;
    private Transform image;
    private int pageCount;
    private List<int> list;
    private int id;
}
