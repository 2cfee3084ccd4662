/*
 * Shows one reward icon with a running count. Setting Data to -1 hides it. A new item type shows
 * it, picks the sprite and redraws the label, and AddNum adds to the count.
 */
using UnityEngine;

internal class SurpriseRewardView : MonoBehaviour
{
	private UISprite item;

	private UILabel numTxt;

	private int currentNum;

	/// <summary>
	/// Starts at -1, so the first real Data value always applies a sprite.
	/// </summary>
	private int itemType = -1;

	private int data;

	public int CurrentNum
	{
		get
		{
			return this.currentNum;
		}
		set
		{
			this.currentNum = value;
		}
	}

	public int ItemType
	{
		get
		{
			return this.itemType;
		}
	}

	public int Data
	{
		get
		{
			return this.data;
		}
		set
		{
			this.data = value;
			// Hiding also resets itemType, so the same type assigned afterwards reapplies its
			// sprite. Repeating the current type otherwise does nothing.
			if (this.data == -1)
			{
				base.gameObject.SetActive(false);
				this.itemType = -1;
			}
			else if (this.data != this.itemType)
			{
				base.gameObject.SetActive(true);
				this.itemType = this.data;
				switch (this.data)
				{
				case 1:
					this.item.spriteName = "tb";
					break;
				case 2:
					this.item.spriteName = "100003";
					break;
				case 3:
					this.item.spriteName = "410201";
					break;
				case 4:
					this.item.spriteName = "20500";
					break;
				default:
					this.item.spriteName = "tb";
					break;
				}
				// Adding zero redraws the label without changing the count.
				this.AddNum(0);
			}
		}
	}

	public void Awake()
	{
		this.item = base.gameObject.GetComponent<UISprite>();
		this.numTxt = base.gameObject.GetComponentInChildren<UILabel>();
	}

	public void AddNum(int num)
	{
		this.currentNum += num;
		this.numTxt.text = this.currentNum.ToString();
	}
}
