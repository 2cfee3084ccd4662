/*
 * Shows one hero's four engrave slots at a time and lets the player page through heroes and open a
 * slot. After the panel effect finishes, it reloads the hero list, then sends command 5051 and
 * waits for the 5052 reply that holds the heroes' engrave levels. Heroes with an entry in that
 * reply are sorted into heroList, and heroIndex picks the one shown: either the hero passed in as
 * data or the first. Clicking a slot opens the engrave main panel with the Cmd_5052 state, the
 * hero and the slot number.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HeroEngravePanel : AppModule
{
    private Avatar avatar;
    private Transform avatarCon;
    private List<UISprite> iconList;
    private List<UILabel> labelList_1;
    private List<UILabel> labelList_2;

    private Cmd_5052 dataInfo;
    private List<HeroInfo> heroList;
    private int heroIndex;

    public HeroEngravePanel()
    {

    }

    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(transform, Hide);
        avatarCon = transform.Find("avatar");
        iconList = new List<UISprite>();
        labelList_1 = new List<UILabel>();
        labelList_2 = new List<UILabel>();

        // Slot objects are named item_1 to item_4, and the lists hold them at index 0 to 3.
        for (int i = 1; i <= 4; ++i)
        {
            iconList.Add(CommonUtil.GetComponent<UISprite>(transform, "item_" + i + "/icon"));
            labelList_1.Add(CommonUtil.GetComponent<UILabel>(transform, "item_" + i + "/label_1"));
            labelList_2.Add(CommonUtil.GetComponent<UILabel>(transform, "item_" + i + "/label_2"));
            UIEventListener.Get(iconList[i - 1].gameObject).onClick = OnEngraveClick;
        }

        UIEventListener.Get(transform.Find("prevButton").gameObject).onClick = OnPrevClick;
        UIEventListener.Get(transform.Find("nextButton").gameObject).onClick = OnNextClick;

        transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击英雄可打开英雄列表");
    }

    protected override void OnShow()
    {
        PanelEffectUtil.Show(transform.Find("mask").gameObject, transform.Find("bg").gameObject, () =>
        {
            // Both listeners are one-shot: OnHeroUpdate removes its own, and OnCmd_5052 removes
            // the command listener.
            HeroManager.AddEventListener("update", OnHeroUpdate);
            HeroManager.UpdateList();
        });
    }

    private void OnHeroUpdate(BaseEvent e)
    {
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        SocketManager.AddCmdListener(5052, OnCmd_5052);
        SocketManager.Send(5051);
    }

    private void OnCmd_5052(BaseEvent e)
    {
        SocketManager.RemoveCmdListener(5052, OnCmd_5052);

        SocketEvent se = (SocketEvent)e;
        dataInfo = new Cmd_5052(se.Data);
        heroList = new List<HeroInfo>();

        foreach (HeroInfo info in HeroManager.GetList())
        {
            // Only heroes that appear in the engrave reply are listed.
            if (dataInfo.engraveDict.ContainsKey(info.ID))
            {
                heroList.Add(info);
            }
        }

        heroList.Sort(SortHero);

        // data is the HeroInfo passed back when the main panel closes. If its ID is not found,
        // heroIndex keeps its earlier value and Refresh wraps it into range.
        if (data == null)
        {
            heroIndex = 0;
        }
        else
        {
            HeroInfo temp = (HeroInfo)data;

            for (int i = 0; i < heroList.Count; ++i)
            {
                if (heroList[i].ID == temp.ID)
                {
                    heroIndex = i;
                    break;
                }
            }
        }

        Main.RunInNextFrame(new Action(() =>
        {
            Refresh();
        }));
    }

    private void Refresh()
    {
        // heroIndex wraps, so paging before the first hero shows the last, and paging past the
        // last shows the first.
        if (heroIndex < 0)
        {
            heroIndex = heroList.Count - 1;
        }

        if (heroIndex >= heroList.Count)
        {
            heroIndex = 0;
        }

        HeroInfo info = heroList[heroIndex];
        // The avatar comes back in a callback, where the previous one is destroyed and replaced.
        Avatar.GetAvatar(ConfigManager.Instance.heroConfMap[info.HeroID].actionResId, transform.Find("avatar/topLeft"), transform.Find("avatar/bottomRight"), (Avatar ava) =>
        {
            if (avatar != null)
            {
                Destroy(avatar.gameObject);
            }
            avatar = ava;
            avatar.Depth = 200;
        }, avatarCon.transform, 180, true, false);
        HeroConf conf = ConfigManager.Instance.heroConfMap[info.HeroID];
        for (int index = 1; index <= 4; ++index)
        {
            int attributeType = conf.MingkeDict[index];
            // A slot below its unlock level shows the attribute name and the level it unlocks at,
            // instead of a level and a bonus.
            if (info.Level >= HeroMingkeXML.GetUnlockLevel(index))
            {
                int level = dataInfo.engraveDict[info.ID][index - 1].Level;
                labelList_1[index - 1].text = "Lv." + level;
                // Level 0 reads no bonus row, so it is written as +0.
                if (level == 0)
                {
                    labelList_2[index - 1].text = HeroAttribute.GetDes(attributeType) + LanguageXml.GetLanguage("：+0");
                }
                else
                {
                    labelList_2[index - 1].text = HeroAttribute.GetDes(attributeType) + LanguageXml.GetLanguage("：+") + ConfigManager.Instance.heroMingkeConfDictionary[level].GetValue(attributeType);
                }
            }
            else
            {
                labelList_1[index - 1].text = HeroAttribute.GetDes(attributeType);
                labelList_2[index - 1].text = HeroMingkeXML.GetUnlockLevel(index) + LanguageXml.GetLanguage("级解锁");
            }
        }
    }

    private void OnEngraveClick(GameObject obj)
    {
        // Reads the slot number from the parent's name; for example, item_3 gives 3, which the
        // main panel uses as its one-based attributeIndex.
        int index = Convert.ToInt32(obj.transform.parent.name.Split(Split.SPLIT_UNDERLINE)[1]);
        ModuleManager.Show(ModuleEnum.UI_HERO_ENGRAVE_MAIN, new object[] { dataInfo, heroList[heroIndex], index });
    }

    private void OnPrevClick(GameObject obj)
    {
        --heroIndex;
        Refresh();
    }

    private void OnNextClick(GameObject obj)
    {
        ++heroIndex;
        Refresh();
    }

    /// <summary>
    /// Puts actor heroes first, then higher level, higher star, higher quality and lower HeroID;
    /// when HeroIDs tie, it returns 1.
    /// </summary>
    private int SortHero(HeroInfo info_1, HeroInfo info_2)
    {
        if (HeroInfo.IsActor(info_1.HeroID) && !HeroInfo.IsActor(info_2.HeroID))
        {
            return -1;
        }
        else if (!HeroInfo.IsActor(info_1.HeroID) && HeroInfo.IsActor(info_2.HeroID))
        {
            return 1;
        }

        if (info_1.Level > info_2.Level)
        {
            return -1;
        }
        else if (info_1.Level < info_2.Level)
        {
            return 1;
        }

        if (info_1.Star > info_2.Star)
        {
            return -1;
        }
        else if (info_1.Star < info_2.Star)
        {
            return 1;
        }

        if (info_1.Quality > info_2.Quality)
        {
            return -1;
        }
        else if (info_1.Quality < info_2.Quality)
        {
            return 1;
        }

        if (info_1.HeroID < info_2.HeroID)
        {
            return -1;
        }

        return 1;
    }

    protected override void OnHide()
    {
        // Removing both listeners covers a hide at either waiting step.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        SocketManager.RemoveCmdListener(5052, OnCmd_5052);
    }
}
