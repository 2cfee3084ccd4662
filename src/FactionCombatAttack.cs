/*
 * Attack view of one room on a chosen battlefield: it lists up to three defenders and offers
 * attack and reformation. OnShow fills the cells from FCDEmbattle's room data and greys the
 * buttons according to FCDArea's date and the field's state. Both click handlers check the same
 * date and field state themselves before acting. An attack asks for confirmation, then hands
 * StartPVE to FCDEmbattle.RequestAttack; StartPVE waits for a hero list update before starting the
 * battle. After a reformation the attack button stays disabled until HeroManager reports a
 * reloaded hero list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;

public class FactionCombatAttack : AppModule
{
    UILabel TitleName;

    List<FactionCombatAttackCell> CELLS;

    UIButton AttackBegin;
    UIButton Reformation;

    UISprite SpAttackBegin;
    UISprite SpReformation;

    UILabel LbAttackBegin;
    UILabel LbReformation;
    
    protected override void OnAwake()
    {
        CloseButton.AddCloseButton(this.transform, Hide);

        this.TitleName = this.transform.Find("Title/TitleName").gameObject.GetComponent<UILabel>();

        this.AttackBegin = this.transform.Find("Btn/AttackBegin").gameObject.GetComponent<UIButton>();
        this.SpAttackBegin = this.transform.Find("Btn/AttackBegin").gameObject.GetComponent<UISprite>();
        this.LbAttackBegin = this.transform.Find("Btn/AttackBegin/Label").gameObject.GetComponent<UILabel>();
        this.LbAttackBegin.text = LanguageXml.GetLanguage("开始进攻");
        EventDelegate.Add(this.AttackBegin.onClick, AttackBeginClick);

        this.Reformation = this.transform.Find("Btn/Reformation").gameObject.GetComponent<UIButton>();
        this.SpReformation = this.transform.Find("Btn/Reformation").gameObject.GetComponent<UISprite>();
        this.LbReformation = this.transform.Find("Btn/Reformation/Label").gameObject.GetComponent<UILabel>();
        this.LbReformation.text = LanguageXml.GetLanguage("布 阵");
        EventDelegate.Add(this.Reformation.onClick, ReformationClick);

        CELLS = new List<FactionCombatAttackCell>();
        CELLS.Add(this.transform.Find("Cell1").gameObject.AddComponent<FactionCombatAttackCell>());
        CELLS.Add(this.transform.Find("Cell2").gameObject.AddComponent<FactionCombatAttackCell>());
        CELLS.Add(this.transform.Find("Cell3").gameObject.AddComponent<FactionCombatAttackCell>());
        // Positions are 1-based, so Cell1 gets 1 and Cell3 gets 3. Each cell uses POSITION - 1 to
        // index the room's ScoreCell list.
        for (int i = 0; i < CELLS.Count; i++)
        {
            CELLS[i].POSITION = i + 1;
        }

        // Registers this view with FCDEmbattle once, when the module awakes.
        SingletonInstance<FCDEmbattle>.Instance.Init(this);
    }

    protected override void OnShow()
    {
        // Button state comes first from the current date. A date that is neither Ready nor Battle
        // leaves the previous grey state unchanged.
        CheckBtn();

        List<ProtoMsg.stRoomUserInfo> players = SingletonInstance<FCDEmbattle>.Instance.ROOMDATAS.user_list;
        // RefreshUI runs on every cell before any player data is applied.
        for (int i = 0; i < CELLS.Count; i++)
        {
            CELLS[i].RefreshUI();
        }

        for (int i = 0; i < players.Count; i++)
        {
            ProtoMsg.stRoomUserInfo player = players[i];
            // Server positions are 1-based, so a player with pos 2 fills CELLS[1]. A position
            // failing the check is logged and skipped.
            int index = ((int)player.pos - 1);
            if (index >= 0 && index <= 3)
            {
                CELLS[index].RefreshData(player);
            }
            else
            {
                Debug.LogError("Index error: " + index);
            }
        }

        // The title comes from the room chosen in FCDEmbattle, not from the user list.
        TitleName.text = SingletonInstance<FCDEmbattle>.Instance.RoomDataOnChoose.RoomName;
    }

    protected override void OnHide()
    {
        HeroManager.RemoveEventListener("update", onUpdateHeroList);
    }

    void CheckBtn()
    {
        switch (SingletonInstance<FCDArea>.Instance.date)
        {
            case FCDArea.DATE.Ready:
                this.SpAttackBegin.Grey = true;
                this.SpReformation.Grey = true;
                this.LbAttackBegin.Grey = true;
                this.LbReformation.Grey = true;
                break;

            case FCDArea.DATE.Battle:
                CheckDestroy();
                break;
        }


    }

    /// <summary>
    /// Only reached on Battle. A field in state Star0 greys both buttons; any other state ungreys
    /// them.
    /// </summary>
    void CheckDestroy()
    {
        FactionCombatField.STATE result = (FactionCombatField.STATE)SingletonInstance<FCDEmbattle>.Instance.FieldDataOnChoose.state;
        switch (result)
        {
            case FactionCombatField.STATE.Star0:
                this.SpAttackBegin.Grey = true;
                this.LbAttackBegin.Grey = true;
                this.SpReformation.Grey = true;
                this.LbReformation.Grey = true;
                break;

            default:
                this.SpAttackBegin.Grey = false;
                this.LbAttackBegin.Grey = false;
                this.SpReformation.Grey = false;
                this.LbReformation.Grey = false;
                break;
        }
    }


    public void AttackBeginClick()
    {
        switch (SingletonInstance<FCDArea>.Instance.date)
        {
            // On Ready a short popup is shown. On Battle a Star0 field is refused with a popup,
            // and any other field asks for confirmation first.
            case FCDArea.DATE.Ready:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("准备日阶段无法进攻"), 1.5f);
                break;

            case FCDArea.DATE.Battle:
                FactionCombatField.STATE result = (FactionCombatField.STATE)SingletonInstance<FCDEmbattle>.Instance.FieldDataOnChoose.state;
                switch (result)
                {
                    case FactionCombatField.STATE.Star0:
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该战场已被完全摧毁，请您前往其他战场"), 1.5f);
                        break;

                    default:
                        // Nothing is sent unless the player confirms. StartPVE is handed to
                        // RequestAttack rather than called here.
                        Alert.Show(LanguageXml.GetLanguage("确定进攻此战场？进入此战场则无法再进攻其他战场"), delegate
                        {
                            SingletonInstance<FCDEmbattle>.Instance.RequestAttack(StartPVE);
                        },null);
                        break;
                }
                break;
        }
    }

    public void ReformationClick()
    {
        switch (SingletonInstance<FCDArea>.Instance.date)
        {
            case FCDArea.DATE.Ready:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("准备日阶段无法布阵"), 1.5f);
                break;

            case FCDArea.DATE.Battle:
                FactionCombatField.STATE result = (FactionCombatField.STATE)SingletonInstance<FCDEmbattle>.Instance.FieldDataOnChoose.state;
                switch (result)
                {
                    case FactionCombatField.STATE.Star0:
                        PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("该战场已被完全摧毁，请您前往其他战场"), 1.5f);
                        break;

                    default:
                        FormationPanelData data = new FormationPanelData();
                        // Uses the FU_BEN formation type. When the panel closes, CheckNewFormation
                        // blocks attacking until the hero list is reloaded.
                        data.type = FormationType.FU_BEN;
                        data.showBlood = true;
                        data.CallOnHide(CheckNewFormation);
                        ModuleManager.Show(ModuleEnum.UI_FORMATION, data, false, false, true);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Disables the attack button's collider and greys it, then clears and reloads the hero list.
    /// With NewFormationOK, this keeps an attack from starting until HeroManager raises "update"
    /// with the reloaded list.
    /// </summary>
    void CheckNewFormation()
    {
        this.AttackBegin.collider.enabled = false;
        this.SpAttackBegin.Grey = true;
        this.LbAttackBegin.Grey = true;

        HeroManager.Clear();
        HeroManager.UpdateList();
        HeroManager.AddEventListener("update", NewFormationOK);
    }

    /// <summary>
    /// Restores the attack button and removes itself, so later hero updates do not touch this view.
    /// </summary>
    void NewFormationOK(BaseEvent be)
    {
        this.AttackBegin.collider.enabled = true;
        this.SpAttackBegin.Grey = false;
        this.LbAttackBegin.Grey = false;
        HeroManager.RemoveEventListener("update", NewFormationOK);
    }

    /// <summary>
    /// The battle starts only after the hero list is refreshed; onUpdateHeroList removes itself on
    /// the first update, or is removed at OnHide.
    /// </summary>
    void StartPVE()
    {
        HeroManager.AddEventListener("update", onUpdateHeroList);
        HeroManager.UpdateList();
    }

    /// <summary>
    /// Removes itself first, so each StartPVE starts the battle once even if more updates follow.
    /// </summary>
    void onUpdateHeroList(BaseEvent obj)
    {        
        HeroManager.RemoveEventListener("update", onUpdateHeroList);
        AIGroupInfo group1 = SingletonInstance<FCDEmbattle>.Instance.GetSelfGroup();
        AIGroupInfo group2 = SingletonInstance<FCDEmbattle>.Instance.GetEnemyGroup();
        
        // The self group comes first and the enemy group second; 999998 and 18 are passed through
        // as given.
        BattleAIManager.StartContinueBattle(group1, group2, 999998, 18);
    }
}
