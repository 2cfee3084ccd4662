/*
 * List entry for a biography. GetBiographyItem instantiates the prefab and adds this component.
 * Its Awake finds the name label and the jiantou marker and resets the entry. IsSelect toggles the
 * marker, and Conf shows a configuration's biographyName.
 */
using UnityEngine;

public class BiographyItem : MonoBehaviour
{
    private UILabel name;
    private Transform jiantou;          
    private bool isSelect;            
    private BiographyConf conf;

    public static BiographyItem GetBiographyItem()
    {
        GameObject item = (GameObject)Instantiate(Resources.Load("FixedModule/Prefabs/BiographyItem"));
        // Awake runs during AddComponent on an active object, so the returned item already has its
        // child references.
        item.AddComponent<BiographyItem>();
        return item.GetComponent<BiographyItem>();
    }

    public void Awake()
    {
        name = this.transform.Find("name").GetComponent<UILabel>();
        jiantou = this.transform.Find("jiantou");
        IsSelect = false;
        this.Clear();
    }

    public bool IsSelect
    {
        get
        {
            return isSelect;
        }
        set
        {
            isSelect = value;
            jiantou.gameObject.SetActive(isSelect);
        }
    }

    public BiographyConf Conf
    {
        get
        {
            return conf;
        }
        set
        {
            conf = value;
            // Assigning null keeps the old text. Clear resets both the conf and the label.
            if (conf != null)
            {
                name.text = conf.biographyName;
            }                 
        }
    }

    public void Clear()
    {
        this.conf = null;
        name.text = string.Empty;
    }
}
