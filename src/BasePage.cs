/*
 * The base class for tab pages. The constructor loads the prefab named by type asynchronously
 * behind a loading alarm, then parents it, zeroes its position, stores data, and calls Init and
 * then Show. gameObject, transform and data stay unset until that load finishes, so Show and Hide
 * depend on it having completed.
 */
using UnityEngine;

public class BasePage
{
	protected Transform parent;

	protected Transform transform;

	protected GameObject gameObject;

	protected object data;

	protected bool isShow;

	public object Data
	{
		get
		{
			return this.data;
		}
	}

	public BasePage(Transform parent, string type, object data = null)
	{
		this.parent = parent;
		LoadingAlert.ShowAlarm(string.Empty, false, 0, true);
		Main.Instance.StartLoad(type, delegate(GameObject go, string str)
		{
			this.gameObject = go;
			this.transform = this.gameObject.transform;
			this.transform.parent = parent;
			this.transform.localPosition = Vector3.zero;
			this.data = data;
			this.Init();
			this.Show();
			LoadingAlert.HideAlarm();
		});
	}

	public virtual void Show()
	{
		this.isShow = true;
		this.gameObject.SetActive(this.isShow);
	}

	public virtual void Hide()
	{
		this.isShow = false;
		this.gameObject.SetActive(this.isShow);
	}

	protected virtual void Init()
	{
	}
}
