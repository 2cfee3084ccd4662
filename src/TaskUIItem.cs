/*
 * Represents one clickable entry in a task tracker. Setting Info fills the title, description and
 * indicator widgets from a TaskUIItemInfo and records its type, and setting null resets them
 * through clear. A click is refused while the hero is in a team, except on team-wanted entries.
 * Clicks are also throttled by a static timestamp shared by all entries. Otherwise the type
 * decides whether to run the story task, open a task page or seek an NPC, and a single static
 * GuideInfo is attached to the first entry that awakes and reused while its transform exists.
 */
using UnityEngine;

public class TaskUIItem : MonoBehaviour {
	const int cangbaoNPC = 305001;
	const int teamWantedNPC = 305003;
	
	private UISprite bg;
	private UILabel titleLabel;
	private UILabel desc;
	private UISprite effect;
	
	private TaskUIItemInfo _info;
	private TaskUIItemInfo.TASK_UI_TYPE itemType;
	private Transform zhan;//战斗力Icon图标
	
	/// <summary>
	/// Shared across instances. Awake creates it, with id 7, only when none exists or its transform
	/// is gone.
	/// </summary>
	private static GuideInfo guideInfo;

	/// <summary>
	/// Minimum number of seconds between accepted clicks; CheckGuideStep sets it to 3 during guide
	/// 79 and to 0.8 otherwise.
	/// </summary>
	private float _gapTime = 0.8f;
	
	private UISprite guideSprite;

    /** 任务对话提示特效 */
	private GameObject tipEffect;

	/// <summary>
	/// Time of the last accepted click, shared by every entry, so a click on one entry also blocks
	/// clicks on the others within the gap.
	/// </summary>
	public static float lastFrameTime = 0.0f;
	
	public TaskUIItemInfo.TASK_UI_TYPE ItemType {
		get {
			return itemType;
		}
		set {
			itemType = value;
		}
	}
	
	/// <summary>
	/// Loads the TaskUIItem grid prefab through Main and attaches this component to it.
	/// </summary>
	public static TaskUIItem GetGrid()
	{
		GameObject channelItem = Main.Instance.StartLoadGrid("TaskUIItem");
		channelItem.AddComponent<TaskUIItem>();
		
		return channelItem.GetComponent<TaskUIItem>();
	}
	
	public void Awake()
	{
		titleLabel = transform.Find("titleLabel").GetComponent<UILabel>();
		desc = transform.Find("desc").GetComponent<UILabel>();
		effect = transform.Find("effect").GetComponent<UISprite>();
		guideSprite = transform.Find("guideSprite").GetComponent<UISprite>();
		tipEffect = transform.Find("tipEffect").gameObject;
		tipEffect.SetActive(false);
		
		bg = transform.GetComponent<UISprite>();
		bg.enabled = true;
		zhan = transform.Find("zhan");
		
		// The handlers are assigned, not added, so they replace any earlier onClick or onPress
		// handler on these objects.
		UIEventListener.Get(bg.gameObject).onClick = onClickItem;
		UIEventListener.Get(gameObject).onPress = onItemPress;
		
		// guideInfo
		if(guideInfo == null || guideInfo.transform == null)
		{
			guideInfo = gameObject.transform.gameObject.AddComponent<GuideInfo>();
			guideInfo.id = 7;
			guideInfo.transform = transform;
		}
	}
	
	/// <summary>
	/// Shrinks the entry to 95% while it is pressed and restores full scale on release.
	/// </summary>
	private void onItemPress(GameObject go, bool state)
	{
		if(state)
		{
			this.transform.localScale = Vector3.one * 0.95f;
		}
		else
		{
			this.transform.localScale = Vector3.one;
		}
	}
	
