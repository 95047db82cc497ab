using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Widgets of the GoldTree screen's prefab, as its screen logic reads them.
/// </summary>
public class GoldTreeAccessor : UIAccessorBase
{
    public List<GoldTreeRightItemMono> rightItems;
    public UILabel GetLabel;
    public UILabel LeftTimeLabel;
    public Animation animation;
    public GameObject Canbe;
    public GameObject NotCanbe;
    public UIButton GetButton;
    public UISprite CostSprite;
    public UILabel CostLabel;
}
