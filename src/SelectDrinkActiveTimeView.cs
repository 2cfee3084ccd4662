/*
 * Time picker for the banquet opening time. Awake starts loading the camp_party XML and attaches a
 * SelectDrinkTimeItem to each grid child, and the load callback parses each time_list child and
 * gives the results to the items by position. CheckInit runs both when the XML arrives and on
 * Show: it preselects the first item whose isCanSet is true and subscribes to every item's Select
 * event, so choosing an item deselects the previous one. Hide clears the selection and the
 * listeners, and confirm sends the chosen data's index to DrinkActivityManager.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;


class SelectDrinkActiveTimeView : MonoBehaviour
{ 
    private GameObject okBtn;
    public int selectIndex = -1;
  
    private List<SelectDrinkTimeItem> selectDrinkActiveViewList;
    private UIGrid selectDrinkActiveViewGrid;
    
    private SelectDrinkTimeItem currentSelectDrinkActiveView; //当前选择的时间段

    private List<SelectDrinkActiveTimeData> selectDrinkActiveTimeDataList;

    /// <summary>
    /// Set by the XML callback; CheckInit does nothing until it is true, and Destroy clears it.
    /// </summary>
    private bool isXmlLoadComplete = false;

    public  void Awake()
    {

        this.LoadAndParseXml();
      
        CloseButton.AddCloseButton(transform, new Vector3(345,345,0), _onClose);

        okBtn = transform.Find("OKBtn").gameObject;

        UIEventListener.Get(okBtn).onClick = this._onConfirm;

        selectDrinkActiveViewGrid = transform.Find("TimeGrid").GetComponent<UIGrid>();
        this.selectDrinkActiveViewList = new List<SelectDrinkTimeItem>();
        this.selectDrinkActiveTimeDataList = new List<SelectDrinkActiveTimeData>();
        List<Transform> transforms = selectDrinkActiveViewGrid.GetChildList();
        for (int i = 0; i < transforms.Count; i++)
        {
            Transform trans = transforms[i];
            SelectDrinkTimeItem item = trans.gameObject.AddComponent<SelectDrinkTimeItem>();
            selectDrinkActiveViewList.Add(item);
        }
    }

    private void LoadAndParseXml()
    {
        Main.Instance.StartLoadXml("camp_party", "Xml",
            (content, tag) =>
            {
                XmlDocument xdoc = new XmlDocument();
                xdoc.LoadXml(content);
                XmlNode config = xdoc.SelectSingleNode("Config");
                config = config.SelectSingleNode("time_list");
                XmlNodeList xnl = config.ChildNodes;
                for (int i = 0; i < xnl.Count; ++i)
                {
                    SelectDrinkActiveTimeData controlPointInfo = new SelectDrinkActiveTimeData();
                    XmlElement xe = (XmlElement)xnl[i];
                    controlPointInfo.Parse(xe);
                    selectDrinkActiveTimeDataList.Add(controlPointInfo);
                }

                for (int i = 0; i < selectDrinkActiveViewList.Count; i++)
                {
                    SelectDrinkTimeItem item = selectDrinkActiveViewList[i];
                    // Items beyond the number of XML entries get null data.
                    item.Data = selectDrinkActiveTimeDataList.Count > i ? selectDrinkActiveTimeDataList[i] : null;
                }

                this.isXmlLoadComplete = true;
                this.CheckInit();

            }

            );
       
    }

    private void onChangeSelectView(BaseEvent obj)
    {
        DrinkTimeViewEvent mylistEvent = obj as DrinkTimeViewEvent;
        // Only a change of item matters: the previous item is deselected, and the sender becomes
        // the current one.
        if (currentSelectDrinkActiveView != mylistEvent.target)
        {
            if (currentSelectDrinkActiveView != null)
            {
                currentSelectDrinkActiveView.IsSelect = false;
            }
            currentSelectDrinkActiveView = mylistEvent.target;
        }
    }
  

    public void Show()
    {
        this.gameObject.SetActive(true);
        CheckInit();
    }

   
    public  void CheckInit()
    {
        if (this.isXmlLoadComplete)
        {
            for (int i = 0; i < selectDrinkActiveViewList.Count; i++)
            {
                SelectDrinkTimeItem item = selectDrinkActiveViewList[i];
                if (item.isCanSet)
                {
                    item.IsSelect = true;
                    currentSelectDrinkActiveView = item;
                    break;
                }
            }

            for (int i = 0; i < selectDrinkActiveViewList.Count; i++)
            {
                SelectDrinkTimeItem item = selectDrinkActiveViewList[i];
                item.EventDispather.AddEventListener("Select", onChangeSelectView);
            }
        }
        
    }

   
    public void Hide()
    {
        for (int i = 0; i < selectDrinkActiveViewList.Count; i++)
        {
            SelectDrinkTimeItem item = selectDrinkActiveViewList[i];
            item.IsSelect = false;
        }
        this.gameObject.SetActive(false);
        currentSelectDrinkActiveView = null;
        selectIndex = -1;
        for (int i = 0; i < selectDrinkActiveViewList.Count; i++)
        {
            SelectDrinkTimeItem item = selectDrinkActiveViewList[i];
            item.EventDispather.RemoveEventListener("Select", onChangeSelectView);
        }
    }

    public void Destroy()
    {
        // Hides the view, marks the data as not loaded, and removes this component.
        this.Hide();
        this.isXmlLoadComplete = false;
        UnityEngine.Object.Destroy(this);
    }
   
    private void _onConfirm(GameObject go)
    {
        // With no settable item, currentSelectDrinkActiveView is null
        // and confirming does nothing.
        if (currentSelectDrinkActiveView == null)
        {
            return;
        }
        // Sends the data's own index, not the item's position in the grid.
        int setTimeType = currentSelectDrinkActiveView.Data.index;

        DrinkActivityManager.Instance.RequestSetDrinkActivityTime(setTimeType);
        this.Hide();
    }
   
    private void _onClose( )
    {
       
        // Closing resets the choice the same way Hide does, without sending a request.
        selectIndex = -1;
        currentSelectDrinkActiveView = null;
        this.Hide();
    }
}
