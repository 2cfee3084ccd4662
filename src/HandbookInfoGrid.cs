/*
 * Displays one hero row in the handbook list. The static factory loads the row prefab and attaches
 * this component. Awake caches the child labels and bar, and adds a scaled HeroGrid icon. The Data
 * setter fills or hides the row, and clicking the icon or the row opens the hero info panel.
 */
using UnityEngine;

public class HandbookInfoGrid : MonoBehaviour
{
    private UIDragScrollView dragScrollView;

    /// <summary>
    /// The component is added at runtime. If the loaded object is active, Awake runs inside
    /// AddComponent, so the returned grid is already wired.
    /// </summary>
    public static HandbookInfoGrid GetHandbookInfoGrid()
    {
        GameObject go = Main.Instance.StartLoadGrid("HERO_INFO_ITEM");
        go.AddComponent<HandbookInfoGrid>();
        return go.GetComponent<HandbookInfoGrid>();
    }

    /// <summary>
    /// The prefab must contain the children completeBar, nameTxt, processTxt and processBar.
    /// </summary>
    private void Awake()
    {
        dragScrollView = gameObject.GetComponent<UIDragScrollView>();
        completeBarGO = transform.Find("completeBar").gameObject;
        nameTxt = transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        processTxt = transform.Find("processTxt").gameObject.GetComponent<UILabel>();
        processBar = transform.Find("processBar").gameObject.GetComponent<UISlider>();

        heroGrid = HeroGrid.GetHeroGrid();
        heroGrid.transform.parent = transform;
        // The icon is shrunk to 83% of its prefab scale and placed at (-70, 86) inside the row.
        heroGrid.transform.localScale *= 0.83f;
        heroGrid.transform.localPosition = new Vector3(-70, 86);

        UIEventListener.Get(heroGrid.gameObject).onClick = OnShowHeroInfo;
        UIEventListener.Get(this.gameObject).onClick = OnShowHeroInfo;
    }

    private void ShowHeroInfo()
    {
        ModuleManager.Show(ModuleEnum.UI_HERO_INFO_PANEL, handbookInfo, true);
    }

    /// <summary>
    /// Dispatches a "show" module event before opening the panel. If a guide marker is attached, it
    /// marks that marker as clicked.
    /// </summary>
    private void OnShowHeroInfo(GameObject go)
    {
        ModuleManager.DispathcEvent(new ModuleEvent("show", ModuleEnum.UI_HERO_INFO_PANEL, null));
        ModuleManager.Show(ModuleEnum.UI_HERO_INFO_PANEL, handbookInfo, false);
        if (info != null)
        {
            info.isClick = true;
        }
    }

    public HeroHandbookInfo Data
    {
        set
        {
            handbookInfo = value;
            // A null value clears the texts and deactivates the whole row.
            if (handbookInfo == null)
            {
                heroGrid.Info = null;
                nameTxt.text = processTxt.text = string.Empty;
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(true);
                heroGrid.IsShowName = true;
                heroGrid.Info = handbookInfo.HeroInfoes;
                // The mark appears only while a cooldown is running and this hero is the disguise
                // target.
                heroGrid.IsHandBookMark = Global.ActorInfo.ChangeFaceCd > 0 && Global.ActorInfo.HeroChangeFaceId == handbookInfo.HeroInfoes.HeroID;
                nameTxt.text = processTxt.text = string.Empty;
                heroGrid.ManualLayoutNameAndSSR(-192); //调整名字排版

                // A value of -1 comes from HeroHandbookInfo for a hero at maximum star, so the bar
                // is shown full.
                if (handbookInfo.NextStarCount == -1)
                {
                    processTxt.text = LanguageXml.GetLanguage("满星");
                    processBar.value = 1;
                }
                else
                {
                    processTxt.text = handbookInfo.HeroPartCount + "/" + handbookInfo.NextStarCount;
                    // The float cast prevents integer division. For example, 12 parts toward 30
                    // gives 0.4 instead of 0.
                    processBar.value = handbookInfo.HeroPartCount / (float)handbookInfo.NextStarCount;
                }

                // 未获取变灰
                heroGrid.SetNameColor(handbookInfo.IsGetted);
                NguiUtil.SetGrey(heroGrid.gameObject, !handbookInfo.IsGetted);

                // The guide tag is attached only while a function guide runs and only to hero
                // config 1024. An existing GuideInfo is reused.
                if (GuideManager.Instance.isFuncGuideRuning && (handbookInfo.HeroConf.id == 1024))
                {
                    info = base.gameObject.GetComponent<GuideInfo>();
                    if (info == null)
                    {
                        info = gameObject.AddComponent<GuideInfo>();
                    }
                    info.id = 1001002;
                    info.transform = this.transform;
                }
            }
        }
    }

    private HeroHandbookInfo handbookInfo;

    private GameObject completeBarGO;
    private UILabel nameTxt;
    private UILabel processTxt;

    private UISlider processBar;
    private HeroGrid heroGrid;
    private GuideInfo info;
}
