using System;
using UnityEngine;

/// <summary>
/// The big label in the middle of the screen that announces a boss (or any short notice) and
/// hides itself after a while.
/// </summary>
public class BossName : MonoBehaviour
{
    /// <summary>
    /// Loads the label and hands it over once it is there; it starts hidden unless show is set.
    /// </summary>
    public static void GetBossName(bool show, Action<BossName> onComplete)
    {
        Main.Instance.StartLoad("BossName", delegate(GameObject go, string name)
        {
            BossName bossName = go.GetComponent<BossName>();
            if (bossName == null)
                bossName = go.AddComponent<BossName>();
            go.SetActive(show);
            if (onComplete != null)
                onComplete(bossName);
        });
    }

    public void showCenterLabel(string text, bool isBoss, float time)
    {
        gameObject.SetActive(true);
        CommonUtil.GetComponent<UILabel>(transform, "label").text = text;
        transform.Find("bossSprite").gameObject.SetActive(isBoss);
        SetTimeout.Start(Hide, time);
    }

    private void Hide()
    {
        if (this != null)
            gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        SetTimeout.Clear(Hide);
    }
}
