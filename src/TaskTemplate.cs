/*
 * Drives one row of a task list built from NGUI widgets. Awake finds the child widgets by path and
 * wires the three buttons so each click dispatches a global event. Init fills the row from a
 * TaskTemplateInfo: it calls Clear to reset the widgets, then picks which buttons show from the
 * task type and state. It loads the icon through a static texture dictionary that every row
 * shares, and fills reward slots one at a time through LoadTaskpopRewardItem. Reward prefabs load
 * asynchronously, so rewardLoadSerial lets late loads from an earlier Init discard themselves, and
 * OnDestroy hands the icon back to TextureLoader's cache.
 */
using System.Collections.Generic;
using UnityEngine;

/** 日常任务模版 */
public class TaskTemplate : MonoBehaviour
{
	private UILabel textGo;//待完成UI
	private UISprite icon_bg;
	private UITexture icon;
	private GameObject btn;//未完成
	private UILabel name;
	private UILabel des;
	private UILabel currentTimes;
	private GameObject btnImmidiate;
	private GameObject btnGo;//前往按钮

	private GameObject temp;

	private UIGrid grid;
	/// <summary>
	/// Reward slot objects are reused across Init calls; slots beyond the current reward count are
	/// hidden rather than destroyed.
	/// </summary>
	private List<GameObject> taskpopRewardList;//每条任务有1个或2个奖励

	private Transform complete;
	private UISprite Background;

    private TaskTemplateInfo tempInfo;
    /// <summary>
    /// Icon id of the texture last requested; zero or less means none. Init uses it to cancel the
    /// previous pending load before starting a new one.
    /// </summary>
    private int iconID;
    /// <summary>
    /// Incremented on each Init. An asynchronous reward load compares its captured copy with this
    /// value and destroys its object when they differ; for example, a load started at serial 3 that
    /// finishes after a second Init has made it 4 is discarded.
    /// </summary>
    private int rewardLoadSerial;
	public TaskTemplateInfo TempInfo {
		get {
			return tempInfo;
		}
		set {
			tempInfo = value;
		}
	}
    /// <summary>
    /// Keyed by icon id and shared by every instance. OnLoad adds to it and nothing here removes
    /// entries, so later rows with the same icon reuse the stored texture.
    /// </summary>
    private static Dictionary<int, Texture2D> texureDic = new Dictionary<int,Texture2D>();

