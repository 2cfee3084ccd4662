/*
 * Plays an opening guide scene. OnShow hides the toolbar, the other players, the joystick and map
 * selection, puts the hero to sleep and starts a chain of coroutines. ShowDialog shows three lines
 * one second apart. Then ShowHeroAction turns the hero, and End stands it up, re-enables map
 * selection and starts guide dialogue 19999, whose callback calls Hide. Hide restores the toolbar,
 * joystick and players and restarts the automatic guide.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuideDialogPanel : AppModule
{
	List<string> dialogList;
	UILabel dialogTxt;
	MapSelector mapSelector;
	JoystickController joystick;


	protected override void OnAwake()
	{
		base.OnAwake();

		this.isStopTracking = false;


	}

	protected override void OnShow()
	{
		base.OnShow();

		dialogList = new List<string>();
		dialogList.Add(LanguageXml.GetLanguage("好痛，怎么浑身是伤"));
		dialogList.Add(LanguageXml.GetLanguage("到底发生了何事......我怎么，什么都记不起来"));
		dialogList.Add(LanguageXml.GetLanguage("找......谁？去找陆小凤？"));
		dialogTxt = transform.GetComponentInChildren<UILabel>();
		
		dialogTxt.text = string.Empty;
		this.StartCoroutine(ShowDialog(0));

		Toolbar.Instance.Hide();
		PlayerManager.Instance.HidePlayer();

		// If the hero has no GameObject yet, it is hidden and the sleep action waits for the
		// addHero event. onAddHero removes its own listener, so it runs only once.
		if(PlayerManager.Instance.HeroPlayer.GameObject==null)
		{
			PlayerManager.Instance.HeroPlayer.Hide();
			PlayerManager.Instance.AddEventListener("addHero",onAddHero);
		}
		else
		{
			PlayerManager.Instance.HeroPlayer.ActionType = ConfActionType.SLEEP1;
		}
		mapSelector=Camera.main.GetComponent<MapSelector>();
		mapSelector.enabled=false;
		MoveJoystick.Hide();
	}

	private void onAddHero(BaseEvent evt)
	{
		PlayerManager.Instance.HeroPlayer.Show(false);
		PlayerManager.Instance.RemoveEventListener("addHero",onAddHero);
		
		PlayerManager.Instance.HeroPlayer.ActionType = ConfActionType.SLEEP1;
	}

	System.Collections.IEnumerator ShowDialog(float time)
	{
		yield return new WaitForSeconds(time);
		// Each pass shows and removes the first line, then runs again after 1 s. With three lines
		// the text changes at 0, 1 and 2 s, the list is empty at 3 s, the hero turns at 3.1 s and
		// End runs at 3.9 s.
		if(dialogList.Count > 0)
		{
			dialogTxt.text = dialogList[0];
			dialogList.RemoveAt(0);
			this.StartCoroutine(ShowDialog(1f));
		}
		else
		{
			dialogTxt.gameObject.SetActive(false);
			this.StartCoroutine(ShowHeroAction(0.1f));
		}
	}

	System.Collections.IEnumerator ShowHeroAction(float time)
	{
		yield return new WaitForSeconds(time);
		PlayerManager.Instance.HeroPlayer.ActionType = ConfActionType.TURN_AROUND;
		this.StartCoroutine(End(0.8f));

	}

	System.Collections.IEnumerator End(float time)
	{
		yield return new WaitForSeconds(time);
		PlayerManager.Instance.HeroPlayer.ActionType = ConfActionType.STAND;
		// The panel object is turned off here, but Hide waits for the guide dialogue's callback.
		gameObject.SetActive(false);
		mapSelector.enabled=true;
		TaskManager.Instance.ShowGuideDialogue(19999, true, ()=>{
			this.Hide();
		} );

	}

	
	public override void Hide()
	{
		base.Hide();
		Toolbar.Instance.Show();
		MoveJoystick.Show();

		PlayerManager.Instance.ShowPlayer(false);

		GuideManager.Instance.IsAutoStartGuide = true;
		GuideManager.Instance.AutoStartGuide();

	}
}
