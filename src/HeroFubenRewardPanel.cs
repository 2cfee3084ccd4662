/*
 * Lists the accumulated trial rewards. OnShow subscribes to the proxy event and then requests the
 * model. The handler stores the reply and rebuilds the item grid and the gold and exp labels on
 * the next frame. OnHide removes the subscription.
 */
using UnityEngine;

public class HeroFubenRewardPanel : AppModule
{

    private Transform grid;

    private HeroFubenTotalRewardModel _rewardModel;

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);

        grid = transform.Find("scroll/grid");

        transform.Find("Name/Title").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("累计奖励");
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The listener is added before the request so that the reply event can be handled.
        HeroFubenProxy.AddEventListener("HeroFubenTotalRewardModel", OnGetRewardModel);
        SingletonInstance<HeroFubenProxy>.Instance.RequestTotalRewardModel();
    }

    protected override void OnHide()
    {
        base.OnHide();
        HeroFubenProxy.RemoveEventListener("HeroFubenTotalRewardModel", OnGetRewardModel);
    }

    private void OnGetRewardModel(BaseEvent e)
    {
        HeroFubenEvent evt = (HeroFubenEvent)e;
        _rewardModel = (HeroFubenTotalRewardModel)evt.data;
        // The rebuild is deferred to the next frame rather than run inside the event handler.
        Main.RunInNextFrame(UpdateView);
    }


    private void UpdateView()
    {
        // DestroyImmediate detaches the child at once, so childCount falls each pass. Destroy is
        // deferred to the end of the frame and would leave this loop spinning.
        while (grid.childCount > 0)
        {
            DestroyImmediate(grid.GetChild(0).gameObject);
        }

        for (int i = 0; i < _rewardModel.rewardList.Count; i ++)
        {
            ItemSimpleInfo info = _rewardModel.rewardList[i];
            ItemGrid itemGrid = ItemGrid.GetItemGrid();
            itemGrid.transform.parent = grid;
            itemGrid.ItemID = info.ID;
            itemGrid.Label = info.Count.ToString();
            itemGrid.Select = false;
            UIEventListener.Get(itemGrid.gameObject).onClick = OnClickMaterial;
        }

        // Reposition lays out the newly added items.
        grid.gameObject.GetComponent<UIGrid>().Reposition();

        // The children "1" and "2" hold the gold and exp totals.
        transform.Find("1/Label").gameObject.GetComponent<UILabel>().text = _rewardModel.gold.ToString();
        transform.Find("2/Label").gameObject.GetComponent<UILabel>().text = _rewardModel.exp.ToString();
    }

    private void OnClickMaterial(GameObject obj)
    {
        ItemGrid itemGrid = obj.GetComponent<ItemGrid>();
        ItemTips.Show(itemGrid.ItemID);
    }
}
