using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scrolling news banner at the top of the screen (server message 6105 type 0). Messages queue and each stays SHOW_TIME seconds; the banner hides when the queue is empty.
/// Made from the prefab UI_SCROLL_MSG_PANEL on first use and kept across level loads.
/// SystemMsgPanel is the same queue with another prefab and time.
/// </summary>
public class ScrollMsgPanel : MonoBehaviour
{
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
                instance = Load<ScrollMsgPanel>(ModuleEnum.UI_SCROLL_MSG_PANEL);
            }
            return instance;
        }
    }

    /// <summary>
    /// Seconds each message stays.
    /// </summary>
    protected virtual float ShowTime
    {
        get { return 8f; }
    }

    protected static T Load<T>(ModuleEnum type) where T : ScrollMsgPanel
    {
        GameObject go = Main.Instance.StartLoadGrid(type.ToString());
        go.name = type.ToString();
        GameObject.DontDestroyOnLoad(go);
        go.transform.position = Global.GUIRootOffset;
        T panel = go.GetComponent<T>();
        if (panel == null)
        {
            panel = go.AddComponent<T>();
        }
        go.SetActive(false);
        return panel;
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
        showEndTime = Time.realtimeSinceStartup + ShowTime;
    }

    private void Update()
    {
        if (isShowing && Time.realtimeSinceStartup >= showEndTime)
        {
            ShowNext();
        }
    }
}