	public TaskUIItemInfo Info
	{
		get
		{
			return _info;
		}
		set
		{
			_info = value;
			if(_info != null)
			{
				itemType = _info.TaskUIType;
				titleLabel.text = _info.TitleText;
				desc.text = _info.DestText;
				// The zhan icon is only switched on here; clear is what switches it off.
				if(_info.IsShow_Zhan_Icon)
				{
					zhan.gameObject.SetActive(true);
				}
				if(itemType == TaskUIItemInfo.TASK_UI_TYPE.TASK_MAIN)
				{
					effect.gameObject.SetActive(true);
					// When TaskManager reports an old dungeon, the title and description come from
					// the current boss dungeon config and the tracked NPC's name instead of the
					// info text.
					if(TaskManager.Instance.IsOldFuben)
					{
						FubenConf fubenConf = ConfigManager.Instance.fubenMap[FubenManager.currentBossFubenID];
						NpcConf npcConf = ConfigManager.Instance.npcMap[TaskManager.Instance.OldFubenNpc];
						titleLabel.text = fubenConf.Name;
						desc.text = npcConf.name;
					}
					// The dialog tip effect shows only for actor levels 10 to 30 inclusive.
					tipEffect.SetActive(Global.ActorInfo.Level >= 10 && Global.ActorInfo.Level <= 30);
				}
			}
			else
			{
				clear();
			}
			
		}
	}
	
	private void clear()
	{
		itemType = TaskUIItemInfo.TASK_UI_TYPE.NONE;
		zhan.gameObject.SetActive(false);
		effect.gameObject.SetActive(false);
		tipEffect.SetActive(false);
		titleLabel.text = string.Empty;
		desc.text = string.Empty;
	}
	
	private void UpdateGuideInfo()
	{
		// Marks the guide step as clicked only while a function guide is running.
		if(guideInfo != null && GuideManager.Instance.isFuncGuideRuning)
		{
			guideInfo.isClick = true;
		}
	}

	/// <summary>
	/// On the first click during auto guide 79, this restarts the shared timer and raises this
	/// entry's gap to 3 seconds; the static IsEquipGuide flag stops that from happening again.
	/// </summary>
	private void CheckGuideStep()
	{
		if(GuideManager.Instance.curAutoGuideId == EQUIP_GUIDE)
		{
			if(!IsEquipGuide)
			{
				IsEquipGuide = true;
				lastFrameTime = Time.time;
				_gapTime = 3f;
			}
		}
		else
			_gapTime = 0.8f;
	}

