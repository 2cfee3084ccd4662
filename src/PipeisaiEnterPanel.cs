/*
 * Fills the versus screen shown before a match. It shows the player's name with their guild, and
 * the enemy name taken from the actor hero in the PVE enemy list or from
 * PipeisaiController.cmd_6723. It also loads busts for up to four heroes per side. In PVE it
 * schedules StartPVE after five seconds, which builds one AI team per side and starts the battle.
 */
using System;
using UnityEngine;
using ProtoBuf;
using ProtoMsg;

public class PipeisaiEnterPanel : AppModule
{
	private UILabel selfNamelabel;
	private UILabel enemyNamelabel;

	// Use this for initialization
	protected override void OnAwake ()
	{
		this.selfNamelabel = CommonUtil.GetComponent<UILabel> (transform, "selfLabel");
		this.enemyNamelabel = CommonUtil.GetComponent<UILabel>(transform, "enemyLabel");
	}
	
	protected override void OnShow ()
	{
		// An empty guild name shows the name alone; otherwise it shows "Name <Guild>".
		if (Global.ActorInfo.GuildName == string.Empty)
		{
			this.selfNamelabel.text = Global.ActorInfo.UserName;
		}
		else
		{
			this.selfNamelabel.text = Global.ActorInfo.UserName + " <" + Global.ActorInfo.GuildName + ">";
		}

		if (PipeisaiController.isPVE) 
		{
			// The loop keeps going after a match, so if several heroes pass IsActor, the last
			// one's name is shown.
			foreach (HeroInfo hero in PipeisaiController.enemySelectList)
			{
				if (HeroInfo.IsActor(hero.HeroID))
				{
					this.enemyNamelabel.text = hero.Name;
				}
			}
		} 
		else if (PipeisaiController.cmd_6723.guideName == string.Empty)
		{
			this.enemyNamelabel.text = PipeisaiController.cmd_6723.userName;
		}
		else
		{
			this.enemyNamelabel.text = PipeisaiController.cmd_6723.userName + " <" + PipeisaiController.cmd_6723.guideName + ">";
		}

		// Math.Min caps each side at the four slots hero_0 to hero_3; slots beyond the list length
		// are not touched, so they keep whatever an earlier show set.
		for (int i = 0; i < Math.Min(4, PipeisaiController.selfSelectList.Count); i ++) 
		{
			HeroInfo heroInfo = PipeisaiController.selfSelectList[i];
			HeroConf heroConf = ConfigManager.Instance.heroConfMap[heroInfo.HeroID];

			UILabel username = CommonUtil.GetComponent<UILabel>(transform, "self/hero_" + i + "/nameLabel");
			LoadBust(CommonUtil.GetComponent<UITexture> (transform, "self/hero_" + i + "/Panel/bustTexture"), heroConf.actionResId);
			username.text = heroInfo.Name;
		}

		for (int i = 0; i < Math.Min(4, PipeisaiController.enemySelectList.Count); i ++) 
		{
			HeroInfo heroInfo = PipeisaiController.enemySelectList[i];
			HeroConf heroConf = ConfigManager.Instance.heroConfMap[heroInfo.HeroID];

			UILabel username = CommonUtil.GetComponent<UILabel>(transform, "enemy/hero_" + i + "/nameLabel");
			LoadBust(CommonUtil.GetComponent<UITexture> (transform, "enemy/hero_" + i + "/Panel/bustTexture"), heroConf.actionResId);
			username.text = heroInfo.Name;
		}

		if (PipeisaiController.isPVE)
		{
			this.Invoke("StartPVE", 5f);
		}
	}

	void LoadBust(UITexture widget, int resID)
	{
		TextureLoader.Load (AssetUtil.GetHeroBustIconUrl (resID), 
		                    (Texture2D texture) =>
		                    {
			// The texture arrives in a callback, so the widget is checked before assignment in
			// case it is null by then.
			if (widget != null)
			{
				widget.mainTexture = texture;
			}
		});
	}

	void StartPVE()
	{
		AIGroupInfo group = new AIGroupInfo();
		group.TeamID = BattleTeamType.MY_TEAM;
		group.TeamList.Add(new AITeamInfo());
		group.TeamList[0].TeamID = BattleTeamType.MY_TEAM;
		
		foreach(HeroInfo info in PipeisaiController.selfSelectList)
		{
			AIHeroInfo heroinfo =info.AIHeroInfo;
			heroinfo.TeamID = BattleTeamType.MY_TEAM;
			group.TeamList[0].HeroList.Add(heroinfo);
		}
		
		AIGroupInfo enemyGroup = new AIGroupInfo();
		enemyGroup.TeamID = BattleTeamType.ENEMY_TEAM;
		enemyGroup.TeamList.Add(new AITeamInfo());
		enemyGroup.TeamList[0].TeamID = BattleTeamType.ENEMY_TEAM;
		
		foreach(HeroInfo info in PipeisaiController.enemySelectList)
		{
			AIHeroInfo heroinfo =info.AIHeroInfo;
			heroinfo.TeamID = BattleTeamType.ENEMY_TEAM;
			enemyGroup.TeamList[0].HeroList.Add(heroinfo);
		}

		// Both hero lists are sorted with AIUtils.SortAIHeroInfo only after they are fully filled.
		group.TeamList [0].HeroList.Sort (AIUtils.SortAIHeroInfo);
		enemyGroup.TeamList [0].HeroList.Sort (AIUtils.SortAIHeroInfo);

		// StartPVE is only scheduled when isPVE is true, so the first id of the conditional is the
		// one passed from this panel.
		BattleAIManager.StartContinueBattle (group, enemyGroup, (PipeisaiController.isPVE ? 999998 : 999999), 14);
	}
}
