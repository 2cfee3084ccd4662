/*
 * Builds and fills one roster row. The factory instantiates the row prefab and attaches this
 * component, Awake caches its widgets and blanks them, and setting Index and UserInfo fills the
 * row. Setting UserInfo to null clears the row and destroys its object.
 */
using System;
using UnityEngine;
using ProtoMsg;

public class CampPlayerName : MonoBehaviour
{
	private stSceneUserInfo userInfo;

	private int index;

	private UILabel pos;

	private UILabel labelName;

	private UILabel level;

	private UISprite icon;

	/// <summary>
	/// AddComponent runs Awake at once, so the returned row already has its widgets cached and can
	/// take Index and UserInfo straight away.
	/// </summary>
	public static CampPlayerName GetCampPlayerNameItem()
	{
		GameObject gameObject = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("FixedModule/Prefabs/CampPlayerName")) as GameObject;
		gameObject.AddComponent<CampPlayerName>();
		return gameObject.GetComponent<CampPlayerName>();
	}

	public void Awake()
	{
		this.pos = base.transform.Find("pos").GetComponent<UILabel>();
		this.labelName = base.transform.Find("name").GetComponent<UILabel>();
		this.level = base.transform.Find("level").GetComponent<UILabel>();
		this.icon = base.transform.Find("icon").GetComponent<UISprite>();
		this.Clear();
	}

	public stSceneUserInfo UserInfo
	{
		get
		{
			return this.userInfo;
		}
		set
		{
			this.userInfo = value;
			if (this.userInfo == null)
			{
				this.Clear();
				UnityEngine.Object.Destroy(base.gameObject);
			}
			else
			{
				this.labelName.text = this.userInfo.name;
				this.level.text = "LV." + this.userInfo.level;
				// Status 0 shows kejisha for another camp and hides the icon for the actor's own
				// camp. Statuses 1 and 2 both show zhandouzhong and 3 shows fuhuozhong; other
				// values leave the icon unchanged.
				switch (this.userInfo.camp_battle_status)
				{
				case 0:
					if (this.userInfo.camp_id != Global.ActorInfo.campId)
					{
						this.icon.spriteName = "kejisha";
					}
					else
					{
						this.icon.gameObject.SetActive(false);
					}
					break;
				case 1:
					this.icon.gameObject.SetActive(true);
					this.icon.spriteName = "zhandouzhong";
					break;
				case 2:
					this.icon.gameObject.SetActive(true);
					this.icon.spriteName = "zhandouzhong";
					break;
				case 3:
					this.icon.gameObject.SetActive(true);
					this.icon.spriteName = "fuhuozhong";
					break;
				}
			}
		}
	}

	public int Index
	{
		get
		{
			return this.index;
		}
		set
		{
			this.index = value;
			this.pos.text = this.index.ToString();
		}
	}

	public void Clear()
	{
		this.userInfo = null;
		this.pos.text = string.Empty;
		this.labelName.text = string.Empty;
	}
}
