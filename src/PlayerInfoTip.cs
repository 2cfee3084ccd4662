/*
 * Popup listing the player hero's combat stats. OnAwake caches eleven labels under bg/GameObject
 * and closes the module when bg is clicked. OnShow raises the panel to the top depth, subscribes
 * to HeroManager's update event and asks for a refresh. OnHeroUpdate then unsubscribes and fills
 * the labels on the next frame from Global.ActorHeroInfo.
 */
using UnityEngine;

public class PlayerInfoTip : AppModule
{
    private static Object res;

    private UILabel _BloodCurrentTxt;

    private UILabel _AtkTxt;

    private UILabel _MagicAtkTxt;

    private UILabel _DefTxt;

    private UILabel _MagicDefTxt;

    private UILabel _CriticalTxt;

    private UILabel _CriticalReduceTxt;

    private UILabel _VampireTxt;

    private UILabel _CriticalAddTxt;

    private UILabel _DodgeTxt;

    private UILabel _HitTxt;


    protected override void OnAwake()
    {
        base.OnAwake();

        // Any click on the background closes the tip through ModuleManager.Hide.
        UIEventListener.Get(transform.Find("bg").gameObject).onClick = OnTipHide;

        // Paths are relative to this transform, and all eleven must exist, since OnHeroUpdate
        // writes to each label without null checks.
        this._BloodCurrentTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/BloodCurrentTxt");
        this._AtkTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/AtkTxt");
        this._MagicAtkTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/MagicAtkTxt");
        this._DefTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/DefTxt");
        this._MagicDefTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/MagicDefTxt");
        this._CriticalTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/CriticalTxt");
        this._CriticalReduceTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/CriticalReduceTxt");
        this._VampireTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/VampireTxt");
        this._CriticalAddTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/CriticalAddTxt");
        this._DodgeTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/DodgeTxt");
        this._HitTxt = CommonUtil.GetComponent<UILabel>(this.transform, "bg/GameObject/HitTxt");
    }

    private void OnTipHide(GameObject obj)
    {
        ModuleManager.Hide(ModuleEnum.UI_PLAYER_TIP);
    }
    

    protected override void OnShow()
    {
        base.OnShow();

        UIPanel panel = this.gameObject.GetComponent<UIPanel>();
        panel.depth = ModuleManager.TopDepth;

        // Subscribing before UpdateList lets the handler catch an update even if one is raised
        // during that call.
        HeroManager.AddEventListener("update", OnHeroUpdate);
        HeroManager.UpdateList();
    }

    private void OnHeroUpdate(BaseEvent e)
    {
        // Removing the listener first makes the handler run once per show, and the next OnShow
        // adds it again.
        HeroManager.RemoveEventListener("update", OnHeroUpdate);
        // The label writes are deferred one frame; if ActorHeroInfo is still null then, the labels
        // keep their previous text.
        Main.RunInNextFrame(() =>
        {
            if (Global.ActorHeroInfo != null)
            {
                // Each text is a caption looked up through LanguageXml, followed by the value. The
                // hero record has no crit resist, vampire, dodge or hit, so those show the caption alone.
                this._BloodCurrentTxt.text = LanguageXml.GetLanguage("生命：") + Global.ActorHeroInfo.BloodCurrentOf;
                this._AtkTxt.text = LanguageXml.GetLanguage("物攻：") + Global.ActorHeroInfo.AtkOf;
                this._MagicAtkTxt.text = LanguageXml.GetLanguage("特攻：") + Global.ActorHeroInfo.MagicAtkOf;
                this._DefTxt.text = LanguageXml.GetLanguage("物防：") + Global.ActorHeroInfo.DefOf;
                this._MagicDefTxt.text = LanguageXml.GetLanguage("特防：") + Global.ActorHeroInfo.MagicDefOf;
                this._CriticalTxt.text = LanguageXml.GetLanguage("暴击：") + Global.ActorHeroInfo.CriticalOf;
                this._CriticalReduceTxt.text = LanguageXml.GetLanguage("防爆：");
                this._VampireTxt.text = LanguageXml.GetLanguage("吸血：");
                this._CriticalAddTxt.text = LanguageXml.GetLanguage("暴击加成：") + Global.ActorHeroInfo.CriticalAddOf;
                this._DodgeTxt.text = LanguageXml.GetLanguage("闪避：");
                this._HitTxt.text = LanguageXml.GetLanguage("命中：");
                return;
            }
        });
    }
}
