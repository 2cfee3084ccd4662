/*
 * Shows the top banner of a faction area battle: the two sides' logos, names and score bars. Awake
 * looks up the child widgets, and RefreshUI then fills them from the shared FCDArea singleton's
 * AreaData. Show and Hide turn the whole banner object on or off.
 */
using UnityEngine;

public class FactionCombatAreaTopBattle : MonoBehaviour {

	public UILabel 		LeftName  ;
	public UITexture	LeftIcon  ;
	public UILabel 		RightName ;
	public UITexture	RightIcon ;
	public UISlider 	LeftBar   ;
	public UISlider 	RightBar  ;
	public UILabel 		LeftBarPoints  ;
	public UILabel 		RightBarPoints ;
	
	/// <summary>
	/// Paths are relative to this object and override any values set in the inspector; a missing
	/// child makes Find return null, and the .gameObject access then throws.
	/// </summary>
	void Awake()
	{
		LeftName  = this.transform.Find("Left/Name" ).gameObject.GetComponent<UILabel>()  ;
		LeftIcon  = this.transform.Find("Left/Icon" ).gameObject.GetComponent<UITexture>();
		LeftBar   = this.transform.Find("Left/Bar"  ).gameObject.GetComponent<UISlider>() ;
		LeftBarPoints   = this.transform.Find("Left/Bar/Points"  ).gameObject.GetComponent<UILabel>() ;

		RightName  = this.transform.Find("Right/Name" ).gameObject.GetComponent<UILabel>()  ;
		RightIcon  = this.transform.Find("Right/Icon" ).gameObject.GetComponent<UITexture>();
		RightBar   = this.transform.Find("Right/Bar"  ).gameObject.GetComponent<UISlider>() ;
		RightBarPoints   = this.transform.Find("Right/Bar/Points"  ).gameObject.GetComponent<UILabel>() ;
	}

	public void RefreshUI () {
		GangLogo.DrawLogoWithTexture( LeftIcon, SingletonInstance<FCDArea>.Instance.AreaData.lhs_logo, 1.2f ) ;
		GangLogo.DrawLogoWithTexture( RightIcon, SingletonInstance<FCDArea>.Instance.AreaData.rhs_logo, 1.2f ) ;
		// The current x scale is negated, not set, so each call toggles the mirroring, and two
		// calls leave the right icon unmirrored.
		RightIcon.transform.localScale = new Vector3( RightIcon.transform.localScale.x*-1.0f, RightIcon.transform.localScale.y, RightIcon.transform.localScale.z ) ;

		LeftName.text = SingletonInstance<FCDArea>.Instance.AreaData.lhs_name ;
		RightName.text = SingletonInstance<FCDArea>.Instance.AreaData.rhs_name ;
		// Scores are scaled against 45 to fit the slider's 0 to 1 range, so a score of 9 gives
		// 0.2.
		LeftBar.value = (float)SingletonInstance<FCDArea>.Instance.AreaData.lhs_score/45.0f  ;
		RightBar.value = (float)SingletonInstance<FCDArea>.Instance.AreaData.rhs_score/45.0f  ;
		LeftBarPoints.text = SingletonInstance<FCDArea>.Instance.AreaData.lhs_score.ToString()  ;
		RightBarPoints.text = SingletonInstance<FCDArea>.Instance.AreaData.rhs_score.ToString() ;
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
