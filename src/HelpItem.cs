using System;
using UnityEngine;

/// <summary>
/// A quick-help tip by the toolbar (FastHelpManager): it shows its help type (Data, a
/// FastHelpManager.ShortcutType); a click or the close button removes the item and tells the
/// manager through CloseFun. Loaded asynchronously from the prefab HelpItem.
/// </summary>
public class HelpItem : MonoBehaviour
{
    private FastHelpData data;
    private Action<int> closeFun;
    private UILabel nameLabel;

    public static void GetHelpGrid(Action<HelpItem> onComplete)
    {
        Main.Instance.StartLoad("HelpItem", (GameObject go, string name) =>
        {
            if (go == null)
            {
                return;
            }
            go.transform.localScale = Vector3.one;
            HelpItem item = go.GetComponent<HelpItem>();
            if (item == null)
            {
                item = go.AddComponent<HelpItem>();
            }
            if (onComplete != null)
            {
                onComplete(item);
            }
        });
    }

    private void Awake()
    {
        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        UIEventListener.Get(transform.Find("bg").gameObject).onClick = OnClick;
        UIEventListener.Get(transform.Find("closeBtn").gameObject).onClick = OnClose;
    }

    public Action<int> CloseFun
    {
        set { closeFun = value; }
    }

    public FastHelpData Data
    {
        set
        {
            data = value;
            nameLabel.text = ((FastHelpManager.ShortcutType)data.type).ToString();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void OnClick(GameObject go)
    {
        OnClose(go);
    }

    private void OnClose(GameObject go)
    {
        if (closeFun != null && data != null)
        {
            closeFun(data.type);
        }
        Destroy(gameObject);
    }
}
