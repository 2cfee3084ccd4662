/*
 * Test panel for stepping through an AI battle. OnAwake finds its buttons and label by name across
 * the whole scene and attaches click handlers. The start button begins a battle. The next-action
 * button pulls one action from BattleAIManager and writes its formatted text to the label.
 * GetBattleInfoToString turns an action into a string based on its numeric ActionType. Skill
 * button 1 calls Escape, and buttons 2 and 3 do nothing.
 */
using UnityEngine;

public class BattleAITestModule : AppModule
{
    private UIButton _startFightBtn;
    private UIButton _nextActionBnt;
    private UIButton _skillBtn1;
    private UIButton _skillBtn2; 
    private UIButton _skillBtn3;

    private UILabel _battleInfoLabel;

    private BattleActionInfo _battleActionInfo;

    protected override void OnAwake()
    {
        // GameObject.Find returns null when no active object has that name, and GetComponent would
        // then throw NullReferenceException.
        GameObject go = GameObject.Find("startFightBtn");
        _startFightBtn = go.GetComponent<UIButton>();
        go = GameObject.Find("nextActionBtn");
        _nextActionBnt = go.GetComponent<UIButton>();
        go = GameObject.Find("skillBtn1");
        _skillBtn1 = go.GetComponent<UIButton>();
        go = GameObject.Find("skillBtn2");
        _skillBtn2 = go.GetComponent<UIButton>();
        go = GameObject.Find("skillBtn3");
        _skillBtn3 = go.GetComponent<UIButton>();

        go = GameObject.Find("BattleIntoLabel");
        _battleInfoLabel = go.GetComponent<UILabel>();

        // EventDelegate.Add adds the handler to the button's NGUI onClick list.
        EventDelegate.Add(_startFightBtn.onClick, OnStartBtnClick);
        EventDelegate.Add(_nextActionBnt.onClick, OnNextActionBtnClick);

        EventDelegate.Add(_skillBtn1.onClick, OnSkillBtn1Click);
        EventDelegate.Add(_skillBtn2.onClick, OnSkillBtn2Click);
        EventDelegate.Add(_skillBtn3.onClick, OnSkillBtn3Click);
    }



    private void OnStartBtnClick()
    {
        _battleInfoLabel.text = "StartFight, GoodLuck!";
        // Starts the battle with fixed arguments after updating the label.
        BattleAIManager.BattleStart(10001, 1, null);
    }

    

	private void OnNextActionBtnClick(){
		// A null action leaves the label showing the previous text, but the field still becomes
		// null.
		_battleActionInfo = BattleAIManager.GetBattleNextAction(null);
		if (_battleActionInfo != null)
		{
			string battleinfo = GetBattleInfoToString(_battleActionInfo);
			_battleInfoLabel.text = battleinfo;
		}
	}

