/*
 * Shows the top banner before an area battle, with only the two sides' logos and names taken from
 * the FCDArea singleton's AreaData. Awake finds the widgets, RefreshUI fills them, and Show and
 * Hide toggle the object.
 */
using UnityEngine;

public class FactionCombatAreaTopReady : MonoBehaviour {

	public UILabel 		LeftName  ;
	public UITexture	LeftIcon  ;
	public UILabel 		RightName ;
	public UITexture	RightIcon ;
	
	void Awake()
	{
		LeftName  = this.transform.Find("Left/Name" ).gameObject.GetComponent<UILabel>()  ;
		LeftIcon  = this.transform.Find("Left/Icon" ).gameObject.GetComponent<UITexture>();

		RightName  = this.transform.Find("Right/Name" ).gameObject.GetComponent<UILabel>()  ;
		RightIcon  = this.transform.Find("Right/Icon" ).gameObject.GetComponent<UITexture>();
	}

	/// <summary>
	/// Unlike the battle banner, the right logo is not mirrored here.
	/// </summary>
	public void RefreshUI () {
		GangLogo.DrawLogoWithTexture( LeftIcon , SingletonInstance<FCDArea>.Instance.AreaData.lhs_logo, 1.2f ) ;
		GangLogo.DrawLogoWithTexture( RightIcon, SingletonInstance<FCDArea>.Instance.AreaData.rhs_logo, 1.2f ) ;
		
		LeftName.text = SingletonInstance<FCDArea>.Instance.AreaData.lhs_name ;
		RightName.text = SingletonInstance<FCDArea>.Instance.AreaData.rhs_name ;
	}

	public void Show()
	{
		this.gameObject.SetActive(true) ;
	}

	public void Hide()
	{
		this.gameObject.SetActive(false) ;
	}
}
