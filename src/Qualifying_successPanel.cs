/*
 * Shows the result of a won ranked fight. When it opens, it asks the server for the outcome, fills
 * in one of two result layouts and closes itself after ten seconds or on Hide. Closing leaves the
 * fight and queues the qualifying panel to open. The socket listener lives only between OnShow and
 * OnHide.
 */
using UnityEngine;

public class Qualifying_successPanel : AppModule {
	
	private QualifyEnd end;
	UILabel UILabel_11;//你的当前名次
	UILabel UILabel_12;//秒CD快的名次
	UILabel UILabel_13;//击败对手
	UILabel UILabel_14;//对手名字

	UILabel rwdUILabel_12;//勇冠三军

	Transform success1Tf;
	Transform success2Tf;
	GameObject rewardGo;
	UILabel rewardLabel;
	
	protected override void OnAwake() {

		success1Tf = transform.Find ("Layer6/success1");
		// Both layouts start hidden at zero scale, and flush reveals exactly one of them.
		success1Tf.localScale = Vector3.zero;

		success2Tf = transform.Find ("Layer6/success2");
		success2Tf.localScale = Vector3.zero;

		UILabel_12 = transform.Find ("Layer6/success1/up/UILabel_12").gameObject.GetComponent<UILabel>();
		UILabel_13 = transform.Find ("Layer6/success1/down/UILabel_13").gameObject.GetComponent<UILabel>();
		UILabel_11 =  transform.Find ("Layer6/success1/up/UILabel_11").gameObject.GetComponent<UILabel>();
		UILabel_14 =  transform.Find ("Layer6/success1/down/UILabel_14").gameObject.GetComponent<UILabel>();
		rewardGo = transform.Find ("Layer6/success1/reward").gameObject;
		rwdUILabel_12 = transform.Find ("Layer6/success1/reward/UILabel_12").gameObject.GetComponent<UILabel>();	
		rewardLabel = transform.Find ("Layer6/success1/reward/UISprite_18/Label").gameObject.GetComponent<UILabel>();
		UITexture heroTexture = transform.Find ("heroTexture").gameObject.GetComponent<UITexture>();
		TextureLoader.Load(
			AssetUtil.GetHeroBustIconUrl(PlayerManager.Instance.HeroPlayer.Info.ActionResId),
			(Texture2D texture) => {
				heroTexture.mainTexture = texture;
			}
		);
		SingletonInstance<SoundManager>.Instance.Play(306001);

		//平排胜利音乐

		transform.Find("tipTxt").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("点击任意位置退出战斗");
		transform.Find ("Layer6/success2/UILabel_15").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("你的排名高于对手，名次不变");
		transform.Find ("Layer6/success1/reward/fsdarfe").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("首次提高名次:");
		transform.Find ("Layer6/success1/reward/fadsfe").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("获得奖励:");
		transform.Find ("Layer6/success1/reward/getTip").gameObject.GetComponent<UILabel>().text = LanguageXml.GetLanguage("奖励已发放至邮箱中");
	}
	
	protected override void OnShow()
	{
		SocketManager.AddCmdListener(6237,OnCmd_6237);
		SocketManager.Send (6236,0);
		
		// Closes the panel automatically after 10 seconds; OnHide clears this timer so a manual
		// close does not trigger a second Hide.
		SetTimeout.Start(Hide, 10f, true);
		base.OnShow ();
	}
	
	protected override void OnHide()
	{
		SetTimeout.Clear(Hide);
		// Leaving the fight and queuing the qualifying panel happen on every close, whether by
		// timeout or manually.
		SingletonInstance<FightManager>.Instance.Quit(true);
		ModuleManager.AddDelayPanel(ModuleEnum.UI_Qualifying);		

		SocketManager.RemoveCmdListener(6237,OnCmd_6237);
	}
	
	void OnCmd_6237(BaseEvent e)
	{
		SocketEvent socketEvent = (SocketEvent)e;
		
		
		end = new QualifyEnd(socketEvent.Data);
		
		if(end != null){
			flush();
		}
	}
	
	void flush()
	{	
		// The first layout is used only when changgleRank is numerically greater than
		// BeChanggleRank. Otherwise the second layout shows its fixed text that the rank is
		// unchanged.
		if(end.changgleRank > end.BeChanggleRank){

			success1Tf.localScale = Vector3.one;


			UILabel_12.text = end.BeChanggleRank.ToString();
			// Rank values above 10000 are replaced by a localized text instead of the number.
			UILabel_13.text = end.changgleRank <= 10000 ? end.changgleRank.ToString() : LanguageXml.GetLanguage("万名之外");
			UILabel_11.text = end.myname;
			UILabel_14.text = end.othername;

			// have reward
			rewardGo.SetActive(end.gem != 0);
			rwdUILabel_12.text = end.rank_up.ToString();
			rewardLabel.text = end.gem.ToString();
		}else{
			success2Tf.localScale = Vector3.one;
		}
	}
}
