using System;
using UnityEngine;

/// <summary>
/// The "3, 2, 1" count-down before a duel: a big label under the given parent showing 3, 2
/// and 1 a second each (game time), then it is removed and callBack runs.
/// </summary>
public class ThreeTwoOne : MonoBehaviour
{
    private UILabel label;
    private Action callBack;
    private float left = 3f;

    public static ThreeTwoOne GetThreeTwoOne(Transform parent, Action callBack)
    {
        UILabel label = NguiUtil.CreateNewLabel(parent, Vector3.zero, "3", 200, 400, 240, 1000);
        label.gameObject.name = "ThreeTwoOne";
        ThreeTwoOne countDown = label.gameObject.AddComponent<ThreeTwoOne>();
        countDown.label = label;
        countDown.callBack = callBack;
        return countDown;
    }

    private void Update()
    {
        left -= Time.deltaTime;
        if (left > 0f)
        {
            label.text = Mathf.CeilToInt(left).ToString();
            return;
        }
        Destroy(gameObject);
        enabled = false;
        if (callBack != null)
        {
            callBack();
        }
    }
}
