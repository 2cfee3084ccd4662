/*
 * Shows a tip for the next feature the hero will unlock, with its name, icon and unlock level, and
 * hides itself when no such feature exists. Awake finds the child widgets and subscribes to
 * HeroManager's "update" event, and OnDestroy removes that subscription. Show and each update run
 * the same refresh, which picks an entry from ConfigManager's list and starts an asynchronous icon
 * load.
 */
using System;
using UnityEngine;

public class AppOpenTips : MonoBehaviour
{
    //功能名字
    public UILabel appName;
    public UILabel appOpenTips;
    public UITexture appIcon;
    private AppOpenTipsConf currentAppOpenTipsConf;

    private void Awake()
    {
        appName = transform.Find("Label1").GetComponent<UILabel>();
        appOpenTips = transform.Find("Label2").GetComponent<UILabel>();
        appIcon = transform.Find("Texture").GetComponent<UITexture>();

        HeroManager.AddEventListener("update",onUpdateAppOpenTips);
    }

    private void OnDestroy()
    {
        HeroManager.RemoveEventListener("update", onUpdateAppOpenTips);
    }

    public void Show()
    {
        onUpdateAppOpenTips(null);
    }

    private void onUpdateAppOpenTips(BaseEvent obj)
    {
        // A null result means no entry applies, and the whole object is hidden.
        currentAppOpenTipsConf = GetNearAppTipsConf();

        if (currentAppOpenTipsConf != null)
        {
			TextureLoader.Load(AssetUtil.GetItemIconUrl(currentAppOpenTipsConf.resId), OnLoad);
            appName.text = currentAppOpenTipsConf.name;
            string tips = LanguageXml.GetLanguage("$num级开放");
            // The localized template keeps the "$num" placeholder, which is replaced by the level,
            // so openLevel 20 puts 20 where $num stood.
            tips = tips.Replace("$num", currentAppOpenTipsConf.openLevel.ToString());
            appOpenTips.text = tips; 
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }
    }

    private void OnLoad(Texture2D obj)
    {
        // A failed load leaves the previous icon in place.
        if (obj != null)
        {
            appIcon.mainTexture = obj;
        }
    }

    private AppOpenTipsConf GetNearAppTipsConf()
    {
        if (Global.ActorHeroInfo != null)
        {
            for (int i = 0; i < SingletonInstance<ConfigManager>.Instance.appOpenTipsConfList.Count; i++)
            {
                AppOpenTipsConf appOpenTipsConf = SingletonInstance<ConfigManager>.Instance.appOpenTipsConfList[i];

                // The result depends on list order. With entries at levels 10, 20 and 30 and a
                // hero at level 15, the level-20 entry is returned. A hero at level 30 or above,
                // or missing hero info, gives null.
                if (appOpenTipsConf.openLevel > Global.ActorHeroInfo.Level)
                {
                    return appOpenTipsConf;
                }
            }
        }
        return null;
    }
}
