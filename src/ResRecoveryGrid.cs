/*
 * One row of the resource-recovery list, bound to a ResRecoveryModel through the ResRecoveryModel
 * property. Assigning a model caches the child widgets, fills the texts from the model's
 * resRecoverConf and loads one or two reward icons. It also subscribes to hasRecovery, so the row
 * switches between its reward view and its nothing-to-recover view whenever that value changes.
 * The recovery button hands the model to the recovery alert panel, and pressing a reward icon
 * shows item tips until release. OnDestroy drops the subscription, so a model that outlives the
 * row stops calling into it.
 */
using System;
using UnityEngine;

public class ResRecoveryGrid : MonoBehaviour
{
    private UITexture resIcon1;

    private UITexture resIcon2;

    private GameObject rewardContainer;

    private GameObject noTipContainer;

    private UILabel resTxt1;

    private UILabel resTxt2;

    private GameObject reconveryBtn;

    private UILabel resTypeTxt;

    private UILabel contentTxt;

    private UILabel noTxt;

    private UILabel btnTxt;

    private ResRecoveryModel resRecoveryModel;


    private string COIN_RECOVERY = LanguageXml.GetLanguage("铜币找回50%");

    private string YB_RECOVERY = LanguageXml.GetLanguage("元宝找回100%");

    private string NO_RECOVERY_EXP = LanguageXml.GetLanguage("当前无可找回经验");

    private string NO_RECOVERY_RES = LanguageXml.GetLanguage("当前无可找回资源");

    private string YERSTER_DAY_EXP = LanguageXml.GetLanguage("过去一天未完成任务经验");

    private string SEVEN_DAYS_EXP = LanguageXml.GetLanguage("过去七天未完成任务经验");

    private string RECOVERY_RES = LanguageXml.GetLanguage("和战功");

