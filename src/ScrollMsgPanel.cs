using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolling news banner at the top of the screen (server message 6105 type 0). Messages queue and each stays SHOW_TIME seconds; the banner hides when the queue is empty.
/// Made from the prefab UI_SCROLL_MSG_PANEL on first use and kept across level loads.
/// </summary>
public class ScrollMsgPanel : MonoBehaviour
{
    private const float SHOW_TIME = 8f;

    private static ScrollMsgPanel instance;

    private Queue<string> msgQueue = new Queue<string>();
    private UILabel msgLabel;
    private float showEndTime = 0f;
    private bool isShowing = false;

    public static ScrollMsgPanel Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = Main.Instance.StartLoadGrid(ModuleEnum.UI_SCROLL_MSG_PANEL.ToString());
                go.name = ModuleEnum.UI_SCROLL_MSG_PANEL.ToString();
                GameObject.DontDestroyOnLoad(go);
                go.transform.position = Global.GUIRootOffset;
                instance = go.GetComponent<ScrollMsgPanel>();
                if (instance == null)
                {
                    instance = go.AddComponent<ScrollMsgPanel>();
                }
                go.SetActive(false);
            }
            return instance;
        }
    }

    private void Awake()
    {
        msgLabel = transform.Find("msgLabel").GetComponent<UILabel>();
    }

    public void Show(string msg)
    {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }
        msgQueue.Enqueue(msg);
        if (!isShowing)
        {
            gameObject.SetActive(true);
            ShowNext();
        }
    }

    /// <summary>
    /// Drops every waiting message and hides (logout).
    /// </summary>
    public void Clear()
    {
        msgQueue.Clear();
        isShowing = false;
        msgLabel.text = string.Empty;
        gameObject.SetActive(false);
    }

    private void ShowNext()
    {
        if (msgQueue.Count == 0)
        {
            Clear();
            return;
        }
        isShowing = true;
        msgLabel.text = msgQueue.Dequeue();
        showEndTime = Time.realtimeSinceStartup + SHOW_TIME;
    }

    private void Update()
    {
        if (isShowing && Time.realtimeSinceStartup >= showEndTime)
        {
            ShowNext();
        }
    }
}
