/*
 * Holds a user's list of teams; HasTeam is true while TeamIndex, which starts at 1, is still a
 * valid index into TeamList.
 */
using System.Collections.Generic;

public class AIGroupInfo
{
	public int UserID;
	public int TeamID;
	public string heroName;
	public bool AutoFight = true;
	public int TeamIndex = 1;
	public List<AITeamInfo> TeamList = new List<AITeamInfo> ();
	
	public AIGroupInfo ()
	{
		
	}
	
	public bool HasTeam {
		get {
			if (TeamIndex < TeamList.Count) {
				return true;
			} else {
				return false;
			}
		}
	}
}
