using UnityEngine;

/// <summary>
/// Widgets of the crystal exchange: the blue crystals an exchange costs, the red crystals it
/// gives, and what the last exchange gave.
/// </summary>
public class CrystalConvertAccessor : UIAccessorBase
{
    public UILabel m_costLabel;
    public UILabel m_getLabel;
    public UILabel m_resultLabel;
}
