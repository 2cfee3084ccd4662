/*
 * Moves a bubble around the main UI. The constructor computes a move area from screen size and
 * places the bubble at a start point. Update steers it toward random targets with fixed per-frame
 * steps, and Disappear and FlyToBox take it away and remove it through PaopaoManager. In Update,
 * _isDisappear is checked before _isFlyToBox.
 */
using System;
using UnityEngine;

public class PaopaoFloatOnMainUI : IPaopaoFloat
{
	protected BasePaopao p;

	protected PaopaoModel Info;

	protected float Scale;

	protected Vector2 WIDTH_RANGE;

	protected Vector2 HEIGHT_RANGE;

	protected Vector3 targetPos;

	protected float beginTime;

	protected float speedX;

	protected float speedY;

	protected bool _isDisappear = false;

	protected bool _isFlyToBox = false;

	protected Vector3 BoxTargetPos;

	protected int minSize = 110;

	protected float initScale = 0.2f;

	protected bool isResetTime = true;

	protected float speed = 1.2f;

	public PaopaoFloatOnMainUI (BasePaopao _p)
	{
		p = _p;
		Info = p.Info;
		// SetMoveRange is virtual and runs here, so a subclass override executes before the
		// subclass constructor body.
		SetMoveRange();
	}

	public bool IsFlyToBox {
		get {
			return _isFlyToBox;
		}
		set {
			_isFlyToBox = value;
		}
	}

	public bool IsDisappear {
		get {
			return _isDisappear;
		}
		set {
			_isDisappear = value;
		}
	}

	public virtual void SetMoveRange()
	{
		// Scale maps screen pixels into a 1080-high UI space, and the ranges reach
		// minSize*initScale (22 units) past each edge. A 1920x1080 screen gives Scale 1, x
		// -982..982 and y -562..562.
		Scale = 1080f / Screen.height;
		WIDTH_RANGE = new Vector2(- Screen.width * Scale / 2 - minSize * initScale, Screen.width * Scale / 2 + minSize * initScale);
		HEIGHT_RANGE = new Vector2(- 1080 / 2 - minSize * initScale, 1080 / 2 + minSize * initScale);
		InitBorn();
	}

	public virtual void Update ()
	{
		if (_isDisappear) {
			Disappear();
			return;
		}
		if(_isFlyToBox){
			return;
		}
		// A new target is picked every frame, but speeds are only recomputed when isResetTime is
		// set. The heading therefore changes only at an edge or after 10 seconds.
		ChangeTargetPoint();
		p.transform.localPosition = new Vector3(p.transform.localPosition.x + speedX, p.transform.localPosition.y + speedY, 1);
		if (p.transform.localPosition.x > WIDTH_RANGE.y || p.transform.localPosition.x < WIDTH_RANGE.x || p.transform.localPosition.y > HEIGHT_RANGE.y || p.transform.localPosition.y < HEIGHT_RANGE.x) {
			isResetTime = true;
			ChangeTargetPoint();
		}
		if (isResetTime) {
			beginTime = Time.time;
			isResetTime = false;
			double dY = targetPos.y - p.transform.localPosition.y;
			double dX = targetPos.x - p.transform.localPosition.x;
			// Atan2 gives the heading toward targetPos, and cos and sin scaled by speed keep each
			// step length equal to speed. A target straight up gives speedX 0 and speedY equal to
			// speed.
			double atan = Math.Atan2(dY, dX);
			speedX = (float)Math.Cos(atan) * speed;
			speedY = (float)Math.Sin(atan) * speed;
		}
		if (Time.time - beginTime >= 10) {
			isResetTime = true;
			ChangeTargetPoint();
		}
	}

