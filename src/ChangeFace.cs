/*
 * Drives the hero disguise button and its cooldown timer. The constructor hides both objects,
 * wires the click and subscribes to the manager's UPDATE_CHANGE_FACE event. The first Show only
 * sends a request, and the button appears when the update event arrives. Later Show calls refresh
 * the labels directly. The event handler reads the cooldown from Global.ActorInfo and runs a
 * one-second ticker until it reaches zero. Hide stops the ticker and removes the subscription.
 */
using UnityEngine;

public class ChangeFace
{
    /// <summary>
    /// Seconds left on the disguise cooldown, copied from ChangeFaceCd on each update event. The
    /// ticker only starts when this is above zero and stops at zero, so the unsigned decrement does
    /// not wrap.
    /// </summary>
    private uint cdTime = 0;
    private int heroId;
    /// <summary>
    /// Stays false until the first Show. It decides between asking the server for state and
    /// refreshing from the cached state.
    /// </summary>
    private bool isFirst = false;

    private bool isResize; // 改变大小

    /// <summary>
    /// The button uses oldPos when the shown hero is the current disguise, and newPos otherwise.
    /// </summary>
    private Vector3 oldPos;
    private Vector3 newPos;

    private UILabel timeTxt;
    private UILabel nameTxt;

    private GameObject changeFaceBtn;
    private GameObject timeSprite;

    /// <summary>
    /// Each object must have the named children (nameTxt, timeTxt, Label), or the Find chains
    /// throw. Both objects stay hidden until the first update event.
    /// </summary>
    public ChangeFace(GameObject changeFaceBtn, GameObject timeSprite, Vector3 oldPos, Vector3 newPos, bool isResize = false)
    {
        this.changeFaceBtn = changeFaceBtn;
        this.timeSprite = timeSprite;
        this.isResize = isResize;

        changeFaceBtn.SetActive(false);
        timeSprite.SetActive(false);

        this.oldPos = oldPos;
        this.newPos = newPos;

        nameTxt = changeFaceBtn.transform.Find("nameTxt").gameObject.GetComponent<UILabel>();
        timeTxt = timeSprite.transform.Find("timeTxt").gameObject.GetComponent<UILabel>();
        isFirst = false;
        timeSprite.transform.Find("Label").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("易容效果：");

        UIEventListener.Get(changeFaceBtn).onClick = OnChangeFace;
        HeroHandbookManager.Instance.AddEventListener(HeroHandbookManager.UPDATE_CHANGE_FACE, OnUpdateChangeFace);
    }

    public void Show(int heroId)
    {
        this.heroId = heroId;
        if (isFirst)
        {
            UpdateInfo();
        }
        else
        {
            isFirst = true;
            // Both arguments are zero here. The reply comes back as UPDATE_CHANGE_FACE, and
            // OnUpdateChangeFace then shows the button.
            HeroHandbookManager.Instance.ReqChangeHeroFace(0, 0);
        }
    }

    public void Hide()
    {
        SetInterval.Clear(OnUpdateTime);
        HeroHandbookManager.Instance.RemoveEventListener(HeroHandbookManager.UPDATE_CHANGE_FACE, OnUpdateChangeFace);
    }

    /// <summary>
    /// There are three cases. If the hero is the active disguise, it sends type 2 while the face is
    /// hidden and type 3 while it is shown. If the hero is the player's own hero, it only shows a
    /// popup. Otherwise it needs item 590000: with none it opens the store, and with some it asks
    /// for confirmation first.
    /// </summary>
    private void OnChangeFace(GameObject go)
    {
        if (Global.ActorInfo.HeroChangeFaceId == heroId)
        {
            HeroHandbookManager.Instance.ReqChangeHeroFace(heroId, !Global.ActorInfo.IsShowFace ? 2u : 3u);
        }
        else if (heroId == Global.ActorHeroID)
        {
            PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("不能易容成主角！"), 1.5f);
        }
        else
        {
            int num = ItemManager.GetItemCnt(590000);
            if (num == 0)
            {
                ModuleManager.Show(ModuleEnum.UI_Store_Buy, SingletonInstance<ConfigManager>.Instance.getStoreItemInfoById(590000));
            }
            else
            {
                // The remaining item count is appended to the prompt. Confirming sends the type-1
                // request.
                Alert.Show(LanguageXml.GetLanguage("消耗1个易容卡，且之前的易容效果将会消失，是否确定易容？\n当前易容卡剩余：") + num, ReqChangeHeroFace);
            }
        }
    }

    private void ReqChangeHeroFace()
    {
        HeroHandbookManager.Instance.ReqChangeHeroFace(heroId, 1);
    }

    private void UpdateInfo()
    {
        if (Global.ActorInfo.HeroChangeFaceId == heroId)
        {
            nameTxt.text = !Global.ActorInfo.IsShowFace ? LanguageXml.GetLanguage("隐藏易容") : LanguageXml.GetLanguage("恢复易容");
            timeSprite.SetActive(true);
        }
        else
        {
            nameTxt.text = LanguageXml.GetLanguage("易容");
            timeSprite.SetActive(false);
        }
        // For example, when heroId equals HeroChangeFaceId the button goes to oldPos and the timer
        // sprite is shown.
        changeFaceBtn.transform.localPosition = Global.ActorInfo.HeroChangeFaceId != heroId ? newPos : oldPos;
    }

    private void OnUpdateChangeFace(BaseEvent be)
    {
        // The old ticker is cleared first so that repeated events never run two tickers at once.
        SetInterval.Clear(OnUpdateTime);
        cdTime = Global.ActorInfo.ChangeFaceCd;
        // The button is set to newPos here, and UpdateInfo may then move it to oldPos.
        changeFaceBtn.transform.localPosition = newPos;
        if (cdTime > 0)
        {
            SetInterval.Start(OnUpdateTime, 1.0f, true);
        }
        changeFaceBtn.SetActive(true);
        UpdateInfo();
    }

    /// <summary>
    /// Runs once a second. For example, with cdTime 3 the first two ticks update the text and the
    /// third hides the timer and stops.
    /// </summary>
    private void OnUpdateTime()
    {
        cdTime--;
        if (cdTime == 0)
        {
            timeSprite.SetActive(false);
            SetInterval.Clear(OnUpdateTime);
            if (isResize)
            {
                changeFaceBtn.transform.localPosition = newPos;
            }
        }
        else
        {
            // The text is formatted from Global.ActorInfo.ChangeFaceCd, not from the local cdTime.
            timeTxt.text = StringUtil.WatchFormat(Global.ActorInfo.ChangeFaceCd, true);
        }
    }
}
