/*
 * One defender slot in the defence view. Unlike the attack cell, it lets the local player take,
 * rearrange or leave the slot. RefreshData stores the room user and sets the title. For an empty
 * slot (charid 0) it shows the join placeholder only on the Ready date; for an occupied slot it
 * fills the player's data and buttons. The mask from room_state is set last. Which buttons appear
 * depends on whether the slot belongs to Global.ActorInfo.UserID and on FCDArea's date, and the
 * click handlers check the date again. Joining, leaving and refreshing go through FCDEmbattle.
 */
using UnityEngine;
using ProtoBuf;
using System.Collections.Generic;

public class FactionCombatDefenceCell : MonoBehaviour
{
    /// <summary>
    /// Same values as room_state: 0 hides Mask and 1 shows it. Any other value leaves Mask
    /// unchanged.
    /// </summary>
    public enum State
    {
        Normal = 0,
        Lose = 1,
    }

    int m_Position = 0;

    Transform Empty;
    Transform NotEmpty;

    UIButton BtnDefence;

    UIButton BtnReformation;
    UISprite SpReformation;
    UILabel LbReformation;

    UIButton BtnCancelDefence;
    UISprite SpCancelDefence;
    UILabel LbCancelDefence;

    UIButton BtnDetail;

    UILabel TitleName;
    UILabel PlayerName;
    UILabel PlayerLevel;
    UILabel PlayerPower;
    FactionEmbattleSkill SKILL;

    List<FactionEmbattleCharacter> CHARACTERS;

    GameObject Mask;

    ProtoMsg.stRoomUserInfo CurrentData;

    /// <summary>
    /// 1-based, set by FactionCombatDefence. RefreshData uses POSITION - 1 to index ScoreCell, so
    /// POSITION must be set first.
    /// </summary>
    public int POSITION
    {
        get
        {
            return this.m_Position;
        }
        set
        {
            this.m_Position = value;
        }
    }