	public virtual void Disappear ()
	{
		if (p.transform == null) {
			return;
		}
		_isDisappear = true;
		// Keeps moving along the last heading until it leaves the range, then Dispose removes it.
		p.transform.localPosition = new Vector3(p.transform.localPosition.x + speedX, p.transform.localPosition.y + speedY, 1);
		if (p.transform.localPosition.x > WIDTH_RANGE.y || p.transform.localPosition.x < WIDTH_RANGE.x || p.transform.localPosition.y > HEIGHT_RANGE.y || p.transform.localPosition.y < HEIGHT_RANGE.x) {
			Dispose();
		}
	}

	protected virtual void Dispose()
	{
		PaopaoManager.Instance.RemovePaopao(Info.ID, false);
	}

	protected virtual void InitBorn ()
	{
		p.transform.localPosition = GetStartPoint();
		p.transform.localScale = new Vector3(initScale, initScale, 0);
	}

	protected virtual Vector3 GetStartPoint ()
	{
		// Type 1 bubbles spawn at the centre. Others spawn 110 units beyond a random edge: a side
		// edge at a random height, or the top or bottom at a random x.
		if (Info.Type == 1) {
			return new Vector3(0,0, 1);
		}
		float[] listX = new float[]{-minSize - Screen.width * Scale / 2, minSize + Screen.width * Scale / 2};
		float[] listY = new float[]{- minSize - 540, minSize + 540};
		float xTemp = 0, yTemp = 0;
		int isX = UnityEngine.Random.Range(0, 2);
		if (isX < 1) {
			xTemp = listX[UnityEngine.Random.Range(0, 2)];
			yTemp = UnityEngine.Random.Range(HEIGHT_RANGE.x, HEIGHT_RANGE.y);
		}else {
			xTemp = UnityEngine.Random.Range(WIDTH_RANGE.x, WIDTH_RANGE.y);
			yTemp = listY[UnityEngine.Random.Range(0, 2)];
		}
		return new Vector3(xTemp, yTemp, 1);
	}

	private void ChangeTargetPoint ()
	{
		float xTemp = 0, yTemp = 0;
		xTemp = UnityEngine.Random.Range(WIDTH_RANGE.x, WIDTH_RANGE.y);
		yTemp = UnityEngine.Random.Range(HEIGHT_RANGE.x, HEIGHT_RANGE.y);
		targetPos = new Vector3(xTemp, yTemp, 0);
	}

	public float FloatSpeed {
		get {
			return speed;
		}
	}
	
	public float InitScale {
		get {
			return initScale;
		}
	}
	
	public void SetSpeed(float x, float y) {
		speedX = x;
		speedY = y;
	}
	
	public void FlyToBox() {
		_isFlyToBox = true;
		// After a 1s delay, position and scale tweens run together over 0.5s toward the toolbar
		// bubble button. FlyEnd then removes the tweens, sends BACK_IN_BOX and disposes.
		SetTimeout.Start(delegate {
			if (p == null) {
				return;
			}
			TweenPosition twP = p.gameObject.AddComponent<TweenPosition>();
			twP.from = p.transform.localPosition;
			twP.to = Toolbar.Instance.ChatInToolBar.paopaoBtn.transform.localPosition;
			twP.duration = 0.5f;
			twP.AddOnFinished(FlyEnd);
			twP.Play(true);
			
			TweenScale twS = p.gameObject.AddComponent<TweenScale>();
			twS.from = p.transform.localScale;
			twS.to = new Vector3(0, 0, 0);
			twS.duration = 0.5f;
			twS.Play(true);
		}, 1f);
	}
	
	public virtual void DragEndHandler()
	{
		
	}
	
	protected virtual void FlyEnd() {
		TweenScale twS = p.gameObject.GetComponent<TweenScale>();
		if (twS != null) {
			UnityEngine.Object.DestroyImmediate(twS);
		}
		TweenPosition twP = p.gameObject.GetComponent<TweenPosition>();
		if (twP != null) {
			UnityEngine.Object.DestroyImmediate(twP);
		}
		PaopaoManager.DispathcEvent(new PaopaoEvent(PaopaoEvent.BACK_IN_BOX, Info));
		Dispose();
	}
}
