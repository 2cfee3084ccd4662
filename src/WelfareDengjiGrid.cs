/*
 * One level-gift row. GetGrid loads the prefab and adds this component, and Awake caches its
 * widgets. The page then sets Conf and Flag in that order, because the Flag setter reads
 * conf.level. Clicking the button claims the gift only when it is unclaimed and the actor's level
 * reaches the gift level.
 */
using System.Collections.Generic;
using UnityEngine;

public class WelfareDengjiGrid : MonoBehaviour
{
    private int flag = 0;

    private UILabel numLabel;

    private GameObject btn;

    private UILabel btnTxt;

    private UIGrid totalGrid;

    private WelfareDengjiConf conf;

    public static WelfareDengjiGrid GetGrid()
    {
        GameObject item = Main.Instance.StartLoadGrid("WelfareDengjiGrid");

        return item.AddComponent<WelfareDengjiGrid>();
    }

    public void Awake()
    {
        numLabel = CommonUtil.GetComponent<UILabel>(transform, "numLabel");
        btn = transform.Find("btn").gameObject;
        btnTxt = transform.Find("btn/Label").gameObject.GetComponent<UILabel>();
        totalGrid = CommonUtil.GetComponent<UIGrid>(transform, "totalGrid");

        UIEventListener.Get(btn).onClick = OnGetClick;

        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("级礼包");
    }

    private void OnGetClick(GameObject obj)
    {
        // Claiming shows the configured items and sends message 6868 with the gift level. flag is
        // not changed here, so the row changes state only when Flag is set again.
        if (flag == 0 && Global.ActorInfo.Level >= conf.level)
        {
            SingletonInstance<SoundManager>.Instance.Play(307002);
            List<ItemInfo> _itemList = new List<ItemInfo>();
            _itemList.AddRange(Conf.itemList);
            ItemAlert.Show(_itemList);
            SocketManager.Send(6868u, Conf.level);
        }
    }

    public int Flag
    {
        set
        {
            // Flag 0 with the actor below the gift level reads not reached and is greyed, and flag
            // 0 at or above it reads claim. Any other flag reads claimed and is greyed. For
            // example, conf.level 30 with actor level 25 gives not reached.
            if (value == 0)
            {
                if (Global.ActorInfo.Level < conf.level)
                {
                    btnTxt.text = LanguageXml.GetLanguage("未达成");
                    NguiUtil.SetGrey(btn, true);
                }
                else
                {
                    btnTxt.text = LanguageXml.GetLanguage("领取");
                    NguiUtil.SetGrey(btn, false);
                }
            }
            else
            {
                btnTxt.text = LanguageXml.GetLanguage("已领取");
                NguiUtil.SetGrey(btn, true);
            }
            this.flag = value;
        }
    }

    public WelfareDengjiConf Conf
    {
        get { return conf; }
        set
        {
            conf = value;

            numLabel.text = conf.level.ToString();
            // Each assignment adds one ItemGrid per configured item at 0.9 scale, wired to show
            // item tips on click.
            foreach (ItemInfo _item in conf.itemList)
            {
                ItemGrid itemIcon = ItemGrid.GetItemGrid();
                totalGrid.AddChild(itemIcon.transform);
                itemIcon.Info = _item;
                itemIcon.transform.localScale = Vector3.one * 0.9f;
                NguiUtil.BringToTop(this.gameObject, itemIcon.gameObject);
                UIEventListener.Get(itemIcon.gameObject).onClick = OnItemClick;
            }
        }
    }

    private void OnItemClick(GameObject obj)
    {
        ItemGrid grid = CommonUtil.GetComponent<ItemGrid>(obj.transform, string.Empty);
        if (grid.Info != null)
        {
            ItemTips.Show(grid.Info.ID);
        }
    }


}
