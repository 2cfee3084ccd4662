/*
 * Shows a preview of trial rewards. Each time the panel opens, it lists one reward grid for every
 * trial config flagged for display. Each grid receives this panel as its parent object and is
 * given its config last.
 */
using UnityEngine;

public class HeroFubenRewardPreviewPanel : AppModule
{
    private UIGrid _rewardGrid;

    protected override void OnAwake()
    {
        base.OnAwake();
        CloseButton.AddCloseButton(transform, Hide);

        _rewardGrid = CommonUtil.GetComponent<UIGrid>(transform, "mainCont/rewardList/hasGrid");

        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励预览");
        // This label text is fixed and does not depend on the config data.
        transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("普通试炼关卡会随机掉落一级宝石，特殊关卡会掉落装备升阶卷轴。");
    }

    protected override void OnShow()
    {
        base.OnShow();
        UpdateView();
    }

    protected override void OnHide()
    {
        base.OnHide();
    }

    private void UpdateView()
    {
        // Clears earlier grids, then adds new grids on each show, in dictionary value order.
        NguiUtil.RemoveGridAllChildren(_rewardGrid);
        foreach (HeroFubenConf heroFubenConf in SingletonInstance<ConfigManager>.Instance.heroFubenConfMap.Values)
        {
            // Only configs whose isShowReward equals 1 get a grid.
            if (heroFubenConf.isShowReward == 1)
            {
                HeroFubenRewardItemGrid heroFubenRewardItemGrid = HeroFubenRewardItemGrid.GetHeroFubenRewardItemGrid();
                _rewardGrid.AddChild(heroFubenRewardItemGrid.transform);
                heroFubenRewardItemGrid.transform.localScale = Vector3.one;
                // The grid is brought to the panel's top before it receives its parent and config.
                NguiUtil.BringToTop(this.gameObject, heroFubenRewardItemGrid.gameObject);
                heroFubenRewardItemGrid.parentGameObject = this.gameObject;
                heroFubenRewardItemGrid.heroFubenConf = heroFubenConf;
            }
        }
    }
}
