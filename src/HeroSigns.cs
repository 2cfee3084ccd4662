/*
 * Shows the sign icons a hero has from its config and a name tooltip while an icon is held down.
 * Icons are existing children of the container, each named after its sign ID.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class HeroSigns
{
    Transform signTipTf;
    Transform signContainerTf;
    UILabel nameTxt;
    public HeroSigns(Transform signContainerTf,Transform signTipTf)
    {
        this.signContainerTf = signContainerTf;
        this.signTipTf = signTipTf;
        nameTxt = signTipTf.Find("nameTxt").gameObject.GetComponent<UILabel>();
        signTipTf.gameObject.SetActive(false);
    }
    public void UpdateSignList(int heroId)
    {

        List<int> list = SingletonInstance<ConfigManager>.Instance.heroConfMap[heroId].signList;
        signContainerTf.gameObject.SetActive(list.Count > 0);
        bool contains;
        int idx = 0;
        // Matching children are stacked 70 units apart in hierarchy order, not list order; the
        // rest are hidden.
        foreach (Transform child in signContainerTf)
        {
            contains = false;
            foreach (var item in list)
            {
                if(child.name==item.ToString())
                {
                    contains = true;
                    child.transform.localPosition = new Vector3(0,-idx*70);
                    idx++;
                    UIEventListener.Get(child.gameObject).onPress = OnClickSign;
                }
            }
            child.gameObject.SetActive(contains);
        }
    }

    /// <summary>
    /// Press shows the tooltip 80 units above the icon with the name parsed from the icon's name;
    /// release hides it.
    /// </summary>
    void OnClickSign(GameObject go,bool isPressed)
    {
        signTipTf.transform.position = go.transform.position+new Vector3(0,80);
        nameTxt.text = HeroSign.GetSignName(Convert.ToInt32(go.name));
        signTipTf.gameObject.SetActive(isPressed);
    }
}
