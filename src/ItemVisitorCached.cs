using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The goods cells a shop page already made, kept on the page so it reuses them.
/// </summary>
public class ItemVisitorCached : MonoBehaviour
{
    public List<ItemVisitor> m_viList = new List<ItemVisitor>();
}
