// NGUI's stand-in: layout (UIGrid, UITable, UIAnchor) placing children as NGUI 2.x does, on widget sizes from localScale.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow;
    public bool sorted;
    public bool hideInactive = true;

    private bool mStarted;

    protected virtual void Start()
    {
        mStarted = true;
        Reposition();
    }

    protected virtual void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    internal static List<Transform> Children(Transform parent, bool sorted, bool hideInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform t = parent.GetChild(i);
            if (t != null && (!hideInactive || t.gameObject.activeSelf))
            {
                list.Add(t);
            }
        }
        if (sorted)
        {
            // List.Sort is not stable; the index keeps equal names in child order.
            List<Transform> copy = new List<Transform>(list);
            list.Sort((a, b) =>
            {
                int c = string.CompareOrdinal(a.name, b.name);
                return c != 0 ? c : copy.IndexOf(a).CompareTo(copy.IndexOf(b));
            });
        }
        return list;
    }

    /// <summary>Cells left to right, top to bottom (Vertical swaps the axes), maxPerLine per line; before Start it waits for Start.</summary>
    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }
        int x = 0;
        int y = 0;
        foreach (Transform t in Children(transform, sorted, hideInactive))
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }
}

public class UITable : MonoBehaviour
{
    public enum Direction
    {
        Down,
        Up,
    }

    public int columns;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted;
    public bool hideInactive = true;
    public bool repositionNow;

    private bool mStarted;
    private float mHeight;

    /// <summary>Height the last Reposition laid out (this project's NGUI addition).</summary>
    public float Height
    {
        get { return mHeight; }
    }

    protected virtual void Start()
    {
        mStarted = true;
        Reposition();
    }

    protected virtual void LateUpdate()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Rows of `columns` children (all in one row when 0); each cell as wide as its column and as high as its row.</summary>
    public void Reposition()
    {
        if (!mStarted)
        {
            // Laid out now (Height is read right after) and again once started.
            repositionNow = true;
        }
        List<Transform> list = UIGrid.Children(transform, sorted, hideInactive);
        int cols = columns > 0 ? columns : Mathf.Max(list.Count, 1);
        Box[] bounds = new Box[list.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[(list.Count + cols - 1) / cols];
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            Box b = Bounds(t);
            Vector3 s = t.localScale;
            b = new Box(b.xMin * s.x, b.yMin * s.y, b.xMax * s.x, b.yMax * s.y);
            bounds[i] = b;
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], b.xMax - b.xMin);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], b.yMax - b.yMin);
        }
        float xOffset = 0f;
        float yOffset = 0f;
        for (int i = 0; i < list.Count; ++i)
        {
            Transform t = list[i];
            Box b = bounds[i];
            Vector3 pos = t.localPosition;
            pos.x = xOffset - b.xMin + padding.x;
            pos.y = direction == Direction.Down ? -yOffset - b.yMax - padding.y : yOffset - b.yMin + padding.y;
            t.localPosition = pos;
            xOffset += colWidth[i % cols] + padding.x * 2f;
            if ((i + 1) % cols == 0 || i == list.Count - 1)
            {
                xOffset = 0f;
                yOffset += rowHeight[i / cols] + padding.y * 2f;
            }
        }
        mHeight = yOffset;
    }

    internal struct Box
    {
        public float xMin, yMin, xMax, yMax;

        public Box(float x0, float y0, float x1, float y1)
        {
            xMin = Mathf.Min(x0, x1); yMin = Mathf.Min(y0, y1); xMax = Mathf.Max(x0, x1); yMax = Mathf.Max(y0, y1);
        }
    }

    /// <summary>Union of the widget rectangles under t, in t's space (NGUI's relative widget bounds).</summary>
    internal static Box Bounds(Transform t)
    {
        bool any = false;
        float xMin = 0f, yMin = 0f, xMax = 0f, yMax = 0f;
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>())
        {
            Vector3 pos = Vector3.zero;
            for (Transform p = w.transform; p != null && p != t; p = p.parent)
            {
                pos += p.localPosition;
            }
            Vector3 s = w.transform == t ? Vector3.one : w.transform.localScale;
            Vector2 size = w.relativeSize;
            Vector2 off = w.pivotOffset;
            float x0 = pos.x + off.x * size.x * s.x;
            float y1 = pos.y + off.y * size.y * s.y;
            float x1 = x0 + size.x * s.x;
            float y0 = y1 - size.y * s.y;
            xMin = any ? Mathf.Min(xMin, x0) : x0;
            yMin = any ? Mathf.Min(yMin, y0) : y0;
            xMax = any ? Mathf.Max(xMax, x1) : x1;
            yMax = any ? Mathf.Max(yMax, y1) : y1;
            any = true;
        }
        return any ? new Box(xMin, yMin, xMax, yMax) : new Box(0f, 0f, 0f, 0f);
    }
}

/// <summary>
/// Keeps the object at a side of the screen: localPosition in pixels from the screen's centre,
/// plus relativeOffset times the screen size (NGUI 2.x under a pixel-perfect UIRoot).
/// </summary>
public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    [HideInInspector] public Camera uiCamera;
    public Side side = Side.Center;
    public bool runOnlyOnce;
    public Vector2 relativeOffset = Vector2.zero;

    protected virtual void Update()
    {
        // Only Screen's size is used and uiCamera is never read, unlike NGUI's UIAnchor, which
        // places the object through its UI camera's view of the screen.
        float w = Screen.width;
        float h = Screen.height;
        float x = 0f;
        float y = 0f;
        if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = -w * 0.5f;
        else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight) x = w * 0.5f;
        if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = h * 0.5f;
        else if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = -h * 0.5f;
        transform.localPosition = new Vector3(x + relativeOffset.x * w, y + relativeOffset.y * h, transform.localPosition.z);
        if (runOnlyOnce)
        {
            enabled = false;
        }
    }
}
