/*
 * Runs one drop-down level of the location chooser: Area1 lists the top areas, Area2 the cities
 * within the current area and Area3 the districts of the current city. It reads and writes the
 * shared names ActorInfoPanel.locationAreaName1 to 3. Picking a button sets this level's name, and
 * through OnValueChange subscriptions the lower groups reload their lists and set their own names
 * to the first entry. Show subscribes to the higher levels' events and Hide unsubscribes. Set
 * AreaType once, after Awake, to build the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 地区管理,组合多个SingleArea,一共有3个实例
/// </summary>
public class SingleAreaGroup : MonoBehaviour
{
    // 展开列表
    private GameObject upBtn;

    // 关闭列表;
    private GameObject downBtn;

    //下拉所有列表
    private GameObject dowmSelectView;

    //可供下拉的地方;
    private GameObject listPanel;

    //地区类型;
    private AreaType areaType;

    //最多可显示多个按钮;
    private int maxSingleArea;

    //地区列表;
    private List<SingleArea> singleAreaList;

    //当前选中的地区名字;
    private List<string> locationConfList;

    /// <summary>
    /// Last button picked in this group; it is set by SelectSingleArea.
    /// </summary>
    public SingleArea currentSelectArea = null;

    //显示地区名字标签;
    private UILabel titleTxt;

    //显示
    private Action<SingleAreaGroup> showSingleAreaGroupAction;

    /// <summary>
    /// Sets the button count for the level (6, 20 or 50) and wraps the first that many "btn"
    /// children in SingleArea components. Relies on dowmSelectView and singleAreaList set in Awake.
    /// </summary>
    public AreaType AreaType
    {
        get
        {
            return areaType;
        }
        set
        {
            areaType = value;
            switch (areaType)
            {
                case AreaType.Area1:
                    maxSingleArea = 6;
                    break;
                case AreaType.Area2:
                    maxSingleArea = 20;
                    break;
                case AreaType.Area3:
                    maxSingleArea = 50;
					// The hierarchy must already hold btn0 to btn13. This clones btn0 into btn14
					// to btn49 so that the loop below finds 50 buttons.
					var streetObject = dowmSelectView.transform.FindChild("list/listPanel/");
                    GameObject btnTemplate = streetObject.FindChild("btn0").gameObject;
					for(int i = 0; i < 36; i ++)
					{
						int btnIndex = 14 + i;
						GameObject streetClone = UnityEngine.Object.Instantiate(btnTemplate) as GameObject;
						streetClone.name = "btn" + btnIndex;
						streetClone.transform.SetParent(streetObject,false);
						Vector3 pos = streetClone.transform.localPosition;
						// Buttons are 80 units apart: btn14 sits at y = 130 - 1120 = -990, and
						// btn49 at -3790.
						pos.y = 130 - 80 * btnIndex;
						streetClone.transform.localPosition = pos;
					}					
                    break;
            }
            for (int i = 0; i < maxSingleArea; i++)
            {
                GameObject go = dowmSelectView.transform.FindChild("list/listPanel/btn" + i).gameObject;
                SingleArea singleArea = go.AddComponent<SingleArea>();
                singleArea.AreaType = areaType;
                singleAreaList.Add(singleArea);
            }
        }
    }

    void Awake()
    {
        upBtn = transform.Find("upSprite/up").gameObject;
        titleTxt = transform.Find("upSprite/titleTxt").GetComponent<UILabel>();

        downBtn = transform.Find("upSprite/down").gameObject;
        dowmSelectView = transform.Find("downSprite").gameObject;
        singleAreaList = new List<SingleArea>();
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="showSingleAreaGroupAction">显示本地区的时候,其他地区的回调.为了不重叠,先隐藏掉所有地区列表框,显示自己要显示的地区</param>
    public void Show(Action<SingleAreaGroup> showSingleAreaGroupAction)
    {
        gameObject.SetActive(true);

        UIEventListener.Get(upBtn).onClick = onHideSelectView;
        UIEventListener.Get(downBtn).onClick = onShowSelectView;

        dowmSelectView.gameObject.SetActive(false);
        downBtn.SetActive(true);
        upBtn.SetActive(false);
        // Area1 needs no subscription because it has no higher level. Area3 listens to both higher
        // levels.
        switch (areaType)
        {
            case AreaType.Area1:
                locationConfList = SingletonInstance<ConfigManager>.Instance.GetLocationList();
                break;
            case AreaType.Area2:
                ActorInfoPanel.locationAreaName1.OnValueChange += LocationAreaName1_OnValueChange;
                locationConfList = SingletonInstance<ConfigManager>.Instance.GetLocationList(ActorInfoPanel.locationAreaName1.Value);
                break;
            case AreaType.Area3:
                ActorInfoPanel.locationAreaName1.OnValueChange += LocationAreaName1_OnValueChange;
                ActorInfoPanel.locationAreaName2.OnValueChange += LocationAreaName2_OnValueChange;
                locationConfList = SingletonInstance<ConfigManager>.Instance.GetLocationList(ActorInfoPanel.locationAreaName1.Value, ActorInfoPanel.locationAreaName2.Value);
                break;
        }
        // Fills the buttons from the list, then shows the current name in the title.
        UpdateLocationAreaList();
        LocationAreaName_OnValueChange();
        // Stored last; onShowSelectView calls it only when set.
        this.showSingleAreaGroupAction = showSingleAreaGroupAction;
    }

    /// <summary>
    /// 当一级地区改变的时候,更新二级三级地区列表,以及二三级地区的值
    /// </summary>
    private void LocationAreaName1_OnValueChange()
    {
        // When both lower groups are subscribed, the Area3 case reads name2 after the Area2
        // handler has reset it, if the event invokes handlers in subscription order. SetSilently
        // raises no change of its own, so the cascade stops here.
        switch (areaType)
        {
            case AreaType.Area2:
                locationConfList = SingletonInstance<ConfigManager>.Instance.GetLocationList(ActorInfoPanel.locationAreaName1.Value);
                // The lookup must return at least one name, since entry 0 becomes the new value.
                ActorInfoPanel.locationAreaName2.SetSilently(locationConfList[0]);
                break;
            case AreaType.Area3:
                locationConfList = SingletonInstance<ConfigManager>.Instance.GetLocationList(ActorInfoPanel.locationAreaName1.Value, ActorInfoPanel.locationAreaName2.Value);
                ActorInfoPanel.locationAreaName3.SetSilently(locationConfList[0]);
                break;
            default:

                break;
        }
        UpdateLocationAreaList();
        LocationAreaName_OnValueChange();
    }

    /// <summary>
    /// 当二级地区改变的时候,更新三级地区列表,以及三级地区的值
    /// </summary>
    private void LocationAreaName2_OnValueChange()
    {
        switch (areaType)
        {
            case AreaType.Area3:
                locationConfList = SingletonInstance<ConfigManager>.Instance.GetLocationList(ActorInfoPanel.locationAreaName1.Value, ActorInfoPanel.locationAreaName2.Value);
                ActorInfoPanel.locationAreaName3.SetSilently(locationConfList[0]);
                break;
            default:

                break;
        }
        UpdateLocationAreaList();
        LocationAreaName_OnValueChange();
    }

    private void LocationAreaName3_OnValueChange()
    {
        LocationAreaName_OnValueChange();
    }

    /// <summary>
    /// 更新当前被选定的地区
    /// </summary>
    private void UpdateLocationAreaList()
    {
        // Button i shows name i. Example: 6 buttons and 4 names show buttons 0 to 3 and hide 4 and
        // 5. Names beyond the button count get no button.
        for (int i = 0; i < singleAreaList.Count; i++)
        {
            SingleArea singleArea = singleAreaList[i];
            if (i < locationConfList.Count)
            {
                string areaName = locationConfList[i];
                singleArea.Show(areaName, SelectSingleArea);
            }
            else
            {
                singleArea.Hide();
            }
        }
    }

    /// <summary>
    /// 刷新选择的名字显示;
    /// </summary>
    private void LocationAreaName_OnValueChange()
    {
        // The title shows the shared name for this group's level.
        switch (areaType)
        {
            case AreaType.Area1:
                titleTxt.text = ActorInfoPanel.locationAreaName1.Value;
                break;
            case AreaType.Area2:
                titleTxt.text = ActorInfoPanel.locationAreaName2.Value;
                break;
            case AreaType.Area3:
                titleTxt.text = ActorInfoPanel.locationAreaName3.Value;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 当主面板要隐藏的时候可调用此组件的该方法.
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);

        UIEventListener.Get(upBtn).onClick = null;
        UIEventListener.Get(downBtn).onClick = null;

        // Each handler is removed whatever the level; removing one that was never added leaves the
        // event unchanged.
        ActorInfoPanel.locationAreaName1.OnValueChange -= LocationAreaName1_OnValueChange;
        ActorInfoPanel.locationAreaName2.OnValueChange -= LocationAreaName2_OnValueChange;
        ActorInfoPanel.locationAreaName3.OnValueChange -= LocationAreaName3_OnValueChange;
        showSingleAreaGroupAction = null;
    }

    /// <summary>
    /// 具体被选择的地区,这里会更新ActorInfoPanel.locationAreaName一级,二级,三级地区名字.
    /// </summary>
    /// <param name="singleArea"></param>
    public void SelectSingleArea(SingleArea singleArea)
    {
        currentSelectArea = singleArea;
        switch (areaType)
        {
            case AreaType.Area1:
                // Setting Value raises OnValueChange, so the lower groups reload their lists and
                // reset their names.
                ActorInfoPanel.locationAreaName1.Value = singleArea.areaName;
                break;
            case AreaType.Area2:
                ActorInfoPanel.locationAreaName2.Value = singleArea.areaName;
                break;
            case AreaType.Area3:
                ActorInfoPanel.locationAreaName3.Value = singleArea.areaName;
                break;
            default:
                break;
        }
        LocationAreaName_OnValueChange();
        // Picking a name also collapses the drop-down.
        onHideSelectView(null);
    }

    private void onShowSelectView(GameObject go)
    {
        dowmSelectView.gameObject.SetActive(true);
        downBtn.SetActive(false);
        upBtn.SetActive(true);

        if (showSingleAreaGroupAction != null)
        {
            // The callback from ChooseArea collapses the other two groups.
            showSingleAreaGroupAction(this);
        }
    }

    /// <summary>
    /// 隐藏下拉地区列表
    /// </summary>
    /// <param name="go"></param>
    public void onHideSelectView(GameObject go)
    {
        dowmSelectView.gameObject.SetActive(false);
        downBtn.SetActive(true);
        upBtn.SetActive(false);
    }
}
