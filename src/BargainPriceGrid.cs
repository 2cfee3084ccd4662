/*
 * A discounted-pack entry in the bargain list, built on DailyOnlineGiftGrid. CreateItemList looks
 * up the BargainPriceModel for the entry's rechargeYb and shows its items and description. The
 * ButtonState setter redraws the tag, price, stock and buy button from the purchase count. Buying
 * opens VipBuyPanel with the entry's data.
 */
using ProtoMsg;
using UnityEngine;

public class BargainPriceGrid : DailyOnlineGiftGrid
{
	private UILabel itemCountTxt;

	private UILabel priceTxt;

	private GameObject labGo1;

	private GameObject labGo2;

	private GameObject discountGo;

	private UILabel lab1;

	private UILabel lab2;

	private const int TYPE1 = 1;

	private const int TYPE2 = 2;

	private const int TYPE3 = 3;

	private BargainPriceModel bpm;

	/// <summary>
	/// The state is the number of packs already bought, and setting it refreshes the whole price
	/// and stock display. The setter writes to priceTxt and itemCountTxt, which are assigned in
	/// CreateItemList.
	/// </summary>
	public int ButtonState
	{
		get
		{
			return base.data.state;
		}
		set
		{
			base.data.state = value;
			int rechargeYb = (int)base.data.rechargeYb;
			this.bpm = SingletonInstance<HolidayXml>.Instance.GetBargainPriceModel(rechargeYb);
			// For key 4, the stock and price are overwritten from the first item of the model's
			// list, with its ExpiredTime used as the price.
			if (rechargeYb == 4)
			{
				this.bpm.count = this.bpm.itemList[0].Count;
				this.bpm.price = (int)this.bpm.itemList[0].ExpiredTime;
			}
			// Label 1 shows the discount tag with both the old and new price. Any other label
			// shows a text tag, one text for 2 and another for the rest, with only the current
			// price.
			if (this.bpm.label == 1)
			{
				this.labGo1.SetActive(true);
				this.discountGo.SetActive(true);
				this.labGo2.SetActive(false);
				this.lab1.text = this.bpm.discount + LanguageXml.GetLanguage("折");
				this.priceTxt.text = string.Concat(new object[]
				{
					this.bpm.oldPrice,
					LanguageXml.GetLanguage("元宝"),
					"  ",
					this.bpm.price,
					LanguageXml.GetLanguage("元宝")
				});
			}
			else
			{
				this.labGo1.SetActive(false);
				this.discountGo.SetActive(false);
				this.labGo2.SetActive(true);
				this.lab2.text = ((this.bpm.label != 2) ? LanguageXml.GetLanguage("推荐") : LanguageXml.GetLanguage("超值"));
				this.priceTxt.text = this.bpm.price + LanguageXml.GetLanguage("元宝");
			}
			// Remaining stock is count minus bought, for example count 5 and state 2 shows 3. At
			// state 5 the button switches to the sold-out text and is greyed through
			// SetGreyAndBoxCollider.
			this.itemCountTxt.text = (this.bpm.count - value).ToString();
			bool isGrey = false;
			if (value == this.bpm.count)
			{
				this.stateTxt.text = LanguageXml.GetLanguage("已售完");
				isGrey = true;
			}
			else
			{
				this.stateTxt.text = LanguageXml.GetLanguage("购买");
			}
			NguiUtil.SetGreyAndBoxCollider(this.getBtn, isGrey);
		}
	}

	protected override void CreateItemGrid()
	{
		base.transform.Find("mes1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("内含：");
		base.transform.Find("mes2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("单价：");
		base.transform.Find("mes3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("剩余数量：");
		this.nameTxt.transform.localPosition = new Vector3(10f, 246f);
		this.labGo1 = base.transform.Find("lab1").gameObject;
		this.labGo2 = base.transform.Find("lab2").gameObject;
		this.discountGo = base.transform.Find("discountSprite").gameObject;
		this.discountGo.SetActive(false);
		this.lab1 = base.transform.Find("lab1/Label").GetComponent<UILabel>();
		this.lab2 = base.transform.Find("lab2/Label").GetComponent<UILabel>();
		// These are assigned before base.CreateItemGrid, so the base build runs with them.
		this.itemCount = 1;
		this.isShowCount = false;
		base.CreateItemGrid();
		using (System.Collections.Generic.List<ItemGrid>.Enumerator gridEnumerator = this.itemGridList.GetEnumerator())
		{
			while (gridEnumerator.MoveNext())
			{
				ItemGrid itemGrid = gridEnumerator.Current;
				// Each item grid the base created is shrunk to 0.9 scale.
				itemGrid.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			}
		}
	}

	protected override void CreateItemList()
	{
		// funType 106 matches the value BargainPricePage sets.
		this.funType = 106u;
		this.bpm = SingletonInstance<HolidayXml>.Instance.GetBargainPriceModel((int)base.data.rechargeYb);
		this.nameTxt.text = this.bpm.desc;
		base.UpdateItemList(this.bpm.itemList);
		this.priceTxt = base.transform.Find("priceTxt").GetComponent<UILabel>();
		base.transform.Find("descTxt").GetComponent<UILabel>().text = SingletonInstance<ConfigManager>.Instance.getItemByID(this.bpm.itemList[0].ID).Desc;
		this.itemCountTxt = base.transform.Find("itemCountTxt").GetComponent<UILabel>();
	}

	protected override void GetReward()
	{
		VipBuyPanel.Setup(base.data);
	}
}
