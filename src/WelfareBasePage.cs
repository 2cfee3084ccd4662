/*
 * Base for welfare tab pages. The constructor loads the prefab named "WELFARE_" plus the page type
 * under a loading alert. The load callback parents it at the origin, then calls Awake and Show.
 * transform and gameObject stay null until that callback runs.
 */
using UnityEngine;
public class WelfareBasePage
{
    protected Transform transform;

    protected GameObject gameObject;

    public WelfareBasePage(Transform parent, WelfarePanelPage type)
    {
        LoadingAlert.ShowAlarm(string.Empty, false);
        Main.Instance.StartLoad("WELFARE_" + type.ToString(), delegate(GameObject go, string str)
        {


            gameObject = go;

            transform = gameObject.transform;

            transform.parent = parent;

            transform.localPosition = Vector3.zero;

            Awake();

            Show();

            LoadingAlert.HideAlarm();

        });



    }

    public virtual void Show()
    {
        gameObject.SetActive(true);
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    protected virtual void Awake()
    {

    }
}
