/*
 * Builds one reward row in a privilege list from a row prefab. It sets the row's text from the
 * DpButtonValue, creates a DPButton on the receive child, registers it with the given
 * DPButtonManager and routes receive clicks to it. The reward items for the row's type and value
 * are shown under the bouns child.
 */
using System.Collections.Generic;
using UnityEngine;

public class DpPrefabBouns
{
    private UILabel label;
    private Transform bouns;
    private Transform receive;
    private GameObject obj;
    public DPButton dp;

    /// <summary>
    /// Fills the row prefab (children label, bouns, receive) and registers its claim button.
    /// </summary>
    public DpPrefabBouns(DpButtonValue dpValue, DPButtonManager dpManager, Transform prefab)
    {
        obj = prefab.gameObject;
        label = CommonUtil.GetComponent<UILabel>(prefab, "label");
        bouns = prefab.Find("bouns");
        receive = prefab.Find("receive");
        // The public dp field keeps the registered button, so the owner can reach the row's claim
        // state.
        dp = new DPButton(dpValue, receive);
        dpManager.AddState(dp);
        UIEventListener.Get(receive.gameObject).onClick = dp.ClickBouns;
        SetLabel(dpValue);
        AddBouns(dpValue);
    }

    /// <summary>
    /// 设置文字
    /// </summary>
    /// <param name="dpValue"></param>
    void SetLabel(DpButtonValue dpValue)
    {
        label.text = dpValue.dpValue.des;
    }

    public GameObject GetObj()
    {
        return obj;
    }
    
    /// <summary>
    /// 添加物品
    /// </summary>
    void AddBouns(DpButtonValue dpValue)
    {
        List<ItemInfo> items = new List<ItemInfo>();
        // Rewards are looked up by the row's type and value, and each entry becomes an ItemInfo
        // that carries only an ID and a count.
        List<DpBouns> bounsInfo = DistinguishedPrivilegeXML.GetListDpValue(dpValue.dpValue.type, dpValue.dpValue.value);
        for (int i = 0; i < bounsInfo.Count; i++)
        {
            ItemInfo info = new ItemInfo(null);
            info.ID = bounsInfo[i].id;
            info.Count = bounsInfo[i].num;
            items.Add(info);
        }
        // Rows of type 11 are shown with display mode 1, and every other type uses mode 0.
        if (dpValue.dpValue.type == 11)
        {
            FactionItemBouns.Instance.ShowItem(items, bouns,1);
        }
        else
        {
            FactionItemBouns.Instance.ShowItem(items, bouns, 0);
        }
    }
}
