/*
 * Shows the clear reward for one trial level. OnShow takes the level config from the module data
 * and looks up its dungeon config. UpdateView then lists the dungeon's first bonus item, if any,
 * plus item 100009. Each item is shown with count 1, and the grid is shifted so that the items sit
 * centred.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroFubenTreasurePanel : AppModule
{
    private HeroFubenConf _conf;
    private FubenConf _fubenConf;

    private UIGrid _rewardGrid;

    private UILabel _titleTxt;
    private UISprite _btnSp;

    protected override void OnAwake()
    {
        base.OnAwake();
        _rewardGrid = CommonUtil.GetComponent<UIGrid>(transform, "rewardCont/rewardListCont");
        _titleTxt = CommonUtil.GetComponent<UILabel>(transform, "titleLabel");
        _btnSp = CommonUtil.GetComponent<UISprite>(transform, "btn");
        UIEventListener.Get(_btnSp.gameObject).onClick = OnBtnClick;
        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确定");
    }

    private void OnBtnClick(GameObject obj)
    {
        Hide();
    }

    protected override void OnShow()
    {
        base.OnShow();
        // The module data must be a HeroFubenConf. A fubenId missing from fubenMap throws.
        _conf = (HeroFubenConf)data;
        _fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[_conf.fubenId];
        UpdateView();
    }

    private void UpdateView()
    {
        _titleTxt.text = LanguageXml.GetLanguage("第") + _conf.id + LanguageXml.GetLanguage("关通关奖励");
        // The list holds one or two items: the first ItemBonus entry when present, then 100009.
        List<int> itemList = new List<int>();
        if (_fubenConf.ItemBonus.Count > 0)
        {
            itemList.Add(_fubenConf.ItemBonus[0]);
        }
        itemList.Add(100009);
        NguiUtil.RemoveGridAllChildren(_rewardGrid);
        int rewardCount = 0;
        foreach (int itemID in itemList)
        {
            ItemSimpleInfo info = new ItemSimpleInfo(null);
            info.ID = itemID;
            info.Count = 1;

            ItemGrid itemGrid = ItemGrid.GetItemGrid();
            itemGrid.Info = info.Info;
            _rewardGrid.AddChild(itemGrid.transform);
            NguiUtil.BringToTop(this.gameObject, itemGrid.gameObject);

            UIEventListener.Get(itemGrid.gameObject).onClick = OnClickMaterial;

            itemGrid.Select = false;

            ++rewardCount;
        }
        // Shifts the grid left by half the row width at 200 per item. For example, 2 items give x
        // = -200 and 1 item gives x = -100.
        _rewardGrid.transform.localPosition = new Vector3(- 200 * rewardCount / 2f, 135, 0);
    }

    private void OnClickMaterial(GameObject obj)
    {
        ItemGrid itemGrid = obj.GetComponent<ItemGrid>();
        // Clicks on objects without an ItemGrid are ignored.
        if(itemGrid!=null)
        {
            ItemTips.Show(itemGrid.ItemID);
        }
    }
}
