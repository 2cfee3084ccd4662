/*
 * Builds one reward cell for the recruit result list from a loaded prefab, showing either a hero
 * or an item with a name coloured by quality. Setup fills the cell and stores the id that the
 * click handlers later open in a hero panel or an item tips window.
 */
using UnityEngine;

class RewardItemGrid : MonoBehaviour
{
    /// <summary>
    /// Hero id or item id, depending on the branch taken in Setup; the click handler set in the
    /// same branch reads it.
    /// </summary>
    int id;
    public static RewardItemGrid GetRewardItemGrid(CardRewardInfo rewardInfo)
    {
        GameObject go = Main.Instance.StartLoadGrid("UI_RECRUIT_REEWAD_ITEM");
        RewardItemGrid itemGrid = go.AddComponent<RewardItemGrid>();
        itemGrid.Setup(rewardInfo);
        return itemGrid;
    }

    public void Setup(CardRewardInfo rewardInfo)
    {
        UILabel nameLabel = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        UILabel tipTxt = transform.Find("tipTxt").gameObject.GetComponent<UILabel>();
        tipTxt.text = LanguageXml.GetLanguage("已拥有该侠客\n转化为碎片");
        // The note is shown only when the drawn hero was converted to fragments.
        tipTxt.gameObject.SetActive(rewardInfo.isHeroExchange);

        if (rewardInfo.isHero)
        {
            HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[rewardInfo.ID];
            this.id = heroConf.id;
            // A display-only HeroInfo built from config, with base quality and base star.
            HeroInfo heroInfo = new HeroInfo(null);
            heroInfo.HeroID = rewardInfo.ID;
            heroInfo.Name = heroConf.name;
            heroInfo.Quality = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroInfo.HeroID].baseQuality;
            heroInfo.Star = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroInfo.HeroID].baseStar;
            HeroGrid heroGrid = HeroGrid.GetHeroGrid();
            heroGrid.transform.parent = transform;
            heroGrid.transform.localPosition = Vector3.zero;
            heroGrid.Info = heroInfo;
            // The child grid's collider is turned off so its own handlers do not take the click.
            heroGrid.GetComponent<BoxCollider>().enabled = false;
            nameLabel.text = QualityColor.GetColorText(heroInfo.Name, heroInfo.Quality);
            UIEventListener.Get(gameObject).onClick = OnShowHeroInfo;
        }
        else
        {
            this.id = rewardInfo.ID;
            ItemInfo itemInfo = new ItemInfo(null);
            itemInfo.ID = this.id;
            // For items the reward count is copied into the shown ItemInfo; heroes carry no count.
            itemInfo.Count = rewardInfo.Count;
            ItemGrid itemGrid = ItemGrid.GetItemGrid();
            itemGrid.transform.parent = transform;
            itemGrid.transform.localPosition = Vector3.zero;
            itemGrid.Info = itemInfo;
            itemGrid.GetComponent<BoxCollider>().enabled = false;
            ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[itemInfo.ID];
            nameLabel.text = QualityColor.GetColorText(itemConf.Name, itemConf.Quality);
            UIEventListener.Get(gameObject).onClick = OnShowItemInfo;
        }
    }

    void OnShowItemInfo(GameObject go)
    {
        ItemTips.Show(id);
    }

    void OnShowHeroInfo(GameObject go)
    {
        ModuleManager.Show(ModuleEnum.UI_HERO_SKILL_INFO_PANEL, id);
    }
}
