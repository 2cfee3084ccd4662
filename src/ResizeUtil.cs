using UnityEngine;

/// <summary>
/// Fits screens designed for 1920x1080 to the real screen. The UI camera always shows 1920
/// units across (Main sets its size from the screen), so the visible height is
/// 1920 * Screen.height / Screen.width; objects pinned to the top or bottom edge move by half the
/// difference, and backgrounds stretch to it.
/// </summary>
public class ResizeUtil
{
    public const float DesignWidth = 1920f;
    public const float DesignHeight = 1080f;

    public static float ViewHeight
    {
        get { return DesignWidth * Screen.height / Screen.width; }
    }

    private static void Move(GameObject obj, float dx, float dy)
    {
        if (obj == null)
        {
            return;
        }
        Vector3 p = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(p.x + dx, p.y + dy, p.z);
    }

    public static void AlignToTop(GameObject obj)
    {
        Move(obj, 0f, (ViewHeight - DesignHeight) / 2f);
    }

    public static void AlignToBottom(GameObject obj)
    {
        Move(obj, 0f, -(ViewHeight - DesignHeight) / 2f);
    }

    /// <summary>
    /// The view is always 1920 wide, so left- and right-pinned objects keep their place.
    /// </summary>
    public static void AlignToLeft(GameObject obj)
    {
        Move(obj, 0f, 0f);
    }

    public static void AlignToRight(GameObject obj)
    {
        Move(obj, 0f, 0f);
    }

    /// <summary>
    /// Centre-pinned objects keep their place.
    /// </summary>
    public static void AlignToCenter(GameObject obj)
    {
        Move(obj, 0f, 0f);
    }

    public static void AlignToCenterBotton(GameObject obj)
    {
        AlignToBottom(obj);
    }

    /// <summary>
    /// Puts obj gapx units right of the view's left edge and gapy units below its top edge.
    /// </summary>
    public static void AlignToLeftByGap(GameObject obj, int gapx = 0, int gapy = 0)
    {
        if (obj == null)
        {
            return;
        }
        Vector3 p = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(-DesignWidth / 2f + gapx, ViewHeight / 2f - gapy, p.z);
    }

    /// <summary>
    /// Puts obj gapx units left of the view's right edge and gapy units below its top edge.
    /// </summary>
    public static void AlignToRightByGap(GameObject obj, int gapx = 0, int gapy = 0)
    {
        if (obj == null)
        {
            return;
        }
        Vector3 p = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(DesignWidth / 2f - gapx, ViewHeight / 2f - gapy, p.z);
    }

    /// <summary>
    /// Stretches obj to the view's height (its design height being 1080).
    /// </summary>
    public static void ResizeHeight(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Vector3 s = obj.transform.localScale;
        obj.transform.localScale = new Vector3(s.x, ViewHeight / DesignHeight, s.z);
    }

    public static void ResizeWidth(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Vector3 s = obj.transform.localScale;
        obj.transform.localScale = new Vector3(1f, s.y, s.z);
    }

    /// <summary>
    /// A screen point in the local space of localObj's parent.
    /// </summary>
    public static Vector3 ScreenToLocal(Vector3 screenPos, GameObject localObj)
    {
        Vector3 world = NguiUtil.ScreenToWorldPosition(screenPos);
        Transform parent = localObj.transform.parent;
        return parent != null ? parent.InverseTransformPoint(world) : world;
    }
}
