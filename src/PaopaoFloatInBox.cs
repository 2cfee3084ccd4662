/*
 * Floating behaviour for bubbles inside the box panel. It moves slower, uses a fixed 968x554 area,
 * spawns at random inside that area and is pulled back when dropped outside it. Drifting reuses
 * the base Update, and Dispose calls RemovePaopao with true.
 */
using System;
using UnityEngine;

public class PaopaoFloatInBox : PaopaoFloatOnMainUI , IPaopaoFloat
{
	public PaopaoFloatInBox (BasePaopao _p) : 
		base(_p)
	{
		// Runs after the base constructor has already called SetMoveRange. speed is only read in
		// Update, so setting it here still takes effect.
		speed = 0.6f;
	}

	public override void SetMoveRange()
	{
		float Up = 50f;
		float BW = 968;
		float BH = 554;
		Scale = 1f;
		// With minSize 110 the x range is -374..374. The y range is shifted down by Up, giving
		// -217..117.
		WIDTH_RANGE = new Vector2(- BW * Scale / 2 + minSize, BW * Scale / 2 - minSize);
		HEIGHT_RANGE = new Vector2(- BH * Scale / 2 + minSize - Up, BH * Scale / 2 - minSize - Up);
		InitBorn();
	}

	protected override void Dispose ()
	{
		PaopaoManager.Instance.RemovePaopao(Info.ID, true);
	}

	protected override Vector3 GetStartPoint()
	{
		float xTemp = 0, yTemp = 0;
		xTemp = UnityEngine.Random.Range(WIDTH_RANGE.x, WIDTH_RANGE.y);
		yTemp = UnityEngine.Random.Range(HEIGHT_RANGE.x, HEIGHT_RANGE.y);
		return new Vector3(xTemp, yTemp, 1);
	}

	public override void DragEndHandler ()
	{
		Vector3 pos = p.transform.localPosition;
		// A drop outside the area tweens the bubble back to a random inside point over 0.5s.
		// _isFlyToBox pauses Update's drift until OnFinish clears it and removes the tween.
		if (pos.x > WIDTH_RANGE.y || pos.x < WIDTH_RANGE.x || pos.y > HEIGHT_RANGE.y || pos.y < HEIGHT_RANGE.x) {
			_isFlyToBox = true;
			TweenPosition twP = p.gameObject.AddComponent<TweenPosition>();
			twP.from = p.transform.localPosition;
			twP.to = GetStartPoint();
			twP.AddOnFinished(OnFinish);
			twP.duration = 0.5f;
			twP.Play(true);
		}
	}

	private void OnFinish()
	{
		_isFlyToBox = false;
		TweenPosition twP = p.gameObject.GetComponent<TweenPosition>();
		if (twP != null) {
			UnityEngine.Object.DestroyImmediate(twP);
		}
	}

	public new void FlyToBox()
	{
		base.FlyToBox();
	}
}
