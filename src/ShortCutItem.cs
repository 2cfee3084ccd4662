/*
 * Shows a quick-use popup for one bag item: an item grid with a count, a name, and a use button
 * whose action depends on the item's configured use type. GetShortCutItem loads the prefab
 * asynchronously and then sets ItemID, Count and Info in that order. Item change events keep the
 * displayed count in sync, and weapon items also listen for an equip event that closes the popup.
 * Every close path goes through clearObject, which unhooks the equip listener and destroys the
 * object, with a short delay while a function guide is running.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShortCutItem : MonoBehaviour {
	Transform kuang;
	UISprite close;
	UILabel nameLabel;
	UISprite button;
	ItemConf conf;
	ItemInfo info;
	ItemGrid grid;
	int count = 0;
    int itemID;
    UILabel tips;
    GuideInfo guideInfo;
    /// <summary>
    /// Records the time of the last accepted use click. It starts at 0 and drives the 0.5 second
    /// throttle in ClickUse.
    /// </summary>
    float lastFrameTime = 0;

	public ItemConf Conf{
		get{
			return conf;
		}
		set{
			conf = value;
			//是武器时，特殊处理一键穿戴
			if(conf.Type == (int)ItemConf.ItemKind.WEAPON){
				EquipManager.AddEventListener("Equip_Address",onEquipAddress);
			}
		}
	}

	public static void GetShortCutItem(Transform parent, Vector3 pos, int depth, int itemId, int count, ItemInfo Info){
		Main.Instance.StartLoad("ShortCutItem", (GameObject go,string name) => 
		{
			ShortCutItem comp = go.AddComponent<ShortCutItem>();
			comp.transform.parent = parent;
			comp.transform.position = pos;
			// The prefab root carries a UIPanel, and its depth is set to the caller's value.
			comp.transform.GetComponent<UIPanel>().depth = depth;
            comp.ItemID = itemId;
            comp.Count = count;
			comp.Info = Info;
		});
	}
	
	public void Awake(){
		kuang = transform.Find("kuang");
		close = CommonUtil.GetComponent<UISprite>(transform, "close");
		nameLabel = CommonUtil.GetComponent<UILabel>(transform, "name");
		button = CommonUtil.GetComponent<UISprite>(transform, "btn33");
        tips = transform.Find("btn33/tips").GetComponent<UILabel>();
        UIEventListener.Get(close.gameObject).onClick = ClickClose;
        UIEventListener.Get(button.gameObject).onClick = ClickUse;

        grid = ItemGrid.GetItemGrid();
		grid.transform.parent = transform;
		// The item grid takes the kuang frame's local position and is scaled to 0.9.
		grid.transform.localPosition = kuang.transform.localPosition;
		grid.transform.localScale *= 0.9f;
		NguiUtil.BringToTop(transform.gameObject, grid.gameObject);
        
        UIEventListener.Get(grid.gameObject).onClick = OnShowItem;
        // The use button carries a GuideInfo with id 20021. Its isClick flag is set by the close
        // button, and by one-key use while a function guide runs.
        guideInfo = button.gameObject.AddComponent<GuideInfo>();
        guideInfo.transform = button.gameObject.transform;
        guideInfo.id = 20021;
        transform.Find("btn33/tips").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("一键装备");
        // Subscribed here and removed in OnDestroy, so the count follows item changes for as long
        // as the popup exists.
        ItemManager.AddEventListener("ITEM_CHANGE_TO_HELP", OnItemUpdate);
	}

    private void OnItemUpdate(BaseEvent be)
    {
        if (info != null)
        {
            List<ItemInfo> list = (be as ItemEvent).data as List<ItemInfo>;
            // Sums the counts of every entry with the same item ID, so two stacks of 5 and 3 show
            // x8. If none match, Count becomes 0 and the label is cleared.
            int total = 0;
            foreach (ItemInfo item in list)
            {
                if (item.ID == info.ID)
                {
                    total += item.Count;
                }
            }
            Count = total;
        }
    }
    void OnDestroy()
    {
        ItemManager.RemoveEventListener("ITEM_CHANGE_TO_HELP", OnItemUpdate);
    }

    private void OnShowItem(GameObject go)
    {
        if (info != null)
        {
            ItemTips.Show(info.ID);
        }
    }

	//读的info设置
	public ItemInfo Info{
		get{
			return info;
		}
		set{
			info = value;
            if (info != null)
            {
                grid.Info = info;
                grid.Select = false;
                Conf = ItemManager.GetItemConf(Info.ID);
                // For click and choice items, the button text is set and the count field is taken
                // from the item. The field is written directly, so the grid label keeps the text
                // from the earlier Count set.
                if(conf.UseType == (int)ItemConf.ItemUseType.CLICK || conf.UseType == (int)ItemConf.ItemUseType.CHOICE){
                    if(conf.Type == (int)ItemConf.ItemKind.VIGORPOINT){
                        tips.text = LanguageXml.GetLanguage("合成");
                    }else{
                        tips.text = LanguageXml.GetLanguage("使用");
                    }
                    count = info.Count;
                }
                nameLabel.text = conf.Name;
                grid.doNotShowBG();
            }
		}
	}

    public int ItemID
    {
        get
        {
            return itemID;
        }
        set
        {
            itemID = value;
            // An ID of 0 only stores the value and leaves the grid and name unchanged.
            if (itemID != 0)
            {
                grid.ItemID = itemID;
                grid.Select = false;
                Conf = ItemManager.GetItemConf(itemID);
                grid.doNotShowBG();
                nameLabel.text = conf.Name;
            }
        }
    }

    public int Count
    {
        get
        {
            return count;
        }
        set
        {
            count = value;
            // Zero shows an empty label rather than x0.
            if (count == 0)
            {
                grid.Label = string.Empty;
            }
            else
            {
                grid.Label = "x" + count.ToString();
            }
        }
    }

	
	void ClickUse(GameObject go){
        //处理点击使用道具时间间隔低于0.5秒的误操作
        float thisFrameTime = Time.time;
        float timeInterval = thisFrameTime - lastFrameTime;
        // Clicks less than 0.5 seconds after the last accepted one are ignored. With the last at
        // 10.0, a click at 10.3 gives 0.3 and is dropped, while one at 10.6 goes through.
        if (timeInterval > 0.5f)
        {
            lastFrameTime = Time.time;
            switch (conf.UseType)
            {
                case (int)ItemConf.ItemUseType.ONEKEY:
                    // One-key use marks the guide step as clicked (only while a function guide
                    // runs), sends the request and closes the popup.
                    UpdateGuideInfo(button.gameObject);
                    SocketManager.Send(6183);
                    clearObject();
                    break;
                case (int)ItemConf.ItemUseType.CHOICE:
                    ModuleManager.Show(ModuleEnum.UI_CHOICE_ITEM_PANEL, info);
                    clearObject();
                    break;
                case (int)ItemConf.ItemUseType.CLICK:
                    //道具合成和生命药水一键使用完后就消失
                    if (conf.Type == (int)ItemConf.ItemKind.VIGORPOINT)
                    {
                        // Synthesis items use 10 at once and close right away, after removing the
                        // item ID from the fast-help list.
                        if (FastHelpManager.Instance.showUseList.Contains(conf.ID))
                        {
                            FastHelpManager.Instance.showUseList.Remove(conf.ID);
                        }
                        ItemManager.UseItem(ItemEnum.BAG, info.ServerID, 10);
                        clearObject();
                    }
                    else
                    {
                        if (Count > 0)
                        {
                            // Other click items are used one per press. With Count 2, the first
                            // press leaves 1 and the second reaches 0, which removes the item from
                            // the fast-help list and closes the popup.
                            ItemManager.UseItem(ItemEnum.BAG, info.ServerID, 1);
                            Count -= 1;
                            if (Count <= 0)
                            {
                                if (FastHelpManager.Instance.showUseList.Contains(conf.ID))
                                {
                                    FastHelpManager.Instance.showUseList.Remove(conf.ID);
                                }
                                clearObject();
                            }
                        }
                        else
                        {
                            clearObject();
                        }
                    }
                    break;
                default:
                    // Unknown use types leave the popup open and show an alert.
                    Alert.Show(LanguageXml.GetLanguage("无效的道具使用类型！"));
                    break;
            }
        }
        else
        {
            return;
        }
	}

    private void clearObject()
    {
        if (EquipManager.HasEventListener("Equip_Address"))
        {
            EquipManager.RemoveEventListener("Equip_Address", onEquipAddress);
        }
        // Any exception thrown while destroying is caught and ignored.
        try
        {
            if (gameObject.transform.gameObject != null)
            {
                // While a function guide is running, the destroy is delayed by 0.2 seconds instead
                // of happening at once.
                if (GuideManager.Instance.isFuncGuideRuning)
                {
                    SetTimeout.Start(() =>
                    {
                        GameObject.DestroyImmediate(gameObject.transform.gameObject);
                    }, 0.2f);
                }
                else
                {
                    GameObject.DestroyImmediate(gameObject.transform.gameObject);
                }
            }
        }
        catch
        {
        }
    }
	//更新gulde的状态
    private void UpdateGuideInfo(GameObject obj)
    {
        if (GuideManager.Instance.isFuncGuideRuning)
        {
            GuideInfo guideInfo = obj.GetComponent<GuideInfo>() as GuideInfo;
            guideInfo.isClick = true;
        }
    }

	void ClickClose(GameObject go){
        // guideInfo is the component added in Awake, so it is set whenever Awake has run.
        if (guideInfo != null)
        {
            guideInfo.isClick = true;
        }

        if (FastHelpManager.Instance.showUseList.Contains(conf.ID))
        {
            FastHelpManager.Instance.showUseList.Remove(conf.ID);
        }
        clearObject();
	}
	//复杂道具穿戴
	void onEquipAddress(BaseEvent e)
	{
		// The equip event closes the popup through the same path as the close button, passing no
		// clicked object.
		ClickClose(null);
	}
	
}
