using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A grid that leaves the cells listed in emptyIndex free, placing the children in the cells
/// after them.
/// </summary>
public class UIGridEx : UIGrid
{
    public int[] emptyIndex;

    public override void Reposition()
    {
        List<Transform> list = GetChildList();
        int cell = 0;
        for (int i = 0; i < list.Count; i++)
        {
            while (emptyIndex != null && System.Array.IndexOf(emptyIndex, cell) >= 0)
            {
                cell++;
            }
            int x = maxPerLine > 0 ? cell % maxPerLine : cell;
            int y = maxPerLine > 0 ? cell / maxPerLine : 0;
            Transform t = list[i];
            t.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, t.localPosition.z) :
                new Vector3(cellWidth * y, -cellHeight * x, t.localPosition.z);
            cell++;
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
