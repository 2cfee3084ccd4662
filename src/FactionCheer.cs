/*
 * Drives a guild-battle matchup panel. The constructor caches the child widgets under the given
 * transform by fixed paths and hides the panel, and Show later activates it and fills both guild
 * slots from a stRetGuildBattle_SC message. Show decides which side of the message is the player's
 * guild, hides the opponent block when there is no opponent, and maps round and state numbers to
 * localized labels. UpdateCheerButton switches the cheer button between its used and available
 * looks, and Hide only deactivates the panel.
 */
using UnityEngine;
using ProtoMsg;

public class FactionCheer
{
    private UITexture myLogo;
    private UILabel myName;
    private UILabel myLevel;

    private UITexture enemyLogo;
    private UILabel enemyName;
    private UILabel enemyLevel;

    private UILabel count;
    private UILabel type;

    private Transform cheerTrans;
    private Transform cheer;

    private Transform enemyFaction;

    //遁空的精灵
    private UISprite sprite_Lunkong;

    /// <summary>
    /// Every widget path is relative to ts, so the prefab must keep these child names or the
    /// lookups come back empty.
    /// </summary>
    public FactionCheer(Transform ts)
    {
        this.cheerTrans = ts;

        cheerTrans.gameObject.SetActive(false);

        myLogo = CommonUtil.GetComponent<UITexture>(ts, "MyFaction/Sprite_icon");
        myName = CommonUtil.GetComponent<UILabel>(ts, "MyFaction/UILabel_Name");
        myLevel = CommonUtil.GetComponent<UILabel>(ts, "MyFaction/UILabel_lv");

        enemyLogo = CommonUtil.GetComponent<UITexture>(ts, "EnemyFaction/Sprite_icon");
        enemyName = CommonUtil.GetComponent<UILabel>(ts, "EnemyFaction/UILabel_Name");
        enemyLevel = CommonUtil.GetComponent<UILabel>(ts, "EnemyFaction/UILabel_lv");

        count = CommonUtil.GetComponent<UILabel>(ts, "labelInfo/UILabel_Count");
        type = CommonUtil.GetComponent<UILabel>(ts, "labelInfo/UILabel_type");

        cheer = ts.Find("button_cheer");

        enemyFaction = ts.Find("EnemyFaction");

        sprite_Lunkong = CommonUtil.GetComponent<UISprite>(ts, "Sprite-Enemylunkong");
        sprite_Lunkong.enabled = false;
    }

    public void Show(stRetGuildBattle_SC mgr)
    {
        cheerTrans.gameObject.SetActive(true);
        sprite_Lunkong.enabled = false;
        enemyFaction.gameObject.SetActive(true);

        // Only a match on rhs_name puts rhs in the player's slots; any other name, even one
        // matching neither side, shows lhs as the player's guild. Example: GuildName "A" and
        // rhs_name "A" put rhs on the left.
        if (Global.ActorInfo.GuildName == mgr.rhs_name)
        {
            GangLogo.DrawLogoWithTexture(myLogo, mgr.rhs_logo, 0.7f);
            myName.text = mgr.rhs_name;
            myLevel.text = "Lv:" + mgr.rhs_lev.ToString();

            GangLogo.DrawLogoWithTexture(enemyLogo, mgr.lhs_logo, 0.7f);
            enemyName.text = mgr.lhs_name;
            enemyLevel.text = "Lv:" + mgr.lhs_lev.ToString();

            //出现遁空
            if (mgr.lhs_name == string.Empty)
            {
                // Show resets the bye sprite and the opponent block on each call, so a later
                // non-bye match shows the opponent again.
                sprite_Lunkong.enabled = true;
                enemyFaction.gameObject.SetActive(false);
            }
        }
        else
        {
            GangLogo.DrawLogoWithTexture(enemyLogo, mgr.rhs_logo, 0.7f);
            enemyName.text = mgr.rhs_name;
            enemyLevel.text = "Lv:" + mgr.rhs_lev.ToString();

            GangLogo.DrawLogoWithTexture(myLogo, mgr.lhs_logo, 0.7f);
            myName.text = mgr.lhs_name;
            myLevel.text = "Lv:" + mgr.lhs_lev.ToString();

            //出现遁空
            if (mgr.rhs_name == string.Empty)
            {
                // An empty rhs_name here means the player's guild has no opponent this round.
                sprite_Lunkong.enabled = true;
                enemyFaction.gameObject.SetActive(false);
            }
        }

        // A round other than 1 or 2 leaves whatever text the previous Show wrote.
        if (mgr.round == 1)
        {
            count.text = LanguageXml.GetLanguage("( 第一轮 )");
        }
        else if (mgr.round == 2)
        {
            count.text = LanguageXml.GetLanguage("( 第二轮 )");
        }

        // Likewise, states 1, 2 and 3 each pick a stage label, and any other value keeps the old
        // one.
        if (mgr.state == 1)
        {
            type.text = LanguageXml.GetLanguage("预选赛");
        }
        else if (mgr.state == 2)
        {
            type.text = LanguageXml.GetLanguage("复赛");
        }
        else if (mgr.state == 3)
        {
            type.text = LanguageXml.GetLanguage("决赛");
        }
    }

    /// <summary>
    /// Labels and logos keep their contents until the next Show overwrites them.
    /// </summary>
    public void Hide()
    {
        cheerTrans.gameObject.SetActive(false);
    }

    /// <summary>
    /// The parameter hides the type label field, so this method never changes that label. A value
    /// of 1 greys the button and disables its collider so clicks stop; any other value restores
    /// both.
    /// </summary>
    public void UpdateCheerButton(uint type)
    {
        if (type == 1)
        {
            NguiUtil.SetGrey(cheer.gameObject, true); 
            cheer.collider.enabled = false;
            cheer.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("已助威");
        }
        else
        {
            NguiUtil.SetGrey(cheer.gameObject, false);
            cheer.collider.enabled = true;
            cheer.GetComponentInChildren<UILabel>().text = LanguageXml.GetLanguage("助 威");
        }
    }
}
