/*
 * Shows the result carried by a Cmd_6207 message as a vertical list with one row for each unit of
 * its Time count. OnShow splits the message's Exp and Money totals evenly across the rows and
 * attaches each BonusList entry to the row its Index names. It then calls StopTween to spawn and
 * stack one FubenSaodangItem per row. On hide, an actor below level 11 also triggers
 * ModuleManager.HideAll.
 */
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;

public class FubenSaodangPanel : AppModule {
    private Cmd_6207 info;
    private UILabel nameLabel;
    private UISprite dragSprite;
    private UIScrollBar dropScrollBar;
    private UIPanel dropPanel;
    private UIScrollView dropScrollView;
    private List<FubenSaodangInfo> infoList;
    private NguiParticle finishParticle;

    protected override void OnAwake() {
        nameLabel = CommonUtil.GetComponent<UILabel>(transform, "nameLabel");
        dragSprite = CommonUtil.GetComponent<UISprite>(transform, "dragSprite");
        dropScrollBar = CommonUtil.GetComponent<UIScrollBar>(transform, "scrollBar");
        dropPanel = CommonUtil.GetComponent<UIPanel>(transform, "dropPanel");
        dropScrollView = CommonUtil.GetComponent<UIScrollView>(transform, "dropPanel");
        Destroy(transform.Find("dropPanel/finishSprite").gameObject);
    }

    protected override void OnShow() {
        info = data as Cmd_6207;
        infoList = new List<FubenSaodangInfo>();
        for (int i = 0; i < info.Time; i++) {
            FubenSaodangInfo item = new FubenSaodangInfo();
            item.Time = i;
            // The totals are divided as floats, so Exp 100 over a Time of 3 gives about 33.33 per
            // row, not a truncated 33.
            item.Exp = (float)info.Exp / (float)info.Time;
            item.Money = (float)info.Money / (float)info.Time;
            item.dropList = new List<FubenSaodangItemInfo>();
            infoList.Add(item);
        }
        
        foreach (FubenSaodangItemInfo item in info.BonusList) {
            // Index is a zero-based row number, and entries that share an Index all go into that
            // row's dropList.
            FubenSaodangInfo tempInfo = infoList[item.Index];
            tempInfo.dropList.Add(item);
        }
        
        // This call must come after the drop lists are filled, because GetHeight sizes each row by
        // its drop count.
        StopTween();
        nameLabel.text = LanguageXml.GetLanguage("扫荡") + SingletonInstance<ConfigManager>.Instance.fubenMap[(int)info.FubenID].Name;
    }

    private void StopTween() {
        int count = infoList.Count;
        for (int i = 0; i < count; i++) {
            GameObject gameObject = Main.Instance.StartLoadGrid("UI_FUEBN_SAODANG_ITEM");
            FubenSaodangItem item = gameObject.AddComponent<FubenSaodangItem>();
            item.Info = infoList[i];
            item.transform.parent = dropPanel.transform;
            item.transform.localScale = Vector3.one;
            // Each row sits below the summed height of the rows before it, shifted up by 100. For
            // example, if row 0 has drops and row 1 has none, row 2 lands at y = 100 - (350 + 150)
            // = -400.
            item.transform.localPosition = new Vector3(0, -GetHeight(i) + 100);
            item.RestItemGrid();
            
            // From the fourth row on, the scroll bar is set to its end value.
            if (i > 2) {
                dropScrollBar.value = 1;
            }
        }
        
        CloseButton.AddCloseButton(transform, delegate() {
            Hide();
        });
        
        SingletonInstance<SoundManager>.Instance.Play(307002, false, 0, 0, null, false, false, 2);
        finishParticle = NguiParticle.GetParticle("10001190", null);
        finishParticle.transform.parent = transform;
        finishParticle.transform.localPosition = Vector3.zero;
        finishParticle.transform.localRotation = Quaternion.Euler(new Vector3(-90, 0, 0));
        // With two or more rows, the scroll bar is also set to its end 0.1 seconds later.
        if (count > 1) {
            SetTimeout.Start(delegate() {
                dropScrollBar.value = 1;
            }, 0.1f);
        }
    }

    /// <summary>
    /// Returns the space used by rows 0 to index-1, counting 150 for a row with no drops and 350
    /// otherwise. An index of 0 gives 0.
    /// </summary>
    private int GetHeight(int index) {
        int height = 0;
        for (int i = 0; i < index; i++) {
            FubenSaodangInfo tempInfo = infoList[i];
            if (tempInfo.dropList.Count <= 0) {
                height += 150;
            }
            else {
                height += 350;
            }
        }

        return height;
    }

    protected override void OnHide() {
        base.OnHide();
        if (Global.ActorInfo.Level < 11) {
            ModuleManager.HideAll();
        }
    }
}

/// <summary>
/// Per-row data for the panel: Time holds the zero-based row number, Exp and Money hold the row's
/// share of the totals, and dropList holds the bonus entries for that row.
/// </summary>
internal class FubenSaodangInfo {
    public float Time;
    public float Exp;
    public float Money;
    public List<FubenSaodangItemInfo> dropList;
    public string saodangType = string.Empty;
}
