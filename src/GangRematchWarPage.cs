/*
 * Shows the early bracket rounds of the gang battle, 16-to-8 and 8-to-4, for both sides. The
 * constructor loads the prefab and attaches a GangVsGrid to each slot, grouped by side, round and
 * group number. Show and Hide add and remove a single listener. Each update event routes every
 * tree by its root to the matching pair of dictionaries. No request is sent on Show, so the slots
 * keep their prefab state until an update event arrives.
 */
using System.Collections.Generic;
using UnityEngine;

public class GangRematchWarPage
{
    private Transform transform;

    private const int GROUP4 = 4;
    private const int GROUP2 = 2;

    /// <summary>
    /// Dictionaries ending in 0 hold the 8-to-4 round and those ending in 1 the 16-to-8 round,
    /// keyed by group number with two slots per group.
    /// </summary>
    private Dictionary<uint, List<GangVsGrid>> leftDic0;
    private Dictionary<uint, List<GangVsGrid>> leftDic1;
    private Dictionary<uint, List<GangVsGrid>> rightDic0;
    private Dictionary<uint, List<GangVsGrid>> rightDic1;

    public GangRematchWarPage(Transform parent)
    {
        GameObject go = Main.Instance.StartLoadGrid("GangRematchWarPage");
        transform = go.transform;
        transform.parent = parent;
        transform.localPosition = Vector3.zero;
        NguiUtil.BringToTop(parent.gameObject, go);

        leftDic0 = new Dictionary<uint, List<GangVsGrid>>();
        leftDic1 = new Dictionary<uint, List<GangVsGrid>>();
        rightDic0 = new Dictionary<uint, List<GangVsGrid>>();
        rightDic1 = new Dictionary<uint, List<GangVsGrid>>();

        List<GangVsGrid> gvgList;
        uint g;
        // Odd groups go left and even groups go right: i=1 gives left group1 and right group2, and
        // i=4 gives left group7 and right group8.
        for (int i = 1; i <= 4; i++)
        {
            gvgList = new List<GangVsGrid>();
            g = (uint)(i * 2 - 1);
            for (int j = 0; j < 2; j++)
            {
                go = transform.Find("left1/group" + g + "/vsInfoSprite" + j).gameObject;
                gvgList.Add(go.AddComponent<GangVsGrid>());
            }
            leftDic1.Add(g, gvgList);
            g = (uint)(i * 2);
            gvgList = new List<GangVsGrid>();
            for (int j = 0; j < 2; j++)
            {
                go = transform.Find("right1/group" + g + "/vsInfoSprite" + j).gameObject;
                gvgList.Add(go.AddComponent<GangVsGrid>());
            }
            rightDic1.Add(g, gvgList);
        }

        // The 8-to-4 keys match the final page: left groups 1 and 2, right groups 3 and 4.
        for (int i = 1; i <= 2; i++)
        {
            gvgList = new List<GangVsGrid>();
            g = (uint)i;
            for (int j = 0; j < 2; j++)
            {
                go = transform.Find("left0/group" + g + "/vsInfoSprite" + j).gameObject;
                gvgList.Add(go.AddComponent<GangVsGrid>());
            }
            leftDic0.Add(g, gvgList);
            gvgList = new List<GangVsGrid>();
            g = (uint)(i + 2);
            for (int j = 0; j < 2; j++)
            {
                go = transform.Find("right0/group" + g + "/vsInfoSprite" + j).gameObject;
                gvgList.Add(go.AddComponent<GangVsGrid>());
            }
            rightDic0.Add(g, gvgList);
        }

        // Both sides share the same round captions.
        transform.Find("UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("16进8");
        transform.Find("UILabel_1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("16进8");
        transform.Find("UILabel_2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("8进4");
        transform.Find("UILabel_3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("8进4");
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);

        FactionBattleManager.Instance.AddEventListener("UPDATE_REMATCH_VS_INFO", OnUpdateRematchVsInfo);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);

        FactionBattleManager.Instance.RemoveEventListener("UPDATE_REMATCH_VS_INFO", OnUpdateRematchVsInfo);
    }

    private void OnUpdateRematchVsInfo(BaseEvent be)
    {
        // The payload is the tree list itself; roots other than the two handled here are skipped.
        List<ProtoMsg.stGBTreeInfo> protocolData = (be as GangWarEvent).Data as List<ProtoMsg.stGBTreeInfo>;
        foreach (ProtoMsg.stGBTreeInfo treeInfo in protocolData)
        {
            if (treeInfo.root == GangVsInfoType.VS_16_TO_8)
            {
                UpdateGroupInfo(leftDic1, treeInfo.left_group_list);
                UpdateGroupInfo(rightDic1, treeInfo.right_group_list);
            }
            else if (treeInfo.root == GangVsInfoType.VS_8_TO_4)
            {
                UpdateGroupInfo(leftDic0, treeInfo.left_group_list);
                UpdateGroupInfo(rightDic0, treeInfo.right_group_list);
            }
        }
    }

    /// <summary>
    /// Slots of groups named in list take up to two guilds, a missing guild becomes null, and every
    /// group left out of list is cleared; the shallow copy keeps dic whole. Example: rightDic1
    /// {2,4,6,8} with a list of groups 4 and 8 leaves groups 2 and 6 empty. An unknown or repeated
    /// group number throws KeyNotFoundException.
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
}