    public ResRecoveryModel ResRecoveryModel
    {
        get
        {
            return resRecoveryModel;
        }
        set
        {
            // Every assignment looks up the children again and moves the OnValueChange
            // handler from the previous model to the new one.
            if (resRecoveryModel != null)
            {
                resRecoveryModel.hasRecovery.OnValueChange -= onUpdateRecoveryView;
            }
            resRecoveryModel = value;

            transform.Find("LabelName").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("可找回：");
            transform.Find("noTipContainer/expTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("无");

            resTypeTxt = transform.Find("resTypeTxt").gameObject.GetComponent<UILabel>();
            contentTxt = transform.Find("contentTxt").gameObject.GetComponent<UILabel>();
            noTxt = transform.Find("noTxt").gameObject.GetComponent<UILabel>();
            btnTxt = transform.Find("reconveryBtn/btnTxt").gameObject.GetComponent<UILabel>();

            rewardContainer = transform.Find("rewardContainer").gameObject;
            resIcon1 = transform.Find("rewardContainer/resIcon1").gameObject.GetComponent<UITexture>();
            resIcon2 = transform.Find("rewardContainer/resIcon2").gameObject.GetComponent<UITexture>();
            resTxt1 = transform.Find("rewardContainer/resTxt1").gameObject.GetComponent<UILabel>();
            resTxt2 = transform.Find("rewardContainer/resTxt2").gameObject.GetComponent<UILabel>();

            reconveryBtn = transform.Find("reconveryBtn").gameObject;
            noTipContainer = transform.Find("noTipContainer").gameObject;


            UIEventListener.Get(reconveryBtn).onClick = ReqRecovery;

            UIEventListener.Get(resIcon1.gameObject).onPress = ShowItemTips;
            UIEventListener.Get(resIcon2.gameObject).onPress = ShowItemTips;

            resTypeTxt.text = resRecoveryModel.resRecoverConf.title;
            btnTxt.text = resRecoveryModel.resRecoverConf.btnName;
            contentTxt.text = resRecoveryModel.resRecoverConf.des;
            noTxt.text = resRecoveryModel.resRecoverConf.noResDes;


            // Sets visibility for the current hasRecovery value now, because the change handler is
            // only added at the end of the setter.
            onUpdateRecoveryView();

            resTxt1.text = resRecoveryModel.res1.ToString();

            // itemInfoList must hold at least one entry, and the second icon needs a second entry,
            // but only when res2 is above zero.
            LoadIcon(resRecoveryModel.itemInfoList[0].Conf, OnLoad1);

            if (resRecoveryModel.res2 > 0)
            {
                resIcon2.gameObject.SetActive(true);
                resTxt2.gameObject.SetActive(true);
                resTxt2.text = resRecoveryModel.res2.ToString();
                LoadIcon(resRecoveryModel.itemInfoList[1].Conf, OnLoad2);
            }
            else
            {
                resIcon2.gameObject.SetActive(false);
                resTxt2.gameObject.SetActive(false);
            }

            GameObject go = transform.Find("type0").gameObject;
            GameObject go2 = transform.Find("type1").gameObject;

            // A config type above zero shows the type1 child and hides type0, while zero shows
            // type0.
            if (resRecoveryModel.resRecoverConf.type > 0)
            {
                go.SetActive(false);
                go2.SetActive(true);
            }
            else
            {
                go.SetActive(true);
                go2.SetActive(false);
            }

            resRecoveryModel.hasRecovery.OnValueChange += onUpdateRecoveryView;
        }
    }

    private void onUpdateRecoveryView()
    {
        // The two branches are exact opposites: something to recover shows rewards, description
        // and button, while nothing to recover shows the empty-state texts.
        if (resRecoveryModel.hasRecovery.Value)
        {
            rewardContainer.SetActive(true);
            contentTxt.gameObject.SetActive(true);
            reconveryBtn.SetActive(true);
            noTxt.gameObject.SetActive(false);
            noTipContainer.SetActive(false);
        }
        else
        {
            rewardContainer.SetActive(false);
            contentTxt.gameObject.SetActive(false);
            reconveryBtn.SetActive(false);
            noTxt.gameObject.SetActive(true);
            noTipContainer.SetActive(true);
        }
    }

    private void LoadIcon(ItemConf itemConf, Action<Texture2D> OnLoad)
    {
        String path;

        int id = itemConf.Icon;

        // Items of type 2001 and 2003 use hero icon URLs, and every other type uses the item icon
        // URL.
        if (itemConf.Type == 2001)
        {
            int headicon = 0;

            // Icon ids 2001 and 2002 are replaced by the one matching the actor. Sex 0 or 1 gives
            // 2001 and anything higher gives 2002, so an item with icon 2001 shows 2002 for Sex 2.
            if (id == 2001 || id == 2002)
            {
                headicon = Global.ActorInfo.Sex <= 1 ? 2001 : 2002;
            }
            else
            {
                headicon = id;
            }
            path = AssetUtil.GetHeroNormalIconUrl(headicon);
        }
        else if (itemConf.Type == 2003)
        {
            path = AssetUtil.GetHeroNormalIconUrl(id);
        }
        else
        {
            path = AssetUtil.GetItemIconUrl(id);
        }

        // The loaded texture arrives through the callback, which puts it on the matching
        // UITexture.
        TextureLoader.Load(path, OnLoad);
    }

    private void OnDestroy()
    {
        if (resRecoveryModel != null)
        {
            resRecoveryModel.hasRecovery.OnValueChange -= onUpdateRecoveryView;
        }
    }

    private void OnLoad2(Texture2D obj)
    {
        resIcon2.mainTexture = obj;
        // Resetting the scale to one before multiplying keeps it at 0.9 on every axis, however
        // many times a texture is loaded.
        resIcon2.transform.localScale = new Vector3(1f, 1f, 1f);
        resIcon2.transform.localScale *= 0.9f;
    }

    private void OnLoad1(Texture2D obj)
    {
        resIcon1.mainTexture = obj;
        resIcon1.transform.localScale = new Vector3(1f, 1f, 1f);
        resIcon1.transform.localScale *= 0.9f;
    }

    private void ReqRecovery(GameObject go)
    {
        // The alert panel receives the whole model, so it works on the same instance this row
        // observes.
        ModuleManager.Show(ModuleEnum.UI_RES_RECOVERY_ALERT_PANEL, resRecoveryModel, false);
    }

    private void ShowItemTips(GameObject go, bool isPressed)
    {
        if (isPressed)
        {
            int itemId = 0;

            string goName = go.name;

            // The pressed object's name picks the reward entry: resIcon1 maps to itemInfoList[0],
            // resIcon2 to itemInfoList[1], and any other name leaves the id at 0.
            if (goName == "resIcon1")
            {
                itemId = resRecoveryModel.itemInfoList[0].ID;
            }
            else if (goName == "resIcon2")
            {
                itemId = resRecoveryModel.itemInfoList[1].ID;
            }

            ModuleManager.Show(ModuleEnum.UI_TASK_ITEM_TIPS,
            new TaskTipsAlignData(
            itemId,
            go,
            AlignTypeEnum.ALIGN_TO_CENTER));
        }
        else
        {
            // Releasing the press closes the tips again.
            ModuleManager.Hide(ModuleEnum.UI_TASK_ITEM_TIPS);
        }
    }



}
