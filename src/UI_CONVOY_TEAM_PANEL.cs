/*
 * Lets a guild member browse other convoy teams, join one by hand or automatically, create a team,
 * and manage their own team of at most two. OnShow sets up GangConvoyManager, subscribes to its
 * two team events and requests the team list now and every 2 seconds; OnHide undoes each step. The
 * other-team event rebuilds the list rows and keeps the chosen team selected by team_id. The
 * self-team event switches between the no-team and team views and fills the member slots.
 * Leadership is decided by comparing the first SelfTeamList entry's username with the player's
 * own.
 */
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;
using System;

public class ConvoyTeamPanel:AppModule
{
	#region 属性
	/// <summary>
	/// Team size. It is also the number of member slots built in OnAwake and the limit used by
	/// auto-join.
	/// </summary>
	private const uint MAX_PLAYERS = 2;
	private UIGrid teamGrid;
	private GameObject noTeamSpriteGO;
	private GameObject teamSpriteGO;
	private GameObject signSpriteGO;
	private UILabel teamPlayersTxt;
	private UILabel disstTxt;
	/// <summary>
	/// The team chosen in the list; it is set and cleared together with selectConvoyTeamGrid, its
	/// row.
	/// </summary>
	private stGuildTeam selectTeam;
	private ConvoyTeamGrid selectConvoyTeamGrid;
	private List<TeamCondition> teamConditionList;
	/// <summary>
	/// Auto-start when full. It is set true only in OnAwake, so a leader's toggle carries over to
	/// later shows of this panel.
	/// </summary>
	private bool isAutoStart;
	#endregion
	
	#region 实现接口
	protected override void OnAwake(){
		CloseButton.AddCloseButton(this.transform,this.OnClosePanel);
		this.teamGrid = this.transform.Find("list/listPanel/listGrid").gameObject.GetComponent<UIGrid>();
		this.teamPlayersTxt = this.transform.Find("teamSprite/teamPlayersTxt").gameObject.GetComponent<UILabel>();
		this.disstTxt = this.transform.Find("teamSprite/dismissBtn/dissTxt").gameObject.GetComponent<UILabel>();
		this.noTeamSpriteGO = transform.Find("noTeamSprite").gameObject;
		this.teamSpriteGO = transform.Find("teamSprite").gameObject;
		this.signSpriteGO = transform.Find("teamSprite/signSprite").gameObject;

		this.teamConditionList = new List<TeamCondition> ();
		// Builds one TeamCondition per slot from teamSprite0 and teamSprite1; index i maps to
		// SelfTeamList[i] in OnRetSelfTeam.
		for (int i = 0; i < MAX_PLAYERS; i++) {
			TeamCondition teamConditon = new TeamCondition (this.transform.Find("teamSprite/teamSprite" + i).gameObject,
			                                               this.transform.Find("teamSprite/teamSprite" + i + "/teamLeaderIcon").gameObject,
			                                               this.transform.Find("teamSprite/teamSprite" + i + "/nameTxt").gameObject.GetComponent<UILabel>(),
			                                               this.transform.Find("teamSprite/teamSprite" + i + "/fightingTxt").gameObject.GetComponent<UILabel>()
			                                               );
			this.teamConditionList.Add(teamConditon);
		}

		noTeamSpriteGO.SetActive (true);
		teamSpriteGO.SetActive (false);
		isAutoStart = true;

		UIEventListener.Get (this.transform.Find("noTeamSprite/enterBtn").gameObject).onClick = OnEnterTeam;
		UIEventListener.Get (this.transform.Find("noTeamSprite/autoEnterBtn").gameObject).onClick = OnAutoEnterTeam;
		UIEventListener.Get (this.transform.Find("noTeamSprite/createBtn").gameObject).onClick = OnCreateTeam;
		UIEventListener.Get (this.transform.Find("teamSprite/startBtn").gameObject).onClick = OnStartEnterConvoy;
		UIEventListener.Get (this.transform.Find("teamSprite/dismissBtn").gameObject).onClick = OnDissmissOrQuitTeam;
		UIEventListener.Get (this.transform.Find("teamSprite/choiceBtn").gameObject).onClick = OnAutoEnter;

		this.transform.Find ("UILabel_9").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("队伍列表");
		this.transform.Find ("UILabel_14").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("队伍信息");
		this.transform.Find ("teamSprite/UILabel_3").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("当前队伍人数：");
		this.transform.Find ("teamSprite/teamSprite0/UILabel_5").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("战斗力：");
		this.transform.Find ("teamSprite/teamSprite1/UILabel_5").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("战斗力：");
		this.transform.Find ("teamSprite/UILabel_6").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("开始押镖");
		this.transform.Find ("teamSprite/dismissBtn/dissTxt").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("解散队伍");
		this.transform.Find ("teamSprite/UILabel_8").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("人满自动押镖");
		this.transform.Find ("noTeamSprite/enterBtn/UILabel_0").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("加入队伍");
		this.transform.Find ("noTeamSprite/autoEnterBtn/autoTxt").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("自动加入");
		this.transform.Find ("noTeamSprite/createBtn/UILabel_2").gameObject.GetComponent<UILabel> ().text = LanguageXml.GetLanguage ("创建队伍");
		
		base.OnAwake();
	}
	