	private void Awake ()
	{
		icon_bg = transform.Find("icon/Sprite").gameObject.GetComponent<UISprite>();
		icon = transform.Find("icon/icon").gameObject.GetComponent<UITexture>();

		// Each of the three buttons is looked up with a check; textGo is set only when Button
		// exists and has a Label child.
		Transform t = transform.Find("Button");
		if(t)
		{
			btn = transform.Find("Button").gameObject;
		}
		t = transform.Find("ButtonUp");
		if(t)
		{
			btnImmidiate = t.gameObject;
		}
		t = transform.Find("ButtonDown");
		if(t != null)
		{
			btnGo = t.gameObject;
		}
		if(btn!=null)
		{
			Transform label = btn.transform.Find("Label");
			if(label != null)
			{
				textGo = label.gameObject.GetComponent<UILabel>();
			}
		}
		
		name = transform.Find("taskName").gameObject.GetComponent<UILabel>();
		des = transform.Find("taskDes").gameObject.GetComponent<UILabel>();
		currentTimes = transform.Find("num/Label").gameObject.GetComponent<UILabel>();
		complete = transform.Find("complete");

		// Background and the localized button labels are set only when Button exists, and Clear
		// likewise skips its reset when btn is null.
		if(btn!=null)
		{
			Background = btn.transform.Find("Background").gameObject.GetComponent<UISprite>();

			transform.Find("ButtonUp/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("立即完成");
			transform.Find("Button/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("前往");
			transform.Find("ButtonDown/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("前往");
		}
		grid = transform.Find("grid").GetComponent<UIGrid>();
		transform.Find("LabelName").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励：");
		taskpopRewardList = new List<GameObject>();
		// Calling Clear here puts a fresh row into the same reset state that Init starts from.
		Clear();
		// Each click is forwarded as a global event carrying the clicked object. Init renames the
		// buttons to the task index, so a listener can tell which row was clicked from the
		// object's name.
		UIEventListener.Get(btnImmidiate).onClick += onBtnImidiateClick;
		UIEventListener.Get(btn).onClick += onBtnClick;
		UIEventListener.Get(btnGo).onClick += onBtnGoClick;
	}

	/** 抬头提示:日程前往按钮点击 */
	private void onBtnGoClick(GameObject go) {
		Main.DispatchEvent (MainEvent.TASK_TEMPLATE_BTN_GO_CLICK, go);
	}

    /** 抬头提示:日程未完成按钮点击 */
    private void onBtnClick(GameObject go)
	{
		Main.DispatchEvent(MainEvent.TASK_TEMPLATE_BTN_CLICK, go);
	}

    /** 抬头提示:日程立即完成按钮点击 */
    private void onBtnImidiateClick(GameObject go)
	{
		Main.DispatchEvent(MainEvent.TASK_TEMPLATE_BTN_IMMIDATE_CLICK, go);
	}

	/// <summary>
	/// Must run after Awake, because it uses btn, btnImmidiate, btnGo, Background and textGo
	/// without null checks.
	/// </summary>
	public void Init (int index, TaskTemplateInfo infos, bool taskComplete)
	{
		Clear();
		TempInfo = infos;
		// Every button is named after infos.index, so the GameObject passed with a dispatched
		// event identifies the task.
		btn.gameObject.name = infos.index.ToString();
		btnImmidiate.gameObject.name = infos.index.ToString();
		btnGo.gameObject.name = infos.index.ToString();
		//日程功能 
		if((int)TaskManager.TASK_TYPE.TASK_CAMP == infos.type)
        {
            if(infos.state == 1)
            {
                //特权活动ID
				if(Global.isOpenVip) {
                    btnImmidiate.gameObject.SetActive(true);
				}
                btnGo.gameObject.SetActive(true);
                btn.gameObject.SetActive(false);
            }
			else if(infos.state == 3)
            {
                textGo.color = Color.red;
                Background.gameObject.SetActive(false);
                btnImmidiate.gameObject.SetActive(false);
                btnGo.gameObject.SetActive(false);
                complete.gameObject.SetActive(true);
            }
            else
            {
                btnImmidiate.gameObject.SetActive(false);
                btnGo.gameObject.SetActive(false);
                btn.SetActive(true);
            }
			//日程领取检测
			if(infos.state == 2)
			{
				Background.spriteName = "saodang";
			}
		}
		else if((int)TaskManager.TASK_TYPE.TASK_REWARD == infos.type)
		{
			if(infos.state == 1)
			{
				//特权活动ID
				if(Global.isOpenVip) {
					btnImmidiate.gameObject.SetActive(true);
				}
                btnGo.gameObject.SetActive(true);
                btn.gameObject.SetActive(false);
			}
			else if(infos.state == 3)
			{
				btn.transform.Find("Label").gameObject.GetComponent<UILabel>().color = Color.red;
				Background.gameObject.SetActive(false);
				btnImmidiate.gameObject.SetActive(false);
				btnGo.gameObject.SetActive(false);
				complete.gameObject.SetActive(true);
			}
			else
			{
				btnImmidiate.gameObject.SetActive(false);
				btnGo.gameObject.SetActive(false);
				btn.SetActive(true);
			}
			//日程领取检测
			if(infos.state == 2)
			{
				Background.spriteName = "saodang";
			}
		}
		else
		{
			btnImmidiate.gameObject.SetActive(false);
			btnGo.gameObject.SetActive(false);
			btn.SetActive(true);
			//取消日程操作
			if(infos.state == 1) {
				Background.spriteName = "saodang";
                Background.Grey = false;
				btn.gameObject.GetComponent<BoxCollider>().enabled = true;
			}
		}

		// The pending load for the previous icon is cancelled so that its OnLoad cannot overwrite
		// the new icon.
		if (iconID > 0)
			TextureLoader.CancelLoad(AssetUtil.GetTaskIconUrl(iconID), OnLoad);
		iconID = infos.conf.iconID;
        Texture2D texture;
        //加载图标
        if(texureDic.ContainsKey(iconID))
        {
            texture = texureDic[iconID];
            if(texture == null)
            {
                TextureLoader.Load(AssetUtil.GetTaskIconUrl(iconID), OnLoad);
            }
            else
            {
                icon.mainTexture = texture;
            }
        }
        else
        {
            TextureLoader.Load (AssetUtil.GetTaskIconUrl(iconID), OnLoad);
        }

		btn.transform.Find("Label").gameObject.GetComponent<UILabel>().text = infos.btnDes;

		name.text = infos.name;
		des.text = infos.des;
		// For currentTimes 2 and allTimes 5 this shows " (2/5)".
		currentTimes.text = " ("+infos.currentTimes+"/"+infos.allTimes+")";

		//是否完成
		if(taskComplete && infos.state == 3) {
			btn.gameObject.GetComponent<BoxCollider>().enabled = false;
			NguiUtil.SetGrey(btn.gameObject, true);//置灰
		}
		// Camp and reward task names are coloured by grade through sabckCol and given a black
		// outline; other types get white text.
		if((int)TaskManager.TASK_TYPE.TASK_CAMP == infos.type)
		{
			name.color = sabckCol(infos.grade);
			name.effectStyle = UILabel.Effect.Outline;
			name.effectColor = Color.black;
			name.effectDistance = new Vector2(2, 2);
		}
		else if((int)TaskManager.TASK_TYPE.TASK_REWARD == infos.type)
		{
			name.color = sabckCol(infos.grade);
			name.effectStyle = UILabel.Effect.Outline;
			name.effectColor = Color.black;
			name.effectDistance = new Vector2(2, 2);
		}
		else
		{
			name.color = Color.white;
			name.Grey = false;
		}

		// 奖励
		int listCount = taskpopRewardList.Count;
        if (listCount > 0)
        {
			for (int i = 0; i < listCount; i++)	{
                taskpopRewardList[i].SetActive(true);
            }

		}
        int loadIndex = 0;
        // Bumped before loading, so prefab loads still pending from an earlier Init destroy their
        // objects instead of joining this row.
        rewardLoadSerial++;
        LoadTaskpopRewardItem(loadIndex, infos.rewards);
		// For sub tasks with step type 47, a one-time guide is scheduled when the stored
		// preference flag is positive; Clear cancels this timeout.
		if(TaskManager.Instance.CurrentTask == TaskManager.TASK_TYPE.TASK_SUB && infos.conf.stepType == 47) {
			bool showGuide = PlayerPrefs.GetInt(MainMenu.isShowTipsGuideByTask) > 0;
			if(showGuide)
                SetTimeout.Start(this.showGuide, 0, true);
		}
	}

    /** 设置任务第一条的引导 */
	private void showGuide() {
		// The flag is reset first, so the guide shows only once until something sets it again.
		PlayerPrefs.SetInt(MainMenu.isShowTipsGuideByTask, 0);
		
		Transform grid = transform.parent;
		// A copy of this row is placed at the same position under the same parent, while the guide
		// is attached to the original row; onHideGuide destroys the copy.
		temp = Instantiate(gameObject) as GameObject;
		temp.transform.parent = grid;
        temp.transform.localPosition = transform.localPosition;
        temp.transform.localScale = transform.localScale;
		GuideManager.Instance.ShowTipsGuide (gameObject, "top", LanguageXml.GetLanguage("阵营战每天晚上7点30分准时开启，请记得及时参加哦！~"), true, 1.0f, false, false, "left");
		
		// A click on the row or on any of its buttons hides the guide.
		UIEventListener.Get(gameObject).onClick += onHideGuide;
		UIEventListener.Get(btnGo).onClick += onHideGuide;
		UIEventListener.Get(btnImmidiate).onClick += onHideGuide;
		UIEventListener.Get(btn).onClick += onHideGuide;
	}

	/// <summary>
	/// Hides the tip guide, moves this row to the first sibling slot and destroys the copy made by
	/// showGuide.
	/// </summary>
	private void onHideGuide(GameObject go) {
		GuideManager.Instance.HideTipsGuide();
		this.transform.SetAsFirstSibling();
		Destroy(temp);
	}

	/// <summary>
	/// Returns the icon texture to TextureLoader's cache and unhooks the click handlers that Awake
	/// added.
	/// </summary>
	private void OnDestroy ()
	{
		taskpopRewardList.Clear();
		CacheTexture2D(iconID);
		UIEventListener.Get(btnImmidiate).onClick -= onBtnImidiateClick;
		UIEventListener.Get(btn).onClick -= onBtnClick;
		UIEventListener.Get(btnGo).onClick -= onBtnGoClick;
	}
	
	/// <summary>
	/// If no texture has arrived yet, the pending load is cancelled. Otherwise the texture goes to
	/// TextureLoader.CacheTexture2D with 15f, and the widget and iconID are cleared.
	/// </summary>
	private void CacheTexture2D(int iconId)
	{
        if (iconID > 0)
        {
            string url = AssetUtil.GetTaskIconUrl(iconId);
            if (icon.mainTexture == null)
            {
                TextureLoader.CancelLoad(url, OnLoad);
            }
            else
            {
                TextureLoader.CacheTexture2D(url, (Texture2D)icon.mainTexture, 15f);
                icon.mainTexture = null;
                iconID = 0;
            }
        }
    }

    /// <summary>
    /// Places rewards one at a time, recursing from each slot's fill callback, so slot n is filled
    /// only after slot n-1. Each reward string is split on ':'; part 0 is parsed as the id and part
    /// 1 is passed as the first init argument. For example, "1001:5" gives item.init("5", 1001).
    /// </summary>
    private void LoadTaskpopRewardItem(int loadIndex,List<string> rewards)
    {
        if (loadIndex < rewards.Count)
        {
            string[] detail = rewards[loadIndex].Split(':');
            System.Action<GameObject> UpdateGridInfo = (GameObject Items)=>
            {
                PopRewardItem item = Items.GetComponent<PopRewardItem>();
                // 奖励加载
                if(detail[0].Contains("220000"))
                {
                    if (Global.ActorInfo.Sex == 1)
                    {
                        detail[0] = "220000";
                    }
                    else
                    {
                        detail[0] = "220001";
                    }
                }
                item.init(detail[1], int.Parse(detail[0]));
                loadIndex++;
                LoadTaskpopRewardItem(loadIndex, rewards);
            };

            // An existing slot is filled synchronously; only indexes beyond the list load a new
            // prefab.
            if (loadIndex < taskpopRewardList.Count)
            {
                GameObject items = taskpopRewardList[loadIndex].gameObject;
                items.SetActive(true);
                UpdateGridInfo(items);
            }
            else
            {
                // The serial is captured so that a load finishing after a later Init is destroyed
                // instead of being added to the grid.
                int serial = rewardLoadSerial;
                Main.Instance.StartLoad("TaskpopRewardItem",(Items,type)=>
                {
                    if (serial != rewardLoadSerial)
                    {
                        Destroy(Items);
                        return;
                    }
                    Items.transform.parent = grid.transform;
                    Items.transform.localScale = new Vector3(1, 1, 1);
                    Items.transform.localPosition = Vector3.zero;
                    Items.transform.localRotation = Quaternion.Euler(0, 0, 0);
                    Items.transform.Find("icon").localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    grid.AddChild(Items.transform);
                    taskpopRewardList.Add(Items);
                    UpdateGridInfo(Items);
                });
            }
        }
        else
        {
            ////去除多余资源
            int listCount = taskpopRewardList.Count;
            // Slots from loadIndex onward are hidden. For example, with four slots and two
            // rewards, slots 2 and 3 are hidden, and then the grid is repositioned.
            if (listCount > loadIndex)
            {
                for (int i = loadIndex; i < listCount; i++)
                {
                    taskpopRewardList[i].SetActive(false);
                }
            }
            grid.Reposition();
        }
    }

    /** 清理实例化信息 */
	public void Clear() {
		// The pending guide timeout is cancelled even when btn is null; the rest of the reset
		// needs the widgets found in Awake.
		SetTimeout.Clear(showGuide);
		if(btn!=null)
        {
            GuideManager.Instance.HideTipsGuide();
            if (temp != null) {
				Destroy(temp);
				temp = null;
			}

			TempInfo = null;
			textGo.color = Color.white;
			textGo.Grey = false;
			complete.gameObject.SetActive(false);
			Background.color = Color.white;
			Background.spriteName = "btn";
			Background.Grey = false;
			Background.gameObject.SetActive(true);
			
			// Re-enables the collider that Init disables for completed tasks.
			btn.gameObject.GetComponent<BoxCollider>().enabled = true;
		}
	}
	
	/** S1級A2級3B4C5D6 etc*/
	private string SABCD(int index)
	{
		switch (index) 
		{
		case 1:
			return "s";
		case 2:
			return "a";
		case 3:
			return "b";
		case 4:
			return "c";
		case 5:
			return "d";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Assigns the loaded texture, and records it under the current iconID only when that id has no
	/// entry yet, so the first texture stored for an id is kept.
	/// </summary>
	private void OnLoad(Texture2D texture)
	{
		if (icon != null) {
			icon.mainTexture = texture;
            if (!texureDic.ContainsKey(iconID))
            {
                texureDic.Add(iconID, texture);
            }
        }
	}
	
	/** 刷新Name颜色 */
    //GRADE =  "S", "A", "B", "C", "D"
	private Color sabckCol(int index)
	{
		switch (index) 
		{
		case 1:
			return new Color(248/255f,111/255f,0/255f);//# F86F00
		case 2:
			return new Color(219/255f,0/255,218/255f);
		case 3:
			return new Color(29/255f,167/255f,246/255f);
		case 4:
			return new Color(80/255f,238/255f,47/255f);
		case 5:
			return Color.white;
		default:
			return Color.white;
		}
	}

}
