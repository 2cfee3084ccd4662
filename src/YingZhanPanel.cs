/*
 * Shows a challenge popup whose one-second countdown closes it automatically. Start begins the
 * timer, loads a hero icon chosen from the challenge info's sex field and increments the popup
 * count. Zijian ticks the shared lefttime down. OnBgClick stops the timer and destroys the panel,
 * and the accept button calls it before opening the force-compare module.
 */
using UnityEngine;
public class YingZhanPanel : AppModule
{
    private UILabel m_who;
    private UIButton m_yingZhan;

    private UITexture m_compareIcon;

    /// <summary>
    /// The counter is static, so it counts across every popup instance, and no code here resets it.
    /// </summary>
    private static uint pinZhanCnt = 0;
    public static uint PinZhanCnt { get { return YingZhanPanel.pinZhanCnt; } }

    protected override void OnAwake()
    {
        this.m_yingZhan = this.transform.Find("YingZhan").GetComponent<UIButton>();
        this.m_compareIcon = this.transform.Find("CompareIcon").GetComponent<UITexture>();

        UIEventListener.Get(this.m_yingZhan.gameObject).onClick = this.YingZhan;
        UIEventListener.Get(this.transform.Find("close").gameObject).onClick = this.OnBgClick;

        this.transform.Find("initr").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("拼战");
        this.transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("应战");


    }

    void OnBgClick(GameObject obj)
    {
        // The timer is cleared before destruction, or Zijian would keep firing for a destroyed
        // panel.
        SetInterval.Clear(Zijian);
        GameObject.Destroy(this.gameObject);
    }

    void Start() {

        SetInterval.Start(Zijian, 1f, true);

        // A sex value of 1 picks hero config 2000; any other value picks 2001.
        TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(ConfigManager.Instance.heroConfMap[SingletonInstance<FightCompareManager>.Instance.StPinZhanInfo_SC.sex == 1 ? 2000 : 2001].actionResId), this.OnIconLoad);

        pinZhanCnt++;

        base.OnShow();

    }

    void YingZhan(GameObject go)
    {
        this.OnBgClick(null);

        ModuleManager.Show(ModuleEnum.UI_FORCE_COMPARE, null, true, false, true);
    }

    void OnIconLoad(Texture2D tex)
    {
        this.m_compareIcon.mainTexture = tex;
    }

    void Zijian()
    {
        if (SingletonInstance<FightCompareManager>.Instance.StPinZhanInfo_SC != null)
        {
            // lefttime lives in the manager's shared data, so the decrement persists after this
            // popup closes.
            SingletonInstance<FightCompareManager>.Instance.StPinZhanInfo_SC.lefttime--;
            if (SingletonInstance<FightCompareManager>.Instance.StPinZhanInfo_SC.lefttime == 0)
            {
                this.OnBgClick(null);
            }
        }
        else
        {
            this.OnBgClick(null); 
        }
    }
        
}
