/*
 * Tracks one hero skill during an AI battle: its config, its cooldown, and its per-round cast and
 * queue counts. Setting SkillID loads the SkillConf from ConfigManager's skillMap. The casts
 * allowed per round are the config's CastCnt plus an extra amount taken from the owning hero
 * according to skill Type. Once a round's casts reach that limit, ResetSkillCD applies the
 * cooldown. heroInfo must be set before totalCastCnt or the cooldown methods are used.
 */
using System;

public class AISkillInfo
{
	private int _CD;//0荸ㄤ, 1CD
    public int CastCnt = 0;//党卷丑肚N
    public int CountCastCnt = 0;//党卷计
	public SkillConf SkillConf;
	public AIHeroInfo heroInfo;
	//元?Updateパ计

	private int _SkillID;
	public int SkillID
	{
		get
		{
			return _SkillID;
		}
		set
		{
			// The config is looked up only when the id actually changes, so assigning the current
			// id again keeps the existing SkillConf.
			if(_SkillID!=value)
			{
				_SkillID=value;
				this.SkillConf=ConfigManager.Instance.skillMap[_SkillID];
			}
		}
	}

	public void ResetSkillPerRoundCount()
	{
		CastCnt = 0;
		InComeQueueCnt = 0;
		IsRoundCast = false;
	}

	private int _totalCastCnt;
	public int totalCastCnt
	{
		get
		{
			// Recomputed on every read, so a change in the hero's extra count applies at once;
			// e.g. config CastCnt 1 plus extra 1 gives 2.
			int extraCount=GetSkillExtraCount(this.SkillConf);
			_totalCastCnt=this.SkillConf.CastCnt+extraCount;
			return _totalCastCnt;
		}
	}

	private int GetSkillExtraCount(SkillConf skillConf)
	{
		int extraCount=0;
		// Types other than 1, 2 and 3 get no extra casts.
		if(skillConf.Type==1)
		{
			extraCount=heroInfo.GetExtraNormalSkillParam();
        }
        else if (skillConf.Type == 2)
        {
			extraCount = heroInfo.GetExtraUniqueSkillParam();
		}
		else if(skillConf.Type==3)
		{
			extraCount = heroInfo.GetExtraPursueSkillParam(skillConf.PursueType);
		}
		return extraCount;
	}

	public bool IsRoundCastFinish()
	{
		if(CastCnt>=totalCastCnt)
		{
			return true;
		}
		return false;
	}
	public int InComeQueueCnt=0;
	public bool IsCanInComeQueueCnt()
	{
		if(InComeQueueCnt<totalCastCnt)
		{
			return true;
		}
		return false;
	}
	public bool IsRoundCast = false;

	public void ResetSkillCD()
	{
		if(IsRoundCastFinish())
		{
			// For Type 2 with a no-CD buff, the buff is consumed instead of the normal cooldown:
			// CD becomes 1 if the skill was cast this round, else 0.
			if (SkillConf.Type == 2)
			{
				if (!heroInfo.ContainNoCDBuffState())
				{
					_CD = SkillConf.NormalCD;
				}
				else
				{
					if (IsRoundCast)
					{
						_CD = 1;
					}
					else
					{
						_CD = 0;
					}
					heroInfo.RemoveNoCDBuff();
				}
			}
			else
			{
				_CD = SkillConf.NormalCD;
			}
		}
	}
    public void CheckUniqueSkillCD()
    {
        if (_CD > 0 && !IsRoundCast && heroInfo.ContainNoCDBuffState())
        {
            _CD = 0;
        }
        // The no-CD buff is removed even when the condition above fails.
        heroInfo.RemoveNoCDBuff();
    }
    public int CD
    {
		get{
			return _CD;
		}
		set{
			_CD=value;
		}
    }

    public void RefreshInComeQueueCnt()
    {
        InComeQueueCnt++;
    }
    public void SetResetSkill()
    {
        // Zero means no replacement; otherwise the SkillID setter reloads SkillConf for the new
        // id.
        if (SkillConf.resetSkillId != 0)
        {
            SkillID = SkillConf.resetSkillId;
        }
    }

    public void SetPostconditionSkill()
    {
        if (SkillConf.postConditionSkillId != 0)
        {
            SkillID = SkillConf.postConditionSkillId;
        }
    }
}
