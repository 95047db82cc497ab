using UnityEngine;

/// <summary>
/// The bag of relic signets.
/// </summary>
public class ArtifactSignetsBagUI : UILogicBase<ArtifactSignetsBagUI>
{
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSignetsbagUI; }
    }
}
