/*
 * Loads a hero page prefab by name and moves it on or off screen. The load callback runs OnAwake,
 * Show and SetInfo in that order, so subclasses can find child objects before they fill them.
 */
using UnityEngine;

public class BaseHeroPage
{
    protected Transform transform;
    protected GameObject gameObject { get { return transform.gameObject; } }
    public HeroInfo currentInfo;
    HeroPanel.HeroPageIndex type;
    bool isOnShow = false;

    public BaseHeroPage()
    {

    }

    public HeroPanel.HeroPageIndex Type
    {
        get { return type; }
    }

    public void Init(HeroPanel.HeroPageIndex index, Transform parent, HeroInfo info)
    {
        type = index;
        currentInfo = info;
        LoadingAlert.ShowAlarm(string.Empty, false);
        // Loading is asynchronous and transform stays null until this callback runs, which is why
        // Hide checks for null.
        Main.Instance.StartLoad("UI_HERO_" + index, delegate(GameObject go, string str)
        {
            transform = go.transform;
            transform.parent = parent;
            OnAwake();
            Show();
            SetInfo(currentInfo);
            LoadingAlert.HideAlarm();
        });
    }

    public virtual void Hide()
    {
        if (transform != null)
        {
            transform.localPosition = new Vector3(-10000, 0, 0);
        }
    }

    public void Show()
    {
        // isOnShow is set only by base OnShow, so an override that skips base.OnShow() would
        // re-run OnShow on every Show.
        if (!isOnShow)
        {
            OnShow();
        }

        transform.localPosition = Vector3.zero;
    }

    public virtual void OnAwake()
    {

    }

    public virtual void OnShow()
    {
        isOnShow = true;
    }

    public virtual void OnHide()
    {
        isOnShow = false;
    }

    public virtual void SetInfo(HeroInfo info)
    {
        currentInfo = info;
    }
}
