/*
 * Holds inspector-set sprite and label references for one item entry, with no logic.
 */
using UnityEngine;

public class TotalLoginDownItem : MonoBehaviour
{
    public UISprite IconSprite;
    public UISprite QuatitySprite;
    public UILabel CountLabel;
    public UILabel LevelLabel;
    public UISprite DefaultSprite;
    public UISprite GoldSprite;
}
