/*
 * Shows the outcome of a combat-power comparison and then closes itself. OnAwake hides both
 * outcome pairs and sets the localized texts. Start reads result from FightCompareManager's
 * stPinZhanEnd_SC, shows the matching pair and loads the player's hero icon. A counter ticked once
 * per second then hides the panel about ten seconds later, unless the confirm button or the
 * background is clicked first.
 */
using ProtoBuf;
using UnityEngine;

/// <summary>
/// 战斗力比拼结果界面
/// </summary>
public class FightResult : AppModule
{
    private GameObject win;
    private GameObject fail;

    /// <summary>
    /// A second outcome pair with capitalised names. Start toggles it in step with win and fail, so
    /// both pairs always show the same outcome.
    /// </summary>
    private GameObject Win;
    private GameObject Fail;
    private UITexture me;
    private UIButton confirm;
    private int cnt;

    #region 基类
    protected override void OnAwake()
    {        
        fail = transform.Find("fail").gameObject;
        win = transform.Find("win").gameObject;

        Fail = transform.Find("Fail").gameObject;
        Win = transform.Find("Win").gameObject;
        me = transform.Find("me/meIcon").GetComponent<UITexture>();
        confirm = transform.Find("confirm").GetComponent<UIButton>();
        UIEventListener.Get(confirm.gameObject).onClick = OnClosePanel;
        UIEventListener.Get(transform.Find("bg").gameObject).onClick = OnClosePanel;
        win.SetActive(false);
        fail.SetActive(false);
        Win.SetActive(false);
        Fail.SetActive(false);

        transform.Find("fail").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("很遗憾！您在本次比拼中失败!");
        transform.Find("win").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("恭喜您在本次比拼中获得胜利！");
        transform.Find("UILabel_2").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励将通过邮件发送至您的邮箱，请注意查收！");
        transform.Find("UILabel_3").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("确认");
    }

    private void OnIconLoad(Texture2D tex)
    {
        me.mainTexture = tex;
    }

    public void Start()
    {
        // result false shows the failure objects and true shows the victory objects; in each
        // branch the other pair is hidden explicitly.
        if(!FightCompareManager.Instance.StPinZhanEnd_SC.result)
        {
            win.SetActive(false);
            fail.SetActive(true);

            Win.SetActive(false);
            Fail.SetActive(true);
        }
        else
        {
            win.SetActive(true);
            fail.SetActive(false);

            Win.SetActive(true);
            Fail.SetActive(false);
        }
        //暂时用这个异步加载
        TextureLoader.Load(AssetUtil.GetHeroNormalIconUrl(SingletonInstance<ConfigManager>.Instance.heroConfMap[Global.ActorHeroID].actionResId), this.OnIconLoad);
        // The first call runs at once, so cnt passes 10 on the eleventh call, about ten seconds
        // after Start, which then calls Hide.
        InvokeRepeating("Zijian", 0f, 1f);

    }
    
    private void Zijian()
    {
        cnt++;
        if (cnt > 10)
        {
            Hide();
        }
    }
    #endregion
}
