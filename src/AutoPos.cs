using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lines up the active children in one row, spacing apart and centred on the object.
/// </summary>
public class AutoPos : MonoBehaviour
{
    public float spacing = 100f;

    public void Excute()
    {
        List<Transform> children = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        float start = -spacing * (children.Count - 1) * 0.5f;
        for (int i = 0; i < children.Count; i++)
        {
            Vector3 pos = children[i].localPosition;
            children[i].localPosition = new Vector3(start + spacing * i, pos.y, pos.z);
        }
    }
}
