/*
 * Static rules popup: OnAwake sets the localized title and rule text, and clicking the mask hides
 * the panel.
 */
using UnityEngine;

/// <summary>
/// @brief 幽灵山城规则
/// </summary>
public class ExploreRulePanel : AppModule {
	
	#region 生命周期

	protected override void OnAwake ()
	{
		UIEventListener.Get (transform.Find ("mask").gameObject).onClick = delegate(GameObject obj) {
			Hide ();
		};
		transform.Find ("Node/Label0").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("规则");
		transform.Find ("Node/Label1").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage("1.20级以上的英雄才能参与幽灵山庄。\n2.在探索山庄过程中，敌我双方的生命值不会重置。\n3.已经失败的英雄不会复活。\n4.战斗达到10回合后，敌我双方所有的侠客全部判定失败，并通过对应关卡。\n5.每通过一个关卡，都能开启宝箱，宝箱奖励会逐渐增加。特殊宝箱会奖励探索积分，该积分可在山庄宝库中兑换侠客碎片和道具。");
	}

	#endregion
}
