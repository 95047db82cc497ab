using UnityEngine;

/// <summary>
/// One goods cell of a shop page (or a shop tab, which keeps its mall type).
/// </summary>
public class ItemVisitor : UIVisitor
{
    public Transform m_tranIcon;
    public Transform m_tranInfo;
    public Transform m_tipTf;
    public E_ItemMallType m_mallType;
}
