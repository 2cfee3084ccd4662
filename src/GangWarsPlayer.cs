/*
 * Drives one roster row. GetGangWarsPlayerItem loads the "GangWarsPlayer" grid item and attaches
 * this component, whose Awake caches the row's labels and status icon. Setting UserInfo either
 * clears the row or writes the name and level and picks a status icon by the current map's process
 * type.
 */
using System;
using UnityEngine;
using ProtoMsg;


public class GangWarsPlayer : MonoBehaviour {

    private int index;
    private UILabel pos;
    private UILabel labelName;
    private UILabel level;
    private UISprite icon;
    private stSceneUserInfo userInfo;

    public static GangWarsPlayer GetGangWarsPlayerItem()
    {
        // When the loaded object is active, AddComponent runs Awake at once, so the labels are
        // cached before the caller sets UserInfo.
        GameObject item = Main.Instance.StartLoadGrid("GangWarsPlayer");
        item.AddComponent<GangWarsPlayer>();
        return item.GetComponent<GangWarsPlayer>();
    }

    public void Awake()
    {
        pos = transform.Find("pos").GetComponent<UILabel>();
        labelName = transform.Find("name").GetComponent<UILabel>();
        level = transform.Find("level").GetComponent<UILabel>();
        icon = transform.Find("icon").GetComponent<UISprite>();
    }

    public stSceneUserInfo UserInfo
    {
        get
        {
            return userInfo;
        }
        // A null value goes to Clear; otherwise the name and level are written and the icon is set
        // active before a status branch may hide it again or change its sprite.
        set
        {
            userInfo = value;
            if (userInfo == null)
            {
                Clear();
            }
            else 
            {
                labelName.text = userInfo.name;
                level.text = "LV." + userInfo.level;
                icon.gameObject.SetActive(true);
                // In camp battles, status 0 shows "kejisha" for another camp and hides the icon
                // for the actor's camp; 1 and 2 show "zhandouzhong"; 3 shows "fuhuozhong"; any
                // other status, like any other map type, leaves the icon active with its previous
                // sprite.
                if (SceneManager.Instance.MapConf.processType ==(uint)MapProcessTypes.CAMP_BATTLE)
                {
                    switch (userInfo.camp_battle_status)
                    {
                        case 0: if (userInfo.camp_id != Global.ActorInfo.campId)
                            {
                                icon.spriteName = "kejisha";
                            } else
                            {
                                icon.gameObject.SetActive(false);
                            }
                            break;
                        case 1: icon.gameObject.SetActive(true); icon.spriteName = "zhandouzhong";
                            break;
                        case 2: icon.gameObject.SetActive(true); icon.spriteName = "zhandouzhong";
                            break;
                        case 3: icon.gameObject.SetActive(true); icon.spriteName = "fuhuozhong";
                            break;
                    }
                } else if (SceneManager.Instance.MapConf.processType == (uint)MapProcessTypes.GANG_WAR)
                {
                    // Death takes priority over ustatus; otherwise 1 and 2 show "zhandouzhong",
                    // and any other status shows "kejisha" for another guild and hides the icon
                    // for the actor's own guild.
                    if (userInfo.isdead)
                    {
                        icon.gameObject.SetActive(true);
                        icon.spriteName = "fuhuozhong";
                    }
                    else {
                        switch (userInfo.ustatus)
                        {
                            case 1://战斗状态
                                icon.gameObject.SetActive(true);
                                icon.spriteName = "zhandouzhong";
                                break;
                            case 2://动作状态
                                icon.gameObject.SetActive(true);
                                icon.spriteName = "zhandouzhong";
                                break;
                            default:
                                if (userInfo.guild_id != Global.ActorInfo.GuildID)
                                {
                                    icon.gameObject.SetActive(true);
                                    icon.spriteName = "kejisha";
                                }
                                else
                                {
                                    icon.gameObject.SetActive(false);
                                }
                                break;
                        }
                    }
                    
                }
            }
        }
    }

    public int Index
    {
        get
        {
            return index;
        }
        // Stores the number and writes it straight to the position label.
        set
        {
            index = value;
            pos.text = index.ToString();
        }
    }

    /// <summary>
    /// Clear empties the stored info and the position and name labels.
    /// </summary>
    public void Clear()
    {
         userInfo = null;
         pos.text=string.Empty;
         labelName.text = string.Empty;
    }

}
