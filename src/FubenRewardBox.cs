/*
 * Shows a chapter's star-reward chests under a progress bar: which chests appear, their claim
 * state, and how far the bar is filled. UpdateState must run before any chest is clicked. It reads
 * the chapter's star count and per-reward claim states, lays out two or three chests, and fills
 * rewardLit. ShowReward uses rewardLit to map the clicked chest back to its reward index. It then
 * either sends a claim request or opens the reward list.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;

/*
 * 副本星级奖励宝箱
 * */ 
public class FubenRewardBox
{
	const int MAX_REWAD_NUM = 3;				//最高3个奖励宝箱
	const int DROP_SPRITE_LEN1 = 460;			//进度条最大长度2个奖励宝箱
	const int DROP_SPRITE_LEN2 = 582;			//进度条最大长度3个奖励宝箱
	/// <summary>
	/// The constants ending in 1 and DROP_SPRITE_LEN1 apply together when a chapter has fewer than
	/// three rewards; the ones ending in 2 and DROP_SPRITE_LEN2 are the default layout.
	/// </summary>
	const int BOX2_POX_1 = -80;					//2个奖励宝箱时第二个奖励宝箱的坐标
	const int BOX2_POX_2 = 32;					//3个奖励宝箱时第二个奖励宝箱的坐标
	const int BOX3_POX_1 = 90;					//2个奖励宝箱时第三个奖励宝箱的坐标
	const int BOX3_POX_2 = 212;					//3个奖励宝箱时第三个奖励宝箱的坐标
	const int BOX2_INIT_POSY = -240;			//单个奖励宝箱时第二个奖励宝箱初始坐标
	const int BOX3_INIT_POSY = -236;			//单个奖励宝箱时第三个奖励宝箱初始坐标

	Transform transform;						//脚本绑定的对象
	UISlider processSlider;						//进度条
	UISprite dropSprite;						//进度条初始值
	/// <summary>
	/// Maps each visible chest to its index in the config's starList and rewardList; ShowReward
	/// reads it to know which reward was clicked.
	/// </summary>
	Dictionary<GameObject, int> rewardLit;		//奖励宝箱列表
	int chapterId;								//章节id
	FubenChapterInfo fubenChapterInfo;			//章节信息
	FubenRewardConf fubenRewardConf;			//章节星级宝箱信息配置表
	/// <summary>
	/// Keyed by reward index; an effect exists while a reward is claimable and is destroyed once it
	/// is claimed.
	/// </summary>
	private Dictionary<int, NguiParticle> rewardParticleDic;	//领取特效
	bool isShow;								//当前宝箱加载页面是否显示
	/// <summary>
	/// Created at most once, for chapter 10000, on the first claimable chest.
	/// </summary>
	GuideInfo guideInfo;
	public FubenRewardBox(Transform transform)
	{
		this.transform = transform;
		this.processSlider = transform.Find ("processSlider").gameObject.GetComponent<UISlider>();
		this.dropSprite = transform.Find ("dropSprite").gameObject.GetComponent<UISprite>();
		rewardLit = new Dictionary<GameObject, int>();
		rewardParticleDic = new Dictionary<int, NguiParticle>();
		// Starts hidden; Show must be called to make the panel visible.
		this.Hide();
	}

	/*
	 * 弹出宝箱加载页面
	 * */ 
	public void Show(int posx = 0)
	{
		isShow = true;
		transform.gameObject.SetActive(isShow);
		this.transform.localPosition = new Vector3 (posx, 0, 0);
		NguiUtil.BringToTop (this.transform.parent.gameObject, this.transform.gameObject);

	}

	/*
	 * 隐藏宝箱加载页面
	 * */ 
	public void Hide()
	{
		isShow = false;
		transform.gameObject.SetActive(isShow);
	}