	protected override void OnShow(){
		GangConvoyManager.Instance.Setup ();
		GangConvoyManager.Instance.AddSelfGuildTeamListListender ();
		GangConvoyManager.Instance.AddEventListener ("RET_OTHER_GUILD_TEAM", OnRetOtherTeam);
		GangConvoyManager.Instance.AddEventListener ("RET_SELF_GUILD_TEAM", OnRetSelfTeam);
		GangConvoyManager.Instance.ReqGangTeamList ();
		// Polls every 2 seconds while shown; OnHide passes the same method to SetInterval.Clear to
		// stop it.
		SetInterval.Start (GangConvoyManager.Instance.ReqGangTeamList, 2f, true);
		base.OnShow();
	}
	
	protected override void OnHide(){
		this.RemoveOtherTeamGrid ();
		SetInterval.Clear (GangConvoyManager.Instance.ReqGangTeamList);
		GangConvoyManager.Instance.Dispose ();
		GangConvoyManager.Instance.RemoveSelfGuildTeamListListender ();
		GangConvoyManager.Instance.RemoveEventListener ("RET_OTHER_GUILD_TEAM", OnRetOtherTeam);
		GangConvoyManager.Instance.RemoveEventListener ("RET_SELF_GUILD_TEAM", OnRetSelfTeam);
		base.OnHide();
	}
	#endregion
	
	#region Helper
	private void OnRetOtherTeam(BaseEvent be){
		this.RemoveOtherTeamGrid ();
		// The old rows are destroyed by RemoveOtherTeamGrid, so the row reference is dropped; it
		// is restored below only if the selected team is still listed.
		this.selectConvoyTeamGrid = null;
		ConvoyTeamGrid convoyTeamGrid;
		int i = 0;
		foreach (stGuildTeam g in GangConvoyManager.Instance.OtherTeamList) {
			convoyTeamGrid = ConvoyTeamGrid.GetConvoyTeamGrid();
			convoyTeamGrid.Show (g);
			this.teamGrid.AddChild (convoyTeamGrid.transform);
			// Each row is named after its index, e.g. the third row is "2", which OnSelectTeam
			// maps back to OtherTeamList[2] and grid child 2.
			convoyTeamGrid.gameObject.name = i.ToString ();
			i++;
			UIEventListener.Get (convoyTeamGrid.gameObject).onClick = OnSelectTeam;

			if (selectTeam != null && selectTeam.team_id == g.team_id) {
				convoyTeamGrid.Select = true;
				// Swaps in the fresh team object and row so a later join or reselect uses
				// current data.
				this.selectTeam = g;
				this.selectConvoyTeamGrid = convoyTeamGrid;
			}
		}
	}
	