	public float gapTime{
		get { 
			return _gapTime;
		}
	}
	/// <summary>
	/// The team check runs before the throttle, so a refused team click does not update
	/// lastFrameTime. For example, with gapTime 0.8 and the last click at 10.0s, a click at 10.5s
	/// is dropped, while one at 10.9s is accepted and becomes the new reference.
	/// </summary>
	private void onClickItem(GameObject obj)
	{
		//组队中不执行任何功能
		if(PlayerManager.Instance.HeroModel.IsInTeam && itemType != TaskUIItemInfo.TASK_UI_TYPE.TASK_TEAM_WANTED)
		{
			PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("正在组队中，无法进行。"), 1.5f);
			return ;
		}
		CheckGuideStep();
		float now = Time.time;
		float delta = now - lastFrameTime;
		if(delta > gapTime)
		{
			lastFrameTime = Time.time;
		}
		else
			return ;
		switch(itemType)
		{
		case TaskUIItemInfo.TASK_UI_TYPE.TASK_MAIN:
			if(TaskManager.Instance.IsOldFuben)
			{
				NpcManager.Instance.SeekNpc(TaskManager.Instance.OldFubenNpc, false);
				return;
			}
			TaskManager.Instance.HandleStoryClick();
			UpdateGuideInfo();
			break;
		case TaskUIItemInfo.TASK_UI_TYPE.TASK_SUB:
			// Map process type 6 makes every branch except the main task show a popup instead of
			// acting.
			if(SceneManager.Instance.MapConf.processType != 6)
				TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_SUB);
			else
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗场景,不可点击"), 1.5f);
			break;
		case TaskUIItemInfo.TASK_UI_TYPE.TASK_DIALY:
			if(SceneManager.Instance.MapConf.processType != 6)
				TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_DIALY);
			else
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗场景,不可点击"), 1.5f);
			break;
		case TaskUIItemInfo.TASK_UI_TYPE.TASK_REWARD:
			if(SceneManager.Instance.MapConf.processType != 6)
				TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_REWARD);
			else
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗场景,不可点击"), 1.5f);
			break;
		case TaskUIItemInfo.TASK_UI_TYPE.TASK_CAMP:
			if(SceneManager.Instance.MapConf.processType != 6)
                TaskManager.Instance.OpenTaskPage(TaskManager.TASK_TYPE.TASK_CAMP);
			else
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗场景,不可点击"), 1.5f);
			break;
		case TaskUIItemInfo.TASK_UI_TYPE.TASK_WANTED:
			if(SceneManager.Instance.MapConf.processType != 6)
			{
				// 如果是 有罪犯管理
				if(ActiveManager.Instance.stAckCriminalActInfo.criminal_id > 0)
				{
					PlayerManager.Instance.HeroPlayer.IsTracking = false;
					NpcManager.Instance.SeekNpc((int)ActiveManager.Instance.stAckCriminalActInfo.criminal_id, false);
				}else
				{
					NpcManager.Instance.SeekNpc(cangbaoNPC, false);
					ModuleManager.HideAll();
				}
			}
			else
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗场景,不可点击"), 1.5f);
			break;
		case TaskUIItemInfo.TASK_UI_TYPE.TASK_TEAM_WANTED:
			if(SceneManager.Instance.MapConf.processType != 6)
			{
				// Only when startTeamWantedTask returns true does the hero seek the task's
				// monster, or the fixed teamWantedNPC when taskConf is null.
				if( TeamManager.Instance.startTeamWantedTask() ){
					if(Info.taskConf == null)
					{
						NpcManager.Instance.SeekNpc(teamWantedNPC, false);
					}
					else
					{
						NpcManager.Instance.SeekNpc(Info.taskConf.monsterID, false);
					}
				}
			}
			else
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗场景,不可点击"), 1.5f);
			break;
		case TaskUIItemInfo.TASK_UI_TYPE.TASK_CangBao:
			if(SceneManager.Instance.MapConf.processType != 6)
			{
				// Nothing happens when there is no cangbao info or no positive seek id.
				if(TaskManager.Instance.cangBaoInfos != null && TaskManager.Instance.cangBaoInfos.CurrentSeekID > 0)
				{
					// 如果是 藏宝图
					CangBaotuManager.Instance.seekCangBaoTu(TaskManager.Instance.cangBaoInfos.CurrentSeekID);
				}
			}
			else
				PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗场景,不可点击"), 1.5f);
			break;
		}
	}

	//任务栏上小箭头
	public void addXinShouGuide()
	{
		// Puts the arrow 260 units left of the entry, then ping-pongs it between x -260 and -240
		// with 0.5 seconds per leg.
		guideSprite.transform.parent = transform;
		guideSprite.transform.localScale = Vector3.one;
		guideSprite.transform.localPosition = new Vector3(-260, 0, 0);
		
		TweenPosition tp = TweenPosition.Begin(guideSprite.gameObject, 0.5f, new Vector3(-240, 0, 0));
		tp.style = UITweener.Style.PingPong;
	}
	
	public void clearXinShouGuide()
	{
		// Hides the arrow by setting its scale to zero and dropping its atlas, rather than
		// deactivating it.
		guideSprite.transform.localScale = Vector3.zero;
		guideSprite.atlas = null;
	}

	private const int EQUIP_GUIDE = 79;
	private static bool IsEquipGuide = false;
	private static bool IsFubenRewardBoxGuide = false;
}
