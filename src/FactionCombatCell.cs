/*
 * Caches one map cell's icon sprite, name label, points label and three star sprites in Awake;
 * nothing in the class updates them afterwards.
 */
using UnityEngine;

public class FactionCombatCell : MonoBehaviour {

	private UISprite FieldIcon;
	private UILabel FieldName;
	private UILabel FieldPoints;
	private UISprite[] FieldStars;

	private void Awake()
	{
		FieldIcon = gameObject.GetComponent<UISprite>();
		FieldName = gameObject.transform.Find("NameFrame/CellName").gameObject.GetComponent<UILabel>();
		FieldPoints = gameObject.transform.Find("Points/Value").gameObject.GetComponent<UILabel>();

		FieldStars = new UISprite[3];
		FieldStars[0] = gameObject.transform.Find("Stars/Star1").gameObject.GetComponent<UISprite>();
		FieldStars[1] = gameObject.transform.Find("Stars/Star2").gameObject.GetComponent<UISprite>();
		FieldStars[2] = gameObject.transform.Find("Stars/Star3").gameObject.GetComponent<UISprite>();
	}
}
