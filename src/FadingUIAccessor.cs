using UnityEngine;

/// <summary>
/// Widgets of the fading screen: the full-screen mask, the cut-scene picture, the caption and the
/// safety box.
/// </summary>
public class FadingUIAccessor : UIAccessorBase
{
    public UISprite m_Mask;
    public UITexture m_CutSceneBG;
    public UILabel m_MsgLabel;
    public GameObject m_SafetyBox;
}
