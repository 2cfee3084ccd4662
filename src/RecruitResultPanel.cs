/*
 * Reveals the results of a recruit draw one card at a time. OnShow starts with the first entry of
 * LotteryManager's result list. Each card loads its avatar and icon texture asynchronously, then
 * tweens to its slot and scales up. The end of that scale tween calls LoadNextItem, which loads
 * the next entry until posIndex reaches the list count. After the last card it raises
 * ADD_REWARD_BOX, and three seconds later it moves every card to one point, hides the panel and
 * raises DELAY_HIDE_RESULT. posIndex, curLoadItemGo, cardRewardInfo and itemTweenScale hold the
 * card in progress and are shared across these callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class RecruitResultPanel : AppModule
{
	/// <summary>
	/// Index of the next slot in RecruitAsset.itemPostionList and of the next result entry. It goes
	/// up by one after each card's icon loads.
	/// </summary>
	private int posIndex;
	private TweenScale itemTweenScale;
	private List<GameObject> itemGOList;
	private GameObject curLoadItemGo;
	private CardRewardInfo cardRewardInfo;
	public RecruitResultPanel():base()
	{
	}
	protected override void OnAwake()
	{
		this.itemGOList = new List<GameObject>();
		UISprite bgSprite = this.transform.Find("bg").GetComponent<UISprite>();
		bgSprite.alpha = 0.01f;
		base.OnAwake();
	}
	protected override void OnShow()
	{
		this.LoadItem(SingletonInstance<LotteryManager>.Instance.ResultModel.list[0]);
		base.OnShow();
	}
	protected override void OnHide()
	{
		SetTimeout.Clear(new System.Action(this.DelayHide));
		SetTimeout.Clear(new System.Action(this.ShowRewardBoxEffect));
		// Both timeouts are cleared first so neither fires after hiding. Then every card object
		// created by LoadItem is destroyed.
		while (this.itemGOList.Count > 0)
		{
			UnityEngine.Object.Destroy(this.itemGOList[0]);
			this.itemGOList.RemoveAt(0);
		}
		this.itemGOList.Clear();
		base.OnHide();
	}
	private void LoadItem(CardRewardInfo cri)
	{
		this.cardRewardInfo = cri;
		this.curLoadItemGo = Main.Instance.StartLoadGrid("UI_RECRUIT_ITEM_GRID");
		// Clicking any card hides the panel and raises DELAY_SHOW_RECRUIT_HERO.
		UIEventListener.Get(this.curLoadItemGo).onClick = new UIEventListener.VoidDelegate(this.OnClose);
		this.itemGOList.Add(this.curLoadItemGo);
		this.curLoadItemGo.transform.parent = base.transform;
		this.curLoadItemGo.transform.localPosition = RecruitAsset.initItemPostion;
		// The card starts at zero scale at the initial position. It only grows and moves to its
		// slot after its icon texture has loaded.
		this.curLoadItemGo.transform.localScale = Vector3.zero;
		Avatar.GetAvatar(10001196, this.curLoadItemGo.transform.Find("topLeft"), this.curLoadItemGo.transform.Find("bottomRight"), delegate(Avatar avatar)
		{
			GameObject.Find("Avatar").transform.localPosition = new Vector3(1000f, 0f);
			Vector3 position = avatar.Model.transform.position;
			avatar.Model.transform.localPosition = new Vector3(0f, 0f, position.z);
			Transform paiBeijing = avatar.Model.transform.Find("pai/beijing");
			paiBeijing.transform.localPosition = Vector3.zero;
			paiBeijing.renderer.material.shader = Shader.Find("Effects/AlphaBlended");
			avatar.Depth = 100;
			UILabel nameLabel = this.curLoadItemGo.transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
			string nodeName = string.Empty;
			// Heroes take their icon and name from heroConfMap. Items use itemConfMap, and item
			// types 2001 and 2003 take a hero icon url instead of an item icon url.
			if (cri.isHero)
			{
				nodeName = AssetUtil.GetHeroNormalIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[cri.ID].actionResId);
				HeroConf heroConf = SingletonInstance<ConfigManager>.Instance.heroConfMap[cri.ID];
				nameLabel.text = QualityColor.GetColorText(heroConf.name, heroConf.showQuality);
			}
			else
			{
				ItemConf itemConf = SingletonInstance<ConfigManager>.Instance.itemConfMap[cri.ID];
				if (itemConf.Type == 2001L || itemConf.Type == 2003L)
				{
					nodeName = AssetUtil.GetHeroNormalIconUrl(itemConf.Icon);
				}
				else
				{
					nodeName = AssetUtil.GetItemIconUrl(itemConf.Icon);
				}
				ItemConf itemByID = SingletonInstance<ConfigManager>.Instance.getItemByID(cri.ID);
				nameLabel.text = QualityColor.GetColorText(itemByID.Name, itemByID.Quality);
			}
			// The count is appended to the colored name, so a count of 10 adds "x10".
			nameLabel.text = nameLabel.text + "x" + cri.Count;
			TextureLoader.Load(nodeName, delegate(Texture2D texture)
			{
				// If the panel was hidden while the texture loaded, nothing more happens, and this
				// also ends the chain of cards.
				if (!this.IsHide)
				{
					Transform paiIcon = avatar.Model.transform.Find("pai/icon");
					paiIcon.transform.localPosition = Vector3.zero;
					paiIcon.transform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
					paiIcon.renderer.material.shader = Shader.Find("Effects/AlphaBlended");
					paiIcon.renderer.material.mainTexture = texture;
					// posIndex is read as the slot and then increased, so the first card goes to
					// slot 0 and posIndex becomes 1.
					TweenPosition.Begin(this.curLoadItemGo, 0.1f, RecruitAsset.itemPostionList[this.posIndex]);
					this.posIndex++;
					this.itemTweenScale = TweenScale.Begin(this.curLoadItemGo, 0.1f, new Vector3(1f, 1f, 1f));
					// LoadNextItem runs when the scale-up ends, and it removes itself from this
					// tween before going on.
					this.itemTweenScale.AddOnFinished(new EventDelegate.Callback(this.LoadNextItem));
				}
			});
		}, this.curLoadItemGo.transform, 180f, false, false, 0f, 0, true);
	}
	private void LoadNextItem()
	{
		if (this.cardRewardInfo.isHero)
		{
			// Hero cards also get a particle effect at a fixed offset on the card. If the effect
			// finishes loading after the panel has hidden, it is destroyed.
			NguiParticle particle = NguiParticle.GetParticle(10001213, null, delegate(GameObject go)
			{
				if (this.IsHide)
				{
					UnityEngine.Object.Destroy(go);
				}
			});
			particle.transform.parent = this.curLoadItemGo.transform;
			particle.transform.localPosition = new Vector3(171f, -169f, 0f);
		}
		this.itemTweenScale.RemoveOnFinished(new EventDelegate(new EventDelegate.Callback(this.LoadNextItem)));
		// posIndex now counts the cards revealed so far. With 10 results, the tenth card makes it
		// 10 and the chain ends here.
		if (this.posIndex == SingletonInstance<LotteryManager>.Instance.ResultModel.list.Count)
		{
			SetTimeout.Start(new System.Action(this.ShowRewardBoxEffect), 3f, true);
			LotteryManager.DispathcEvent(new BaseEvent("ADD_REWARD_BOX"));
		}
		else
		{
			this.LoadItem(SingletonInstance<LotteryManager>.Instance.ResultModel.list[this.posIndex]);
		}
	}
	private void ShowRewardBoxEffect()
	{
		SetTimeout.Clear(new System.Action(this.ShowRewardBoxEffect));
		using (List<GameObject>.Enumerator enumerator = this.itemGOList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				GameObject go = enumerator.Current;
				// Each card moves to a fixed point over 0.4 seconds and then snaps to the origin.
				// DelayHide is scheduled for the same 0.4 seconds.
				TweenPosition tweenPosition = TweenPosition.Begin(go, 0.4f, new Vector3(817f, -370f, 0f));
				tweenPosition.AddOnFinished(delegate
				{
					// go is declared inside the loop, so each callback moves its own card.
					TweenPosition.Begin(go, 0f, Vector3.zero);
				});
			}
		}
		SetTimeout.Start(new System.Action(this.DelayHide), 0.4f, true);
	}
	private void DelayHide()
	{
		SetTimeout.Clear(new System.Action(this.DelayHide));
		this.Hide();
		LotteryManager.DispathcEvent(new BaseEvent("DELAY_HIDE_RESULT"));
	}
	private void OnClose(GameObject go)
	{
		this.Hide();
		LotteryManager.DispathcEvent(new BaseEvent("DELAY_SHOW_RECRUIT_HERO"));
	}
}
