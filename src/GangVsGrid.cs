/*
 * VsState holds the result codes a gang match entry can carry, and GangVsGrid shows one entry in a
 * bracket. Setting Data to null shows the bye text, greyed. Otherwise it shows the name and, for a
 * win or a loss, the matching marker.
 */
using ProtoMsg;
using UnityEngine;

public class VsState
{
	public const uint NORMAL = 0;	// 未打
	public const uint WIN = 1;		// 打赢
	public const uint FAIL = 2;		// 打败
}

public class GangVsGrid : MonoBehaviour
{
	UILabel nameTxt;
	GameObject bg;
	GameObject fail;
	GameObject win;

	void Awake()
	{
		nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
		bg = transform.Find("bg").gameObject;
		fail = transform.Find("fail").gameObject;
		win = transform.Find("win").gameObject;

		nameTxt.text = "???";
		fail.SetActive(false);
		win.SetActive(false);
		
	}
	public stGBGuildInfo Data
	{
		set{
			if(value == null)
			{
				nameTxt.text = LanguageXml.GetLanguage("轮空"); //轮空
				NguiUtil.SetGrey(bg, true);
			}else{
				nameTxt.text = value.name;
				// NORMAL, not yet fought, leaves the markers and grey state unchanged.
				if(value.win != VsState.NORMAL)
				{
					if(value.win == VsState.FAIL)
					{
						NguiUtil.SetGrey(bg, true);
						fail.SetActive(true);
					}
					else if(value.win == VsState.WIN)
					{
						NguiUtil.SetGrey(bg, false);
						win.SetActive(true);
					}
				}
			}


		}
	}

}
