/*
 * One row of a ranking list. It caches its labels and icons once in Awake, then fills them through
 * UpdateView or the special Show methods, and reports clicks on player rows to the clickRankItem
 * callback.
 */
using UnityEngine;
using Object = UnityEngine.Object;
using System;

public class RankItemGrid : MonoBehaviour {
	private static GameObject obj;
	private ProtoMsg.stUserRankInfo _info;
	private UILabel _nameTxt;
	private UILabel _forceTxt;
	private UILabel _strTxt;
	private UILabel _tipTxt;
	private UILabel _dengjiTxt;
	private GameObject _dengjiObj;
	private GameObject _lineObj;
	private GameObject _rankIconObj;
	private UISprite _rankIconSp;
	private string _rankType = string.Empty;
	private UITexture _flagTexture;
	private UILabel _labelTxt;
	
	public System.Action<RankItemGrid> clickRankItem;
	
	public static RankItemGrid GetRankItemGrid()
	{
		GameObject obj = Main.Instance.StartLoadGrid ("RankItemGrid");
		// AddComponent runs Awake right away, so the cached label references are ready before the
		// caller uses the row.
		obj.AddComponent<RankItemGrid> ();
		return obj.GetComponent<RankItemGrid> ();
	}
	
	// Use this for initialization
	public void Awake () {
		_nameTxt = transform.Find ("UILabel_36").gameObject.GetComponent<UILabel>();
		_forceTxt = transform.Find ("UILabel_26").gameObject.GetComponent<UILabel>();
		_strTxt = transform.Find ("UILabel_30").gameObject.GetComponent<UILabel>();
		_tipTxt = transform.Find ("tipTxt").gameObject.GetComponent<UILabel>();
		_dengjiTxt = transform.Find ("dengji").gameObject.GetComponent<UILabel>();
		_labelTxt = transform.Find ("labelTxt").gameObject.GetComponent<UILabel>();
		_dengjiObj = transform.Find ("dengji").gameObject;
		_lineObj = transform.Find ("UISprite_27").gameObject;
		_rankIconObj = transform.Find ("UISprite_28").gameObject;
		_rankIconSp = _rankIconObj.GetComponent<UISprite>();
		_flagTexture = CommonUtil.GetComponent<UITexture>(transform, "flagTexture");
		UIEventListener.Get(this.gameObject).onClick = OnClickRankItem;
	}
	
	public void UpdateView(int rank, string name = "", int force = 0, string str = "", string labelStr = "", string rankType = "", bool isShowLine = true, int vip = 0){
		_rankType = rankType;
		_nameTxt.text = name;
		_forceTxt.text = force.ToString();
		_strTxt.text = str;
		_tipTxt.text = string.Empty;
		_labelTxt.text = labelStr;
		// For this rank type, force is shown as a level description in the text label, and str is
		// shown in the force label.
		if(rankType == "jianghu_pipei"){
			_strTxt.text = StringDesUtil.GetLevelDes(force);
			_forceTxt.text = str;
		}
		_lineObj.SetActive(true);
		HideGangFlag();
		// Ranks 1–3 show a medal sprite chosen by rank-1 instead of a number, so callers must pass
		// a rank of at least 1.
		if(rank <= 3){
			_dengjiObj.SetActive(false);
			_rankIconObj.SetActive(true);
			string[] arrStr = new string[]{"j", "y", "t"};
			_rankIconSp.spriteName = arrStr[rank - 1];
		}else{
			_rankIconObj.SetActive(false);
			_dengjiObj.SetActive(true);
			// Ranks above 100 show an off-list label and clear the name, force and text fields.
			if(rank>100){
				_dengjiTxt.text = LanguageXml.GetLanguage("榜外");
				_nameTxt.text = string.Empty;
				_forceTxt.text = string.Empty;
				_strTxt.text = string.Empty;
				_lineObj.SetActive(false);
			}else{
				_dengjiTxt.text = rank.ToString();
			}
		}
		_lineObj.SetActive(isShowLine);
	}
	
	public void UpdateRankInfoText(string str){
		_dengjiTxt.text = string.Empty;
		_tipTxt.text = str;
	}
	
	public void ShowGangFlag(string logoStr){
		GangLogo.DrawLogoWithTexture(_flagTexture, logoStr, 0.5f);
	}
	
	public void ShowFlowerRank(string str1 = "", string str2 = ""){
		_labelTxt.text = str1;
		_strTxt.text = str2;
	}
	public void ShowGonghuiRank(string str1 = "", string str2 = "", string str3 = ""){
		_labelTxt.text = str1;
		_strTxt.text = str3;
		_forceTxt.text = str2;
	}
	private void HideGangFlag(){
		if(_flagTexture != null)
			_flagTexture.mainTexture = null;
	}
	
	private void OnClickRankItem(GameObject obj){
		// Rows of the three guild rank types never raise the click callback. Other rows need info
		// with a non-zero charid.
		if(_rankType == "gonghui_gonghui" || _rankType == "gonghui_sl" || _rankType == "gonghui_zhan") return;
		if(info == null || info.charid == 0) return;
		//角色信息请求06-55
		if(clickRankItem != null)
			clickRankItem(this);
	}
	
	public ProtoMsg.stUserRankInfo info{
		set{ _info = value; }
		get{ return _info; }
	}
	public void Clear(){
		HideGangFlag();
		_dengjiTxt.text = string.Empty;
		_nameTxt.text = string.Empty;
		_forceTxt.text = string.Empty;
		_strTxt.text = string.Empty;
		_labelTxt.text = string.Empty;
		_tipTxt.text = string.Empty;
		_rankIconSp.spriteName = string.Empty;
	}
}
