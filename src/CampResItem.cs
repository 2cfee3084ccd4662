using ProtoMsg;
using UnityEngine;

/// <summary>
/// The camp-war toolbar item: today's camp coins (ackCampCoin_SC). Made from the prefab
/// CampResItem when the toolbar enters camp mode; Destroy removes it.
/// </summary>
public class CampResItem : MonoBehaviour
{
    private UILabel coinLabel;

    public static CampResItem GetCampResItem()
    {
        GameObject go = Main.Instance.StartLoadGrid("CampResItem");
        CampResItem item = go.GetComponent<CampResItem>();
        if (item == null)
        {
            item = go.AddComponent<CampResItem>();
        }
        return item;
    }

    private void Awake()
    {
        coinLabel = transform.Find("coinLabel").GetComponent<UILabel>();
    }

    public void UpdateCampRes(ackCampCoin_SC info)
    {
        coinLabel.text = info != null ? info.daily_add_camp_coin.ToString() : "0";
    }

    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }
}
