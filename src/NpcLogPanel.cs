/*
 * Runs a story dialogue with the NPC the hero is targeting, then acts on the main task. OnShow
 * hides the other NPCs and the player, points the camera at the target NPC and loads the dialogue
 * lines. After a 0.3 second delay that matches the slide-in tweens from OnAwake, ShowPanel shows
 * the first line and the main task's rewards. Each full-screen click shows the next line; once the
 * list is empty, the click accepts, completes or claims the task depending on its state and hides
 * the panel. OnHide undoes the scene changes that OnShow made.
 */
using UnityEngine;
using System.Collections.Generic;

public class NpcLogPanel : AppModule
{
	private UILabel content;
	private UILabel titleTxt;
	private List<string> contentlist;
	/// <summary>
	/// Incremented once for each line that showContent shows.
	/// </summary>
	private int diaIndex;
  /// <summary>
  /// Icon textures for reward slots 0 to 4, looked up in OnShow; the matching iconID fields hold
  /// the item id that showReward parsed for each slot.
  /// </summary>
  private UITexture sprite1;
  private UITexture sprite2;
  private UITexture sprite3;
  private UITexture sprite4;
  private UITexture sprite5;
  private int iconID1;
  private int iconID2;
  private int iconID3;
  private int iconID4;
  private int iconID5;

  private MapCameraController mapCameraController;

  private Npc targetNpc;

  /// <summary>
  /// True from OnShow until ShowPanel runs, so ClickRun and ClickSkip ignore clicks during the
  /// opening tweens.
  /// </summary>
  private bool isDelay;

	protected override void OnAwake ()
	{
    content = transform.Find("bottomBg/Node/Content").gameObject.GetComponent<UILabel>();
    titleTxt = transform.Find("reward/titleTxt").gameObject.GetComponent<UILabel>();

    GameObject topBg = transform.Find("topBg").gameObject;
    ResizeUtil.AlignToTop(topBg);
    Vector3 startPos = topBg.transform.localPosition;

    // Both bars start off-screen (top 170 units up, bottom 318 down) and tween back in 0.3
    // seconds; aligning first makes the saved positions the final ones.
    topBg.transform.localPosition = startPos+new Vector3(0,170f,0);
    TweenPosition.Begin(topBg,0.3f,startPos);

    GameObject bottomBg = transform.Find("bottomBg").gameObject;
    ResizeUtil.AlignToBottom(bottomBg);
    Vector3 startPos1 = bottomBg.transform.localPosition;
    
    bottomBg.transform.localPosition = startPos1-new Vector3(0,318f,0);
    TweenPosition.Begin(bottomBg,0.3f,startPos1);

    // Quality backgrounds start hidden; showReward turns them on only for slots 2 to 4.
    for (int i = 0; i < 5; i++) {
      transform.Find("reward/"+i+"/icon/iconbg").gameObject.SetActive(false);
    }
    transform.Find("reward/Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励：");
	}

	/// <summary>
	/// Reads the main task's rewardItem string, with entries split by '/' and each entry as
	/// id:count, and fills at most five slots, ignoring any further entries. For example
	/// "1001:500/2002:3" puts item 1001 in slot 0 labelled "x 500" and item 2002 in slot 1 labelled
	/// "x 3", and leaves slots 2 to 4 empty.
	/// </summary>
	private void showReward(bool show)
	{
    TaskConf task = ConfigManager.Instance.getTaskByID(TaskManager.Instance.MainTaskInfo.Id);

    string rewardItems = task.rewardItem;
    string[] arry = rewardItems.Split('/');
    // Clears all five slots first, so slots beyond the current entry count keep nothing from an
    // earlier call.
    for (int i = 0; i < 5; i++) {
      var slot = this.transform.Find("reward/"+i);
      slot.Find("num").gameObject.GetComponent<UILabel>().text = string.Empty;
      slot.Find("icon").gameObject.GetComponent<UITexture>().mainTexture = null;
      slot.Find("icon/iconbg").gameObject.SetActive(false);
    }
    for (int i = 0; i < (arry.Length<=5?arry.Length:5); i++) {
      string[] info = arry[i].Split(':');
      var itemGrid = this.transform.Find("reward/"+i);

      // Slots 0 and 1 prefix the count with "x ". Slots 2 to 4 show the bare count and also get a
      // background coloured by item quality.
      if (i < 2) {
        itemGrid.Find("num").gameObject.GetComponent<UILabel>().text = "x "+info[1];
      } else {
        itemGrid.Find("num").gameObject.GetComponent<UILabel>().text = info[1]+"";
      }

      if (i == 0) {
        iconID1 = int.Parse(info[0]);
        // Clearing the texture before the asynchronous load keeps the previous icon from showing
        // until the new one arrives.
        sprite1.mainTexture = null;
        LoadItemIcon(iconID1, OnLoadSprite1);

      } else if (i == 1) {
        iconID2 = int.Parse(info[0]);
        sprite2.mainTexture = null;
        LoadItemIcon(iconID2, OnLoadSprite2);

      } else if (i == 2) {
        iconID3 = int.Parse(info[0]);
        transform.Find("reward/2/icon/iconbg").gameObject
          .SetActive(true);
        transform.Find("reward/2/icon/iconbg").gameObject
          .GetComponent<UISprite>().spriteName = QualifyingShopGridPanel.bgColor(ConfigManager.Instance.getItemByID(iconID3).Quality);

        sprite3.mainTexture = null;
        LoadItemIcon(iconID3, OnLoadSprite3);

      } else if (i == 3) {
        iconID4 = int.Parse(info[0]);
        transform.Find("reward/3/icon/iconbg").gameObject.SetActive(true);
        transform.Find("reward/3/icon/iconbg").gameObject
          .GetComponent<UISprite>().spriteName = QualifyingShopGridPanel.bgColor(ConfigManager.Instance.getItemByID(iconID4).Quality);

        sprite4.mainTexture = null;
        LoadItemIcon(iconID4, OnLoadSprite4);
      } else if (i == 4) {
        iconID5 = int.Parse(info[0]);
        transform.Find("reward/4/icon/iconbg").gameObject.SetActive(true);
        transform.Find("reward/4/icon/iconbg").gameObject
          .GetComponent<UISprite>().spriteName = QualifyingShopGridPanel.bgColor(ConfigManager.Instance.getItemByID(iconID5).Quality);

        sprite5.mainTexture = null;
        LoadItemIcon(iconID5, OnLoadSprite5);
      }
    }

    // Scale zero hides the reward block while leaving it active.
    transform.Find("reward").localScale = show ? Vector3.one: Vector3.zero;
	}

