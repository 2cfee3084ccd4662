/*
 * Shows one level row of the hero fuben reward preview, built from configuration rather than from
 * a server payload. The factory loads the prefab through Main and adds this component. Assigning
 * heroFubenConf looks up the matching FubenConf and rebuilds the row, and clicking any item cell
 * opens an item tip.
 */
using UnityEngine;
using System.Collections.Generic;
public class HeroFubenRewardItemGrid : MonoBehaviour 
{
	public GameObject parentGameObject;
	
	private UILabel _titleTxt;
	private UILabel _expTxt;
	private UILabel _goldTxt;
	private UIGrid _rewardGrid;

    /// <summary>
    /// Looked up from ConfigManager.fubenMap by heroFubenConf.fubenId in the setter; UpdateView
    /// reads exp, gold and items from it.
    /// </summary>
    private FubenConf fubenConf;

	//英雄副本扫荡条目数据
	private HeroFubenConf _heroFubenConf;

    public static HeroFubenRewardItemGrid GetHeroFubenRewardItemGrid()
	{
		GameObject obj = Main.Instance.StartLoadGrid("HeroFubenRewardItem");
		obj.AddComponent<HeroFubenRewardItemGrid> ();
		return obj.GetComponent<HeroFubenRewardItemGrid> ();
	}

	public void Awake()
	{
		_titleTxt = CommonUtil.GetComponent<UILabel>(this.transform, "Info/titleTxt");
		_expTxt = CommonUtil.GetComponent<UILabel>(this.transform, "Info/expTxt");
		_goldTxt = CommonUtil.GetComponent<UILabel>(this.transform, "Info/goldTxt");
		_rewardGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "rewardListCont");
	}

	//刷新显示
	private void UpdateView()
	{
        _titleTxt.text = LanguageXml.GetLanguage("第") + _heroFubenConf.id.ToString() + LanguageXml.GetLanguage("关");
        _expTxt.text = fubenConf.ExpBonus.ToString();
        _goldTxt.text = fubenConf.GoldBonus.ToString();

        // Shows at most the first configured item bonus plus the fixed item 100009, each with a
        // count of 1.
        List<int> bonusItemList = new List<int>();
        if (fubenConf.ItemBonus.Count > 0)
        {
            bonusItemList.Add(fubenConf.ItemBonus[0]);
        }
        bonusItemList.Add(100009);
        foreach (int itemID in bonusItemList)
        {
            ItemSimpleInfo item = new ItemSimpleInfo(null);
            item.ID = itemID;
            item.Count = 1;

            ItemGrid grid = ItemGrid.GetItemGrid();
            grid.Info = item.Info;
            _rewardGrid.AddChild(grid.transform);
            grid.transform.localScale = Vector3.one * 0.8f;

            NguiUtil.BringToTop(this.parentGameObject, grid.gameObject);

            UIEventListener.Get(grid.gameObject).onClick = OnClickMaterial;
            grid.Select = false;
        }
        _rewardGrid.transform.localPosition = new Vector3(-280, -120, 0);
    }

    /// <summary>
    /// Opens ItemTips for the clicked cell's ItemID, and objects without an ItemGrid component are
    /// ignored.
    /// </summary>
    private void OnClickMaterial(GameObject obj)
    {
        ItemGrid itemGrid = obj.GetComponent<ItemGrid>();
        if (itemGrid != null)
        {
            ItemTips.Show(itemGrid.ItemID, null);
        }
    }

	#region properties.

	//英雄副本扫荡条目数据
	public HeroFubenConf heroFubenConf
	{ 
		get { return _heroFubenConf; } 
		set
		{
			if(_heroFubenConf != value) 
			{
				_heroFubenConf = value;
                // The lookup must come before UpdateView, which reads fubenConf.
                fubenConf = SingletonInstance<ConfigManager>.Instance.fubenMap[_heroFubenConf.fubenId];
				UpdateView();
			}
		}
	}

	#endregion
}
