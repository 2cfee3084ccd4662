// Replaces NGUI's layout components: UIGrid and UITable place their children, UIScrollView moves
// its content, UIDragScrollView passes drags on an item to its scroll view.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    /// <summary>Cells in a row (horizontal) or column (vertical); 0 puts all in one line.</summary>
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool animateSmoothly;
    /// <summary>Set to lay the children out again at the next Update.</summary>
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    /// <summary>The children that take a cell, in cell order.</summary>
    public List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }

    /// <summary>Puts the i-th child at its cell: rows left to right, then top to bottom (columns
    /// first when vertical).</summary>
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            int col = arrangement == Arrangement.Horizontal ? along : across;
            int row = arrangement == Arrangement.Horizontal ? across : along;
            Transform t = list[i];
            t.localPosition = new Vector3(col * cellWidth, -row * cellHeight, t.localPosition.z);
        }
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>Cells in a row; 0 puts every child in one column.</summary>
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool sorted;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    /// <summary>Lays the children out in rows; each column is as wide as its widest child and each
    /// row as tall as its tallest, with padding around every cell.</summary>
    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int cols = columns > 0 ? columns : 1;
        int rows = (list.Count + cols - 1) / cols;
        float[] colW = new float[cols];
        float[] rowH = new float[rows];
        for (int i = 0; i < list.Count; i++)
        {
            Vector2 s = SizeOf(list[i]);
            colW[i % cols] = Mathf.Max(colW[i % cols], s.x);
            rowH[i / cols] = Mathf.Max(rowH[i / cols], s.y);
        }
        float y = 0f;
        for (int r = 0; r < rows; r++)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; c++)
            {
                Transform t = list[r * cols + c];
                t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
                x += colW[c] + padding.x * 2f;
            }
            y -= rowH[r] + padding.y * 2f;
        }
    }

    static Vector2 SizeOf(Transform t)
    {
        UIWidget w = NGUITools.Peek<UIWidget>(t.gameObject);
        return w != null ? new Vector2(w.width, w.height) : Vector2.zero;
    }
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public Vector2 customMovement = new Vector2(1f, 0f);
    public bool disableDragIfFits;
    public UIProgressBar horizontalScrollBar;
    public UIProgressBar verticalScrollBar;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;
    bool mDragging;
    bool mHasStart;
    Vector3 mStartPos;

    public bool isDragging { get { return mDragging; } }

    public bool shouldMoveVertically
    {
        get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
    }

    void Awake() { Remember(); }

    void Remember()
    {
        if (mHasStart) return;
        mHasStart = true;
        mStartPos = transform.localPosition;
    }

    UIPanel panel { get { return NGUITools.Peek<UIPanel>(gameObject); } }

    /// <summary>Moves the content back to where it started (its top-left end).</summary>
    public void ResetPosition()
    {
        Remember();
        transform.localPosition = mStartPos;
        UIPanel p = panel;
        if (p != null) p.clipOffset = Vector2.zero;
        UpdateScrollbars(true);
    }

    /// <summary>Moves the content and the clip area the other way, so the view stays put.</summary>
    public void MoveRelative(Vector3 relative)
    {
        Remember();
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset = p.clipOffset - new Vector2(relative.x, relative.y);
        UpdateScrollbars(false);
    }

    /// <summary>Scrolls by a drag delta along the directions the view moves in.</summary>
    public void Drag(Vector2 delta)
    {
        Vector3 d = new Vector3(delta.x, delta.y, 0f);
        if (movement == Movement.Horizontal) d.y = 0f;
        else if (movement == Movement.Vertical) d.x = 0f;
        else if (movement == Movement.Custom) { d.x *= customMovement.x; d.y *= customMovement.y; }
        if (d.x == 0f && d.y == 0f) return;
        if (!mDragging)
        {
            mDragging = true;
            if (onDragStarted != null) onDragStarted();
        }
        MoveRelative(d);
    }

    /// <summary>A press on the content starts a drag; the release ends it (onDragFinished).</summary>
    public void Press(bool pressed)
    {
        if (pressed) return;
        bool was = mDragging;
        mDragging = false;
        if (was && onDragFinished != null) onDragFinished();
    }

    /// <summary>Shows the scroll position on the scroll bars: 0 at the start, growing as the content moves.</summary>
    public void UpdateScrollbars(bool recalculateBounds)
    {
        Remember();
        Vector3 moved = transform.localPosition - mStartPos;
        UIPanel p = panel;
        Vector2 view = p != null ? p.GetViewSize() : new Vector2(Screen.width, Screen.height);
        if (horizontalScrollBar != null) horizontalScrollBar.value = view.x > 0f ? -moved.x / view.x : 0f;
        if (verticalScrollBar != null) verticalScrollBar.value = view.y > 0f ? moved.y / view.y : 0f;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    /// <summary>The scroll view moved by drags on this object (the nearest one above it unless set).</summary>
    public UIScrollView scrollView;

    UIScrollView Target()
    {
        if (scrollView == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
        return scrollView;
    }

    void OnPress(bool pressed)
    {
        UIScrollView sv = Target();
        if (enabled && sv != null) sv.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = Target();
        if (enabled && sv != null) sv.Drag(delta);
    }
}
