/*
 * Battle log window that rebuilds its rows from FCDLog's current log_list on every show. OnAwake
 * caches the template row, the grid parent and the empty-state object, and sets the localized
 * column headers. CreateItem clones the template once per log entry and attaches a
 * FactionCombatLogItem that fills its labels. ShowItem then stacks the rows vertically.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoMsg;

public class FactionCombatLog : AppModule {

	GameObject BaseItem;
	Transform Grid;
	GameObject NoData;
	List<FactionCombatLogItem> ITEMS = new List<FactionCombatLogItem>();

	protected override void OnAwake () {
		CloseButton.AddCloseButton (this.transform, this.Hide);
		// BaseItem is only a template; each row is an Instantiate copy of it, and the template
		// itself is never positioned or destroyed here.
		BaseItem = this.transform.Find ("Page1/View/BaseItem").gameObject;
		Grid = this.transform.Find ("Page1/View/Grid");
		NoData = this.transform.Find ("Page1/NoData").gameObject;
		this.transform.Find ("Bg/Index1/PageName1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("对战日志");
		this.transform.Find ("Page1/Title/Label1").GetComponent<UILabel>().text = LanguageXml.GetLanguage("对战结果");
		this.transform.Find ("Page1/Title/Label2").GetComponent<UILabel>().text = LanguageXml.GetLanguage("对战门派");
		this.transform.Find ("Page1/Title/Label3").GetComponent<UILabel>().text = LanguageXml.GetLanguage("总积分比");
		this.transform.Find ("Page1/Title/Label4").GetComponent<UILabel>().text = LanguageXml.GetLanguage("总摧毁率比");
		this.transform.Find ("Page1/Title/Label5").GetComponent<UILabel>().text = LanguageXml.GetLanguage("门派积分");
	}

	#region - 界面初始化 -

	protected override void OnShow () {
		this.CreateItem ();
		this.ShowItem ();
	}

	/// <summary>
	/// Destroys earlier rows and clears ITEMS, then adds one log row per entry on every show;
	/// an empty log_list shows the NoData object and creates no rows.
	/// </summary>
	void CreateItem () {
		for (int i = 0; i < this.ITEMS.Count; i++) {
			GameObject.Destroy (this.ITEMS[i].gameObject);
		}
		this.ITEMS.Clear ();
		int Count = SingletonInstance<FCDLog>.Instance.CurrentLog.log_list.Count;
		if (Count <= 0) {
			this.NoData.SetActive (true);
		} else {
			this.NoData.SetActive (false);
		}
		for (int i = 0; i < Count; i++) {
			stNewGBattleLog Log = SingletonInstance<FCDLog>.Instance.CurrentLog.log_list [i];
			GameObject Obj = Copy (this.BaseItem);
			FactionCombatLogItem Item = Obj.AddComponent<FactionCombatLogItem> ();
			Item.Open (Log);
			this.ITEMS.Add (Item);
		}
	}

	/// <summary>
	/// This must run after CreateItem, because LinkTo reads the previous row's position. For
	/// example, the third row ends at y = -164: 0, then -82, then -164.
	/// </summary>
	void ShowItem () {
		for (int i = 0, Count = this.ITEMS.Count; i < Count; i++) {
			FactionCombatLogItem Item = this.ITEMS[i];
			if (i == 0) {
				Item.DeployTo (Vector3.zero);
			} else {
				FactionCombatLogItem LastItem = this.ITEMS[i - 1];
				Item.LinkTo (LastItem);
			}
		}
	}

	GameObject Copy (GameObject target) {
		GameObject Obj = GameObject.Instantiate (target) as GameObject;
		// Passing false keeps the copy's local transform relative to Grid instead of preserving
		// its world position; ShowItem sets the final position afterwards.
		Obj.transform.SetParent (this.Grid, false);
		Obj.transform.localPosition = Vector3.zero;
		Obj.SetActive (true);
		return Obj;
	}

	#endregion

}
