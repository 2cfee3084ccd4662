/*
 * Drives a popup that fills a title and a left-aligned body text once in Awake from LanguageXml
 * lookups; Show and Hide toggle the whole GameObject, and clicking the mask child also hides it.
 */
using UnityEngine;

public class SecretBookInfoPanel : MonoBehaviour {
	UILabel contextTxt;
	UILabel titleTxt;
	GameObject mask;
	string tips = "1、玩家可通過每日挑戰藏書閣來獲取秘笈，藏書閣每日可挑戰3次。隨著等級提升，會開啟不同的藏書閣，高級藏書閣可獲得高階秘笈，所有藏書閣共用挑戰次數。\n"+
		"2、秘笈分為素體、正虛、制化等10種，分別對應10個不同的經脈穴位；每種秘笈又分為1至6層，層級越高，屬性越好；玩家可通過挑戰高等級的藏書閣來獲得高階秘笈。\n"+
		"3、每個玩家擁有十個經脈穴位，隨著等級提升逐步開放。\n"+
		"4、玩家可通過秘笈參悟將秘笈裝備在對應的經脈上，打通經脈後全體上陣俠客均可獲得對應的屬性加成。\n"+
		"5、秘笈分為主屬性可附加屬性，主屬性固定，附加屬性為隨機生成。\n"+
		"6、玩家可以通過秘笈突破來提升秘笈等級，等級影響秘笈的主屬性，每個秘笈可突破的上限是不同的，層級越高的秘笈可突破上限越高。";

	// Use this for initialization
	void Awake () 
	{
		contextTxt = this.transform.Find("content").GetComponent<UILabel>();
		titleTxt = this.transform.Find("title").GetComponent<UILabel>();
		mask = this.transform.Find("mask").gameObject;
		// Clicking the mask goes through onHide, which ignores the clicked object and calls Hide.
		UIEventListener.Get(mask).onClick = onHide;
		contextTxt.text = LanguageXml.GetLanguage("经脉说明细节");
		contextTxt.alignment = NGUIText.Alignment.Left;
		titleTxt.text = LanguageXml.GetLanguage("经脉说明");
	}

	void onHide(GameObject go)
	{
		Hide();
	}

	public void Show()
	{
		// If the panel starts inactive, this first activation is what runs Awake and fills the
		// labels.
		this.gameObject.SetActive(true);
	}

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}
}
