/*
 * Pairs a selectable time-slot button with its config data. SelectDrinkActiveTimeData reads idx,
 * hour and min from an XML element and asks DrinkActivityManager whether that time can still be
 * set. SelectDrinkTimeItem shows the time as HH:MM, rechecks every 3 seconds, and greys itself and
 * drops its selection when setting is no longer allowed. A click on an allowed item selects it and
 * dispatches a DrinkTimeViewEvent of type Select through the item's own EventDispatcher. Awake
 * must run before Data is assigned, because the setter uses the cached label and button.
 */
using UnityEngine;
using System.Xml;

class SelectDrinkTimeItem : MonoBehaviour
{
    /// <summary>
    /// Event type carried by the DrinkTimeViewEvent that onSelect dispatches.
    /// </summary>
    public const string Select = "Select";
    bool isSelect = false;
    /// <summary>
    /// Starts false to match the grey state Awake applies, so the first check that returns true
    /// removes the grey.
    /// </summary>
    public bool isCanSet = false;
    GameObject timeBtn;
    SelectDrinkActiveTimeData selectDrinkActiveTimeData;
    GameObject selectSprite;
    GameObject normalSprite;
   
    UILabel time;

    EventDispatcher eventDispather;                                 //事件调度器
    public EventDispatcher EventDispather
    {
        get
        {
            return this.eventDispather;
        }

    }

    public SelectDrinkActiveTimeData Data
    {
        get
        {
            return this.selectDrinkActiveTimeData;
        }
        set
        {
            selectDrinkActiveTimeData = value;
            // A null value hides the item.
            if (selectDrinkActiveTimeData == null)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                string hour = Data.hour.ToString();
                string min = Data.min.ToString();

                // Single digits are zero-padded; for example, hour 9 and min 5 display as "09:05".
                if (hour.Length <= 1)
                {
                    hour = "0"+ hour;
                }

                if (min.Length <= 1)
                {
                    min =  "0" + min;
                }
                time.text = hour+":"+min;
                this.gameObject.SetActive(true);
                CheckIsCanSet();
                // The 3-second recheck runs until OnDestroy clears it.
                SetInterval.Start(CheckIsCanSet, 3, true);
                UIEventListener.Get(timeBtn).onClick = onSelect;
            }
        }
    }

    public bool IsSelect
    {
        get
        {
            return isSelect;
        }
        set
        {
            // Sprites are only swapped when the value actually changes.
            if (isSelect != value)
            {
                isSelect = value;
                if (IsSelect)
                {
                    selectSprite.SetActive(true);
                    normalSprite.SetActive(false);
                }
                else
                {
                    selectSprite.SetActive(false);
                    normalSprite.SetActive(true);
                }
            }
        }
    }

    public void Awake()
    {
        this.timeBtn = gameObject;
        this.selectSprite = transform.Find("SelectSprite").gameObject;
        this.normalSprite = transform.Find("NormalSprite").gameObject;
        this.time = transform.Find("Label").GetComponent<UILabel>();
        isSelect = false;
        selectSprite.SetActive(false);
        normalSprite.SetActive(true);
        NguiUtil.SetGrey(this.gameObject, true);
        this.eventDispather = new EventDispatcher();
    }
    public void CheckIsCanSet()
    {
        selectDrinkActiveTimeData.CheckIsCanSet();
        // Acts only on a change; losing permission greys the item and forces IsSelect false, so a
        // greyed item never stays selected.
        if (isCanSet != selectDrinkActiveTimeData.isCanSet)
        {
            isCanSet = selectDrinkActiveTimeData.isCanSet;
            if (isCanSet)
            {
                NguiUtil.SetGrey(this.gameObject, false);
            }
            else
            {
                NguiUtil.SetGrey(this.gameObject, true);
                IsSelect = false;
            }

        }
    }

    public void OnDestroy()
    {
        SetInterval.Clear(CheckIsCanSet);
    }

    void onSelect(GameObject go)
    {
        // Only allowed items become selected and notify listeners; otherwise a popup explains that
        // the time must be set at least one hour ahead.
        if (isCanSet)
        {
            IsSelect = true;
            eventDispather.DispatchEvent(new DrinkTimeViewEvent(Select, this));
        }
        else
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("必须提前1小时才能设置"), 1.5f);
        }

    }
}

class SelectDrinkActiveTimeData
{
    public int index;
    public int hour;
    public int min;
    public bool isCanSet = false;
    /// <summary>
    /// Each of the idx, hour and min attributes must hold integer text, or int.Parse throws.
    /// </summary>
    public void Parse(XmlElement conf)
    {
        index = int.Parse(conf.GetAttribute("idx"));
        hour = int.Parse(conf.GetAttribute("hour"));
        min = int.Parse(conf.GetAttribute("min"));
    }
    public void CheckIsCanSet()
    {
        // The decision comes from DrinkActivityManager for this hour and minute; the item reads
        // the result from isCanSet.
        isCanSet = DrinkActivityManager.Instance.CheckIsCanSet(hour,min);
    }

}

class DrinkTimeViewEvent : BaseEvent
{
    public SelectDrinkTimeItem target;
    public DrinkTimeViewEvent(string type, SelectDrinkTimeItem selectDrinkActiveView)
        : base(type)
    {
        target = selectDrinkActiveView;
    }
}
