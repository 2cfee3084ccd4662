/*
 * Slides a battle grid in and out when its arrow is clicked. InitGridTween must run first to store
 * the grid, set the direction and hook the click. OnTurn then toggles isOpen, tweens the grid
 * position and arrow rotation, and later reports the open state to an attached guide.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

class TweenGrid
{
	private GameObject targetGrid;

	private GameObject arrow;

	private bool isOpen;

	private int camp;

	private int direction;

	private GuideInfo guideInfo;

	public TweenGrid()
	{
	}

	public void InitGridTween(GameObject grid, int camp)
	{
		this.targetGrid = grid;
		this.camp = camp;
		// Self camp uses +1; any other camp uses -1.
		this.direction = ((this.camp != HeroCampType.self) ? -1 : 1);
		this.arrow = grid.transform.Find("Arrow").gameObject;
		UIEventListener.Get(this.arrow).onClick = new UIEventListener.VoidDelegate(this.OnTurn);
		if (this.guideInfo == null && this.camp == HeroCampType.enemy)
		{
			if (BattleAIManager.fubenID == 10003 || BattleAIManager.fubenID == 10005 || BattleAIManager.fubenID == 11005)
			{
				this.guideInfo = this.arrow.AddComponent<GuideInfo>();
				this.guideInfo.id = 30000;
				this.guideInfo.transform = this.arrow.transform;
				this.guideInfo.isClick = false;
			}
		}
	}

	private void OnTurn(GameObject go)
	{
		Vector3 localPosition = this.targetGrid.transform.localPosition;
		// Opening subtracts 160 times the direction, so a self grid moves 160 left and others move
		// 160 right; closing undoes it.
		int slideDistance = 160 * this.direction;
		if (this.isOpen)
		{
			this.isOpen = false;
			localPosition.x += (float)slideDistance;
			TweenPosition.Begin(this.targetGrid, 0.1f, localPosition);
			Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);
			TweenRotation.Begin(this.arrow, 0.1f, rotation);
		}
		else
		{
			this.isOpen = true;
			localPosition.x -= (float)slideDistance;
			TweenPosition.Begin(this.targetGrid, 0.1f, localPosition);
			Quaternion openRotation = Quaternion.Euler(0f, 0f, 180f);
			TweenRotation.Begin(this.arrow, 0.1f, openRotation);
		}
		// Waits 0.2 seconds, past the 0.1-second tweens, then marks the guide clicked when the
		// grid is open. The coroutine runs on Main because this class is not a MonoBehaviour.
		Main.Instance.StartCoroutine(this.TweenPositionComplete(0.2f));
	}

	private IEnumerator TweenPositionComplete(float p)
	{
		yield return new WaitForSeconds(p);
		if (this.guideInfo != null)
		{
			this.guideInfo.isClick = this.isOpen;
		}
		yield break;
	}
}