	private void OnRetSelfTeam(BaseEvent be){
		int playerCount = GangConvoyManager.Instance.SelfTeamList.Count;
		if (playerCount > 0) {
			if (this.selectConvoyTeamGrid != null) {
				this.selectConvoyTeamGrid.Select = false;
			}
			// Having a team of one's own ends any list selection.
			this.selectConvoyTeamGrid = null;
			this.selectTeam = null;
			noTeamSpriteGO.SetActive (false);
			teamSpriteGO.SetActive (true);
			teamPlayersTxt.text = playerCount.ToString ();

			// Example: with one member, slot 0 shows with the leader icon and slot 1 is hidden;
			// with two, both show and only slot 0 carries the icon.
			for(int i = 0; i < MAX_PLAYERS; i++){
				if(i < playerCount){
					teamConditionList[i].ParentGO.SetActive(true);
					stGuildSelfTeam stg = GangConvoyManager.Instance.SelfTeamList[i];
					teamConditionList[i].TeamLeaderIconGO.SetActive(i == 0);
					teamConditionList[i].NameTxt.text = stg.username;
					teamConditionList[i].FightingTxt.text = stg.ft.ToString();
				}else{
					teamConditionList[i].ParentGO.SetActive(false);
				}
			}

			// The leader sees the dismiss label and other members the leave label, matching the
			// request OnDissmissOrQuitTeam sends.
			disstTxt.text = GangConvoyManager.Instance.SelfTeamList[0].username == Global.ActorInfo.UserName ? LanguageXml.GetLanguage("解散队伍") : LanguageXml.GetLanguage("离开队伍");
			signSpriteGO.SetActive(isAutoStart);

			// A full team is marked TeamType 1. If the player leads it with auto-start on, the
			// start request is sent from here, and this check runs on every self-team event
			// received while the team is full.
			if(playerCount == MAX_PLAYERS){
				GangConvoyManager.Instance.TeamType = 1;
				if(GangConvoyManager.Instance.SelfTeamList[0].username == Global.ActorInfo.UserName && this.isAutoStart){
					GangConvoyManager.Instance.ReqStartConvoy();
				}
			}
		} else {
			// With no members the panel returns to the join and create view.
			noTeamSpriteGO.SetActive (true);
			teamSpriteGO.SetActive (false);
		}
	}
	
	private void RemoveOtherTeamGrid(){
		List<Transform> childGridList = this.teamGrid.GetChildList ();
		foreach (Transform t in childGridList) {
			NguiUtil.RemoveGridChild(teamGrid,t);
		}
	}
	#endregion
	
	#region 响应事件
	private void OnClosePanel(){
		// Closing while in a team first dismisses it (leader) or leaves it (member), then opens
		// the UI_CONVOY_WREST_PANEL module.
		if(GangConvoyManager.Instance.SelfTeamList != null && GangConvoyManager.Instance.SelfTeamList.Count > 0){
			this.OnDissmissOrQuitTeam(null);
		}
		ModuleManager.Show (ModuleEnum.UI_CONVOY_WREST_PANEL);
	}

	private void OnSelectTeam(GameObject go){
		if (this.selectConvoyTeamGrid != null) {
			this.selectConvoyTeamGrid.Select = false;
		}
		// Relies on the row names set in OnRetOtherTeam and on grid child order matching
		// OtherTeamList order.
		int index = Convert.ToInt32(go.name);
		this.selectTeam = GangConvoyManager.Instance.OtherTeamList [index];
		this.selectConvoyTeamGrid = this.teamGrid.GetChild (index).gameObject.GetComponent<ConvoyTeamGrid> ();
		this.selectConvoyTeamGrid.Select = true;
	}

	private void OnEnterTeam(GameObject go){
		if (this.selectTeam == null) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("请先选择要加入的队伍！"));
			return;
		}
		GangConvoyManager.Instance.ReqEnterTeam (this.selectTeam.team_id);
	}

	private void OnAutoEnterTeam(GameObject go){
		// Sends one join request, for the first listed team with fewer than MAX_PLAYERS members.
		// If every listed team is full, nothing is sent and no popup appears; the popup shows only
		// for a null or empty list.
		if (GangConvoyManager.Instance.OtherTeamList != null && GangConvoyManager.Instance.OtherTeamList.Count > 0) {
			foreach (stGuildTeam team in GangConvoyManager.Instance.OtherTeamList) {
				if (team.member_num < MAX_PLAYERS) {
					GangConvoyManager.Instance.ReqEnterTeam (team.team_id);
					return;
				}
			}
		} else {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("暂时没有可加入的队伍！"));
		}
	}

	private void OnCreateTeam(GameObject go){
		// Creating requires GangConvoyManager.Instance.Cmd6528.IsHaveCount to be true; otherwise
		// only a popup is shown.
		if (GangConvoyManager.Instance.Cmd6528.IsHaveCount) {
			GangConvoyManager.Instance.ReqCreateTeam ();
		} else {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("押镖次数为0，不能创建队伍！"));
		}
	}

	private void OnStartEnterConvoy(GameObject go){
		// Only the leader may start. A lone leader gets TeamType 0 and a confirmation Alert whose
		// action sends the start request; with two members TeamType 1 is set and the request goes
		// out at once.
		if (GangConvoyManager.Instance.SelfTeamList [0].username == Global.ActorInfo.UserName) {
				if (GangConvoyManager.Instance.SelfTeamList.Count == 1) {
					GangConvoyManager.Instance.TeamType = 0;
					Alert.Show(LanguageXml.GetLanguage("队员不足，是否进行单人押镖？"),new Action(GangConvoyManager.Instance.ReqStartConvoy));
				} else {
					GangConvoyManager.Instance.TeamType = 1;
					GangConvoyManager.Instance.ReqStartConvoy ();
				}
		} else {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("只有队长才能开始押镖！"));
		}
	}

	private void OnDissmissOrQuitTeam(GameObject go){
		if (GangConvoyManager.Instance.SelfTeamList [0].username == Global.ActorInfo.UserName) {
			GangConvoyManager.Instance.ReqDismissTeam ();
		} else {
			GangConvoyManager.Instance.ReqQuitTeam ();
		}
	}

	private void OnAutoEnter(GameObject go){
		// Only the leader can toggle auto-start and its sign sprite; OnRetSelfTeam reads the flag
		// once the team fills.
		if (GangConvoyManager.Instance.SelfTeamList [0].username == Global.ActorInfo.UserName) {
			this.isAutoStart = !this.isAutoStart;
			this.signSpriteGO.SetActive (this.isAutoStart);
		} else {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage("只有队长才能选择！"));
		}
	}
	#endregion

}

