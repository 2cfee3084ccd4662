/*
 * A selectable row created from the TeamStateItem grid. Awake caches its name label, selection
 * marker and divider line and starts the row unselected. Setting IsSelect toggles the marker, and
 * setting AppOpenConf writes the config's name into the label.
 */
using UnityEngine;

public class TeamStateGrid : MonoBehaviour
{
    private UILabel nameTxt;
    private GameObject select;
    private GameObject line;

    private bool isSelect;
    private AppOpenConf appOpenConf;

    public TeamStateGrid()
    {
    }

    public static TeamStateGrid GetTeamStateGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("TeamStateItem");
        // Awake runs when AddComponent attaches this script to an active object, so the setters
        // can be used as soon as this returns.
        TeamStateGrid grid = go.AddComponent<TeamStateGrid>();
        return grid;
    }

    private void Awake()
    {
        nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        select = transform.Find("stateBtn/select").gameObject;
        line = transform.Find("line").gameObject;

        isSelect = false;
        select.SetActive(isSelect);
    }

    public bool IsSelect
    {
        get { return isSelect; }
        set
        {
            isSelect = value;
            select.SetActive(isSelect);
        }
    }

    public AppOpenConf AppOpenConf
    {
        get { return appOpenConf; }
        set 
        { 
            appOpenConf = value;
            nameTxt.text = appOpenConf.name;
        }
    }

    public void SetLineActive(bool value)
    {
        line.SetActive(value);
    }
}
