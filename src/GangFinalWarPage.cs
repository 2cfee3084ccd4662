/*
 * Shows the last three bracket rounds of the gang battle and the reward box, and lets a player
 * whose GuildJob is 3 open reward distribution and its record. The constructor loads the page
 * prefab and attaches a GangVsGrid to every bracket slot. Show subscribes to three
 * FactionBattleManager events and requests the reward, and Hide unsubscribes them.
 * OnUpdateFinalVsInfo routes each round to its slots and keeps the history list, RetFinalReward
 * fills the reward icons, and RetDistributionReward lowers a count after each handout. The two
 * button handlers only open other panels with the data those handlers stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GangFinalWarPage
{
    private Transform transform;

    private GameObject gangLeaderBtn;
    private GameObject recordBtn;
    private UITexture championIconTexture;
    private UILabel championNameTxt;
    private UIGrid itemGrid;

    private const int GROUP2 = 2;

    /// <summary>
    /// Final-round slots, one per side, each filled from the first guild of that side's first
    /// group.
    /// </summary>
    private GangVsGrid leftGVG;
    private GangVsGrid rightGVG;
    /// <summary>
    /// 8-to-4 slots keyed by group number: left holds groups 1 and 2, right holds 3 and 4, each
    /// with two slots.
    /// </summary>
    private Dictionary<uint, List<GangVsGrid>> leftDic2;
    private Dictionary<uint, List<GangVsGrid>> rightDic2;
    /// <summary>
    /// 4-to-2 slots, two per side.
    /// </summary>
    private List<GangVsGrid> leftList1;
    private List<GangVsGrid> rightList1;
    /// <summary>
    /// Last reward reply, which GangLeaderDistribution passes on unchanged.
    /// </summary>
    private ProtoMsg.stRetGBRewUI_SC rewardInfo;
    /// <summary>
    /// History from the last bracket update; it stays null until one arrives, and
    /// DistributionRecord treats that as having no record.
    /// </summary>
    private List<ProtoMsg.stGBRewHistoryInfo> recordList;

    public GangFinalWarPage(Transform parent)
    {
        GameObject go = Main.Instance.StartLoadGrid("GangFinalWarPage");
        transform = go.transform;
        transform.parent = parent;
        transform.localPosition = Vector3.zero;
        NguiUtil.BringToTop(parent.gameObject, go);

        itemGrid = transform.Find("reward/itemGrid").gameObject.GetComponent<UIGrid>();
        championIconTexture = transform.Find("championIconTexture").gameObject.GetComponent<UITexture>();
        championNameTxt = transform.Find("championNameTxt").gameObject.GetComponent<UILabel>();
        // The placeholder text stays until SetChampionName gets a guild whose win is 1.
        championNameTxt.text = LanguageXml.GetLanguage("虚位以待");
        gangLeaderBtn = transform.Find("gangLeaderBtn").gameObject;
        recordBtn = transform.Find("recordBtn").gameObject;
        // Both buttons are shown and given click handlers only when GuildJob is 3; otherwise they
        // stay hidden with no handler.
        bool isLeader = Global.ActorInfo.GuildJob == 3;
        gangLeaderBtn.SetActive(isLeader);
        recordBtn.SetActive(isLeader);
        if (isLeader)
        {
            UIEventListener.Get(gangLeaderBtn).onClick = GangLeaderDistribution;
            UIEventListener.Get(recordBtn).onClick = DistributionRecord;
        }

        leftList1 = new List<GangVsGrid>();
        rightList1 = new List<GangVsGrid>();

        go = transform.Find("left0/vsInfoSprite0").gameObject;
        leftGVG = go.AddComponent<GangVsGrid>();
        go = transform.Find("right0/vsInfoSprite0").gameObject;
        rightGVG = go.AddComponent<GangVsGrid>();

        // The loop index is the path suffix, so vsInfoSprite0 and vsInfoSprite1 must exist under
        // left1 and right1; Find returns null for a missing child and .gameObject then throws.
        for (int i = 0; i < 2; i++)
        {
            go = transform.Find("left1/vsInfoSprite" + i).gameObject;
            leftList1.Add(go.AddComponent<GangVsGrid>());
            go = transform.Find("right1/vsInfoSprite" + i).gameObject;
            rightList1.Add(go.AddComponent<GangVsGrid>());
        }

        leftDic2 = new Dictionary<uint, List<GangVsGrid>>();
        rightDic2 = new Dictionary<uint, List<GangVsGrid>>();

        // Iteration i builds left group i and right group i+2: i=1 gives group1 and group3, and
        // i=2 gives group2 and group4. UpdateGroupInfo looks these keys up by the group field it
        // receives.
        for (int i = 1; i <= 2; i++)
        {
            List<GangVsGrid> gvgList = new List<GangVsGrid>();
            uint g = (uint)i;
            for (int j = 0; j < 2; j++)
            {
                go = transform.Find("left2/group" + g + "/vsInfoSprite" + j).gameObject;
                gvgList.Add(go.AddComponent<GangVsGrid>());
            }
            leftDic2.Add(g, gvgList);
            gvgList = new List<GangVsGrid>();
            g = (uint)(i + 2);
            for (int j = 0; j < 2; j++)
            {
                go = transform.Find("right2/group" + g + "/vsInfoSprite" + j).gameObject;
                gvgList.Add(go.AddComponent<GangVsGrid>());
            }
            rightDic2.Add(g, gvgList);
        }

        transform.Find("gangLeaderBtn/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门主分配");
        transform.Find("recordBtn/UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("分配记录");
        transform.Find("reward/UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得奖励");
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        // The listeners are added before ReqFinalReward so the reply has a handler; no request for
        // the vs-info event is sent here.
        FactionBattleManager.Instance.AddEventListener("UPDATE_FINAL_VS_INFO", OnUpdateFinalVsInfo);
        FactionBattleManager.Instance.AddEventListener("UPDATE_FINAL_REWARD", RetFinalReward);
        FactionBattleManager.Instance.AddEventListener("UPDATE_DISTRIBUTION_REWARD", RetDistributionReward);
        FactionBattleManager.Instance.ReqFinalReward();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
        FactionBattleManager.Instance.RemoveEventListener("UPDATE_FINAL_VS_INFO", OnUpdateFinalVsInfo);
        FactionBattleManager.Instance.RemoveEventListener("UPDATE_DISTRIBUTION_REWARD", RetDistributionReward);
        FactionBattleManager.Instance.RemoveEventListener("UPDATE_FINAL_REWARD", RetFinalReward);
    }

    private void ShowItemInfo(GameObject go)
    {
        ItemTips.Show(go.GetComponent<ItemGrid>().Info.ID);
    }

    /// <summary>
    /// Opens the distribution panel only after a reward reply with at least one item; otherwise it
    /// shows a popup for 1.5 seconds.
    /// </summary>
    private void GangLeaderDistribution(GameObject go)
    {
        if (rewardInfo == null || rewardInfo.item_list.Count == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("未获得奖励，无法进行分配！"), 1.5f);
            return;
        }

        ModuleManager.Show(ModuleEnum.UI_DISTRIBUTION_REWARD_PANEL, rewardInfo);
    }

    /// <summary>
    /// Null or empty history gives a popup instead of the record panel.
    /// </summary>
    private void DistributionRecord(GameObject go)
    {
        if (recordList == null || recordList.Count == 0)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("暂无分配记录！"), 1.5f);
            return;
        }

        ModuleManager.Show(ModuleEnum.UI_DISTRIBUTION_RECORD_PANEL, recordList);
    }

    /// <summary>
    /// Replaces rewardInfo on every reply but fills the grid only while it has no children. Later
    /// replies therefore change what GangLeaderDistribution sends without redrawing the icons.
    /// </summary>
    private void RetFinalReward(BaseEvent be)
    {
        rewardInfo = (be as GangWarEvent).Data as ProtoMsg.stRetGBRewUI_SC;
        if (itemGrid.GetChildList().Count == 0)
        {
            // With an empty server list the grid shows the configured GangWarXml reward list
            // instead. With items, it shows the server's type_id and num cast to int.
            if (rewardInfo.item_list.Count == 0)
            {
                foreach (ItemInfo info in GangWarXml.Instance.RewardList)
                {
                    AddItemGrid(info.ID, info.Count);
                }
            }
            else
            {
                foreach (ProtoMsg.stItemBaseInfo info in rewardInfo.item_list)
                {
                    AddItemGrid((int)info.type_id, (int)info.num);
                }
            }
        }
    }

    /// <summary>
    /// Builds one reward icon at 0.7 scale under itemGrid and raises it to the page's depth;
    /// clicking the icon shows tips for its item ID.
    /// </summary>
    private void AddItemGrid(int itemId, int num)
    {
        ItemInfo info = new ItemInfo(null);
        info.ID = itemId;
        info.Count = num;
        ItemGrid itemGrid = ItemGrid.GetItemGrid();
        itemGrid.Info = info;
        itemGrid.transform.localScale *= 0.7f;
        this.itemGrid.AddChild(itemGrid.transform);
        NguiUtil.BringToTop(transform.gameObject, itemGrid.gameObject);
        UIEventListener.Get(itemGrid.gameObject).onClick = ShowItemInfo;
    }

    /// <summary>
    /// When ret is 0, takes one off the first icon whose ID matches item_type and whose count is
    /// still positive, and the break limits this to one icon per reply. Example: two icons of that
    /// type with counts 0 and 2 end up at 0 and 1.
    /// </summary>
    private void RetDistributionReward(BaseEvent be)
    {
        ProtoMsg.stRetGBRewAllot_SC reward = (be as GangWarEvent).Data as ProtoMsg.stRetGBRewAllot_SC;
        if (reward.ret == 0)
        {
            ItemGrid grid;
            foreach (Transform tran in this.itemGrid.GetChildList())
            {
                grid = tran.gameObject.GetComponent<ItemGrid>();
                if (grid.Info.ID == reward.item_type && grid.Info.Count > 0)
                {
                    --grid.Info.Count;
                    // Reassigning Info runs its setter again after the in-place decrement.
                    grid.Info = grid.Info;
                    break;
                }
            }
        }
    }

    private void OnUpdateFinalVsInfo(BaseEvent be)
    {
        ProtoMsg.stRetGBFinal_SC protocolData = (be as GangWarEvent).Data as ProtoMsg.stRetGBFinal_SC;

        // An empty win_logo leaves the champion texture as it was.
        if (protocolData.win_logo != string.Empty)
        {
            GangLogo.DrawLogoWithTexture(championIconTexture, protocolData.win_logo);
        }

        // Stored for the record button even when the list is empty.
        recordList = protocolData.history_list;

        int count;
        foreach (ProtoMsg.stGBTreeInfo treeInfo in protocolData.tree_info)
        {
            if (treeInfo.root == GangVsInfoType.VS_8_TO_4)
            {
                UpdateGroupInfo(leftDic2, treeInfo.left_group_list);
                UpdateGroupInfo(rightDic2, treeInfo.right_group_list);
            }
            else if (treeInfo.root == GangVsInfoType.VS_4_TO_2)
            {
                // Each group writes the same two slots, so when a side has several groups only the
                // last one shows. A missing guild sets its slot to null.
                foreach (ProtoMsg.stGBGroupInfo groupInfo in treeInfo.left_group_list)
                {
                    count = groupInfo.guild_list.Count;
                    for (int i = 0; i < 2; i++)
                    {
                        leftList1[i].Data = i >= count ? null : groupInfo.guild_list[i];
                    }
                }

                foreach (ProtoMsg.stGBGroupInfo groupInfo in treeInfo.right_group_list)
                {
                    count = groupInfo.guild_list.Count;
                    for (int i = 0; i < 2; i++)
                    {
                        rightList1[i].Data = i >= count ? null : groupInfo.guild_list[i];
                    }
                }
            }
            else if (treeInfo.root == GangVsInfoType.VS_2_TO_1)
            {
                // Null when the side has no group or its first group has no guild, and a null
                // clears that slot.
                ProtoMsg.stGBGuildInfo guildInfo = treeInfo.left_group_list.Count == 0 || treeInfo.left_group_list[0].guild_list.Count == 0 ? null : treeInfo.left_group_list[0].guild_list[0];
                leftGVG.Data = guildInfo;
                SetChampionName(guildInfo);

                guildInfo = treeInfo.right_group_list.Count == 0 || treeInfo.right_group_list[0].guild_list.Count == 0 ? null : treeInfo.right_group_list[0].guild_list[0];
                rightGVG.Data = guildInfo;
                // Right is checked after left, so if both guilds have win 1 the label keeps the
                // right guild's name.
                SetChampionName(guildInfo);
            }
        }
    }

    /// <summary>
    /// Fills two slots for each group named in list and clears both slots of every group in dic
    /// that list leaves out. It works on a shallow copy so that removing found keys leaves the
    /// field dictionary whole. Example: dic {1,2} and a list holding group 2 with one guild give
    /// group 2 that guild and null, and group 1 null and null. A group number not in dic, or one
    /// listed twice, throws KeyNotFoundException at the lookup.
    /// </summary>
    private void UpdateGroupInfo(Dictionary<uint, List<GangVsGrid>> dic, List<ProtoMsg.stGBGroupInfo> list)
    {
        Dictionary<uint, List<GangVsGrid>> copyDic = new Dictionary<uint, List<GangVsGrid>>();
        foreach (KeyValuePair<uint, List<GangVsGrid>> kvp in dic)
        {
            copyDic.Add(kvp.Key, kvp.Value);
        }

        List<GangVsGrid> gvgList;
        int count;
        foreach (ProtoMsg.stGBGroupInfo groupInfo in list)
        {
            gvgList = copyDic[groupInfo.group];
            copyDic.Remove(groupInfo.group);
            count = groupInfo.guild_list.Count;
            for (int i = 0; i < 2; i++)
            {
                gvgList[i].Data = i >= count ? null : groupInfo.guild_list[i];
            }
        }

        foreach (KeyValuePair<uint, List<GangVsGrid>> kvp in copyDic)
        {
            for (int i = 0; i < 2; i++)
            {
                kvp.Value[i].Data = null;
            }
        }
    }

    /// <summary>
    /// Ignores null and losing guilds, so the label keeps its previous text.
    /// </summary>
    private void SetChampionName(ProtoMsg.stGBGuildInfo info)
    {
        if (info != null && info.win == 1)
        {
            championNameTxt.text = info.name;
        }
    }
}
