using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The system notice in the middle of the screen (server message 6105 type 1). Notices queue and each stays SHOW_TIME seconds; the panel hides when the queue is empty.
/// Made from the prefab UI_SYS_MSG_PANEL on first use and kept across level loads.
/// </summary>
public class SystemMsgPanel : MonoBehaviour
{
    private const float SHOW_TIME = 3f;

    private static SystemMsgPanel instance;

    private Queue<string> msgQueue = new Queue<string>();
    private UILabel msgLabel;
    private float showEndTime = 0f;
    private bool isShowing = false;

    public static SystemMsgPanel Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = Main.Instance.StartLoadGrid(ModuleEnum.UI_SYS_MSG_PANEL.ToString());
                go.name = ModuleEnum.UI_SYS_MSG_PANEL.ToString();
                GameObject.DontDestroyOnLoad(go);
                go.transform.position = Global.GUIRootOffset;
                instance = go.GetComponent<SystemMsgPanel>();
                if (instance == null)
                {
                    instance = go.AddComponent<SystemMsgPanel>();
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