  /// <summary>
  /// Hero and equip box items take their icon from the hero icon path, and every other type uses
  /// the item icon path; TextureLoader hands the texture to loadComplete.
  /// </summary>
  private void LoadItemIcon(int itemId, System.Action<Texture2D> loadComplete)
  {
    ItemConf conf = ItemManager.GetItemConf(itemId);

    string url = string.Empty;
    if (conf.Type == (long)EItemType.Item_Type_Hero ||
        conf.Type == (long)EItemType.Item_Type_EquipBox) {
      url = AssetUtil.GetHeroNormalIconUrl(conf.Icon);
    } else {
      url = AssetUtil.GetItemIconUrl(conf.Icon);
    }

    TextureLoader.Load(url, loadComplete);
  }

  /// <summary>
  /// A load can finish after the panel is hidden or before OnShow has looked up the slot textures,
  /// so the texture is applied only when the slot exists and the panel is showing.
  /// </summary>
  private void OnLoadSprite1(Texture2D texture)
  {
    if (sprite1 != null && !IsHide) {
      sprite1.mainTexture = texture;
    }
  }

  private void OnLoadSprite2(Texture2D texture)
  {
    if (sprite2 != null && !IsHide) {
      sprite2.mainTexture = texture;
    }
  }

  private void OnLoadSprite3(Texture2D texture)
  {
    if (sprite3 != null && !IsHide) {
      sprite3.mainTexture = texture;
    }
  }

  private void OnLoadSprite4(Texture2D texture)
  {
    if (sprite4 != null && !IsHide) {
      sprite4.mainTexture = texture;
    }
  }

  private void OnLoadSprite5(Texture2D texture)
  {
    if (sprite5 != null && !IsHide) {
      sprite5.mainTexture = texture;
    }
  }
	/// <summary>
	/// Order matters here: isDelay blocks input until ShowPanel runs, the dialogue list must be
	/// loaded before ShowPanel takes its first line, and targetNpc is stored because OnHide needs
	/// it to restore the scene.
	/// </summary>
	protected override void OnShow ()
	{
    FastHelpManager.Instance.HideHelpItem();

    isDelay=true;
    Transform fullScreenClick = transform.Find("fullScreenClick");
    fullScreenClick.localScale = new Vector3(2,2,1);

    UIEventListener.Get(fullScreenClick.gameObject).onClick=ClickRun;

    UIEventListener.Get(transform.Find("topBg/ClickSkip").gameObject).onClick=ClickSkip;

    sprite1 = transform.Find("reward/0/icon").gameObject.GetComponent<UITexture>();
    sprite2 = transform.Find("reward/1/icon").gameObject.GetComponent<UITexture>();
    sprite3 = transform.Find("reward/2/icon").gameObject.GetComponent<UITexture>();
    sprite4 = transform.Find("reward/3/icon").gameObject.GetComponent<UITexture>();
    sprite5 = transform.Find("reward/4/icon").gameObject.GetComponent<UITexture>();
    // Uses one localized key when the task is in finish_no_reward and another key in every other
    // state.
    titleTxt.text = TaskManager.Instance.MainTaskInfo.State!=Task_State.finish_no_reward ?LanguageXml.GetLanguage("接受") : LanguageXml.GetLanguage("奖励");
    // The dialogue text stays hidden until ShowPanel runs after the delay.
    transform.Find("bottomBg/Node").gameObject.SetActive(false);
    Toolbar.Instance.ShowOtherUI(false);

    contentlist = TaskManager.Instance.getNpcDialogue();

    NpcManager.Instance.HideNpcWithoutNpcId(PlayerManager.Instance.HeroPlayer.TargetNpcId);
    PlayerManager.Instance.HidePlayer();
    PlayerManager.Instance.HeroPlayer.Hide();

    targetNpc = NpcManager.Instance.GetNpc(PlayerManager.Instance.HeroPlayer.TargetNpcId);

    mapCameraController = Camera.main.GetComponent<MapCameraController>();
    mapCameraController.StartCCTV(targetNpc.GameObject);

    targetNpc.IsDialogTarget = true;

    // The 0.3 seconds matches the bar tweens started in OnAwake.
    SetTimeout.Start(ShowPanel,0.3f);
	}
	protected override void OnHide()
	{
    targetNpc.IsDialogTarget = false;

    // Cancels ShowPanel when the panel is hidden within the first 0.3 seconds.
    SetTimeout.Clear(ShowPanel);

    mapCameraController.StopCCTV();

    FastHelpManager.Instance.ShowHelpItem();

    PlayerManager.Instance.HeroPlayer.Show(false);

    PlayerManager.Instance.ShowPlayer(false);

    NpcManager.Instance.ShowNpc();
    Toolbar.Instance.ShowOtherUI(true);
    base.OnHide();
	}

