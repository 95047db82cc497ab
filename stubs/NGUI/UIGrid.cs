// Stand-in for NGUI: UIGrid, UITable (Reposition places the active children in order, by name
// when sorted; repositionNow does it on the next Update).
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public delegate void OnReposition();

    /// <summary>This project's addition: the player's setting for list animations.</summary>
    public static bool globalEnableUIAnim = true;

    public Arrangement arrangement = Arrangement.Horizontal;
    /// <summary>Items per line; 0 puts them all on one line.</summary>
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    /// <summary>Children in name order.</summary>
    public bool sorted = false;
    /// <summary>Inactive children take no cell.</summary>
    public bool hideInactive = true;
    public OnReposition onReposition;
    /// <summary>This project's addition: whether this grid animates new rows in.</summary>
    public bool playAnimation = false;

    public bool enablePlayAnimation { get { return playAnimation && globalEnableUIAnim; } }

    /// <summary>Setting true repositions on the next Update.</summary>
    public bool repositionNow
    {
        set { if (value) enabled = true; }
    }

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>This project's addition: repositions with the rows sliding in (they arrive at once here).</summary>
    public void RepositionAnim(Transform newChild)
    {
        Reposition();
    }

    public List<Transform> GetChildList()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) SortByName(list);
        return list;
    }

    public virtual void Reposition()
    {
        int x = 0;
        int y = 0;
        foreach (Transform t in GetChildList())
        {
            float depth = t.localPosition.z;
            t.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
        if (onReposition != null) onReposition();
    }

    /// <summary>Stable sort by GameObject name (ordinal), as NGUI's SortByName.</summary>
    public static void SortByName(List<Transform> list)
    {
        List<Transform> copy = new List<Transform>(list);
        list.Sort((a, b) =>
        {
            int c = string.CompareOrdinal(a.name, b.name);
            return c != 0 ? c : copy.IndexOf(a).CompareTo(copy.IndexOf(b));
        });
    }
}

public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();

    /// <summary>Children per row; 0 puts them all on one row.</summary>
    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public bool sorted = false;
    public bool hideInactive = true;
    public OnReposition onReposition;

    /// <summary>Setting true repositions on the next Update.</summary>
    public bool repositionNow
    {
        set { if (value) enabled = true; }
    }

    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void Update()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>Lays the children out in rows and columns sized by their widgets' bounds.</summary>
    public virtual void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; ++i)
        {
            Transform t = transform.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        if (sorted) UIGrid.SortByName(list);
        if (list.Count > 0)
        {
            int cols = columns > 0 ? Mathf.Min(columns, list.Count) : list.Count;
            int rows = (list.Count + cols - 1) / cols;
            Bounds[] bounds = new Bounds[list.Count];
            float[] colX = new float[cols + 1];
            float[] rowY = new float[rows + 1];
            for (int i = 0; i < list.Count; ++i)
            {
                bounds[i] = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
                colX[i % cols + 1] = Mathf.Max(colX[i % cols + 1], bounds[i].size.x + padding.x * 2f);
                rowY[i / cols + 1] = Mathf.Max(rowY[i / cols + 1], bounds[i].size.y + padding.y * 2f);
            }
            for (int c = 1; c <= cols; ++c) colX[c] += colX[c - 1];
            for (int r = 1; r <= rows; ++r) rowY[r] += rowY[r - 1];
            for (int i = 0; i < list.Count; ++i)
            {
                Bounds b = bounds[i];
                Vector3 pos = list[i].localPosition;
                pos.x = colX[i % cols] + padding.x - b.min.x;
                pos.y = -rowY[i / cols] - padding.y - b.max.y;
                list[i].localPosition = pos;
            }
        }
        if (onReposition != null) onReposition();
    }
}
