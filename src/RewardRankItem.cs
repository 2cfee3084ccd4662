/*
 * Shows one bounty ranking row and lets the player chase the listed character. Setting Info fills
 * the labels and looks up the map name by map id. It greys the chase button when the target is
 * offline or in the player's own camp. It shows a medal sprite for ranks 1 to 3 and the rank
 * number for any other rank. Setting null clears the texts and removes the grey. A click sends a
 * hunt request with a one-shot reply listener, and a zero result moves the player toward the
 * returned position.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

public class RewardRankItem : MonoBehaviour
{
	private UISprite rank;
	private UILabel rankNum;
	private UILabel playerName;
	private UILabel killNum;
	private UILabel title;
	private UILabel address;
	private UIButton chaseBtn;
	private stXSBoardInfo info;
	


	public static RewardRankItem GetGrid (bool showBtn=false)
	{
		GameObject grid = Main.Instance.StartLoadGrid ("RewardRankItem");
		grid.AddComponent<RewardRankItem> ();
		return grid.GetComponent<RewardRankItem> ();
	}
	
	public void Awake ()
	{
		rank = transform.Find ("rank").GetComponent<UISprite> ();
		rankNum = transform.Find ("rankNum").GetComponent<UILabel> ();
		playerName = transform.Find ("name").GetComponent<UILabel> ();
		killNum = transform.Find ("killNum").GetComponent<UILabel> ();
		title = transform.Find ("title").GetComponent<UILabel> ();
		address = transform.Find ("address").GetComponent<UILabel> ();
		chaseBtn = transform.Find ("chaseBtn").GetComponent<UIButton> ();
		rankNum.gameObject.SetActive (false);
		transform.Find ("chaseBtn/Label").GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("缉凶");
		
		UIEventListener.Get (chaseBtn.gameObject).onClick = onClickChaseBtn;
	}

	private void onClickChaseBtn (GameObject obj)
	{
		if (info != null) {
			// A target in the player's own camp is refused with a popup before any request is
			// sent.
			if(info.camp_id == Global.ActorInfo.campId){
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("同阵营不可追杀"), 1.5f);
				return ;
			}
			
			stReqXuanShangHunt_CS cs = new stReqXuanShangHunt_CS ();
			cs.charid = info.charid;
			ProtoManager.AddMsgListener<stAckHuntPlayer_SC> (onGetRewardPlayerPos);
			ProtoManager.Send (cs);
		}
	}

	void onGetRewardPlayerPos (BaseEvent e)
	{
		ProtoManager.RemoveMsgListener<stAckHuntPlayer_SC> (onGetRewardPlayerPos);
		
		ProtoEvent pe = e as ProtoEvent;
		
		stAckHuntPlayer_SC sc = pe.GetData<stAckHuntPlayer_SC> ();
		
		if (sc.ret == 0) {
			PlayerManager.Instance.SeekPlayer (sc.mapid, new Vector3 (sc.posx, sc.posy, sc.posz), info.charid);
		} else {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("不可追杀"), 1.5f);
		}
		
	}
	
	public stXSBoardInfo Info {
		get {
			return info;
		}
		set {
			info = value;
			
			if (info != null) {
				playerName.text = info.name;
				killNum.text = info.kill_num.ToString ();
				title.text = info.rank.ToString ();
				// The map id must be a key of mapConfMap, because the dictionary indexer throws
				// for a missing key.
				address.text = ConfigManager.Instance.mapConfMap [(int)info.mapid].mapName;
				
				
				if (!info.online) {
					NguiUtil.SetGrey (chaseBtn.gameObject, true);
				}
				if (info.camp_id == Global.ActorInfo.campId) {
					NguiUtil.SetGrey (chaseBtn.gameObject, true);
				}
				
				// Example: rank 2 sets sprite "y", while rank 7 hides the sprite and shows 7 in
				// rankNum, which Awake starts hidden.
				switch (info.rank) {
				case 1:
					rank.spriteName = "j";
					break;
				case 2:
					rank.spriteName = "y";
					break;
				case 3:
					rank.spriteName = "t";
					break;
				default:
					rank.gameObject.SetActive (false);
					rankNum.gameObject.SetActive (true);
					rankNum.text = info.rank.ToString ();
					break;
				}
				
			} else {

				// Clearing removes the grey, so a reused row starts again with a normal button.
				NguiUtil.SetGrey (chaseBtn.gameObject, false);
				rankNum.text = string.Empty;
				killNum.text = string.Empty;
				title.text = string.Empty;
				address.text = string.Empty;
			}
		}
	}

}
