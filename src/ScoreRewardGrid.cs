/*
 * Shows one reward tier on the trial panel. Setting Data fills the item icon and score label and
 * sets the grey look and particle from the tier state, where 0 is not reached, 1 is claimable and
 * 2 is claimed. Clicking the icon sends a claim request only when the trial is passed and the tier
 * is claimable, and shows item tips otherwise. After a claim reply, UpdateState shows the item
 * alert and marks the tier claimed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreRewardGrid : MonoBehaviour 
{
    private ItemGrid itemGrid;
    private UILabel itemNumTxt;
    private TrialRewardModel data;
    private ItemInfo itemInfo;
    private NguiParticle particle;

    private void Awake()
    {
        itemNumTxt = transform.Find("itemNumTxt").gameObject.GetComponent<UILabel>();
        itemGrid = ItemGrid.GetItemGrid(); 
        itemGrid.transform.parent = transform;
        itemGrid.transform.localPosition = new Vector3(-41, 57, 0);
        itemGrid.transform.localScale = new Vector3(0.48f, 0.48f, 0.48f);
        itemInfo = new ItemInfo(null);
        UIEventListener.Get(itemGrid.gameObject).onClick = ReqGetReward;
    }

    private void ReqGetReward(GameObject go)
    {
        // Data stays unset until the panel assigns it, so a click before then only shows a
        // message.
        if (data == null)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("网络连接异常，请重新打开界面！"), 1.5f);
            return;
        }

        if (!GangProxy.Instance.TrialModel.isPassed)
        {
            ItemTips.Show(data.itemId);
        }
        else if (data.state == 1)
        {
            GangProxy.Instance.ReqGetTrialReward(data.index);
        }
        else
        {
            ItemTips.Show(itemInfo.ID);
        }
    }

    private void AddOrDestroyParticle()
    {
        // Greyed while the tier is unreached or the trial is not passed; the particle is added
        // when the tier is claimable and the trial passed, and destroyed otherwise.
        NguiUtil.SetGrey(itemGrid.gameObject, data.state == 0 || !GangProxy.Instance.TrialModel.isPassed);

        if (data.state == 1 && GangProxy.Instance.TrialModel.isPassed)
        {
            particle = NguiParticle.GetParticle("10001240");
            particle.transform.parent = transform;
            particle.transform.localPosition = new Vector3(0, 17, 0);
        }
        else if (particle != null)
        {
            Destroy(particle.gameObject);
        }
    }

    public void UpdateState()
    {
        List<ItemInfo> itemInfoList = new List<ItemInfo>();
        itemInfoList.Add(itemInfo);
        ItemAlert.Show(itemInfoList);

        data.state = 2;
        AddOrDestroyParticle();
    }

    public TrialRewardModel Data
    {
        get
        {
            return data;
        }
        set
        {
            data = value;

            itemInfo.ID = value.itemId;
            itemInfo.Count = value.itemNum;
            itemGrid.Info = itemInfo;

            itemNumTxt.text = value.score.ToString();
            AddOrDestroyParticle();
        }
    }
}
