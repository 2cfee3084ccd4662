/*
 * Shows one area name as a selectable entry, tied to one of three location slots on ActorInfoPanel
 * that AreaType picks. Setting AreaType subscribes the entry to that slot's value-change event.
 * Show fills the label, stores the click callback and refreshes the highlight. The highlight shows
 * the "select" child when the entry's name equals the slot's current value, and the "normal" child
 * otherwise. A click hands the entry to the callback, and OnDestroy clears the callback and click
 * handler and unsubscribes from the current slot.
 */
using UnityEngine;
using System;

/// <summary>
/// 区域定位item
/// </summary>
public class SingleArea : MonoBehaviour
{
    GameObject select;
    GameObject normal;
    UILabel titleTxt;
    Action<SingleArea> selectAction;

    AreaType areaType;

    /// <summary>
    /// Assigning a different value subscribes the refresh handler to the matching slot; assigning
    /// the value it already holds adds nothing, so repeated assignment does not attach the handler
    /// twice.
    /// </summary>
    public AreaType AreaType
    {
        get
        {
            return areaType;
        }
        set
        {
            if (areaType != value)
            {
                this.areaType = value;

                switch (areaType)
                {
                    case AreaType.Area1:
                        ActorInfoPanel.locationAreaName1.OnValueChange += LocationAreaName_OnValueChange;
                        break;
                    case AreaType.Area2:
                        ActorInfoPanel.locationAreaName2.OnValueChange += LocationAreaName_OnValueChange;
                        break;
                    case AreaType.Area3:
                        ActorInfoPanel.locationAreaName3.OnValueChange += LocationAreaName_OnValueChange;
                        break;
                }
            }

        }
    }

    /// <summary>
    /// The child lookups must succeed before Show or the handler runs, because both use these
    /// references.
    /// </summary>
    void Awake()
    {
        select = this.transform.FindChild("select").gameObject;
        normal = this.transform.FindChild("normal").gameObject;
        titleTxt = this.transform.FindChild("titleTxt").GetComponent<UILabel>();

        UIEventListener.Get(this.gameObject).onClick=onSelector;
    }

    public string areaName;
    /// <summary>
    /// Example: with AreaType Area2 and a name equal to ActorInfoPanel.locationAreaName2.Value, the
    /// refresh at the end activates "select" and hides "normal".
    /// </summary>
    public void Show(string name, Action<SingleArea> selectAction)
    {
        this.gameObject.SetActive(true);

        areaName = name;
        this.selectAction = selectAction;
        this.titleTxt.text = name;

        // Refreshes at once so the highlight matches the slot's current value without waiting for
        // a change event.
        LocationAreaName_OnValueChange();
    }

    /// <summary>
    /// For the three listed types exactly one of normal and select ends up active; any other
    /// AreaType leaves both as they were.
    /// </summary>
    void LocationAreaName_OnValueChange()
    {
        switch (this.AreaType)
        {
            case AreaType.Area1:
                if (this.areaName != ActorInfoPanel.locationAreaName1.Value)
                {
                    normal.gameObject.SetActive(true);
                    select.gameObject.SetActive(false);
                }
                else
                {
                    normal.gameObject.SetActive(false);
                    select.gameObject.SetActive(true);
                }
            break;
            case AreaType.Area2:
                if (this.areaName != ActorInfoPanel.locationAreaName2.Value)
                {
                    normal.gameObject.SetActive(true);
                    select.gameObject.SetActive(false);
                }
                else
                {
                    normal.gameObject.SetActive(false);
                    select.gameObject.SetActive(true);
                }
                break;
            case AreaType.Area3:
                if (this.areaName != ActorInfoPanel.locationAreaName3.Value)
                {
                    normal.gameObject.SetActive(true);
                    select.gameObject.SetActive(false);
                }
                else
                {
                    normal.gameObject.SetActive(false);
                    select.gameObject.SetActive(true);
                }
                break;
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unsubscribes only from the slot of the AreaType held at destruction time.
    /// </summary>
    void OnDestroy()
    {
        selectAction = null;
        UIEventListener.Get(this.gameObject).onClick = null;
        switch (this.AreaType)
        {
            case AreaType.Area1:
                ActorInfoPanel.locationAreaName1.OnValueChange -= LocationAreaName_OnValueChange;
                break;
            case AreaType.Area2:
                ActorInfoPanel.locationAreaName2.OnValueChange -= LocationAreaName_OnValueChange;
                break;
            case AreaType.Area3:
                ActorInfoPanel.locationAreaName3.OnValueChange -= LocationAreaName_OnValueChange;
                break;
        }
    }

    /// <summary>
    /// Passes this entry to the callback stored by Show.
    /// </summary>
    void onSelector(GameObject go)
    {
        this.selectAction(this);
    }
}
