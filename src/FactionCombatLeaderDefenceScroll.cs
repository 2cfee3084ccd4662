/*
 * Eases a cover slider open or shut and lets its body button toggle leader defence editing. Open
 * and Close only set the target VALUE (0 open, 1 closed). LateUpdate moves SLIDER.value toward
 * that target each frame. Clicks check the player's position in the shared FCDLeaderDefence data
 * before asking it to flip the edit state.
 */
using UnityEngine;

public class FactionCombatLeaderDefenceScroll : MonoBehaviour {

	public enum Type {
		Close = 0,
		Open,
	}

	/// <summary>
	/// VALUE is the target slider value; V is SmoothDamp's velocity, carried between frames, so it
	/// should not be reset mid-move.
	/// </summary>
	public float VALUE = 1.0f, V;

	private FactionCombatLeaderDefenceScroll.Type CurrentType;

	public UISlider SLIDER;

	private UIButton BtnScroll;
	

	public FactionCombatLeaderDefence m_Manager;
	public FactionCombatLeaderDefence MANAGER {
		get { return this.m_Manager; }
		set { this.m_Manager = value; }
	}
	

	void Awake () {
		SLIDER = this.transform.Find ("Cover").gameObject.GetComponent<UISlider>();
		BtnScroll = this.transform.Find ("Cover/Body").gameObject.GetComponent<UIButton>();
		EventDelegate.Add(BtnScroll.onClick, this.ScrollOnClick);
	}

	void LateUpdate () {
		// A smooth time of 0.2 s means a change from 1 to 0 settles in roughly a fifth of a second
		// rather than snapping.
		this.SLIDER.value = Mathf.SmoothDamp (this.SLIDER.value, this.VALUE, ref this.V, 0.200f);
	}

	public void Open () {
		this.VALUE = 0.0f;
	}

	public void Close () {
		this.VALUE = 1.0f;
	}

	private void ScrollOnClick () {
		// A position below 2 gets a 1.5 s popup and no edit request.
		if (SingletonInstance<FCDLeaderDefence>.Instance.DefenceData.position < 2) {
			PopGetItem.ShowSimplePop (LanguageXml.GetLanguage ("只有门派掌门和长老才能进行布阵编辑"), 1.5f);
			return;
		}
		switch (SingletonInstance<FCDLeaderDefence>.Instance.CurrentEdit) {
		case FCDLeaderDefence.EditType.On:
			SingletonInstance<FCDLeaderDefence>.Instance.RequestCheckEditor (FCDLeaderDefence.EditType.Off);
			break;
		case FCDLeaderDefence.EditType.Off:
			SingletonInstance<FCDLeaderDefence>.Instance.RequestCheckEditor (FCDLeaderDefence.EditType.On);
			break;
		}
	}

}
