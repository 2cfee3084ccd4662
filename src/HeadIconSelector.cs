/*
 * Lets the player choose a profile head icon from a grid built from the heroes they own, or use
 * their Facebook picture instead. Show activates the panel, subscribes to hero-list and
 * Facebook-id events, and asks HeroManager for a refresh. The refresh handler builds a list of
 * distinct icon ids and fills a pool of HeadIcon entries cloned from one template. Clicking an
 * entry records it through SelectorAction, and OK sends a set-icon request whose reply writes the
 * shared SocialInfoPanel.headIconId and hides the panel. Hide removes the listeners added in Show,
 * so the two calls are meant to be paired.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HeadIconSelector : MonoBehaviour
{
	/// <summary>
	/// Template entry for the grid; it is also pool entry 0, so it is shown or hidden like any
	/// clone.
	/// </summary>
	GameObject headImage;
	/// <summary>
	/// Currently selected entry; null until the player clicks one, and OK refuses to send while it
	/// is null.
	/// </summary>
	HeadIcon headIcon;
	/// <summary>
	/// Pool of grid entries; it only grows, and entries beyond the current icon count are hidden
	/// rather than destroyed.
	/// </summary>
	List<HeadIcon> headIconList;

	GameObject okBtn;
	GameObject cancelBtn;
  GameObject fbBtn;

  void Awake()
  {
    headIconList = new List<HeadIcon>();
		headImage = transform.FindChild("ScrollView/HeadContainer/headImage").gameObject;

		okBtn = transform.FindChild("OK").gameObject;
		cancelBtn = transform.FindChild("Cancel").gameObject;
    fbBtn = transform.FindChild("FaceBook").gameObject;
    transform.FindChild("OK/UILabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("确 定");
    transform.FindChild("Cancel/UILabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("取 消");
    transform.FindChild("Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("温馨提示：拥有更多侠客可拥有更多头像选择。");

		// The template gets its HeadIcon here, so every Instantiate clone already carries one and
		// GetComponent in the refresh finds it.
		HeadIcon headicon = headImage.AddComponent<HeadIcon>();
		headIconList.Add(headicon);
  }

  public void Show()
  {
    gameObject.SetActive(true);
    HeroManager.AddEventListener("update", onUpateHeroList);
    // The listener is added before the refresh is requested so the resulting update event is not
    // missed.
    HeroManager.UpdateList();
    // Click handlers are assigned with = rather than +=, so repeated Show calls replace them
    // instead of stacking them.
    UIEventListener.Get(okBtn).onClick = onSetHeadIcon;
    UIEventListener.Get(cancelBtn).onClick = onHide;
    UIEventListener.Get(fbBtn).onClick = onFacebook;
    Main.AddEventListener("FACEBOOK_ID_UPDATE", onFacebookIdUpdate);
  }

  void onFacebookIdUpdate(BaseEvent obj)
  {
    // One-shot listener: it is removed again in onSetFBIconSuccess as soon as the reply arrives.
    ProtoManager.AddMsgListener<ProtoMsg.stRetSetIcon_SC>(onSetFBIconSuccess);
    var req = new ProtoMsg.stReqSetIcon_CS();
    // The Facebook path sends icon 0 with the id in image, the reverse of the hero-icon request in
    // onSetHeadIcon.
    req.icon = 0;
    req.image = LoginManager.facebookID;
    ProtoManager.Send(req);
  }

  void onFacebook(GameObject go)
  {
     LoginPanel_First.GetMyFacebookId();
		 Debug.Log ("正在获取facebook id");
  }

  void onSetFBIconSuccess(BaseEvent obj)
  {
    ProtoManager.RemoveMsgListener<ProtoMsg.stRetSetIcon_SC>(onSetFBIconSuccess);
    // Writing the shared observed id makes SocialDetailInfo reload the head texture through its
    // change handler.
    SocialInfoPanel.headIconId.Value = LoginManager.facebookID;
    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("设置头像成功"), 1.5f);
    Hide();
  }

	void onHide(GameObject go)
	{
    Hide();
	}
	void onSetHeadIcon(GameObject go)
	{
		if (headIcon == null)
		{
      PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("请选择一个头像"), 1.5f);
		}
		else
		{
      ProtoManager.AddMsgListener<ProtoMsg.stRetSetIcon_SC>(onSetIconSucess);
			var req = new ProtoMsg.stReqSetIcon_CS();
			req.icon = headIcon.id;
			req.image = 0;
			ProtoManager.Send(req);
		}
	}
  void onSetIconSucess(BaseEvent obj)
  {
    ProtoManager.RemoveMsgListener<ProtoMsg.stRetSetIcon_SC>(onSetIconSucess);
    // Both the global actor record and the shared observed id are updated so the profile view
    // redraws the new head.
    Global.ActorInfo.icon = headIcon.id;
    SocialInfoPanel.headIconId.Value = headIcon.id;
    PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("设置头像成功"), 1.5f);
    Hide();
  }

	void onUpateHeroList(BaseEvent obj)
	{
		List<HeroInfo> heroList = HeroManager.GetList ();
		List<int> iconList = new List<int> ();
		// Ids 2001 and 2002 always come first. Each hero's actionResId is then added once, in hero
		// order: heroes with ids 2001, 3005 and 3005 give [2001, 2002, 3005].
		iconList.Add (2001);
		iconList.Add (2002);
		for (int i = 0; i < heroList.Count; i++)
		{
			HeroInfo hero = heroList[i];
      HeroConf conf = ConfigManager.Instance.heroConfMap[hero.HeroID];

			if (iconList.IndexOf(conf.actionResId) < 0)
			{
				iconList.Add (conf.actionResId);
			}
		}

		// Clones the template until the pool can hold every id, parenting each clone beside the
		// template in the scroll container.
		while (headIconList.Count < iconList.Count)
		{
			GameObject head = UnityEngine.Object.Instantiate (headImage) as GameObject;
			head.transform.parent = headImage.transform.parent;
			HeadIcon headIcon = head.GetComponent<HeadIcon>();
			headIconList.Add (headIcon);
		}

		// Example: with a pool of 5 and 3 ids, entries 0–2 are shown with ids and entries 3–4 are
		// hidden.
		for (int i = 0; i < headIconList.Count; i++)
		{
			HeadIcon headIcon = headIconList[i];
			if (i < iconList.Count)
			{
				UInt32 iconId = (uint)iconList[i];
				headIcon.Show (iconId, SelectorAction);
			}
			else 
			{
				headIcon.Hide();
			}
		}
	}

	void SelectorAction(HeadIcon headIcon)
	{
		// Clicking the already selected id does nothing. A different id unselects the previous
		// entry first (the Unity bool test skips a null or destroyed one) and then stores the new
		// one.
		if (this.headIcon == null || this.headIcon.id != headIcon.id)
		{
			if (this.headIcon)
			{
        this.headIcon.Unselect();
			}
			this.headIcon = headIcon;
		}
	}

  public void Hide()
  {
    HeroManager.RemoveEventListener("update", onUpateHeroList);
    Main.RemoveEventListener("FACEBOOK_ID_UPDATE", onFacebookIdUpdate);
    gameObject.SetActive(false);
  }
}
