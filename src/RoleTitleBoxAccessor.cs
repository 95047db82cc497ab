using UnityEngine;

/// <summary>
/// Holds the title sprite and icon sprite of the new-title popup.
/// </summary>
public class RoleTitleBoxAccessor : UIAccessorBase 
{
    public UISprite titleSprite;
    public UISprite IconSprite;
}