    void Awake()
    {
        Empty = this.transform.Find("Empty");

        NotEmpty = this.transform.Find("NotEmpty");

        Mask = this.transform.Find("Mask").gameObject;
        // The join button sits under Empty, so it is reachable only while the placeholder is
        // visible. CheckEmpty allows that only on Ready.
        this.BtnDefence = this.transform.Find("Empty/BtnEmbattle").gameObject.GetComponent<UIButton>();
        EventDelegate.Add(this.BtnDefence.onClick, ClickDefence);

        this.BtnReformation = this.transform.Find("NotEmpty/btn1").gameObject.GetComponent<UIButton>();
        this.SpReformation = this.transform.Find("NotEmpty/btn1").gameObject.GetComponent<UISprite>();
        this.LbReformation = this.transform.Find("NotEmpty/btn1/Label").gameObject.GetComponent<UILabel>();
        EventDelegate.Add(this.BtnReformation.onClick, ClickReformation);

        this.BtnCancelDefence = this.transform.Find("NotEmpty/btn2").gameObject.GetComponent<UIButton>();
        this.SpCancelDefence = this.transform.Find("NotEmpty/btn2").gameObject.GetComponent<UISprite>();
        this.LbCancelDefence = this.transform.Find("NotEmpty/btn2/Label").gameObject.GetComponent<UILabel>();
        EventDelegate.Add(this.BtnCancelDefence.onClick, ClickCancelDefence);

        this.BtnDetail = this.transform.Find("NotEmpty/btn3").gameObject.GetComponent<UIButton>();
        EventDelegate.Add(this.BtnDetail.onClick, DetailOnClick);

        this.PlayerName = this.transform.Find("NotEmpty/DefenceInfo/PlayerName").gameObject.GetComponent<UILabel>();
        this.PlayerLevel = this.transform.Find("NotEmpty/DefenceInfo/PlayerLevel").gameObject.GetComponent<UILabel>();
        this.PlayerPower = this.transform.Find("NotEmpty/DefenceInfo/PlayerPower/Power").gameObject.GetComponent<UILabel>();

        this.TitleName = this.transform.Find("TitleName").gameObject.GetComponent<UILabel>();
        SKILL = this.transform.Find("NotEmpty/Skill").gameObject.AddComponent<FactionEmbattleSkill>();

        CHARACTERS = new List<FactionEmbattleCharacter>();
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character1").gameObject.AddComponent<FactionEmbattleCharacter>());
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character2").gameObject.AddComponent<FactionEmbattleCharacter>());
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character3").gameObject.AddComponent<FactionEmbattleCharacter>());
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character4").gameObject.AddComponent<FactionEmbattleCharacter>());
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character5").gameObject.AddComponent<FactionEmbattleCharacter>());
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character6").gameObject.AddComponent<FactionEmbattleCharacter>());
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character7").gameObject.AddComponent<FactionEmbattleCharacter>());
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character8").gameObject.AddComponent<FactionEmbattleCharacter>());
        CHARACTERS.Add(this.transform.Find("NotEmpty/Team/Character9").gameObject.AddComponent<FactionEmbattleCharacter>());
        // Character slots are numbered 1 to 9 to match the 1-based hero positions.
        for (int i = 0; i < CHARACTERS.Count; i++)
        {
            CHARACTERS[i].NUMBER = i + 1;
        }

        this.LbReformation.text = LanguageXml.GetLanguage("布 阵");
        this.LbCancelDefence.text = LanguageXml.GetLanguage("下 阵");
        this.transform.Find("NotEmpty/btn3/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("详细信息");
        this.transform.Find("NotEmpty/Skill/Title/SkillName").GetComponent<UILabel>().text = LanguageXml.GetLanguage("绝 杀");
        this.transform.Find("Empty/Ready").GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击此处备战");
    }


    void Start()
    {

    }


    public void Clear()
    {
    }

    public void RefreshData(ProtoMsg.stRoomUserInfo player)
    {
        this.CurrentData = player;

        // For POSITION 2 this reads ScoreCell[1]. The title is set whether or not the slot is
        // occupied.
        TitleName.text = POSITION + LanguageXml.GetLanguage("号防守: ") + SingletonInstance<FCDEmbattle>.Instance.RoomDataOnChoose.ScoreCell[POSITION - 1] + LanguageXml.GetLanguage("积分");
        // CheckEmpty must run before UpdateUI and CheckBtn, since only an occupied slot has a
        // charid to compare and a hero list to draw.
        if (CheckEmpty() == false)
        {
            UpdateUI();
            CheckBtn();
        }

        // Runs last and for empty slots too, so an empty lost slot is still masked.
        CheckMask();
    }

    void CheckBtn()
    {
        // The slot's owner gets the reformation and cancel buttons but no detail button. Other
        // players get only the detail button and a closed skill.
        if (Global.ActorInfo.UserID == this.CurrentData.charid)
        {
            this.BtnReformation.gameObject.SetActive(true);
            this.BtnCancelDefence.gameObject.SetActive(true);
            this.BtnDetail.gameObject.SetActive(false);
            // Ready ungreys the owner's buttons and opens the skill. Battle greys them and closes
            // the skill. Other dates leave them as they were.
            switch (SingletonInstance<FCDArea>.Instance.date)
            {
                case FCDArea.DATE.Ready:
                    this.SpReformation.Grey = false;
                    this.LbReformation.Grey = false;
                    this.SpCancelDefence.Grey = false;
                    this.LbCancelDefence.Grey = false;
                    this.SKILL.Open(true);
                    break;

                case FCDArea.DATE.Battle:
                    this.SpReformation.Grey = true;
                    this.LbReformation.Grey = true;
                    this.SpCancelDefence.Grey = true;
                    this.LbCancelDefence.Grey = true;
                    this.SKILL.Open(false);
                    break;

            }
        }
        else
        {
            this.BtnReformation.gameObject.SetActive(false);
            this.BtnCancelDefence.gameObject.SetActive(false);
            this.BtnDetail.gameObject.SetActive(true);
            this.SKILL.Open(false);
        }
    }

    void UpdateUI()
    {
        PlayerName.text = this.CurrentData.user_name;
        PlayerLevel.text = LanguageXml.GetLanguage("等级: ") + this.CurrentData.level.ToString();
        PlayerPower.text = this.CurrentData.ft.ToString();

        SKILL.Insert((int)this.CurrentData.reinf_skill);
        List<ProtoMsg.stHeroInfo> heros = CurrentData.hero_list;
        // All nine slots are reset with null before hero data is applied, so heroes from an
        // earlier player do not remain.
        for (int i = 0; i < CHARACTERS.Count; i++)
        {
            CHARACTERS[i].CheckData(null);
        }
        for (int i = 0; i < heros.Count; i++)
        {
            // pos 1 fills CHARACTERS[0]. Indexes failing the check are logged and skipped.
            int index = ((int)heros[i].pos - 1);
            if (index >= 0 && index <= 9)
            {
                CHARACTERS[index].CheckData(heros[i]);
            }
            else
            {

                Debug.LogError("Index error: " + index);
            }
        }
    }

    bool CheckEmpty()
    {
        if (this.CurrentData.charid == 0)
        {
            // An empty slot shows the join placeholder only on Ready. On Battle it shows neither
            // child, so nobody can join then.
            switch (SingletonInstance<FCDArea>.Instance.date)
            {
                case FCDArea.DATE.Ready:
                    Empty.gameObject.SetActive(true);
                    break;

                case FCDArea.DATE.Battle:
                    Empty.gameObject.SetActive(false);
                    break;
            }
            NotEmpty.gameObject.SetActive(false);
            return true;
        }
        else
        {
            Empty.gameObject.SetActive(false);
            NotEmpty.gameObject.SetActive(true);
            return false;
        }
    }

    void CheckMask()
    {
        switch ((State)this.CurrentData.room_state)
        {
            case State.Normal:
                Mask.SetActive(false);
                break;

            case State.Lose:
                Mask.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Reachable only from the Empty placeholder, so only for a slot whose charid is 0, on Ready.
    /// </summary>
    void ClickDefence()
    {
        SingletonInstance<FCDEmbattle>.Instance.RequestDefence(this);
    }

    void ClickCancelDefence()
    {
        // The date is checked again here because CheckBtn only greys this button on Battle.
        // Cancelling is sent only on Ready; Battle gets a popup.
        switch (SingletonInstance<FCDArea>.Instance.date)
        {
            case FCDArea.DATE.Ready:
                SingletonInstance<FCDEmbattle>.Instance.RequestDefenceCancel();
                break;

            case FCDArea.DATE.Battle:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗日无法取消防守"), 1.5f);
                break;
        }
    }

    /// <summary>
    /// Opens player info for the charid stored by the last RefreshData.
    /// </summary>
    void DetailOnClick()
    {
        ModuleManager.Show(ModuleEnum.UI_PLAYER_INFO, new PlayerData(this.CurrentData.charid, 0), false, false, true);
    }

    void ClickReformation()
    {
        // On Ready, opens the formation panel with the MENG_PAI type and calls
        // FCDEmbattle.RequestRefresh when the panel hides. On Battle, a popup refuses the change.
        switch (SingletonInstance<FCDArea>.Instance.date)
        {
            case FCDArea.DATE.Ready:
                FormationPanelData data = new FormationPanelData();
                data.type = FormationType.MENG_PAI;
                data.showBlood = true;
                data.CallOnHide(SingletonInstance<FCDEmbattle>.Instance.RequestRefresh);
                ModuleManager.Show(ModuleEnum.UI_FORMATION, data, false, false, true);
                break;

            case FCDArea.DATE.Battle:
                PopGetItem.ShowSimplePop(LanguageXml.GetLanguage("战斗日无法布阵"), 1.5f);
                break;
        }
    }




}
