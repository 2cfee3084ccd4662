/*
 * Shows a weekly activity calendar. Rows come from ActiveTimeConfig, and columns are the seven
 * weekdays, Monday first. OnAwake caches the two grids, the scroll parts and the seven day
 * headers, and it fills the static labels. OnShow adds, for each config row, a time cell to
 * timeGrid and a row of seven activity cells to activeGrid. It marks today's header with the icon
 * and highlights today's column. Each cell's background sprite is a click target, and
 * OnActiveClick maps the sprite's name and its row's name back to a config entry to open the tip
 * module.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AllActiveTimePanel : AppModule
{
    private UIGrid timeGrid;
    private UIGrid activeGrid;
    private Transform icon;
    private UIScrollBar scrollBar;
    private UIScrollView scrollView;
    /// <summary>
    /// Day headers, index 0 = Monday through 6 = Sunday. OnShow moves the today icon under one of
    /// them.
    /// </summary>
    private Transform[] Day = new Transform[7];

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        this.icon = transform.Find("day/1/icon");
        this.timeGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "Parent/scrollview/timeGrid");
        this.activeGrid = CommonUtil.GetComponent<UIGrid>(this.transform, "Parent/scrollview/activeList");
        this.scrollBar = transform.Find("Parent/scrollBar").GetComponent<UIScrollBar>();
        this.scrollView = transform.Find("Parent/scrollview").GetComponent<UIScrollView>();
        // Smooth animation is turned off, so Reposition at the end of OnShow places cells at once,
        // and the fixed x offsets (-448 and -270) keep the time column and the activity columns
        // side by side.
        timeGrid.animateSmoothly = false;
        activeGrid.animateSmoothly = false;
        timeGrid.transform.localPosition = new Vector3(-448, 0, 0);
        activeGrid.transform.localPosition = new Vector3(-270, 0, 0);
        List<string> temp = new List<string>();
        temp.Add(LanguageXml.GetLanguage("星期一"));
        temp.Add(LanguageXml.GetLanguage("星期二"));
        temp.Add(LanguageXml.GetLanguage("星期三"));
        temp.Add(LanguageXml.GetLanguage("星期四"));
        temp.Add(LanguageXml.GetLanguage("星期五"));
        temp.Add(LanguageXml.GetLanguage("星期六"));
        temp.Add(LanguageXml.GetLanguage("星期日"));
        List<string> tips = temp;

        // Children day/1 to day/7 must exist, because j runs from 1 to 7 and tips[j - 1] takes
        // Monday through Sunday in order.
        for (int j = 1; j < 8; j++)
        {
            transform.Find("day/" + j).gameObject.GetComponent<UILabel>().text = tips[j - 1];
            this.Day[j - 1] = transform.Find("day/" + j);
        }
        transform.Find("UILabel_11").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("活动周历");
        transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("部分活动只在固定时间段开启，请留意活动开启时间哦！！");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("开启时间");
    }

    protected override void OnShow()
    {
        // DayOfWeek numbers Sunday as 0, and this panel numbers Monday as 0. Sunday (0) becomes 6,
        // and every other day drops by one, so Wednesday (3) becomes 2.
        int today = (int)TimeManager.Date.DayOfWeek;
        if (today == 0)
        {
            today += 6;
        }
        else
        {
            today--;
        }
        // Each config entry is one row; entry i holds, for each weekday, either an empty string or
        // an activity id as text.
        int len = SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig.Count;

        this.icon.parent = this.Day[today];
        this.icon.localPosition = new Vector3(-4.46f, 0);
        for (int i = 0; i < len; i++)
        {
            // The time cell and the activity row for the same i go into two separate grids, and
            // the two stay aligned only because both are added in the same order and repositioned
            // together.
            ActiveTimeGrid temp = ActiveTimeGrid.GetItemGrid();
            temp.Time = SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].time;
            NguiUtil.BringToTop(this.transform.gameObject, temp.gameObject);
            this.timeGrid.AddChild(temp.transform);


            ActiveContentGrid grid = ActiveContentGrid.GetItemGrid();
            // The row object is named by its index, and OnActiveClick parses this name back to
            // find config entry i.
            grid.gameObject.name = string.Empty + i;
            // Weekday fields are filled in the same order as the Name slots, Monday in slot 0. An
            // empty field leaves that slot's text untouched, and a non-empty one must parse as an
            // int id known to getActiveConfByID. The name is wrapped in NGUI colour markup.
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].monday != string.Empty)
            {
                grid.Name[0].text = "[E5E5E5]" + SingletonInstance<ConfigManager>.Instance.getActiveConfByID(int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].monday)).name + "[-]";
            }
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].tuesday != string.Empty)
            {
                grid.Name[1].text = "[E5E5E5]" + SingletonInstance<ConfigManager>.Instance.getActiveConfByID(int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].tuesday)).name + "[-]";
            }
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].wednesday != string.Empty)
            {
                grid.Name[2].text = "[E5E5E5]" + SingletonInstance<ConfigManager>.Instance.getActiveConfByID(int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].wednesday)).name + "[-]";
            }
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].thursday != string.Empty)
            {
                grid.Name[3].text = "[E5E5E5]" + SingletonInstance<ConfigManager>.Instance.getActiveConfByID(int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].thursday)).name + "[-]";
            }
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].friday != string.Empty)
            {
                grid.Name[4].text = "[E5E5E5]" + SingletonInstance<ConfigManager>.Instance.getActiveConfByID(int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].friday)).name + "[-]";
            }
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].saturday != string.Empty)
            {
                grid.Name[5].text = "[E5E5E5]" + SingletonInstance<ConfigManager>.Instance.getActiveConfByID(int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].saturday)).name + "[-]";
            }
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].sunday != string.Empty)
            {
                grid.Name[6].text = "[E5E5E5]" + SingletonInstance<ConfigManager>.Instance.getActiveConfByID(int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[i].sunday)).name + "[-]";
            }
            // Every background sprite gets the same handler, and the handler tells the days apart
            // by the sprite's own name.
            foreach (UISprite sp in grid.Bg)
            {
                UIEventListener.Get(sp.gameObject).onClick = OnActiveClick;
            }
            // Odd rows (i = 1, 3, ...) get the kuang02 background on both the time cell and all
            // seven activity cells, giving alternating row shading.
            if (i % 2 != 0)
            {
                temp.Bg.spriteName = "kuang02";
                foreach (UISprite sp in grid.Bg)
                {
                    sp.spriteName = "kuang02";
                }
            }
            // Today's cell has its colour markup stripped so it shows in the label's own colour.
            // For "[E5E5E5]Name[-]", splitting on ']' gives "Name[-" at index 1, and splitting
            // that on '[' leaves "Name".
            string str = grid.Name[today].text;
            if (str != null && str != string.Empty)
            {
                grid.Name[today].text = str.Split(']')[1].Split('[')[0];
            }
            // The today background is set after the odd-row shading, so today's column keeps
            // kuang03 on every row.
            grid.Bg[today].spriteName = "kuang03";
            NguiUtil.BringToTop(this.transform.gameObject, grid.gameObject);
            this.activeGrid.AddChild(grid.transform);
        }
        // The scroll bar is reset to the top at full size before the view and both grids are laid
        // out again, so the list opens at its first row.
        this.scrollBar.value = 0;
        this.scrollBar.barSize = 1f;
        scrollView.ResetPosition();
        timeGrid.Reposition();
        activeGrid.Reposition();
    }

    /// <summary>
    /// The clicked object is one of a row's background sprites and must be named "1" to "7", Monday
    /// to Sunday, with its parent named by the row index from OnShow. Empty days open nothing, and
    /// any other name does nothing.
    /// </summary>
    private void OnActiveClick(GameObject obj)
    {
        if (obj.name == "1")
        {
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].monday != string.Empty)
            {
                // The config field is parsed again as the activity id and passed as the tip
                // module's data.
                ModuleManager.Show(ModuleEnum.UI_ActiveTip, int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].monday));
            }
        }
        if (obj.name == "2")
        {
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].tuesday != string.Empty)
            {
                ModuleManager.Show(ModuleEnum.UI_ActiveTip, int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].tuesday));
            }
        }
        if (obj.name == "3")
        {
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].wednesday != string.Empty)
            {
                ModuleManager.Show(ModuleEnum.UI_ActiveTip, int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].wednesday));
            }
        }
        if (obj.name == "4")
        {
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].thursday != string.Empty)
            {
                ModuleManager.Show(ModuleEnum.UI_ActiveTip, int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].thursday));
            }
        }
        if (obj.name == "5")
        {
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].friday != string.Empty)
            {
                ModuleManager.Show(ModuleEnum.UI_ActiveTip, int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].friday));
            }
        }
        if (obj.name == "6")
        {
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].saturday != string.Empty)
            {
                ModuleManager.Show(ModuleEnum.UI_ActiveTip, int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].saturday));
            }
        }
        if (obj.name == "7")
        {
            if (SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].sunday != string.Empty)
            {
                ModuleManager.Show(ModuleEnum.UI_ActiveTip, int.Parse(SingletonInstance<ConfigManager>.Instance.ActiveTimeConfig[int.Parse(obj.transform.parent.name)].sunday));
            }
        }
    }
}
