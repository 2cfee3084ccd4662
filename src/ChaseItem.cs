/*
 * Shows one chase board row and starts a hunt request from it. Setting Info fills the name and
 * level labels. Clicking the button registers a one-shot listener for the hunt reply, then sends a
 * request that carries the row's character id. The reply either records that id as the chase
 * target and moves the player toward the returned position, or clears the target and shows a
 * popup; in both cases all modules are then hidden.
 */
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

public class ChaseItem : MonoBehaviour
{
	private UILabel playerName;
	private UILabel level;
	private UIButton chaseBtn;
	private UILabel coin;
	private stZSBoardInfo info;

	public static ChaseItem GetGrid (bool showBtn=false)
	{
		GameObject grid = Main.Instance.StartLoadGrid ("ChaseItem");
		grid.AddComponent<ChaseItem> ();
		return grid.GetComponent<ChaseItem> ();
	}

	public void Awake ()
	{
		playerName = transform.Find ("name").GetComponent<UILabel> ();
		level = transform.Find ("level").GetComponent<UILabel> ();
		coin = transform.Find ("coin").GetComponent<UILabel> ();
		chaseBtn = transform.Find ("chaseBtn").GetComponent<UIButton> ();


		UIEventListener.Get (chaseBtn.gameObject).onClick = onClickChaseBtn;
	}

	void onClickChaseBtn (GameObject obj)
	{
		// The listener is registered before the send and removes itself on the first reply it
		// gets.
		ProtoManager.AddMsgListener<stAckHuntPlayer_SC> (onGetRewardPlayerPos);
		
		stReqHuntPlayer_CS cs = new stReqHuntPlayer_CS ();
		cs.charid = info.charid;
		ProtoManager.Send (cs);
	}
	
	void onGetRewardPlayerPos (BaseEvent e)
	{
		ProtoManager.RemoveMsgListener<stAckHuntPlayer_SC> (onGetRewardPlayerPos);
		
		ProtoEvent pe = e as ProtoEvent;
		
		stAckHuntPlayer_SC sc = pe.GetData<stAckHuntPlayer_SC> ();
		
		// Only a positive mapid counts as a located target; anything else resets the chase id to
		// 0.
		if (sc.mapid > 0) {
			ActiveManager.Instance.ChaseUserID = info.charid;
			PlayerManager.Instance.SeekPlayer (sc.mapid, new Vector3 (sc.posx, sc.posy, sc.posz), info.charid);
		} else {
			ActiveManager.Instance.ChaseUserID = 0;
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("此人已逃跑"), 1.5f);
		}

		ModuleManager.HideAll ();
	}

	public stZSBoardInfo Info {
		get {
			return info;
		}
		set {
			info = value;
			playerName.text = info.name;
			level.text = "Lv." + info.level.ToString ();
			coin.text = "50";
		}
	}

	public void clear ()
	{
		info = null;
	}
}
