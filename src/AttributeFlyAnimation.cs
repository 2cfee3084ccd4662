/*
 * Animates a floating label above a character, then gives its objects back. Tween and
 * TweenSurprise work on the label's child named Tween: they scale it up and back, then raise and
 * fade it through a SetTimeout chain. The chain ends in TweenComplete, which destroys this
 * component. TweenAttribute instead lifts a world flag with iTween. Each frame Update places the
 * label where its world flag projects onto the UI camera. OnDestroy returns or destroys the
 * objects and cancels pending timers.
 */
using UnityEngine;
using System.Collections;

public class AttributeFlyAnimation : MonoBehaviour {
	private GameObject hpTarget;
	private GameObject flagFollowTarget;
	private GameObject attributeTarget;
	private GameObject flagAttributeTarget;

	private Vector3 attributeTargetPos;

	// 额外的参数
	public float formatDistance = 20;

	private GameObject topContainer;
	private Vector3 topContainerPos;

	private bool isHpFly = false;
	private bool isAttributeFly = false;

	private GameObject hpTargetChild;

	TweenPosition tweenPosition;

	/// <summary>
	/// Timeline: the child scales to 2 over 0.1 s; at 0.1 s NextScaleTween scales it back to 1 over
	/// 0.1 s; at 0.2 s NextPositionTween raises and fades it; at 0.65 s TweenComplete ends the run.
	/// </summary>
	public void Tween(GameObject topContainer, GameObject hp, GameObject followTarget) {
		isHpFly = true;
		hpTarget = hp;
		hpTargetChild = hpTarget.transform.FindChild ("Tween").gameObject;
		hpTargetChild.transform.position = Vector3.zero;
		hpTargetChild.transform.localScale = Vector3.one;

		// A zero duration makes the child opaque at once, undoing the fade to 0 left on a label
		// that came back from the pool.
		TweenAlpha.Begin (hpTargetChild, 0f, 1f);

		flagFollowTarget = followTarget;
		this.topContainer = topContainer;
		topContainerPos = topContainer.transform.position;

		TweenScale.Begin (hpTargetChild, 0.1f, new Vector3 (2f, 2f, 2f));
		SetTimeout.Start (NextScaleTween, 0.1f);

		// Calling Update here places the label over the flag in this same frame instead of leaving
		// it at its old spot until the next frame.
		Update ();
	}

	public void TweenSurprise(GameObject topContainer, GameObject hp, GameObject followTarget) {
		isHpFly = true;
		hpTarget = hp;
		hpTargetChild = hpTarget.transform.FindChild ("Tween").gameObject;
		hpTargetChild.transform.position = Vector3.zero;
		hpTargetChild.transform.localScale = Vector3.one;

		TweenAlpha.Begin (hpTargetChild, 0f, 1f);
		
		flagFollowTarget = followTarget;
		this.topContainer = topContainer;
		topContainerPos = topContainer.transform.position;
		
		TweenScale.Begin (hpTargetChild, 0.1f, new Vector3 (2f, 2f, 2f));
		// Same as Tween except that the label holds its doubled size for 0.8 s, so the run ends at
		// 1.35 s instead of 0.65 s.
		SetTimeout.Start (NextScaleTween, 0.8f);
		
		Update ();
	}

	/// <summary>
	/// Both objects start at the container's position, and the label then follows the flag as
	/// iTween lifts it 2 units over 1.5 s with an ease-out curve.
	/// </summary>
	public void TweenAttribute(GameObject hpFlag, GameObject topContainer, GameObject followTarget) {
		isAttributeFly = true;
		attributeTarget = followTarget;
		attributeTarget.transform.position = topContainer.transform.position;
		attributeTarget.SetActive (true);
		attributeTargetPos = attributeTarget.transform.position;
		
		flagAttributeTarget = hpFlag;

		flagAttributeTarget.transform.position = topContainer.transform.position;

		Hashtable ht = new Hashtable();
		ht.Add("position", topContainer.transform.position + new Vector3(0, 2, 0));
		ht.Add("time", 1.5f);
		ht.Add("easetype", iTween.EaseType.easeOutCubic);

		iTween.MoveTo(flagAttributeTarget, ht);

		SetTimeout.Start (TweenComplete, 1.5f);
	}

