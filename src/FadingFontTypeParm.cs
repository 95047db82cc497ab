using UnityEngine;

/// <summary>
/// The caption shown over a fade or cut scene: text, colour, letter spacing and its effect size.
/// </summary>
public class FadingFontTypeParm
{
    public string msg;
    public Color fontColor = Color.white;
    public bool useEffect;
    public float effectFontSize;
    public int spacingX;
    public int spacingY;
}
