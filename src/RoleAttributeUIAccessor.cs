using UnityEngine;

/// <summary>
/// The attribute screen's widgets: a label for each value of the attribute list, in its order.
/// </summary>
public class RoleAttributeUIAccessor : UIAccessorBase
{
    public UILabel[] m_attributes;
}
