using UnityEngine;

/// <summary>
/// Holds inspector references for a guard info panel; the shown code adds no behaviour beyond
/// UIVisitor.
/// </summary>
public class Guardinfo : UIVisitor
{
    public UIAtlas icoatlas;
    public string m_Normalattackname1;
    public string m_Normalattackname2;
    public Transform m_nameTF;
    // The guard's monster config ID, as text (set on the prefab).
    public string roleOpenID;
    
}
