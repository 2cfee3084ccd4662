using System;
using UnityEngine;

/// <summary>
/// The "leave" button a map flow puts on the toolbar (dungeons it can be left from). Loaded
/// asynchronously from the prefab LeaveBtn; btnGo is the button made last, which the flow destroys
/// when the map is left.
/// </summary>
public class LeaveBtn : MonoBehaviour
{
    public static GameObject btnGo;

    public static void AddButton(Transform parent, Action onClick)
    {
        Main.Instance.StartLoad("LeaveBtn", (GameObject go, string name) =>
        {
            if (go == null || parent == null)
            {
                return;
            }
            btnGo = go;
            go.AddComponent<LeaveBtn>();
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(841, 454, 0);
            go.transform.localScale = Vector3.one;
            ResizeUtil.AlignToTop(go);
            UIEventListener.Get(go).onClick = (GameObject obj) =>
            {
                onClick();
            };
        });
    }

    private void Start()
    {
        NguiUtil.BringToTop(transform.parent.gameObject, gameObject);
    }
}
