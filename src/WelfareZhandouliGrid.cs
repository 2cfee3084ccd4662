/*
 * Shows one combat-power reward row: the required power, the reward items from its config, and a
 * claim button. The page sets Conf once per new row, which fills the item list, and sets Info to
 * the server's gift entry or to null. The claim handler acts only on a non-null Info whose flag is
 * 0, and it also reads Conf.
 */
using UnityEngine;

/// <summary>
/// 战力奖励数据
/// </summary>
public class WelfareZhandouliGrid : MonoBehaviour
{
	// 奖励列表格
	private ProtoMsg.stFtGift info;

	// 达到数量
	private UILabel numLabel;

	// 领取按钮
	private GameObject btn;
	// 领取文本
	private UILabel btnTxt;
	// 物品容器
	private UIGrid totalGrid;

	// 配置
	private WelfareZhandouliConf conf;

	/// <summary>
	/// 创建格子
	/// </summary>
	public static WelfareZhandouliGrid GetGrid()
	{
		var go = Main.Instance.StartLoadGrid("WZhandouliGrid");
		return go.AddComponent<WelfareZhandouliGrid>();
	}

	public void Awake()
	{
		numLabel = CommonUtil.GetComponent<UILabel>(transform, "numLabel");
		totalGrid = CommonUtil.GetComponent<UIGrid>(transform, "totalGrid");

		btn = transform.Find("btn").gameObject;
		btnTxt = transform.Find("btn/Label").gameObject.GetComponent<UILabel>();
		totalGrid = CommonUtil.GetComponent<UIGrid>(transform, "totalGrid");

		UIEventListener.Get(btn).onClick = OnGetClick;
        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("战斗力");
	}

	/// <summary>
	/// 领取点击
	/// </summary>
	private void OnGetClick(GameObject obj)
	{
		// Claiming plays a sound, shows the configured items, and sends the config's force value
		// to the server.
		if (info != null && info.flag == 0)
        {
            SingletonInstance<SoundManager>.Instance.Play(307002);
            ItemAlert.ShowCloneItemList(Conf.itemList);
            SocketManager.Send(6872u, new object[] { Conf.force });
        }
            
	}

	/// <summary>
	/// 奖励
	/// </summary>
	public ProtoMsg.stFtGift Info
	{
		set
		{
			// Null means there is no server entry for this power yet. Flag 0 means claimable, and
			// any other flag means claimed.
			if (value == null)
			{
				btnTxt.text = LanguageXml.GetLanguage("未达成");
				NguiUtil.SetGrey(btn, true);
			}
			else if (value.flag == 0)
			{
				btnTxt.text = LanguageXml.GetLanguage("领取");
				NguiUtil.SetGrey(btn, false);
			}
			else
			{
				btnTxt.text = LanguageXml.GetLanguage("已领取");
				NguiUtil.SetGrey(btn, true);
			}

			info = value;
		}
	}

	/// <summary>
	/// 配置
	/// </summary>
	public WelfareZhandouliConf Conf
	{
		set
		{
			conf = value;
			numLabel.text = conf.force.ToString();

			// Each set appends one item cell per configured item, at 0.9 scale, with a tap that
			// opens item tips.
			foreach (ItemInfo item in conf.itemList)
			{
				ItemGrid grid = ItemGrid.GetItemGrid();
				totalGrid.AddChild(grid.transform);
				grid.Info = item;
				grid.transform.localScale = Vector3.one * 0.9f;
	            NguiUtil.BringToTop(gameObject, grid.gameObject);
				UIEventListener.Get(grid.gameObject).onClick = OnItemClick;
			}
		}
		get
		{
			return conf;
		}
	}

	/// <summary>
	/// 物品点击
	/// </summary>
	private void OnItemClick(GameObject obj)
	{
		ItemGrid item = CommonUtil.GetComponent<ItemGrid>(obj.transform, string.Empty);

		if (item.Info != null)
			ItemTips.Show(item.Info.ID);
	}
}
