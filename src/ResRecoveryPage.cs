/*
 * Lists resource-recovery entries and the one-key recovery buttons, both read from
 * WelfareProxy.Instance. OnResRecoveryInfo reuses ResRecoveryGrid rows for resRecoveryModelList
 * and captions the one-key buttons from oneKeyResRecoveryModelList. It runs once in Awake for
 * cached data and again on each RES_RECONVERY_INFO event while the page is shown. Show sets the
 * one-key click handlers and Hide clears them. Either kind of button opens the recovery alert
 * panel with its model.
 */
using Gamelogic.Extensions;
using ProtoMsg;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ResRecoveryPage : WelfareBasePage
{
    private UIGrid uiGrid;

    private List<ResRecoveryGrid> rrgList;

    private List<UIButton> onkeyBtnList;

    private UIScrollBar scrollBar;

    private UIScrollView scrollView;

    private UILabel[] onekeyLabelList;

    private readonly int maxOneKeyBtn = 4;

    public ResRecoveryPage(Transform parent, WelfarePanelPage type)
        : base(parent, type)
    {
    }

    protected override void Awake()
    {
        UIPanel panel = transform.Find("itemPanel").gameObject.GetComponent<UIPanel>();
        // The scrolling panel takes ModuleManager.TopDepth as its depth.
        panel.depth = ModuleManager.TopDepth;

        uiGrid = transform.Find("itemPanel/itemGrid").gameObject.GetComponent<UIGrid>();
        scrollView = transform.Find("itemPanel").gameObject.GetComponent<UIScrollView>();
        scrollBar = transform.Find("scrollBar").gameObject.GetComponent<UIScrollBar>();
        rrgList = new List<ResRecoveryGrid>();

        Transform tran = transform.Find("ReconveryBtnList");

        UIButton[] uiBtnArr = tran.GetComponentsInChildren<UIButton>();

        // Holds up to maxOneKeyBtn captions, where label i belongs to the i-th button found under
        // ReconveryBtnList.
        onekeyLabelList = new UILabel[maxOneKeyBtn];

        for (int i = 0; i < uiBtnArr.Length; i++)
        {

            UIButton btn = uiBtnArr[i];

            UILabel label = btn.transform.FindChild("btnTxt").GetComponent<UILabel>();

            onekeyLabelList[i] = label;

        }

        onkeyBtnList = uiBtnArr.ToList<UIButton>();


        OnResRecoveryInfo(null);
    }

    public override void Show()
    {
        WelfareProxy.Instance.AddEventListener("RES_RECONVERY_INFO", OnResRecoveryInfo);

        for (int i = 0; i < onkeyBtnList.Count; i++)
        {
            UIButton btn = onkeyBtnList[i];

            UIEventListener.Get(btn.gameObject).onClick = onOneKeyRecovery;
        }

        base.Show();

    }

    private void onOneKeyRecovery(GameObject obj)
    {

        string nameStr = obj.name;

        // The last character of the button name is its 1-based position in
        // oneKeyResRecoveryModelList. For a name ending in 3, index is 3 and the model taken is
        // element 2.
        string indexStr = nameStr.Substring(nameStr.Length - 1);

        int index;

        GeneralUtils.TryParseInt(indexStr, out index);

        ResRecoveryModel model = WelfareProxy.Instance.oneKeyResRecoveryModelList[index - 1];

        ModuleManager.Show(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL, model, false); ;

    }

    public override void Hide()
    {
        WelfareProxy.Instance.RemoveEventListener("RES_RECONVERY_INFO", OnResRecoveryInfo);

        for (int i = 0; i < onkeyBtnList.Count; i++)
        {
            UIButton btn = onkeyBtnList[i];

            // Clearing the handlers while hidden stops one-key clicks from opening the alert
            // panel.
            UIEventListener.Get(btn.gameObject).onClick = null;
        }


        base.Hide();
    }

    private void OnResRecoveryInfo(BaseEvent be)
    {
        if (WelfareProxy.Instance.resRecoveryModelList != null)
        {
            //重置最上面。
            scrollBar.value = 0;

            int num = WelfareProxy.Instance.resRecoveryModelList.Count;

            // Rows are reused in order: a row is added when the model list grows past them, and
            // rows beyond the current model list are hidden.
            for (int i = 0; i < num; i++)
            {
                if (i >= rrgList.Count)
                {
                    GameObject go = Main.Instance.StartLoadGrid("ResRecoveryGrid");
                    uiGrid.AddChild(go.transform);
                    rrgList.Add(go.AddComponent<ResRecoveryGrid>());
                }

                rrgList[i].gameObject.SetActive(true);
                rrgList[i].ResRecoveryModel = WelfareProxy.Instance.resRecoveryModelList[i];
            }
            for (int i = num; i < rrgList.Count; i++)
            {
                rrgList[i].gameObject.SetActive(false);
            }
            // Reposition lays out the active rows, and ResetPosition fits the scroll view to the
            // new content.
            uiGrid.Reposition();
            scrollView.ResetPosition();
        }

        //一键找回

        if (WelfareProxy.Instance.oneKeyResRecoveryModelList != null)
        {

            // Caption i comes from model i's resRecoverConf.btnName, so the one-key list needs an
            // entry for every label.
            for (int i = 0; i < onekeyLabelList.Length; i++)
            {

                UILabel label = onekeyLabelList[i];

                ResRecoveryModel model = WelfareProxy.Instance.oneKeyResRecoveryModelList[i];

                label.text = model.resRecoverConf.btnName;
            }

        }



    }
}
