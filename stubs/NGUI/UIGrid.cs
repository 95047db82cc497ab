// Stand-in for NGUI: UIGrid and UITable, written from the game's calls. Reposition lays the
// children out (the inactive ones left out unless hideInactive is off; by name when sorted) and
// then calls onReposition; at its start, and after repositionNow, a grid or table does it on its
// next Update.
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

    /// <summary>Horizontal: cells fill a row (maxPerLine of them) and rows go down; Vertical: columns.</summary>
    public Arrangement arrangement = Arrangement.Horizontal;
    /// <summary>Cells per row (or column); 0 puts them all in one.</summary>
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool sorted = false;
    public bool hideInactive = true;
    public OnReposition onReposition;
    /// <summary>This project's addition: whether this grid animates new rows in.</summary>
    public bool playAnimation = false;

    public bool enablePlayAnimation { get { return playAnimation && globalEnableUIAnim; } }

    public bool repositionNow
    {
        set
        {
            if (value)
                enabled = true;
        }
    }

    protected virtual void Update()
    {
        Reposition();
        enabled = false;
    }

    /// <summary>This project's addition: a reposition with the rows sliding in (here they are placed at once).</summary>
    public void RepositionAnim(Transform newChild)
    {
        Reposition();
    }

    /// <summary>The children that take a cell, in cell order.</summary>
    public List<Transform> GetChildList()
    {
        return LaidOutChildren(transform, hideInactive, sorted);
    }

    public virtual void Reposition()
    {
        List<Transform> cells = GetChildList();
        for (int i = 0; i < cells.Count; ++i)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int across = maxPerLine > 0 ? i / maxPerLine : 0;
            Vector3 pos = cells[i].localPosition;
            if (arrangement == Arrangement.Horizontal)
                cells[i].localPosition = new Vector3(along * cellWidth, -across * cellHeight, pos.z);
            else
                cells[i].localPosition = new Vector3(across * cellWidth, -along * cellHeight, pos.z);
        }
        if (onReposition != null)
            onReposition();
    }

    internal static List<Transform> LaidOutChildren(Transform parent, bool skipInactive, bool byName)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform child = parent.GetChild(i);
            if (!skipInactive || child.gameObject.activeSelf)
                list.Add(child);
        }
        if (byName)
        {
            // Stable: children of one name keep their order.
            Transform[] byOrder = list.ToArray();
            list.Sort((a, b) =>
            {
                int c = string.CompareOrdinal(a.name, b.name);
                return c != 0 ? c : System.Array.IndexOf(byOrder, a) - System.Array.IndexOf(byOrder, b);
            });
        }
        return list;
    }
}

/// <summary>Rows of `columns` children, each column as wide and each row as high as its largest child's widgets (plus padding on both sides).</summary>
public class UITable : UIWidgetContainer
{
    public delegate void OnReposition();

    public int columns = 0;
    public Vector2 padding = Vector2.zero;
    public bool sorted = false;
    public bool hideInactive = true;
    public OnReposition onReposition;

    public bool repositionNow
    {
        set
        {
            if (value)
                enabled = true;
        }
    }

    void Update()
    {
        Reposition();
        enabled = false;
    }

    public void Reposition()
    {
        List<Transform> cells = UIGrid.LaidOutChildren(transform, hideInactive, sorted);
        int cols = columns > 0 ? columns : Mathf.Max(cells.Count, 1);
        Bounds[] boxes = new Bounds[cells.Count];
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[(cells.Count + cols - 1) / cols];
        for (int i = 0; i < cells.Count; ++i)
        {
            boxes[i] = NGUIMath.CalculateRelativeWidgetBounds(cells[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], boxes[i].size.x + 2f * padding.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], boxes[i].size.y + 2f * padding.y);
        }
        float top = 0f;
        for (int row = 0; row < rowHeight.Length; ++row)
        {
            float left = 0f;
            for (int col = 0; col < cols && row * cols + col < cells.Count; ++col)
            {
                int i = row * cols + col;
                Vector3 pos = cells[i].localPosition;
                cells[i].localPosition = new Vector3(left + padding.x - boxes[i].min.x, top - padding.y - boxes[i].max.y, pos.z);
                left += colWidth[col];
            }
            top -= rowHeight[row];
        }
        if (onReposition != null)
            onReposition();
    }
}
