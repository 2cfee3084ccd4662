/*
 * Wraps a loaded "activeName" grid object. Awake collects seven numbered child sprites and the
 * "name" label under each one into two parallel lists that callers read and replace through Bg and
 * Name.
 */
using UnityEngine;
using System.Collections.Generic;


public class ActiveContentGrid  : MonoBehaviour
{
    public static ActiveContentGrid GetItemGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("activeName");
        go.AddComponent<ActiveContentGrid>();
        return go.GetComponent<ActiveContentGrid>();
    }

    private List<UISprite> bg;
    public List<UISprite> Bg
    {
         get
         {
             return bg;
         }
         set
         {
             bg = value;
         }
    }

    private List<UILabel> name;
    public List<UILabel> Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public void Awake()
    {
        bg = new List<UISprite>();
        name = new List<UILabel>();

        // i runs from 1 to 7, so children "1" to "7" fill indexes 0 to 6. Bg[k] and Name[k]
        // therefore always belong to the same child, k+1.
        for (int i = 1; i < 8; i++)
        {
            bg.Add(CommonUtil.GetComponent<UISprite>(this.transform, string.Empty + i));
            name.Add(CommonUtil.GetComponent<UILabel>(this.transform,string.Empty+i+"/name"));
        }
    }
}
