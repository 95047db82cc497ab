using UnityEngine;

/// <summary>
/// Widgets of the crystal land's screen (MenuCrystalLand), as CrystalLandUI reads them.
/// </summary>
public class CrystalLandAccessor : UIAccessorBase
{
    public UILabel m_lblLeftTimes;
    public UIButton m_EnterBtn;
}