/// <summary>
/// Holds the UI references of one member slot, so OnRetSelfTeam can show, hide and fill it by
/// index.
/// </summary>
class TeamCondition{
	#region 属性
	private GameObject parentGO;
	private GameObject teamLeaderIconGO;
	private UILabel nameTxt;
	private UILabel fightingTxt;
	#endregion

	#region availableOperator
	public TeamCondition(GameObject parentGO,GameObject teamLeaderIconGO,UILabel nameTxt,UILabel fightingTxt){
		this.parentGO = parentGO;
		this.teamLeaderIconGO = teamLeaderIconGO;
		this.nameTxt = nameTxt;
		this.fightingTxt = fightingTxt;
	}
	#endregion

	#region getter
	public GameObject ParentGO{
		get { return parentGO; }
	}

	public GameObject TeamLeaderIconGO{
		get { return teamLeaderIconGO; }
	}

	public UILabel NameTxt{
		get { return nameTxt; }
	}

	public UILabel FightingTxt{
		get { return fightingTxt; }
	}
	#endregion

}

/// <summary>
/// One row of the other-team list, holding the team it displays.
/// </summary>
class ConvoyTeamGrid:MonoBehaviour{
	private const uint MAX_PLAYERS = 2;
	private UILabel nameTxt;
	private UILabel numTxt;
	private GameObject selectGO;
	private stGuildTeam guildTeam;
	
	/// <summary>
	/// Loads the "UI_OTHER_TEAM_ITEM" grid object and attaches this component. Show and Select
	/// depend on Awake having cached the labels and the highlight.
	/// </summary>
	public static ConvoyTeamGrid GetConvoyTeamGrid () {
		GameObject gridObj = Main.Instance.StartLoadGrid ("UI_OTHER_TEAM_ITEM");
		gridObj.AddComponent<ConvoyTeamGrid> ();
		return gridObj.GetComponent<ConvoyTeamGrid> ();
	}
	
	private void Awake () {
		nameTxt = this.transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
		numTxt = this.transform.Find("numTxt").gameObject.GetComponent<UILabel>();
		selectGO = this.transform.Find("bgSelect").gameObject;
		Select = false;
	}
	
	public void Show (stGuildTeam team) {
		this.guildTeam = team;
		this.nameTxt.text = team.teamleader + LanguageXml.GetLanguage("的队伍");
		// A team with MAX_PLAYERS members reads "2/2" with the full suffix; otherwise the count is
		// shown over 2 with the joinable suffix, e.g. member_num 1 gives "1/2".
		this.numTxt.text = team.member_num == MAX_PLAYERS ? MAX_PLAYERS + "/" + MAX_PLAYERS + LanguageXml.GetLanguage("（已满）") : team.member_num + "/" + MAX_PLAYERS + LanguageXml.GetLanguage("（可加入）");
		
	}
	
	public stGuildTeam GuildTeam{
		get {return this.guildTeam;}
	}
	
	/// <summary>
	/// Write-only; shows or hides the "bgSelect" highlight.
	/// </summary>
	public bool Select {
		set{ this.selectGO.SetActive(value);}
	}
}
