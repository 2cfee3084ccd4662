/*
 * One defender slot in the attack view, shown read-only. RefreshData stores the room user and
 * builds the title from POSITION and the chosen room's score list. It then sets the defeat mask
 * from room_state. Finally it shows either the empty placeholder (charid 0) or the player's name,
 * level, power, skill and heroes. The detail button opens player info for the stored charid.
 * POSITION must be set before RefreshData, since it indexes ScoreCell.
 */
using System;
using ProtoBuf;
using UnityEngine;
using System.Collections.Generic;

public class FactionCombatAttackCell : MonoBehaviour 
{
    public enum BattleResult
    {
        None = 0,
        Win,
        Lose
    }

    /// <summary>
    /// Matches room_state: 0 shows the slot normally and 1 covers it with Mask. Any other value
    /// leaves the mask as it was.
    /// </summary>
    public enum State
    {
        Normal = 0,
        Lose = 1,
    }

	int m_Position = 0;

    Transform Empty;
    Transform NotEmpty;
    Transform Mask;

    UIButton BtnDefence;

    UILabel TitleName;
    UILabel PlayerName;
    UILabel PlayerLevel;
    UILabel PlayerPower;

    UIButton BtnDetail;

    FactionEmbattleSkill SKILL;

    List<FactionEmbattleCharacter> CHARACTERS;

    ProtoMsg.stRoomUserInfo CurrentData;

    /// <summary>
    /// 1-based slot number, set by the parent view; it is 0 until then.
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

        Mask = this.transform.Find("Mask");
        this.TitleName = this.transform.Find("TitleName").gameObject.GetComponent<UILabel>();

        this.PlayerName = this.transform.Find("NotEmpty/DefenceInfo/PlayerName").gameObject.GetComponent<UILabel>();
        this.PlayerLevel = this.transform.Find("NotEmpty/DefenceInfo/PlayerLevel").gameObject.GetComponent<UILabel>();
        this.PlayerPower = this.transform.Find("NotEmpty/DefenceInfo/PlayerPower/Power").gameObject.GetComponent<UILabel>();

        this.BtnDetail = this.transform.Find("NotEmpty/btn3").gameObject.GetComponent<UIButton>();
        EventDelegate.Add(this.BtnDetail.onClick, DetailOnClick);
        
        SKILL = this.transform.Find("NotEmpty/Skill").gameObject.AddComponent<FactionEmbattleSkill>();

        // Nine character slots in child order, from Character1 at index 0 to Character9 at index
        // 8.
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

        this.transform.Find("NotEmpty/Skill/Title/SkillName").GetComponent<UILabel>().text = LanguageXml.GetLanguage("绝 杀");
        this.transform.Find("NotEmpty/btn3/Label").GetComponent<UILabel>().text = LanguageXml.GetLanguage("详细信息"); 
    }

	void Start () 
    {

	}

    public void RefreshUI()
    {
    }

    public void RefreshData(ProtoMsg.stRoomUserInfo player)
    {
        this.CurrentData = player;

        // POSITION 1 reads ScoreCell[0]. The score is shown even when the slot is empty.
        TitleName.text = POSITION + LanguageXml.GetLanguage("号防守: ") + SingletonInstance<FCDEmbattle>.Instance.RoomDataOnChoose.ScoreCell[POSITION - 1] + LanguageXml.GetLanguage("积分");
        
        // The mask is set before the empty check, so an empty slot still gets its mask from
        // room_state.
        CheckMask();
        if (CheckEmpty() == false)
        {
            UpdateUI();
        }
    }

    bool CheckEmpty()
    {
        // charid 0 marks a slot with no defender; then only the Empty child is shown.
        if (this.CurrentData.charid == 0)
        {
            Empty.gameObject.SetActive(true);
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

    void UpdateUI()
    {
        PlayerName.text = this.CurrentData.user_name;
        PlayerLevel.text = LanguageXml.GetLanguage("等级: ") + this.CurrentData.level.ToString();
        PlayerPower.text = this.CurrentData.ft.ToString();

        SKILL.Insert((int)this.CurrentData.reinf_skill);
        List<ProtoMsg.stHeroInfo> heros = CurrentData.hero_list;
        // Every character slot is cleared with null first, so slots absent from hero_list do not
        // keep an earlier player's heroes.
        for (int i = 0; i < CHARACTERS.Count; i++)
        {
            CHARACTERS[i].CheckData(null);
        }
        for (int i = 0; i < heros.Count; i++)
        {
            // Hero positions are 1-based, so pos 1 fills CHARACTERS[0]. Indexes failing the check
            // are logged and skipped.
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

    void CheckMask()
    {
        switch ((State)this.CurrentData.room_state)
        {
            case State.Normal:
                Mask.gameObject.SetActive(false);
                break;

            case State.Lose:
                Mask.gameObject.SetActive(true);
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
}
