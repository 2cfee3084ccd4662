	/// <summary>
	/// Shows the sign-in reward explanation. On awake it adds a close button and fills the title
	/// and body labels with localized text. Each show raises its UIPanel to ModuleManager.TopDepth
	/// before the base show runs.
	/// </summary>
	public class WelfareQiandaoIntroPanel : AppModule
	{
		protected override void OnAwake()
		{
			CloseButton.AddCloseButton(this.transform, Hide);
			this.transform.Find("UILabel_0").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励说明");
			this.transform.Find("UILabel_1").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("1.每月累计签到次数，领取对应的签到奖励;\n2.在特定日子里，达到相应的V等级及以上的玩家，可领取\n双倍奖励，第二份奖励可在当天升级V等级后补领；\n3.达到指定V等级后每月拥有特定补签次数，次数由V等\n级决定。");
		}

		protected override void OnShow()
		{
			this.gameObject.GetComponent<UIPanel>().depth = ModuleManager.TopDepth;
			base.OnShow();
		}
	}
