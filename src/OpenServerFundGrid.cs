/*
 * Shows one reward row for either the open-server fund or the all-people welfare list. Setting
 * Info picks the row's config by type, sets its name, looks up its rewards in the static config
 * dictionaries and sets State. State controls which button shows, the grey look, the red point and
 * the status text. Reward icons are pooled in rewardList and reused across Info changes. The claim
 * button sends a reward request built from the row's type and config index.
 */
using UnityEngine;
using System.Collections.Generic;

public class OpenServerFundGrid : MonoBehaviour
{
    private UILabel nameTxt;
    private Vector3 nameTxtPos;
    private UIGrid itemGrid;
    private UIButton goBtn;
    private UIButton getBtn;
    private UILabel stateTxt;

    private int state; //0 未达成  1可领取  2已领取
    private OpenServerFundGridInfo info;
    /// <summary>
    /// Pool of reward icons, which only grows. showItemList hides the surplus instead of destroying
    /// it.
    /// </summary>
    private List<ItemGrid> rewardList = new List<ItemGrid>();

    public static OpenServerFundGrid GetOpenServerFundGrid()
    {
        GameObject obj = Main.Instance.StartLoadGrid("OpenServerFundGrid");
        obj.AddComponent<OpenServerFundGrid>();
        return obj.GetComponent<OpenServerFundGrid>();
    }

    public void Awake()
    {
        nameTxt = transform.Find("nameTxt").GetComponent<UILabel>();
        // The label's initial local position is captured when the row wakes.
        nameTxtPos = nameTxt.transform.localPosition;
        itemGrid = transform.Find("itemGrid").GetComponent<UIGrid>();
        goBtn = transform.Find("goBtn").GetComponent<UIButton>();
        getBtn = transform.Find("getBtn").GetComponent<UIButton>();
        stateTxt = transform.Find("stateTxt").GetComponent<UILabel>();

        UIEventListener.Get(getBtn.gameObject).onClick = onClickGetReward;
    }

    public int State
    {
        get { return state; }
        set
        {
            state = value;
            // Any existing red point is removed before state 1 adds one again, so repeated sets
            // never stack two.
            Destroy(getBtn.gameObject.GetComponent<RedPoint>());
            // Only the claimable state shows the get button. States 0 and 2 show the greyed go
            // button and grey status text instead.
            getBtn.gameObject.SetActive(state == 1);
            goBtn.gameObject.SetActive(state != 1);
            NguiUtil.SetGrey(goBtn.gameObject, state != 1);
            NguiUtil.SetGrey(stateTxt.gameObject, state != 1);

            if (state == 1)//红点
            {
                getBtn.gameObject.AddComponent<RedPoint>();
            }

            switch (state)
            {
                case 0:
                    stateTxt.text = LanguageXml.GetLanguage("未达成");
                    break;
                case 1:
                    stateTxt.text = LanguageXml.GetLanguage("领 取");
                    break;
                case 2:
                    stateTxt.text = LanguageXml.GetLanguage("已领取");
                    break;
            }
        }
    }

    public OpenServerFundGridInfo Info
    {
        get { return info; }
        set
        {
            info = value;
            // A null Info hides the whole row instead of clearing its contents.
            if (info != null)
            {
                State = info.state;
                switch (info.type)
                {
                    case OpenServerFundType.openServerFundPage:
                        nameTxt.text = info.openServerFundConf.describe;
                        // The rewards come from the static dictionary keyed by the row config's
                        // index. The dictionary indexer throws if that index is missing.
                        OpenServerFundConf conf = OpenServerFundXml.staticFundConfDict[info.openServerFundConf.index];
                        showItemList(conf.rewardList);
                        break;
                    case OpenServerFundType.allPeopleWelfare:
                        nameTxt.text = info.openServerWelfareConf.describe;
                        OpenServerWelfareConf conf2 = OpenServerFundXml.staticWelfareConfDict[info.openServerWelfareConf.index];
                        showItemList(conf2.rewardList);
                        break;
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    private void showItemList(List<ItemInfo> list)
    {
        // Existing icons are reused first, and new ones are made at 0.7 of their scale and wired
        // for tips. For example, a pool of 5 and a list of 3 reuses three icons and hides the
        // other two.
        for (int i = 0; i < list.Count; i++)
        {
            if (rewardList.Count > i)
            {
                rewardList[i].Info = list[i];
                rewardList[i].gameObject.SetActive(true);
            }
            else
            {
                ItemGrid item = ItemGrid.GetItemGrid();
                item.transform.localScale *= 0.7f;
                item.Info = list[i];
                itemGrid.AddChild(item.transform);
                rewardList.Add(item);
                UIEventListener.Get(item.gameObject).onClick = onClickItem;
            }
        }

        if (rewardList.Count > list.Count)
        {
            for (int i = list.Count; i < rewardList.Count; i++)
            {
                rewardList[i].gameObject.SetActive(false);
            }
        }
    }

    //列表中道具被按下
    private void onClickItem(GameObject obj)
    {
        ItemGrid data = obj.GetComponent<ItemGrid>();
        // Icons with no item id, zero or less, show no tip.
        if (data.ItemID > 0)
        {
            ItemTips.Show(data.ItemID, null);
        }
    }

    private void onClickGetReward(GameObject obj)
    {
        ProtoMsg.stReqGetInvestReward_CS msg = new ProtoMsg.stReqGetInvestReward_CS();
        switch (Info.type)
        {
            case OpenServerFundType.openServerFundPage:
                // The request's type is the enum value plus one. The same rule is used for both
                // row kinds.
                msg.ftype = (uint)Info.type + 1;
                msg.index = (uint)Info.openServerFundConf.index;
                break;
            case OpenServerFundType.allPeopleWelfare:
                msg.ftype = (uint)Info.type + 1;
                msg.index = (uint)Info.openServerWelfareConf.index;
                break;
        }
        ProtoManager.Send(msg);
    }
}
