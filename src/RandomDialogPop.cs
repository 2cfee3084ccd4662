using System;
using UnityEngine;

/// <summary>
/// The speech bubble over a role, NPC or building on the map. Loaded asynchronously from the
/// prefab RandomDialogPop under the scene's UI layer; the owner positions it every frame while
/// IsShow and hides it with DelayHide.
/// </summary>
public class RandomDialogPop : MonoBehaviour
{
    private const float HIDE_DELAY = 0.3f;

    private UILabel contentLabel;
    private Transform bg;
    private bool isShow = false;

    public static void GetRandomDialogPop(Action<RandomDialogPop> onComplete)
    {
        Main.Instance.StartLoad("RandomDialogPop", (GameObject go, string name) =>
        {
            RandomDialogPop pop = null;
            if (go != null)
            {
                if (SceneManager.Instance.Scene != null && SceneManager.Instance.Scene.UILayer != null)
                {
                    go.transform.parent = SceneManager.Instance.Scene.UILayer.transform;
                }
                go.transform.localScale = Vector3.one;
                pop = go.GetComponent<RandomDialogPop>();
                if (pop == null)
                {
                    pop = go.AddComponent<RandomDialogPop>();
                }
            }
            if (onComplete != null)
            {
                onComplete(pop);
            }
        });
    }

    private void Awake()
    {
        contentLabel = transform.Find("contentLabel").GetComponent<UILabel>();
        bg = transform.Find("bg");
    }

    public bool IsShow
    {
        get { return isShow; }
    }

    /// <summary>
    /// Shows the bubble with content; offsetX/offsetY move the bubble from its anchor.
    /// </summary>
    public void SetContent(string content, float offsetX = 0f, float offsetY = 0f)
    {
        CancelInvoke("Hide");
        contentLabel.text = content;
        bg.localPosition = new Vector3(offsetX, offsetY, 0f);
        contentLabel.transform.localPosition = bg.localPosition;
        isShow = true;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides the bubble a moment later (a SetContent before then keeps it).
    /// </summary>
    public void DelayHide()
    {
        if (this == null)
        {
            return;
        }
        isShow = false;
        Invoke("Hide", HIDE_DELAY);
    }

    private void Hide()
    {
        if (!isShow)
        {
            gameObject.SetActive(false);
        }
    }
}
