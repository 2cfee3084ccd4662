/*
 * Shows the outcome of a boss fight, taken from an stWBIsDie_SC passed in as the module's data. It
 * lists up to ten ranking rows, a killer row and the local player's own row, and switches the
 * title, result text and fail sprite between win and loss. OnAwake finds the child nodes and binds
 * the button handlers. OnShow builds the row objects, reads the result and calls UpdateView, which
 * fills the rows. The same result object is handed to the reward module, which can reopen this
 * panel with it.
 */
using System.Collections.Generic;
using ProtoMsg;
using UnityEngine;

public class WorldBossRankPanel : AppModule
{
    /// <summary>
    /// Number of grid rows built in OnShow. Entries past the tenth in rank_list are not listed, and
    /// a shorter list leaves the remaining rows blank.
    /// </summary>
    private const int SHOW_MAX_COUNT = 10;
    UISprite rewardlBtn;
    UISprite quitBtn;
    UISprite failQuitBtn;
    UISprite failSp;
    UIGrid rankGrid;
    List<WorldBossResultRankItemGrid> rankItemList;
    UILabel titleLabel;
    UILabel resultLabel;
    Transform winBtnCont;
    Transform failBtnCont;
    stWBIsDie_SC worldBossResultModel;
    WorldBossResultRankItemGrid myRankItem;
    WorldBossResultRankItemGrid killerRankItem;

    protected override void OnAwake()
    {
        base.OnAwake();
        winBtnCont = base.transform.Find("winBtnCont");
        failBtnCont = base.transform.Find("failBtnCont");
        // Starts hidden, and nothing in this class activates it again.
        failBtnCont.gameObject.SetActive(false);
        rewardlBtn = CommonUtil.GetComponent<UISprite>(base.transform, "winBtnCont/rewardlBtn");
        quitBtn = CommonUtil.GetComponent<UISprite>(base.transform, "winBtnCont/quitBtn");
        failQuitBtn = CommonUtil.GetComponent<UISprite>(base.transform, "failBtnCont/quitBtn");
        this.failSp = CommonUtil.GetComponent<UISprite>(base.transform, "failSp");
        // Handlers are assigned with = rather than added, so each button keeps only this one click
        // handler.
        UIEventListener.Get(this.rewardlBtn.gameObject).onClick = OnRewardlBtnClick;
        UIEventListener.Get(this.quitBtn.gameObject).onClick = OnQuitBtnClick;
        UIEventListener.Get(this.failQuitBtn.gameObject).onClick = OnFailQuitBtnClick;
        rankGrid = CommonUtil.GetComponent<UIGrid>(base.transform, "rankList/hasGrid");
        titleLabel = CommonUtil.GetComponent<UILabel>(base.transform, "titleLabel");
        resultLabel = CommonUtil.GetComponent<UILabel>(base.transform, "resultLabel");

        // The title caption set here is overwritten by UpdateView according to the win flag.
        base.transform.Find("titleLabel").GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得奖励");
        base.transform.Find("winBtnCont/UILabel_18").GetComponent<UILabel>().text = LanguageXml.GetLanguage("查看奖励");
        base.transform.Find("failBtnCont/quitBtn/UILabel_19").GetComponent<UILabel>().text = LanguageXml.GetLanguage("退出");
        base.transform.Find("winBtnCont/quitBtn/UILabel_19").GetComponent<UILabel>().text = LanguageXml.GetLanguage("退出");

    }

    void OnRewardlBtnClick(GameObject obj)
    {
        // Forwards the same result object, so the reward module can show gold, exp and items from
        // it directly.
        ModuleManager.Show(ModuleEnum.UI_WORLD_BOSS_REWARD, worldBossResultModel, true, false, true);
    }
    void OnQuitBtnClick(GameObject obj)
    {
		QuitWorldBoss();
    }
    void OnFailQuitBtnClick(GameObject obj)
    {
		QuitWorldBoss();
    }
	
	/// <summary>
	/// Both quit buttons end here: the panel hides itself, then the main city scene is loaded.
	/// </summary>
	void QuitWorldBoss()
	{
		Hide();
		SceneManager.Instance.Load(Global.mainCity,SceneEnum.CITY);
	}