	public void OnDestroy() {
		if (hpTarget) {
			// Tween components are stripped first so a pooled label does not keep animating when
			// it is reused; the label is then parked far below view at normal scale.
			RemoveTween(hpTarget);

			hpTarget.transform.position = new Vector3(0, -1000, 0);
			hpTarget.transform.localScale = Vector3.one;

			if(!PrefabPoolManager.Instance.ReturnGameObject(hpTarget)) {
				Destroy(hpTarget);
			}
			hpTarget = null;
		}

		if (flagFollowTarget) {
			flagFollowTarget.transform.position = new Vector3(0, -1000, 0);
			flagFollowTarget.transform.localScale = Vector3.one;

			if(!PrefabPoolManager.Instance.ReturnGameObject(flagFollowTarget)) {
				Destroy(flagFollowTarget);
			}
			flagFollowTarget = null;
		}

		if (flagAttributeTarget) {
			Destroy (flagAttributeTarget);
			flagAttributeTarget = null;
		}

		if (attributeTarget) {
			Destroy(attributeTarget);

			attributeTarget = null;
		}

		isHpFly = false;
		isAttributeFly = false;


		// Pending callbacks are cancelled so none of them fires on the label after this component
		// is gone.
		SetTimeout.Clear (NextScaleTween);
		SetTimeout.Clear (NextPositionTween);
		SetTimeout.Clear (TweenComplete);
	}

	void NextScaleTween() {
		TweenScale.Begin (hpTargetChild, 0.1f, new Vector3 (1f, 1f, 1f));		
		SetTimeout.Start (NextPositionTween, 0.1f);
	}

	void NextPositionTween() {
		float time = 0.25f;
		tweenPosition = TweenPosition.Begin (hpTargetChild, time, new Vector3 (0, 70, 0));
		
		TweenAlpha.Begin(hpTargetChild, time + 0.2f, 0f);
		
		SetTimeout.Start (TweenComplete, time + 0.2f);
	}

	void TweenComplete() {
		// Clearing the flags stops Update from moving the objects for the rest of the frame,
		// before the deferred Destroy takes effect.
		isHpFly = false;
		isAttributeFly = false;

		Destroy(this);
	}

	void Update() {
		if (isHpFly && flagFollowTarget != null) {
			// The flag is held at the container position captured when the tween began, so the
			// label stays put even if the container moves.
			flagFollowTarget.transform.position = topContainerPos;
			hpTarget.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
			hpTarget.transform.position = this.WorldToScreenPosition (flagFollowTarget.transform.position);
		}

		if (isAttributeFly) {
			attributeTarget.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
			attributeTarget.transform.position = this.WorldToScreenPosition (flagAttributeTarget.transform.position);
		}
	}

	private Vector3 WorldToScreenPosition(Vector3 position)
	{
		// Projects the world point to screen pixels with the main camera, then back into the UI
		// camera's world space; z is zeroed to keep the label on the UI plane.
		Vector3 screenPos =UICamera.mainCamera.ScreenToWorldPoint (Camera.main.WorldToScreenPoint (position));
		screenPos.z = 0;
		return screenPos;
	}

	// 移除tween动作
	private void RemoveTween(GameObject go) {
		TweenAlpha[] tArray1 = go.GetComponentsInChildren<TweenAlpha>();
		TweenPosition[] tArray2 = go.GetComponentsInChildren<TweenPosition>();
		TweenScale[] tArray3 = go.GetComponentsInChildren<TweenScale>();
		
		for (int i = 0; i < tArray1.Length; i++) {
			TweenAlpha t = tArray1 [i];
			Destroy (t);
		}
		
		for (int i = 0; i < tArray2.Length; i++) {
			TweenPosition t = tArray2 [i];
			Destroy (t);
		}
		
		for (int i = 0; i < tArray3.Length; i++) {
			TweenScale t = tArray3 [i];
			Destroy (t);
		}
	}
}
