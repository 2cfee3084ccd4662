/*
 * Draws one day cell of the monthly sign-in list: an item cell with the day's first reward, the
 * day number, an optional VIP double marker, a claimed stamp, and a button whose text and grey
 * state follow the day's state. The page creates cells through GetGrid, sets Data to the whole
 * sign-in reply, then sets Index to a position in that reply's daily_sign list. The Index setter
 * does all the drawing and reads the data, so Data must be set first. Index -1 marks a pooled cell
 * the page has hidden, and drawing is skipped for it.
 */
using System;
using UnityEngine;
using ProtoMsg;

public class WelfareQiandaoGrid : MonoBehaviour
{
	private ItemGrid grid;
	// 已领取底框
	private UISprite yilingBgSprite;
	// 天数
	private UILabel tianshuLabel;
	// 翻倍
    private UISprite doubleSprite;
	private UILabel doubleLabel;
	// 已领取
	private UISprite yilingSprite;
    private UILabel buqianTxt;

    private GameObject buqianSpriteGo;
    
    // 数据
    private stRespDailySignInfo_SC data;
	// 下标
	private int index;

	public static WelfareQiandaoGrid GetGrid()
	{
		GameObject item = Main.Instance.StartLoadGrid("WQiandaoGrid");
		return item.AddComponent<WelfareQiandaoGrid>();
	}

	public void Awake()
	{
		// 物品格
		grid = ItemGrid.GetItemGrid();
		// The reward cell is parented, offset and scaled to 0.9, and its BoxCollider is destroyed
		// so the reward cell itself takes no taps.
		grid.transform.parent = transform;
		grid.transform.localPosition = new Vector3(45, -58);
		grid.transform.localScale = Vector3.one * 0.9f;
		Destroy(grid.gameObject.GetComponent<BoxCollider>());

		yilingBgSprite = CommonUtil.GetComponent<UISprite> (transform, "yilingBgSprite");
		tianshuLabel = CommonUtil.GetComponent<UILabel> (transform, "tianshuLabel");
		doubleSprite = CommonUtil.GetComponent<UISprite> (transform, "doubleSprite");
		doubleLabel = CommonUtil.GetComponent<UILabel> (transform, "doubleSprite/doubleLabel");
        buqianSpriteGo = CommonUtil.GetComponent<UISprite>(transform, "buqianSprite").gameObject;
        buqianTxt = CommonUtil.GetComponent<UILabel>(transform, "buqianSprite/Label");
		yilingSprite = CommonUtil.GetComponent<UISprite> (transform, "yilingSprite");

        NguiUtil.BringToTop(gameObject, tianshuLabel.gameObject);
        NguiUtil.BringToTop(gameObject, doubleSprite.gameObject);
        NguiUtil.BringToTop(gameObject, doubleLabel.gameObject);
        NguiUtil.BringToTop(gameObject, yilingSprite.gameObject);
	}

    public stRespDailySignInfo_SC Data
	{
		set
		{
            data = value;
        }
	}

	public int Index
	{
		set
		{
			index = value;
			if(index != -1)
			{
				// Both claimed overlays are hidden first because cells are reused between redraws.
				// Only state 1, or state 2 below the required VIP level, turns them back on.
				yilingBgSprite.gameObject.SetActive(false);
				yilingSprite.gameObject.SetActive(false);

                // Throws if index is past daily_sign. The page only passes indexes below the
                // length of this same list.
                stDailySignData dsData = data.daily_sign[index];

                stSimpleItemInfo item = dsData.vitems[0];//取出第一个格子奖励

				ItemInfo info = new ItemInfo(null);
                info.ID = (int)item.item;
                info.Count = (int)item.count;
				grid.Info = info;

                tianshuLabel.text = LanguageXml.GetLanguage("第") + dsData.day.ToString() + LanguageXml.GetLanguage("天");

                // The double marker and its label appear only when the day's double field is
                // non-zero, though the label text is set either way.
                doubleSprite.gameObject.SetActive(dsData.@double != 0);
                doubleLabel.gameObject.SetActive(dsData.@double != 0);

                doubleLabel.text = "V" + dsData.viplev.ToString() + LanguageXml.GetLanguage("翻倍");
                // Default look: the button reads the not-reached text and is grey. Only the
                // branches below switch it to an active claim or re-sign button.
                buqianTxt.text = LanguageXml.GetLanguage("未达成");
                NguiUtil.SetGrey(buqianSpriteGo, true);
                bool isGrey;
                // 0:没有领 1:已领取
                if (dsData.state == 0)
                {
                    isGrey = false;
                    // 显示补签按钮
                    if (dsData.day <= TimeManager.Date.Day && dsData.day == data.total_signs + 1)
                    {
                        if (data.is_signed == 0)
                        {
                            isGrey = true;
                            buqianTxt.text = LanguageXml.GetLanguage("领取");

                            NguiUtil.SetGrey(buqianSpriteGo, false);
                        }
                        else if (ConfigManager.Instance.vipConfDictionary[(int)Global.ActorInfo.VipLevel].buqianTime > data.vip_used)
                        {
                            isGrey = true;
                            buqianTxt.text = LanguageXml.GetLanguage("补签");
                            NguiUtil.SetGrey(buqianSpriteGo, false);
                        }
                    }

                    NguiUtil.SetGrey(grid.gameObject, false);
                }
                else if (dsData.state == 1)
                {
					yilingBgSprite.gameObject.SetActive(true);
					yilingSprite.gameObject.SetActive(true);
					buqianTxt.text = LanguageXml.GetLanguage("已领取");
					NguiUtil.SetGrey(grid.gameObject, true);
                }
                else if (dsData.state == 2)
                {
                    // At or above dsData.viplev the button is active with the claim text. Below
                    // that level the cell reads claimed, the button is greyed, and the stamp is
                    // shown.
                    isGrey = Global.ActorInfo.VipLevel >= dsData.viplev ? true : false;
                    buqianTxt.text = isGrey ? LanguageXml.GetLanguage("领取") : LanguageXml.GetLanguage("已领取");
                    NguiUtil.SetGrey(buqianSpriteGo, !isGrey);

                    yilingSprite.gameObject.SetActive(!isGrey);
                    NguiUtil.SetGrey(grid.gameObject, false);
                }

                NguiUtil.BringToTop(transform.gameObject, buqianTxt.gameObject);
			}
		}
		get
		{
			return index;
		}
	}
}
