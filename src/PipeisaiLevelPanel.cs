/*
 * Shows a ranked-match rewards panel with six rank tiles, up to six daily reward slots and up to
 * seven weekly reward slots. OnAwake builds the tiles and slots once. OnShow fills them from
 * cached server state in PipeisaiController: cmd_6711 says whether today's bonus is claimed, and
 * cmd_6712 gives the level and score. Clicking a tile changes only the weekly slots. Claiming
 * sends 6730, and the 6731 listener, added in OnShow and removed in OnHide, marks the bonus
 * claimed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

public class PipeisaiLevelPanel : AppModule
{
    /// <summary>
    /// Holds the six daily reward slots, created once in OnAwake; a config with more items than
    /// this shows only the first six.
    /// </summary>
    private List<ItemGrid> dayList;
    private List<ItemGrid> weekList;
    /// <summary>
    /// Element i-1 holds tile i, so tiles are numbered 1 to 6 everywhere else.
    /// </summary>
    private List<UITexture> levelList;
    /// <summary>
    /// Counts from 1: the server level plus one, so server level 0 selects tile 1 and dictionary
    /// key 1.
    /// </summary>
    private int currentLevel;
    /// <summary>
    /// Holds the last clicked tile number, or -1 before any click; a click refreshes only when it
    /// differs from this value.
    /// </summary>
    private int _selectIndex = -1;
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, OnClose);
        ResizeUtil.AlignToTop(transform.Find("top").gameObject);
        ResizeUtil.AlignToBottom(transform.Find("bottom").gameObject);
        ResizeUtil.ResizeHeight(transform.Find("midBg").gameObject);
        dayList = new List<ItemGrid>();
        weekList = new List<ItemGrid>();
        levelList = new List<UITexture>();
        UIEventListener.Get(transform.Find("daySprite").gameObject).onClick = OnDayClick;
        // These names go to tiles 1 to 6 in order through nameList[i - 1].
        List<string> nameList = new List<string>() { LanguageXml.GetLanguage("英勇青铜"), LanguageXml.GetLanguage("不屈白银"), LanguageXml.GetLanguage("荣耀黄金"), LanguageXml.GetLanguage("华丽铂金"), LanguageXml.GetLanguage("璀璨钻石"), LanguageXml.GetLanguage("最强王者") };
        for (int i = 1; i <= 6; i++)
        {
            // The "_" plus number suffix in the tile's name is what OnLevelClick parses to get the
            // tile number back.
            UITexture sprite = CommonUtil.GetComponent<UITexture>(transform, "top/levelPanel/levelGrid/levelSprite_" + i);
            levelList.Add(sprite);
            UIEventListener.Get(sprite.gameObject).onClick = OnLevelClick;
            CommonUtil.GetComponent<UILabel>(transform, "top/levelPanel/levelGrid/levelSprite_" + i + "/UILabel_3").text = nameList[i - 1];
        }
        UIGrid dayGrid = CommonUtil.GetComponent<UIGrid>(transform, "dayGrid");
        UIGrid weekGrid = CommonUtil.GetComponent<UIGrid>(transform, "weekGrid");
        for (int i = 0; i < 6; i++)
        {
            ItemGrid grid = ItemGrid.GetItemGrid();
            dayList.Add(grid);
            dayGrid.AddChild(grid.transform);
            grid.transform.localScale = Vector3.one;
            NguiUtil.BringToTop(gameObject, grid.gameObject);
            UIEventListener.Get(grid.gameObject).onClick = OnItemClick;
        }
        // Seven weekly slots; RefreshCurrentLevel hides the ones its config does not fill.
        for (int i = 0; i < 7; i++)
        {
            ItemGrid grid = ItemGrid.GetItemGrid();
            weekList.Add(grid);
            weekGrid.AddChild(grid.transform);
            grid.transform.localScale = Vector3.one;
            NguiUtil.BringToTop(gameObject, grid.gameObject);
            UIEventListener.Get(grid.gameObject).onClick = OnItemClick;
        }
        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每月奖励");
        transform.Find("UILabel_7").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("段位奖励会在每月一号早上5:00发送至邮箱");
        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("每日段位奖励");
        transform.Find("UILabel_6").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("我的积分：");
        transform.Find("daySprite/UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("领取");
    }
    protected override void OnClose()
    {
        base.OnClose();
        // Sends 6710 to the server each time the panel closes.
        SocketManager.Send(6710u);
    }
    protected override void OnShow()
    {
        // When the bonus is already claimed, the button is greyed and its collider turned off, so
        // it cannot be clicked again.
        NguiUtil.SetGrey(transform.Find("daySprite").gameObject, PipeisaiController.cmd_6711.levelBonus);
        CommonUtil.GetComponent<BoxCollider>(transform.Find("daySprite"), string.Empty).enabled = !PipeisaiController.cmd_6711.levelBonus;
        // For example, a server level of 2 gives currentLevel 3, which is both the day-reward key
        // and the highlighted tile.
        currentLevel = PipeisaiController.cmd_6712.level + 1;
        PipeisaiLevelBonusConf conf = PipeisaiXMLInfo.LevelDayDictionary[currentLevel];
        CommonUtil.GetComponent<UILabel>(transform, "scoreLabel").text = PipeisaiController.cmd_6712.score.ToString();
        // Slots past the config's item count are hidden, so a level with four items shows four
        // slots.
        for (int i = 0; i < 6; i++)
        {
            ItemGrid grid = dayList[i];
            if (i < conf.itemList.Count)
            {
                grid.Info = conf.itemList[i];
                grid.gameObject.SetActive(true);
            }
            else
            {
                grid.gameObject.SetActive(false);
            }
        }
        SocketManager.AddCmdListener(6731u, OnCmd_6731);
        // Opens on the player's own tile without changing _selectIndex.
        RefreshCurrentLevel(currentLevel);
    }
    protected override void OnHide()
    {
        SocketManager.RemoveCmdListener(6731u, OnCmd_6731);
    }
    private void OnDayClick(GameObject go)
    {
        // This check repeats the disabled collider, so a stale click sends nothing once the bonus
        // is claimed.
        if (!PipeisaiController.cmd_6711.levelBonus)
        {
            SocketManager.Send(6730u);
        }
    }
    private void OnLevelClick(GameObject go)
    {
        // The tile number is the second piece of the clicked object's name, split by
        // Split.SPLIT_UNDERLINE.
        int index = Convert.ToInt32(go.name.Split(Split.SPLIT_UNDERLINE)[1]);
        if (index != _selectIndex)
        {
            _selectIndex = index;
            RefreshCurrentLevel(index);
        }
    }
    private void OnItemClick(GameObject go)
    {
        ItemGrid grid = CommonUtil.GetComponent<ItemGrid>(go.transform, string.Empty);
        // Slots with no Info open no tip; hidden slots cannot be clicked because they are
        // inactive.
        if (grid.Info != null)
        {
            ItemTips.Show(grid.Info.ID, null);
        }
    }
    private void OnCmd_6731(BaseEvent e)
    {
        SocketEvent se = (SocketEvent)e;
        Cmd_6731 cmd = new Cmd_6731(se.Data);
        // Only result 0 changes state; any other result leaves the button usable.
        if (cmd.result == 0)
        {
            PipeisaiController.cmd_6711.levelBonus = true;
            NguiUtil.SetGrey(transform.Find("daySprite").gameObject, true);
            CommonUtil.GetComponent<BoxCollider>(transform.Find("daySprite"), string.Empty).enabled = false;
			// The reward items are looked up again from cmd_6712's level plus one, matching the
			// set OnShow put in the daily slots.
			ItemAlert.Show(PipeisaiXMLInfo.LevelDayDictionary[PipeisaiController.cmd_6712.level + 1].itemList);
        }
    }
    /// <summary>
    /// Shows the selected tile at full size and every other tile at 0.8 scale. Only the player's
    /// own tile is in colour, whatever is selected. The weekly slots are filled from
    /// LevelWeekDictionary using the selected tile number.
    /// </summary>
    private void RefreshCurrentLevel(int selectIndex)
    {
        for (int i = 1; i <= 6; i++)
        {
            if (i == selectIndex)
            {
                levelList[i - 1].transform.localScale = Vector3.one;
            }
            else
            {
                levelList[i - 1].transform.localScale = Vector3.one * 0.8f;
            }
            if (i == currentLevel)
            {
                NguiUtil.SetGrey(levelList[i - 1].gameObject, false);
            }
            else
            {
                NguiUtil.SetGrey(levelList[i - 1].gameObject, true);
            }
        }
        PipeisaiLevelBonusConf conf = PipeisaiXMLInfo.LevelWeekDictionary[selectIndex];
        for (int i = 0; i < 7; i++)
        {
            ItemGrid grid = weekList[i];
            if (i < conf.itemList.Count)
            {
                grid.Info = conf.itemList[i];
                grid.gameObject.SetActive(true);
            }
            else
            {
                grid.gameObject.SetActive(false);
            }
        }
    }
}