    protected override void OnShow()
    {
        base.OnShow();
        // A fresh list is made on every show, and ten new rows are loaded and parented to the grid
        // each time.
        rankItemList = new List<WorldBossResultRankItemGrid>();
        for (int i = 0; i < SHOW_MAX_COUNT; i++)
        {
            WorldBossResultRankItemGrid item = WorldBossResultRankItemGrid.GetItemGrid();
            rankGrid.AddChild(item.transform);
            item.transform.localScale = Vector3.one;
            // Raises the row's draw depth relative to this panel so it renders above the panel's
            // widgets.
            NguiUtil.BringToTop(gameObject, item.gameObject);
            // Blank until UpdateView assigns a record or clears the row again.
            item.Clear();
            this.rankItemList.Add(item);
        }
        // The player row and killer row live outside the grid, each parented to its own container
        // and placed at that container's origin.
        myRankItem = WorldBossResultRankItemGrid.GetItemGrid();
        myRankItem.transform.parent = base.transform.Find("myRankCont");
        myRankItem.transform.localPosition = Vector3.zero;
        killerRankItem = WorldBossResultRankItemGrid.GetItemGrid();
        killerRankItem.transform.parent = base.transform.Find("killerRankCont");
        killerRankItem.transform.localPosition = Vector3.zero;

        // If data holds another type, this cast throws. A null result passes through, and
        // UpdateView then changes nothing.
        worldBossResultModel = (stWBIsDie_SC)base.data;
        UpdateView();
    }
    protected override void OnHide()
    {
        base.OnHide();
    }

    void UpdateView()
    {
        if (worldBossResultModel != null)
        {
            // Only win == 1 counts as a win; any other value shows the failure texts and the fail
            // sprite.
            if (worldBossResultModel.win == 1)
            {
                titleLabel.text = LanguageXml.GetLanguage("获得奖励");
                resultLabel.text = LanguageXml.GetLanguage("倭寇已被击退");
                failSp.gameObject.SetActive(false);
            }
            else
            {
                titleLabel.text = LanguageXml.GetLanguage("挑战失败");
                resultLabel.text = LanguageXml.GetLanguage("很遗憾，无法击败世界boss，无法获得奖励");
                failSp.gameObject.SetActive(true);
            }
            if (worldBossResultModel.rank_list != null)
            {
                for (var i = 0; i < SHOW_MAX_COUNT; i++)
                {
                    // Example: with 3 ranking entries, rows 0 to 2 show records and rows 3 to 9
                    // are cleared.
                    if (i < worldBossResultModel.rank_list.Count)
                    {
                        // Assigning the property redraws the row at once.
                        rankItemList[i].stWorldBossRankInfo = worldBossResultModel.rank_list[i];
                    }
                    else
                    {
                        rankItemList[i].Clear();
                    }
                }
            }
            // The killer row is filled only on a win with a non-null killer; otherwise it is
            // blanked.
            if (worldBossResultModel.killer != null && worldBossResultModel.win == 1)
            {
                killerRankItem.stWorldBossRankInfo = worldBossResultModel.killer;
                // Called after the assignment, because the setter writes the rank number into the
                // same label that this caption replaces.
                killerRankItem.SetTitleLabel(LanguageXml.GetLanguage("击杀者"));
            }
            else
            {
                killerRankItem.Clear();
            }
            stWBRankInfo myRank = null;
            // Scans the whole list rather than only the first ten, so a player ranked below the
            // shown rows still gets their own row. If the user ID occurs more than once, the last
            // match wins.
            for (var i = 0; i < worldBossResultModel.rank_list.Count; i++)
            {
                if (Global.ActorInfo.UserID == worldBossResultModel.rank_list[i].charid)
                {
                    myRank = worldBossResultModel.rank_list[i];
                }
            }
            if (myRank != null)
            {
                myRankItem.stWorldBossRankInfo = myRank;
            }
            else
            {
                // Clear runs first so the name and damage columns stay empty, then the out-of-list
                // caption goes into the rank column.
                myRankItem.Clear();
                myRankItem.SetTitleLabel(LanguageXml.GetLanguage("榜外"));
            }
        }

    }
}
