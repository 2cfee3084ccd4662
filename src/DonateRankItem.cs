/*
 * Shows one row of a donation ranking. Awake caches the child labels and three medal objects, then
 * hides the medals and the rank label. UpdateInfo shows one medal for ranks 0 to 2, or the numeric
 * label for any other rank, and fills in the name and contribution texts. GetDonateRankItem loads
 * the row prefab and attaches this component, and SetScrollView links the row's drag handler to a
 * scroll view.
 */
using UnityEngine;

public class DonateRankItem : MonoBehaviour
{
	GameObject number1GO;
	GameObject number2GO;
	GameObject number3GO;
	UILabel rankTxt;
	UILabel nameTxt;
	UILabel totalConTxt;
	UILabel todayConTxt;
	UIDragScrollView dragSV;
	private void Awake()
	{
		number1GO = transform.Find("number1").gameObject;
		number2GO = transform.Find("number2").gameObject;
		number3GO = transform.Find("number3").gameObject;
		rankTxt = transform.Find("rankTxt").gameObject.GetComponent<UILabel>();
		nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
		totalConTxt = transform.Find("totalConTxt").gameObject.GetComponent<UILabel>();
		todayConTxt = transform.Find("todayConTxt").gameObject.GetComponent<UILabel>();
		dragSV = (transform as Transform).GetComponent<UIDragScrollView>();

		number1GO.SetActive(false);
		number2GO.SetActive(false);
		number3GO.SetActive(false);
		rankTxt.gameObject.SetActive(false);
		
	}

	public void UpdateInfo(int rank, string name, int todayCon, int totalCon)
	{
		// Rank is zero-based. Ranks 0, 1 and 2 show the first, second and third medal, and any
		// other value shows rank+1 as text, so rank 5 reads "6".
		if(rank == 0)
		{
			number1GO.SetActive(true);
		}
		else if(rank == 1)
		{
			number2GO.SetActive(true);
		}
		else if(rank == 2)
		{
			number3GO.SetActive(true);
		}
		else
		{
			rankTxt.gameObject.SetActive(true);
			rankTxt.text = (rank+1).ToString();
		}
		nameTxt.text = name;
		todayConTxt.text = todayCon.ToString();
		totalConTxt.text = totalCon.ToString();
	}

	public static DonateRankItem GetDonateRankItem()
	{
		GameObject go = Main.Instance.StartLoadGrid("UI_GUILD_DONATE_RANK_ITEM");
		go.AddComponent<DonateRankItem>();
		return go.GetComponent<DonateRankItem>();
	}

	internal void SetScrollView(UIScrollView scrollView)
	{
		// dragSV comes from the row's own object in Awake and may be absent; in that case the call
		// does nothing.
		if(dragSV)
		{
			this.dragSV.scrollView = scrollView;
		}
	}
	
}
