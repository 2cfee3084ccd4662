/*
 * Represents one battlefield node on the faction map. RefreshData stores the server record, looks
 * up the matching room config by room number, redraws the points label, name and three defender
 * stars, then replays a fade-and-slide tween after a random delay of up to half a second, so nodes
 * refreshed together start their tweens at different moments. Clicking a node opens the embattle
 * window for it unless its state is Fighting.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactionCombatField : MonoBehaviour {

	/// <summary>
	/// Values are cast straight from the record's state number, so their order must match it: 0 is
	/// Normal and 5 is Fighting.
	/// </summary>
	public enum STATE
	{
		Normal,
		Star3,
		Star2,
		Star1,
		Star0,
		Fighting
	}

	/// <summary>
	/// Cast from each defender's state: 0 is Win and 1 is Lose; any other value leaves the defeat
	/// mark as reset.
	/// </summary>
	public enum DEFANCE
	{
		Win,
		Lose
	}

	public uint RoomID;

	private UISprite FieldIcon;
	private UILabel FieldName;
	private UILabel FieldPoints;
	private UIButton BtnOpen;
	private FactionCombatArea Manager;

	private ProtoMsg.stNewGBInfo m_FieldData;
	public Room RoomData;
	private TweenAlpha Alpher;
	private TweenPosition Mover;
	private List<FactionCombatFieldStar> STARS = new List<FactionCombatFieldStar>();
	private bool Init;

	public ProtoMsg.stNewGBInfo FIELDDATA { get { return m_FieldData; } set { m_FieldData = value; }}

	private void Awake()
	{
		FieldIcon = gameObject.GetComponent<UISprite>();
		FieldName = gameObject.transform.Find("TRoot/FieldName/FieldName").gameObject.GetComponent<UILabel>();
		FieldPoints = gameObject.transform.Find("TRoot/Points/Value").gameObject.GetComponent<UILabel>();

		Alpher = transform.Find("TRoot").gameObject.GetComponent<TweenAlpha>();
		Alpher.ResetToBeginning();
		Mover = transform.Find("TRoot").gameObject.GetComponent<TweenPosition>();
		Mover.ResetToBeginning();

		BtnOpen = gameObject.GetComponent<UIButton>();
		EventDelegate.Add(BtnOpen.onClick, Click);

		// AddComponent runs each star's Awake immediately when its object is active, which sets
		// the Status reference before Defeat is called below.
		STARS.Clear();
		STARS.Add(transform.Find("TRoot/Stars/Star1").gameObject.AddComponent<FactionCombatFieldStar>());
		STARS.Add(transform.Find("TRoot/Stars/Star2").gameObject.AddComponent<FactionCombatFieldStar>());
		STARS.Add(transform.Find("TRoot/Stars/Star3").gameObject.AddComponent<FactionCombatFieldStar>());

		for(int i = 0; i < STARS.Count; i++)
		{
			STARS[i].Defeat(false);
		}
	}

	public void RefreshData(ProtoMsg.stNewGBInfo _data)
	{
		FIELDDATA = _data;
		// room must be a valid index into the room table, or this throws before anything is drawn.
		RoomData = SingletonInstance<FactionCombatXml>.Instance.ROOM[(int)FIELDDATA.room];

		float delay = Random.Range(0.0f, 0.5f);
		RefreshUI();
		Present(delay);
	}

	public void LateUpdate()
	{

	}

	public void RefreshUI()
	{
		FieldPoints.text = LanguageXml.GetLanguage("积分: ") + RoomData.TotalScore.ToString();

		CheckRoomStatus();

		switch(SingletonInstance<FCDArea>.Instance.FactionInView)
		{
			case FCDArea.FACTION.Self:
				FieldPoints.color = new Color(0.2509804f,0.6156863f,0.9568628f);
				break;
			case FCDArea.FACTION.Enemy:
				FieldPoints.color = new Color(1f,0.4039216f,0.4901961f);
				break;
		}

		FieldName.text = RoomData.RoomName;

		// Every slot starts grey, unmarked and visible, so slots with no matching user entry show
		// as empty.
		for(int i = 0; i < STARS.Count; i++)
		{
			STARS[i].Change("gray");
			STARS[i].Defeat(false);
			STARS[i].Present(true);
		}
		for(int i = 0; i < FIELDDATA.user_list.Count; i++)
		{
			ProtoMsg.stNewGBRoomUserInfo pos = FIELDDATA.user_list[i];

			// pos is one-based: pos 1 fills STARS[0] and pos 3 fills STARS[2]; a pos of 0 or above
			// 3 indexes out of range.
			int index = (int)pos.pos - 1;

			switch(SingletonInstance<FCDArea>.Instance.FactionInView)
			{
				case FCDArea.FACTION.Self:
					// In the own-side view the current player's slot is yellow, other occupied
					// slots blue, and charid 0 stays grey; the enemy view paints every occupied
					// slot red.
					if(pos.charid == Global.ActorInfo.UserID)
					{
						STARS[index].Change("yellow");
					}
					else if(pos.charid != 0)
					{
						STARS[index].Change("blue");
					}
					break;
				case FCDArea.FACTION.Enemy:
					if(pos.charid != 0)
					{
						STARS[index].Change("red");
					}
					break;
			}

			switch((DEFANCE)pos.state)
			{
				case DEFANCE.Win:
					STARS[index].Defeat(false);
					break;
				case DEFANCE.Lose:
					STARS[index].Defeat(true);
					break;
			}
		}

	}

	public void CheckRoomStatus()
	{
		switch((STATE)FIELDDATA.state)
		{
			case STATE.Normal:
				Fighting(false);
				break;
			case STATE.Star3:
				Fighting(false);
				break;
			case STATE.Star2:
				Fighting(false);
				break;
			case STATE.Star1:
				Fighting(false);
				break;
			case STATE.Star0:
				Fighting(false);
				break;
			// Only the Fighting state calls Fighting(true); every star state is handled like
			// Normal.
			case STATE.Fighting:
				FieldPoints.text = LanguageXml.GetLanguage("积分: ") + RoomData.TotalScore.ToString();
				Fighting(true);
				break;
		}
	}

	public void Fighting(bool isFight)
	{
	}

	private void Click()
	{
		STATE _state = (STATE)FIELDDATA.state;
		if(_state == STATE.Fighting)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("这个战场正处于战斗中"));
			return;
		}
		SingletonInstance<FCDEmbattle>.Instance.RequestOpen(FIELDDATA,RoomData);
	}

	private void Present(float delay)
	{
		Alpher.delay = delay;
		Alpher.from = 0f;
		Alpher.to= 1f;

		Mover.delay = delay;

		// Resetting before PlayForward makes each refresh replay the tweens from the start instead
		// of resuming where the last run ended.
		Alpher.ResetToBeginning();
		Mover.ResetToBeginning();

		Alpher.PlayForward();
		Mover.PlayForward();
	}

	private void Hide()
	{

	}
}