	private string GetBattleInfoToString(BattleActionInfo battleActionInfo)
	{
		// Every branch appends to this header except End, which replaces it. Example: Round 3,
		// type 7, one cure with change 120 and current 800 gives "Round:
		// 3////====ActionType:7RoundCure: 1/120  / BloodCurrent 800/".
		string info = "Round: " + battleActionInfo.Round + "////====ActionType:" + battleActionInfo.ActionType;
        // ActionType values are compared as integer literals, and the inline comments name them.
        if (battleActionInfo.ActionType == /*ActionType.HeroComingIn*/1)
        {
            // Writes the hero count, then "ID,Index/" for each arriving hero.
            info += "HeroComingIn:  HeroNum:" + battleActionInfo.ComeInFirstList.Count.ToString() + "/";
            foreach (BattleHeroInfo heroInfo in battleActionInfo.ComeInFirstList)
            {
                info += "HeroInfo:" + heroInfo.HeroID.ToString() + "," + heroInfo.Index.ToString() + "/";
            }

        }
        else if (battleActionInfo.ActionType == /*ActionType.BuffAttack*/2)
        {
            info = info + "buffAttack:  ";
            foreach (BattleBuffAttackInfo buffAttackInfo in battleActionInfo.BuffAttackList)
            {
                // Writes each buffing hero's ID and team, followed by the ID of every buff it
                // applied.
                info = info + "heroInfo:heroId: " + buffAttackInfo.HeroInfo.HeroID.ToString() + " teamId:" + buffAttackInfo.HeroInfo.TeamID.ToString();
                foreach (BattleSingleBuffAttackInfo singleBuffAttackInfo in buffAttackInfo.AttackList)
                {
                    info = info + " buffID:" + singleBuffAttackInfo.BuffID.ToString() + "/";
                }
            }
        }
        else if (battleActionInfo.ActionType == /*ActionType.BuffSync*/3)
        {
            info = info + "buffSync:  ";
            foreach (BattleBuffSyncInfo buffSyncInfo in battleActionInfo.BuffSyncList)
            {
                // Writes each sync entry's buff count, then its buff IDs separated by slashes.
                info = info + "BuffNum:" + buffSyncInfo.BuffList.Count.ToString() + "  /buffID:";
                foreach (int buffID in buffSyncInfo.BuffList)
                {
                    info = info + buffID.ToString() + "/";
                }
            }
        }
        else if (battleActionInfo.ActionType == /*ActionType.PassiveSkill*/4)
        {
            info = info + "PassiveSkillQueue: ";
            foreach (BattleCastSkillInfo castSkillInfo in battleActionInfo.PassiveSkillList)
            {
                // Writes the skill ID, caster and target count for each queued passive skill.
                info = info + castSkillInfo.SkillID.ToString() + "/ heroId:" + castSkillInfo.HeroInfo.HeroID + "teamId:" + castSkillInfo.HeroInfo.TeamID + "/targetNum:" + castSkillInfo.AttackList.Count.ToString() + "/";
            }
        }
        else if (battleActionInfo.ActionType == /*ActionType.TeamUniqueSkill*/5)
        {
            // Writes the unique-skill count, then each user's hero, skill and cooldown.
            info = info + "ClickUniqueSkill:  " + battleActionInfo.TeamUnigueSkillInfo.UniqueSkillList.Count.ToString();
            foreach (BattleUniqueSkillInfo uniqueSkillInfo in battleActionInfo.TeamUnigueSkillInfo.UniqueSkillList)
            {
                info = info + "UseHeroID:/" + uniqueSkillInfo.HeroInfo.HeroID.ToString() + " skillID:" + uniqueSkillInfo.UniqueSkillID.ToString() + "/coldTime" + uniqueSkillInfo.UniqueSkillColdTime.ToString() + "/";
            }
        }
        else if (battleActionInfo.ActionType == /*ActionType.CastSkill*/6)
        {
            foreach (BattleCastSkillInfo castSkillInfo in battleActionInfo.CastSkillList)
            {
                // Only the skill ID and target count reach the label. Details for each target go
                // to the Unity console.
                info += "CaseSkill:    ";
                info = info + castSkillInfo.SkillID.ToString() + " / targetNum:" + castSkillInfo.AttackList.Count.ToString() + "/";
                foreach (BattleSkillAttackInfo skillAttackInfo in castSkillInfo.AttackList)
                {
                    Debug.Log("+++++++++++++");
                    // Blood values are logged only for this one hero ID.
                    if (skillAttackInfo.HeroInfo.HeroID == 200037)
                    {
                        Debug.Log(skillAttackInfo.BloodChange);
                        Debug.Log(skillAttackInfo.BloodCurrent);
                        Debug.Log(skillAttackInfo.DBloodCurrent);
                        Debug.Log(castSkillInfo.SkillID);
                    }
                    Debug.Log("=============");
                }
            }
        }
        else if (battleActionInfo.ActionType == /*ActionType.RoundCure*/7)
        {
            info = info + "RoundCure: " + battleActionInfo.RoundCureList.Count.ToString() + "/";
            foreach (BattleRoundCureInfo roundCureInfo in battleActionInfo.RoundCureList)
            {
                info = info + roundCureInfo.BloodChange.ToString() + "  / BloodCurrent " + roundCureInfo.BloodCurrent.ToString() + "/";
            }
        }
        else if (battleActionInfo.ActionType == /*ActionType.End*/8)
        {
            // End discards the round header and shows the end reason and winner.
            info = "GameOver! ";
            info = info + battleActionInfo.ResultInfo.EndReason + "/WinnerID:" + battleActionInfo.ResultInfo.WinnerID;
        }
        else if (battleActionInfo.ActionType == /*ActionType.PursueSkill*/9)
        {
            info += "PursueSkill:  ";
            // Pursue skills reuse CastSkillList and write only the skill ID and target count.
            foreach (BattleCastSkillInfo castSkillInfo in battleActionInfo.CastSkillList)
            {
                info = info + "/" + castSkillInfo.SkillID.ToString() + "  /  targetNum:" + castSkillInfo.AttackList.Count.ToString() + "/";
            }
        }
       // An unmatched ActionType returns the header alone.
       return info;
   }

    private void OnSkillBtn1Click()
    {
        // Skill button 1 calls Escape instead of a skill.
        BattleAIManager.Escape();
    }

    private void OnSkillBtn2Click()
    {
        
    }

    private void OnSkillBtn3Click()
    {
        
    }
}
