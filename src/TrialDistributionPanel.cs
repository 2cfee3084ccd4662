/*
 * Lets a ranked member distribute reward packs from a trial to other members. OnShow sorts the
 * incoming slUser list, writes a rank onto each member, builds one clickable TrialMemberGrid row
 * per member and one item grid per pack. Clicking a row makes it selectDistributionGrid.
 * ReqDistributionReward checks the viewer's guild job and the selected member before sending a
 * request. The reply event, listened for only between OnShow and OnHide, records the pack on that
 * member's row and lowers the selected pack's count. DiscontributionModel is the parsed form of
 * that reply.
 */
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class TrialDistributionPanel : DistributionRewardPanel
{
    /// <summary>
    /// Three name labels sit under the item grids; index is the next free label and is reset only
    /// in OnAwake.
    /// </summary>
    List<UILabel> nameTxtList;
    int index;
    protected override void OnAwake()
    {
        nameTxtList = new List<UILabel>();
        index = 0;
        // The labels are found as nameGrid/nameTxt0 to nameTxt2, in that order.
        for (int i = 0; i < 3; i++)
        {
            nameTxtList.Add(transform.Find("nameGrid/nameTxt" + i).gameObject.GetComponent<UILabel>());
        }
        base.OnAwake();
    }

    /// <summary>
    /// Fills the panel's fixed headings and button text with localized strings.
    /// </summary>
    protected override void Init()
    {
        transform.Find("Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派试炼");
        transform.Find("Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("请选择要分配礼包的成员");
        transform.Find("Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("请选择要分配的礼包");
        transform.Find("Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("上期排名[FFD22A]前十[-]的门派可得礼包奖励可由掌门或长老分配");
        transform.Find("labelSprite/Label0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("排名");
        transform.Find("labelSprite/Label1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("玩家");
        transform.Find("labelSprite/Label2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("上期总分");
        transform.Find("labelSprite/Label3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("参战次数");
        transform.Find("labelSprite/Label4").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("历史贡献");
        transform.Find("labelSprite/Label5").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("分配礼包");
        transform.Find("disctributionBtn/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("分配");
    }

    protected override void OnShow()
    {
        // The data passed to Show must be an slItemList; nothing here handles another type or
        // null.
        slItemList info = data as slItemList;
        // Members are sorted descending on gx, then num, then pt_sum, so the member with the largest gx
        // receives rank 1.
        info.userlist.Sort((a, b) => SortList(b, a));
        uint rank = 0;
        foreach (var item in info.userlist)
        {
            // Rank is written back onto each slUser so that TrialMemberGrid.Data can show it; with
            // members of gx 5, 9 and 2 the ranks become 2, 1 and 3.
            rank++;
            item.rank = rank;
            // The drag component lets a drag that starts on a row scroll scrolView. On an active
            // object, AddComponent runs TrialMemberGrid.Awake at once, so its labels exist before
            // the Data setter writes to them.
            GameObject go = Main.Instance.StartLoadGrid("TrialMemberGrid");
            go.AddComponent<UIDragScrollView>().scrollView = scrolView;
            TrialMemberGrid grid = go.AddComponent<TrialMemberGrid>();
            grid.Data = item;
            NguiUtil.BringToTop(listGrid.gameObject, go);
            UIEventListener.Get(go).onClick = SelectTrialMemberGrid;
            listGrid.AddChild(grid.transform);
        }

        // Each pack also takes the next name label through the CreateItemGrid below.
        foreach (var item in info.itemlist)
        {
            CreateItemGrid(item.itemid, item.itemnum);
        }

        // The no-members hint shows only for an empty member list.
        noTipTxt.SetActive(info.userlist.Count == 0);

        // Added on every show and removed in OnHide, so only one listener is active while the
        // panel is open.
        GangProxy.Instance.AddEventListener("BACK_TRIAL_DISTRIBUTION_REWARD", OnBackTrialDistributionRreward);
    }

    protected override void OnHide()
    {
        GangProxy.Instance.RemoveEventListener("BACK_TRIAL_DISTRIBUTION_REWARD", OnBackTrialDistributionRreward);
        base.OnHide();
    }

    /// <summary>
    /// Builds the base item grid, then writes the item's name, coloured by its quality from the
    /// item config, into the next label.
    /// </summary>
    protected virtual void CreateItemGrid(uint itemId, uint count)
    {
        base.CreateItemGrid(itemId, count);
        ItemConf itemConf = ConfigManager.Instance.itemConfMap[(int)itemId];
        nameTxtList[index].text = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
        index++;
    }

    //点击分配
    protected override void ReqDistributionReward()
    {
        // Jobs are compared as numbers, so any job value at or above GANG_ENDER may distribute. A
        // selected row and a selected pack are assumed to exist.
        if (Global.ActorInfo.GuildJob >= (uint)GangManager.GangJobType.GANG_ENDER)
        {
            slUser user = ((TrialMemberGrid)selectDistributionGrid).Data;
            // An itemid of 0 means the member has no pack yet. Any other value blocks the request
            // and shows a short pop-up.
            if (user.itemid == 0)
            {
                GangProxy.Instance.ReqDistributionReward(user.userid, selectItem.Info.ID);
            }
            else
            {
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该玩家已获得礼包，无法分配！"), 1.5f);
            }
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("只有长老和掌门才能分配奖励！"), 1.5f);
        }
    }

    /// <summary>
    /// The reply is applied to the row and pack selected now. Assigning Data again makes the row's
    /// setter redraw its gift label.
    /// </summary>
    void OnBackTrialDistributionRreward(BaseEvent be)
    {
        DiscontributionModel model = ((GangEvent)be).Data as DiscontributionModel;
        TrialMemberGrid grid = (TrialMemberGrid)selectDistributionGrid;
        grid.Data.itemid = model.itemId;
        (selectDistributionGrid as TrialMemberGrid).Data = grid.Data;
        ItemInfo itemInfo = selectItem.Info;
        // The count is lowered on a local ItemInfo and then written back through the Info setter.
        itemInfo.Count--;
        selectItem.Info = itemInfo;
    }

    //选择一个成员准备分配
    void SelectTrialMemberGrid(GameObject go)
    {
        // Only one row is highlighted: the previous selection is cleared before the new one is
        // marked.
        TrialMemberGrid grid = go.GetComponent<TrialMemberGrid>();
        if (selectDistributionGrid != null)
        {
            ((TrialMemberGrid)selectDistributionGrid).IsSelect = false;
        }
        selectDistributionGrid = grid;
        grid.IsSelect = true;
    }

    /// <summary>
    /// Compares gx, then num, then pt_sum, and returns 1 when info1 is larger. For example, gx 4
    /// and num 3 against gx 4 and num 1 returns 1.
    /// </summary>
    int SortList(slUser info1, slUser info2)
    {
        if (info1.gx > info2.gx)
        {
            return 1;
        }
        if (info1.gx < info2.gx)
        {
            return -1;
        }
        if (info1.num > info2.num)
        {
            return 1;
        }
        if (info1.num < info2.num)
        {
            return -1;
        }
        if (info1.pt_sum > info2.pt_sum)
        {
            return 1;
        }
        if (info1.pt_sum < info2.pt_sum)
        {
            return -1;
        }
        // Equal members return 0.
        return 0;
    }
}

/// <summary>
/// One member row. Awake binds its labels, the Data setter renders an slUser into them, and
/// IsSelect shows or hides the highlight child.
/// </summary>
class TrialMemberGrid : MonoBehaviour
{
    GameObject select;
    UILabel rankTxt;
    UILabel nameTxt;
    UILabel totalScoreTxt;
    UILabel fightTxt;
    UILabel lastScoreTxt;
    UILabel giftTxt;

    bool isSelect;
    public bool IsSelect
    {
        get
        {
            return isSelect;
        }
        set
        {
            // The select child's visibility follows the flag.
            isSelect = value;
            select.SetActive(value);
        }
    }

    slUser data;
    public slUser Data
    {
        get
        {
            return data;
        }
        // Every label is redrawn from value. The gift label shows a localized unassigned text for
        // itemid 0, and otherwise the item's name coloured by quality.
        set
        {
            data = value;
            rankTxt.text = value.rank.ToString();
            nameTxt.text = value.name;
            totalScoreTxt.text = value.gx.ToString();
            fightTxt.text = value.num + LanguageXml.GetLanguage("次");
            lastScoreTxt.text = value.pt_sum.ToString();
            if (value.itemid == 0)
            {
                giftTxt.text = LanguageXml.GetLanguage("未分配");
            }
            else
            {
                ItemConf itemConf = ConfigManager.Instance.itemConfMap[(int)value.itemid];
                giftTxt.text = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
            }
        }
    }

    void Awake()
    {
        rankTxt = transform.Find("rankTxt").gameObject.GetComponent<UILabel>();
        nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        totalScoreTxt = transform.Find("totalScoreTxt").gameObject.GetComponent<UILabel>();
        fightTxt = transform.Find("fightTxt").gameObject.GetComponent<UILabel>();
        lastScoreTxt = transform.Find("lastScoreTxt").gameObject.GetComponent<UILabel>();
        giftTxt = transform.Find("giftTxt").gameObject.GetComponent<UILabel>();
        select = transform.Find("select").gameObject;
        // A new row starts with its highlight hidden.
        IsSelect = false;
    }
}

/// <summary>
/// Holds the distribution reply, read from a ByteArray in a fixed order: a ulong user id, a uint
/// item id, then one status byte.
/// </summary>
public class DiscontributionModel
{
    public ulong userId;
    public uint itemId;
    public bool isSuccess;
    public DiscontributionModel(ByteArray byteArray)
    {
        userId = byteArray.ReadUnsignedLong();
        itemId = byteArray.ReadUnsignedInt();
        // A status byte of 0 means success; any other value means failure.
        isSuccess = byteArray.ReadUnsignedByte() == 0;
    }
}
