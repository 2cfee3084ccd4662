/*
 * Shows one row of a sweep result: a level title, experience, gold and a row of reward item cells.
 * The factory instantiates the prefab and adds this component, Awake finds the labels and grid,
 * and assigning heroFubenRadarItemModel fills them in. parentGameObject must be set before that
 * assignment, because each item cell is brought to top relative to it.
 */
using UnityEngine;

public class HeroFubenRadarItemGrid : MonoBehaviour 
{
	public GameObject parentGameObject;
	
	private UILabel _titleTxt;
	private UILabel _expTxt;
	private UILabel _goldTxt;
	private UIGrid _rewardGrid;

	//英雄副本扫荡条目数据
	private HeroFubenRadarItemModel _heroFubenRadarItemModel;
	

	/// <summary>
	/// If the prefab is active, Awake runs inside AddComponent, so the labels are found before the
	/// caller can assign a model.
	/// </summary>
	public static HeroFubenRadarItemGrid GetHeroFubenRadarItemGrid()
	{
		GameObject obj = (GameObject)GameObject.Instantiate (Resources.Load ("FixedModule/Prefabs/HeroFubenRewardItem"));
		obj.AddComponent<HeroFubenRadarItemGrid> ();
		return obj.GetComponent<HeroFubenRadarItemGrid> ();
	}

	public void Awake()
	{
		_titleTxt = CommonUtil.GetComponent<UILabel>(this.transform, "Info/titleTxt");
		_expTxt = CommonUtil.GetComponent<UILabel>(this.transform, "Info/expTxt");
		_goldTxt = CommonUtil.GetComponent<UILabel>(this.transform, "Info/goldTxt");
		_rewardGrid = transform.Find ("rewardListCont").gameObject.GetComponent<UIGrid> ();
		transform.Find ("UILabel_4").GetComponent<UILabel>().text = LanguageXml.GetLanguage ("经验：");
		transform.Find ("UILabel_5").GetComponent<UILabel>().text = LanguageXml.GetLanguage ("铜币：");
		TextureLoader.SetUISpriteAndLabel(transform, "HeroFubenRewardItem");
	}

	//刷新显示
	private void UpdateView()
	{
		// The title wraps the row's level in localized text, e.g. level 3 gives "第" + "3" + "关"
		// after localization.
		_titleTxt.text = LanguageXml.GetLanguage ("第") + _heroFubenRadarItemModel.level.ToString () + LanguageXml.GetLanguage ("关");
		_expTxt.text = _heroFubenRadarItemModel.exp.ToString ();
		_goldTxt.text = _heroFubenRadarItemModel.gold.ToString ();

		foreach(ItemSimpleInfo item in _heroFubenRadarItemModel.rewardList)
		{
			ItemGrid grid = ItemGrid.GetItemGrid ();
			grid.Select = false;
			grid.Info = item.Info;
			_rewardGrid.AddChild (grid.transform);
			grid.transform.localScale = Vector3.one;
			grid.transform.localScale = Vector3.one * 0.8f;
			// A zero-size collider stops the reward cells from catching clicks.
			grid.gameObject.GetComponent<BoxCollider> ().size = Vector3.zero;
			
			NguiUtil.BringToTop(this.parentGameObject, grid.gameObject);
		}

		_rewardGrid.transform.localPosition = new Vector3 (-280, -120, 0);
	}

	#region properties.
	//英雄副本扫荡条目数据
	public HeroFubenRadarItemModel heroFubenRadarItemModel
	{ 
		get { return _heroFubenRadarItemModel; } 
		set
		{
			// Assigning the same reference again does not rebuild the row.
			if(_heroFubenRadarItemModel != value) 
			{
				_heroFubenRadarItemModel = value;
				UpdateView();
			}
		}
	}

	#endregion
}
