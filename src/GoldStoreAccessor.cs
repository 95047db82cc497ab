/*
 * Gives the gold-store screen's code direct references to its icons, count and currency labels,
 * the countdown label, the selection sprites and the single and repeat buttons with their
 * description labels. It holds no logic of its own.
 */
using UnityEngine;

/// <summary>
/// Widgets of the GoldStore screen's prefab, as its screen logic reads them.
/// </summary>
public class GoldStoreAccessor : UIAccessorBase
{
    public UISprite woodIconSprite;
    public UISprite silverIconSprite;
    public UISprite goldIconSprite;
    public UISprite mixIconSprite;
    public UILabel castCountDownLabel;
    public UISprite[] SelectSpriteS;
    public UILabel guideLabel;
    public UILabel woodTimesLabel;
    public UILabel silverTimesLabel;
    public UILabel mixTimesLabel;
    public UILabel goldTimesLabel;
    public UILabel blueGemLabel;
    public UILabel redGemLabel;
    public UILabel goldLabel;
    public UIButton OnceClick;
    public UIButton RepeactClick;
    public UILabel OnceDesLabel;
    public UILabel RepeatDesLabel;
}
