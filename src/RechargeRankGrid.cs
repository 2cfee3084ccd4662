/*
 * Fills one row of the recharge ranking. Awake finds the rank, name and amount labels and the
 * three rank sprites, and starts with every sprite hidden. The RechargeRank setter then writes one
 * ranking entry into these parts. Ranks 1 to 3 show a sprite, and higher ranks print the number in
 * rankTxt.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoMsg;
public class RechargeRankGrid : MonoBehaviour
{
	private const int PRE_THREE_RANK = 3;
	private UILabel rankTxt;
	private UILabel nameTxt;
	private UILabel ybTxt;
	private List<GameObject> rankList;
	public RechargeRankGrid()
	{
	}
	public void Awake()
	{
		this.rankTxt = this.transform.Find("rankTxt").gameObject.GetComponent<UILabel>();
		this.nameTxt = this.transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
		this.ybTxt = this.transform.Find("ybTxt").gameObject.GetComponent<UILabel>();
		this.rankList = new List<GameObject>();
		for (int i = 1; i <= 3; i++)
		{
			GameObject gameObject = this.transform.Find("rankSprite" + i).gameObject;
			gameObject.SetActive(false);
			this.rankList.Add(gameObject);
		}
	}
	public stOpenChargeRank RechargeRank
	{
		set
		{
			this.nameTxt.text = value.name;
			this.ybTxt.text = value.charge.ToString();
			if (value.rank > 3u)
			{
				this.rankTxt.text = value.rank.ToString();
			}
			else
			{
				for (int i = 1; i <= 3; i++)
				{
					// Only the sprite that matches the rank is shown. For rank 2, index 1 is
					// active and indexes 0 and 2 are hidden. rankTxt is not written for ranks 1 to
					// 3.
					this.rankList[i - 1].SetActive(value.rank == i);
				}
			}
		}
	}
}
