/*
 * Shows a popup describing one activity. OnShow accepts either a bare activity ID or an
 * ActiveItemInfo, looks up the activity's config through ConfigManager, and fills the name, limit,
 * description, time window and reward icons from it. The time label comes from showTimeText, which
 * turns the config's open_time into seconds-of-day ranges through string2Num and picks the segment
 * that fits the current clock. Textures load asynchronously, so icons can appear after the labels.
 * Clicking the mask hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveTipsPanel : AppModule
{
	private Transform mask;
	private UITexture head;
	private UILabel activeName;
	private Transform labelCnt;
	private Transform reward0;
	private Transform reward1;
	private Transform reward2;
	private Transform reward3;
	/// <summary>
	/// Holds reward0 to reward3 in the order they are added in OnAwake. showReward fills slots by
	/// the position of each reward entry, so this order decides which slot shows which reward.
	/// </summary>
	private List<Transform> rewardList = new List<Transform>();
	private UILabel cntNum;
	private UILabel time;
	private UILabel restrict;
	private UILabel taskDesc;
	private ActiveItemInfo activeInfo;
	private int activeID;
	private ActiveConf conf;

	protected override void OnAwake()
	{
		this.mask = base.transform.Find("mask");
		this.labelCnt = base.transform.Find("labelCnt");
		this.head = base.transform.Find("head/Texture").GetComponent<UITexture>();
		this.activeName = base.transform.Find("activeName").GetComponent<UILabel>();
		this.reward0 = base.transform.Find("reward0");
		// Every reward slot starts hidden, and showReward turns on only as many as the config
		// lists.
		this.reward0.gameObject.SetActive(false);
		this.rewardList.Add(this.reward0);
		this.reward1 = base.transform.Find("reward1");
		this.reward1.gameObject.SetActive(false);
		this.rewardList.Add(this.reward1);
		this.reward2 = base.transform.Find("reward2");
		this.reward2.gameObject.SetActive(false);
		this.rewardList.Add(this.reward2);
		this.reward3 = base.transform.Find("reward3");
		this.reward3.gameObject.SetActive(false);
		this.rewardList.Add(this.reward3);
		this.cntNum = this.labelCnt.Find("cntNum").GetComponent<UILabel>();
		this.time = base.transform.Find("time").GetComponent<UILabel>();
		this.restrict = base.transform.Find("restrict").GetComponent<UILabel>();
		this.taskDesc = base.transform.Find("taskDesc").GetComponent<UILabel>();
		UIEventListener.Get(this.mask.gameObject).onClick = new UIEventListener.VoidDelegate(this.onClickMask);
		base.transform.Find("labelTime").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动时间：");
		base.transform.Find("labelCnt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("进度：");
		base.transform.Find("labelRestrict").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动限制：");
		base.transform.Find("labelTaskDesc").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("任务描述：");
		base.transform.Find("labelReward").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动奖励：");
	}

	protected override void OnShow()
	{
		if (this.data != null)
		{
			// An int is taken as an activity ID with no progress data. The progress row is hidden,
			// and a hero icon chosen by the player's Sex is used instead of an item icon.
			if (this.data is int)
			{
				this.activeID = (int)this.data;
				this.labelCnt.gameObject.SetActive(false);
				TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl((Global.ActorInfo.Sex <= 1u) ? 2001 : 2002), delegate(Texture2D texture)
				{
					this.head.mainTexture = texture;
				});
			}
			else if (this.data is ActiveItemInfo)
			{
				this.activeInfo = (this.data as ActiveItemInfo);
				this.activeID = this.activeInfo.Conf.act_id;
				// A required count of 0 means there is no progress to show. Otherwise the label
				// reads finish_cnt/num, for example 3/10.
				if (this.activeInfo.Conf.num == 0)
				{
					this.labelCnt.gameObject.SetActive(false);
				}
				else
				{
					this.cntNum.text = this.activeInfo.Info.finish_cnt.ToString() + "/" + this.activeInfo.Conf.num.ToString();
					this.labelCnt.gameObject.SetActive(true);
				}
				TextureLoader.Load(AssetUtil.GetItemIconUrl((this.data as ActiveItemInfo).Conf.icon), delegate(Texture2D texture)
				{
					this.head.mainTexture = texture;
				});
			}
			// This runs for both kinds of data. If data is neither an int nor an ActiveItemInfo,
			// activeID keeps the value from the previous show.
			this.conf = SingletonInstance<ConfigManager>.Instance.getActiveConfByID(this.activeID);
			this.activeName.text = this.conf.name;
			this.restrict.text = this.conf.constraintDesc;
			this.taskDesc.text = this.conf.introduce;
			string text = this.showTimeText(this.conf.open_time);
			// showTimeText returns an empty string when open_time is empty or one character long,
			// and then the free-text timedesc is shown instead.
			if (text == string.Empty)
			{
				this.time.text = this.conf.timedesc;
			}
			else
			{
				this.time.text = text;
			}
			this.showReward();
		}
		else
		{
			// With no data there is nothing to display, so the panel closes.
			this.Hide();
		}
	}

	/// <summary>
	/// Expects t as ';'-separated "HH:MM-HH:MM" segments and returns one segment as written. It
	/// returns the first segment containing the current time (bounds inclusive), otherwise the
	/// first whose end is still ahead today, otherwise the first segment. For example, with t =
	/// "10:00-12:00;20:00-22:00" at 15:00 (54000 s), no range contains the time, but the second
	/// ends at 79200 &gt; 54000, so "20:00-22:00" is returned. At 23:00 no end is ahead, so
	/// "10:00-12:00" is returned.
	/// </summary>
	private string showTimeText(string t)
	{
		if (t.Length > 1)
		{
			List<List<int>> ranges = new List<List<int>>();
			for (int i = 0; i < t.Split(new char[]
			{
				';'
			}).Length; i++)
			{
				List<int> range = new List<int>();
				string startText = t.Split(new char[]
				{
					';'
				})[i].Split(new char[]
				{
					'-'
				})[0];
				string endText = t.Split(new char[]
				{
					';'
				})[i].Split(new char[]
				{
					'-'
				})[1];
				int startSeconds = this.string2Num(startText);
				int endSeconds = this.string2Num(endText);
				range.Add(startSeconds);
				range.Add(endSeconds);
				ranges.Add(range);
			}
			// Only the time of day is compared, so the ranges are treated as repeating every day.
			int nowSeconds = (int)TimeManager.Date.TimeOfDay.TotalSeconds;
			for (int j = 0; j < ranges.Count; j++)
			{
				if (nowSeconds >= ranges[j][0] && nowSeconds <= ranges[j][1])
				{
					return t.Split(new char[]
					{
						';'
					})[j];
				}
			}
			for (int k = 0; k < ranges.Count; k++)
			{
				if (nowSeconds < ranges[k][1])
				{
					return t.Split(new char[]
					{
						';'
					})[k];
				}
			}
			return t.Split(new char[]
			{
				';'
			})[0];
		}
		return string.Empty;
	}

	/// <summary>
	/// Converts "HH:MM" to seconds since midnight, for example "20:30" gives 20*3600 + 30*60 =
	/// 73800. Any text without ':' yields 0.
	/// </summary>
	private int string2Num(string time)
	{
		if (time.IndexOf(':') != -1)
		{
			int hours = int.Parse(time.Split(new char[]
			{
				':'
			})[0]);
			int minutes = int.Parse(time.Split(new char[]
			{
				':'
			})[1]);
			return hours * 3600 + minutes * 60;
		}
		return 0;
	}

	protected override void OnHide()
	{
	}

	/// <summary>
	/// The rewards config is a ';'-separated list, and the text before '-' in each entry is an item
	/// ID.
	/// </summary>
	private void showReward()
	{
		string rewards = this.conf.rewards;
		string[] rewardEntries = rewards.Split(new char[]
		{
			';'
		});
		// Hides every slot first, so a reward list shorter than the previous one leaves no stale
		// icons.
		foreach (Transform reward in this.rewardList)
		{
			reward.gameObject.SetActive(false);
		}
		for (int i = 0; i < rewardEntries.Length; i++)
		{
			// newI copies the loop index, so each async texture callback fills its own slot rather
			// than the one at the loop's final index.
			int newI = i;
			this.rewardList[newI].gameObject.SetActive(true);
			int itemId = int.Parse(rewardEntries[newI].Split(new char[]
			{
				'-'
			})[0]);
			TextureLoader.Load(AssetUtil.GetItemIconUrl(itemId), delegate(Texture2D texture)
			{
				// The callback skips null textures and slots that have no Texture child.
				if (texture != null && this.rewardList[newI].Find("Texture") != null)
				{
					this.rewardList[newI].Find("Texture").GetComponent<UITexture>().mainTexture = texture;
				}
			});
		}
	}

	private void onClickMask(GameObject obj)
	{
		this.Hide();
	}
}
