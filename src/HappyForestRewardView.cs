/*
 * Displays one reward item: an icon loaded from the item config and a count label. The object is
 * revealed once the count is positive.
 */
using UnityEngine;


public class HappyForestRewardView : MonoBehaviour
{

    private UITexture iconTexture;
    private UILabel coin;

    private int currentNum;
    private int itemID;

    public int CurrentNum
    {
        get { return this.currentNum; }
        set 
        {
            this.currentNum = value;
            if (this.transform != null)
            {
                // The label is looked up by the child name "coin" on every set, not taken from the
                // cached field.
                UILabel label = this.transform.Find("coin").GetComponent<UILabel>();
                if (label != null)
                {
                    label.text = this.currentNum.ToString();
                }
            }

            // Only ever turns the object on. A count of zero or less leaves its current visibility
            // unchanged.
            if (this.currentNum>0 && this.gameObject != null && !this.gameObject.activeSelf )
            {
                //设置显示奖励
                this.gameObject.SetActive(true);
            }
        
        }
    }

    public int ItemID
    {
        get { return this.itemID; }
        set
        {
            // Reloading is skipped when the id is unchanged. Because the field starts at 0,
            // assigning 0 first does nothing.
            if (this.itemID != value )
            {
                this.itemID = value;
                int iconId = SingletonInstance<ConfigManager>.Instance.itemConfMap[itemID].Icon;

                // The icon arrives asynchronously, so the texture is applied in the callback to
                // the child found at that time.
                TextureLoader.Load(AssetUtil.GetItemIconUrl(iconId), (Texture2D texture) => {this.transform.Find("iconTexture").GetComponent<UITexture>().mainTexture = (Texture)texture;});
            }
        }
    }

    public void Awake ()
    {

        iconTexture = this.transform.Find("iconTexture").GetComponent<UITexture>();
        coin = this.transform.Find("coin").GetComponent<UILabel>();
    }

}