  private void ShowPanel()
  {
    SetTimeout.Clear(ShowPanel);
    transform.Find("bottomBg/Node").gameObject.SetActive(true);
    showContent();
    showReward(true);
    isDelay=false;
  }

	/// <summary>
	/// Each entry has the form speaker|show|text. An entry with exactly three fields is shown and
	/// removed from the front of the list. For example, "12|0|Hi" shows "Hi" under the name of NPC
	/// config 12, or under the player's user name when 12 equals Global.mainTaskHeroTag.
	/// </summary>
	private void showContent()
	{
    string[] res=contentlist[0].Split('|');
    if(res.Length==3)
    {
      content.text=res[2];
      contentlist.RemoveAt(0);

      int Dialogueshow=int.Parse(res[1]);
      int Dialoguespeak=int.Parse(res[0]);

      string npcname = ConfigManager.Instance.getNpcConfByID(Dialoguespeak).name;

      if(Dialoguespeak == Global.mainTaskHeroTag)
      {
        npcname = Global.ActorInfo.UserName.ToString();
      }

      transform.Find("bottomBg/Node/name").gameObject.GetComponent<UILabel>().text=npcname;
      diaIndex++;
    }
	}

	/// <summary>
	/// While lines remain, the Continue marker is set before showContent removes one, so it stays
	/// visible only if another line will remain: it shows with 2 lines left and hides with 1 left.
	/// With no lines left, the task is submitted and the panel closes.
	/// </summary>
	private void ClickRun(GameObject obj)
	{
    if(isDelay)
      return;

		if (this.contentlist.Count > 0) {
			this.transform.Find("bottomBg/Node/Continue").gameObject.SetActive(this.contentlist.Count>1);
			showContent ();
		} else {
      HandleSubmit();

      // The loading alarm is hidden again after one second, regardless of when the panel hides.
      LoadingAlert.ShowAlarm(string.Empty, false, 0);

      SetTimeout.Start(()=>{
        LoadingAlert.HideAlarm();
      }, 1f);

      this.Hide ();
		}
	}

  /// <summary>
  /// Chooses the request by main task state. able_apply accepts the task; already_apply completes
  /// it with the NPC id from config, but only for a dialogue task; finish_no_reward claims the
  /// reward. Any other state sends nothing.
  /// </summary>
  private void HandleSubmit()
  {
    switch (TaskManager.Instance.MainTaskInfo.State) {
    case Task_State.able_apply:
      TaskManager.Instance.receiveTaskById(TaskManager.Instance.MainTaskInfo.Id);
      break;
    case Task_State.already_apply:
      if (TaskManager.Instance.IsTaskIsDialogue()) {
        TaskManager.Instance.updateTaskCompleted(TaskManager.Instance.MainTaskInfo.Id, ConfigManager.Instance.taskSetNpcId(TaskManager.Instance.MainTaskInfo.Id));
      }
      break;
    case Task_State.finish_no_reward:
      if (Global.IsDebug) {
        Debug.Log(LanguageXml.GetLanguage("领取奖励"));
      }
      TaskManager.Instance.getTaskReward(TaskManager.Instance.MainTaskInfo.Id);
      break;
    }
  }

  /// <summary>
  /// Empties the remaining lines, so ClickRun goes straight to submitting and closing.
  /// </summary>
  private void ClickSkip(GameObject obj)
  {
    if(isDelay)
      return;
    contentlist.Clear();
    ClickRun(null);
  }
}
