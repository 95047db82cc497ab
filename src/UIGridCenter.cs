using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A one-line grid whose children are centred on the grid's origin, however many are shown.
/// </summary>
public class UIGridCenter : UIGrid
{
    public override void Reposition()
    {
        List<Transform> list = GetChildList();
        float cell = arrangement == Arrangement.Horizontal ? cellWidth : cellHeight;
        float start = -cell * (list.Count - 1) * 0.5f;
        for (int i = 0; i < list.Count; i++)
        {
            float offset = start + cell * i;
            Transform t = list[i];
            t.localPosition = arrangement == Arrangement.Horizontal ?
                new Vector3(offset, 0f, t.localPosition.z) :
                new Vector3(0f, -offset, t.localPosition.z);
        }
        if (onReposition != null)
        {
            onReposition();
        }
    }
}