	/*
	 * 刷新星级宝箱控件
	 * */ 
	public void UpdateState(int id = 0)
	{
		chapterId = id;
		// Cleared because every chest is added again below, and a duplicate key would make Add
		// throw.
		rewardLit.Clear ();
		fubenChapterInfo = FubenManager.GetChapterInfo (id);
		fubenRewardConf = ConfigManager.Instance.GetFubenRewardConf (id);
		int listCount = fubenRewardConf.rewardList.Count;
		int maxTotalStarCount = fubenRewardConf.starList [listCount - 1];
		int totalStarCount = FubenManager.GetChapterTotalStars (id);
		// Restores the three-chest layout first, so a previous chapter with fewer rewards does not
		// leave a short bar or moved chests.
		dropSprite.width = DROP_SPRITE_LEN2;
		if (transform.Find ("rewardBox1") != null) {
			transform.Find ("rewardBox1").localPosition = new Vector3 (BOX2_POX_2, BOX2_INIT_POSY);
		}
		if (transform.Find ("rewardBox2") != null) {
			transform.Find ("rewardBox2").localPosition = new Vector3 (BOX3_POX_2, BOX3_INIT_POSY);
		}
		this.processSlider.transform.localScale = Vector3.one;
		bool isFirstLight = false;
		for (int i = 0; i < MAX_REWAD_NUM; i++)
		{
			GameObject box;
			if(transform.Find ("rewardBox" + i) != null){
				box = transform.Find("rewardBox" + i).gameObject;
			}else{
				box = guideInfo.gameObject;
			}
			int rewardLevel;
			if (listCount < MAX_REWAD_NUM)
			{
				// With two rewards, chest 0 is hidden and chests 1 and 2 show reward indexes 0 and
				// 1.
				if (i < listCount - 1)
				{
					box.SetActive(false);
					continue;
				}
				rewardLevel = i - 1;
				dropSprite.width = DROP_SPRITE_LEN1;
				if(i == 1)
				{
					box.transform.localPosition = new Vector3(BOX2_POX_1, BOX2_INIT_POSY);
				}
				else if (i == 2)
				{
					box.transform.localPosition = new Vector3(BOX3_POX_1, BOX3_INIT_POSY);
				}
				// Shrinks the slider to match the shorter bar used for two chests.
				processSlider.transform.localScale = new Vector3(0.75f, 1, 1);
			}
			else
			{
				rewardLevel = i;
			}
			box.SetActive(true);
			GameObject open = box.transform.Find("open").gameObject;
			GameObject common = box.transform.Find("common").gameObject;
			UILabel stateLabel = box.transform.Find("stateTxt").gameObject.GetComponent<UILabel>();
			UILabel starLabel = box.transform.Find("starTxt").gameObject.GetComponent<UILabel>();
			int needStarCount = fubenRewardConf.starList[rewardLevel];
			string labelStr = string.Empty;
			// Without chapter info, every reward counts as state 0 (not opened).
			uint state = fubenChapterInfo != null ? fubenChapterInfo.rewardStateList [rewardLevel] : 0;
			if (state == 0) {
				labelStr = LanguageXml.GetLanguage("未开启");
				if(rewardParticleDic.ContainsKey(rewardLevel)){
					rewardParticleDic [rewardLevel].gameObject.SetActive(false);
				}
			} else if (state == 1) {
				labelStr = LanguageXml.GetLanguage("可领取");
				if(rewardParticleDic.ContainsKey(rewardLevel)){
					rewardParticleDic [rewardLevel].gameObject.SetActive(true);
				}else{
					NguiParticle rewardParticle = NguiParticle.GetParticle("10001171", null, null);
					rewardParticle.RenderQueue = 5000;
					// Parented under the closed-chest sprite, so the effect disappears along with
					// it.
					rewardParticle.transform.parent = common.transform;
					rewardParticle.transform.localScale = new Vector3(2, 2, 2);
					rewardParticle.transform.localPosition = new Vector3(-7, -10, 0);
					NguiUtil.BringToTop (this.transform.gameObject, rewardParticle.gameObject);
					rewardParticleDic.Add(rewardLevel, rewardParticle);
				}
				if(guideInfo == null && chapterId == 10000){
					guideInfo = GuideUtils.AddGuideInfo(box.gameObject, 60012);
				}
			} else if (state == 2) {
				if(guideInfo != null && chapterId == 10000){
					guideInfo.isClick = true;
				}
				labelStr = LanguageXml.GetLanguage("已领取");
				if(rewardParticleDic.ContainsKey(rewardLevel)){
					UnityEngine.Object.Destroy(rewardParticleDic[rewardLevel].gameObject);
					rewardParticleDic.Remove(rewardLevel);
				}
			}
			stateLabel.text = labelStr;
			starLabel.text = needStarCount.ToString();
			// Claimed chests show the open sprite, all others the closed one.
			common.SetActive(state != 2);
			open.SetActive(state == 2);
			UIEventListener.Get(box).onClick = this.ShowReward;
			rewardLit.Add(box, rewardLevel);
			// Only the first chest whose requirement reaches the current total sets the bar. With
			// needs 10/20/30 and 15 stars, chest 1 matches: 15/20 × 2/3 = 0.5.
			if (!isFirstLight && needStarCount >= totalStarCount)
			{
				isFirstLight = true;
				processSlider.value = ((float)totalStarCount / (float)needStarCount) * (rewardLevel + 1) / listCount;
			}
		}
	}

	public bool IsShow
	{
		get 
		{
			return this.isShow;
		}
	}

	public int ChapterId{
		get {
			return this.chapterId;		
		}
	}

	/*
	 * 点击宝箱显示奖励物品列表
	 * 1、可领取点击后跳转至领取处理
	 * 2、非可领取点击后直接显示奖励物品列表
	 * */ 
	void ShowReward(GameObject go)
	{
        // Throws if the chest was not registered by UpdateState.
        int level = this.rewardLit[go];
		uint state = fubenChapterInfo != null ? fubenChapterInfo.rewardStateList [level] : 0;
		if (state == 1) {
            // Before a claimable reward is sent, the chapter-award shortcut is cleared.
            FastHelpManager.DispathcEvent(new FastHelpEvent("clearShortCut", FastHelpManager.ShortcutType.CHAPTER_AWARD));
            ByteArray byteArray = new ByteArray();
            // The claim request body is the chapter id as an unsigned int, then the reward index
            // as a byte.
            byteArray.WriteUnsignedInt((uint)chapterId);
            byteArray.WriteUnsignedByte((uint)level);
            SocketManager.Send(6210u, new object[1]{byteArray});
		} else {
            ModuleManager.Show(ModuleEnum.UI_REWARD_LIST_PANEL, fubenRewardConf.rewardList[level]);
		}
	}
}
