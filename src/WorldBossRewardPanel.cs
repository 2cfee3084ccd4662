/*
 * Shows the reward side of a fight result held in an stWBIsDie_SC: gold, exp, item icons, and
 * bonus percentages on a win. OnShow reads the result from the module data, and UpdateView merges
 * the rank and kill reward lists into one icon grid and centres that grid horizontally. One button
 * reopens the ranking module with the same result; the other hides this panel and loads the main
 * city scene. Clicking an icon opens item tips for it.
 */
using UnityEngine;
using ProtoMsg;
using System.Collections.Generic;

public class WorldBossRewardPanel : AppModule
{
    UISprite rankBtn;
    UISprite quitBtn;
    stWBIsDie_SC worldBossResultModel;
    UILabel coinLabel;
    UILabel expLabel;
    UILabel percentLabel1;
    UILabel percentLabel2;
    UILabel resultLabel;
    UIGrid rewardGrid;

    protected override void OnAwake()
    {
        base.OnAwake();
        rankBtn = CommonUtil.GetComponent<UISprite>(transform, "rankBtn");
        quitBtn = CommonUtil.GetComponent<UISprite>(transform, "quitBtn");
        coinLabel = CommonUtil.GetComponent<UILabel>(transform, "info/coinLabel");
        expLabel = CommonUtil.GetComponent<UILabel>(transform, "info/expLabel");
        percentLabel1 = CommonUtil.GetComponent<UILabel>(transform, "info/percentLabel1");
        percentLabel2 = CommonUtil.GetComponent<UILabel>(transform, "info/percentLabel2");
        resultLabel = CommonUtil.GetComponent<UILabel>(transform, "info/resultLabel");
        // Assigned with =, so each button keeps only this one handler.
        UIEventListener.Get(rankBtn.gameObject).onClick = OnRankBtnClick;
        UIEventListener.Get(quitBtn.gameObject).onClick = OnQuitBtnClick;
        this.rewardGrid = base.transform.Find("rewardCont/rewardGrid").gameObject.GetComponent<UIGrid>();

        base.transform.Find("UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得奖励");
        base.transform.Find("info/UILabel_0").GetComponent<UILabel>().text = LanguageXml.GetLanguage("额外奖励");

        base.transform.Find("rankBtn/UILabel_18").GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看排行");
        base.transform.Find("quitBtn/UILabel_19").GetComponent<UILabel>().text = LanguageXml.GetLanguage("退出");
    }

    void OnRankBtnClick(GameObject obj)
    {
        // Without a result there is nothing to rank, so the click does nothing.
        if (worldBossResultModel != null)
        {
            ModuleManager.Show(ModuleEnum.UI_WORLD_BOSS_RANK, worldBossResultModel, true, false, true);
        }
    }
    void OnQuitBtnClick(GameObject obj)
    {
        Hide();
        SceneManager.Instance.Load(Global.mainCity, SceneEnum.CITY);
    }
    protected override void OnShow()
    {
        base.OnShow();
        // A null result makes UpdateView change nothing, leaving whatever the labels showed
        // before.
        worldBossResultModel = (stWBIsDie_SC)base.data;
        UpdateView();
    }
    protected override void OnHide()
    {
        base.OnHide();
    }

    void UpdateView()
    {
        if (worldBossResultModel != null)
        {

            coinLabel.text = worldBossResultModel.gold.ToString();
            expLabel.text = worldBossResultModel.exp.ToString();
            // Rank rewards come first, then kill rewards. An item that appears in both lists gets
            // two separate icons.
            List<ItemSimpleInfo> itemSimpleInfoList = new List<ItemSimpleInfo>();
            ItemSimpleInfo simple;
            if (worldBossResultModel.rank_rew_list != null)
            {
                foreach(var item in worldBossResultModel.rank_rew_list)
                {
					// Built from the reward's type_id and num, both cast to int.
					simple =new ItemSimpleInfo(null);
                    simple.ID = (int)item.type_id;
                    simple.Count = (int)item.num;
                    itemSimpleInfoList.Add(simple);
                }
            }

            if (worldBossResultModel.kill_rew_list != null)
            {
                foreach (var item in worldBossResultModel.kill_rew_list)
                {
					simple =new ItemSimpleInfo(null);
                    simple.ID = (int)item.type_id;
                    simple.Count = (int)item.num;
                    itemSimpleInfoList.Add(simple);
                }
            }

            int spriteStartPosX = 0;
            int spriteStartPosY = 100;
            // The grid is emptied first so that showing the panel again does not stack a second
            // set of icons.
            NguiUtil.RemoveGridAllChildren(this.rewardGrid);
            foreach (ItemSimpleInfo itemSimpleInfo in itemSimpleInfoList)
            {
                ItemGrid itemGrid = ItemGrid.GetItemGrid();
                itemGrid.Info = itemSimpleInfo.Info;
                this.rewardGrid.AddChild(itemGrid.transform);
                NguiUtil.BringToTop(gameObject, itemGrid.gameObject);
                itemGrid.Select = false;
                itemGrid.gameObject.transform.localScale = Vector3.one;
                UIEventListener.Get(itemGrid.gameObject).onClick = OnClickMaterial;
                // Adds 200 per icon, giving the total row width used for centring below.
                spriteStartPosX += 200;
            }
            // Shifts the grid left by half the total width. Example: 3 icons give 600, so x is
            // -300 and y is 100; with no items x stays 0.
            this.rewardGrid.transform.localPosition = new Vector3(-spriteStartPosX / 2, spriteStartPosY, 0);
            if (worldBossResultModel.win == 1)
            {
                resultLabel.text = LanguageXml.GetLanguage("恭喜，外敌已被成功击退。");
                // Example: gold_add 20 shows "X 20%".
                percentLabel1.text = "X " + worldBossResultModel.gold_add.ToString()+"%";
                percentLabel2.text = "X " + worldBossResultModel.exp_add.ToString()+"%";
            }
            else
            {
                resultLabel.text = LanguageXml.GetLanguage("遗憾，您未成功击退外敌，仅可获得少量奖励。");
                // On a loss the bonus labels are blanked rather than showing a zero bonus.
                percentLabel1.text = string.Empty;
                percentLabel2.text = string.Empty;
            }

        }
    }

    private void OnClickMaterial(GameObject obj)
    {
        ItemGrid itemGrid = obj.GetComponent<ItemGrid>();
        // Tips open only for a positive item ID; other icons ignore the click.
        if (itemGrid.ItemID > 0)
        {
            ItemTips.Show(itemGrid.ItemID, null);
        }
    }
}
