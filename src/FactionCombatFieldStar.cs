/*
 * Wraps one defender star: Change swaps its sprite by name, Defeat shows or hides the Status
 * child, and Present shows or hides the whole star.
 */
using UnityEngine;

public class FactionCombatFieldStar : MonoBehaviour 
{
	private UISprite Self;
	private UISprite Status;

	public void Awake()
	{
		Self = gameObject.GetComponent<UISprite>();
		Status = transform.Find("Status").gameObject.GetComponent<UISprite>();
	}

	public void Change(string SpName)
	{
		Self.spriteName = SpName;
	}

	public void Defeat(bool result)
	{
		Status.gameObject.SetActive(result);
	}

	public void Present(bool isPresent)
	{
		gameObject.SetActive(isPresent);
	}
}
