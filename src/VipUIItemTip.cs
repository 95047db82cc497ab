/*
 * Sprites and labels of one item tile, filled by its owner.
 */
using UnityEngine;

public class VipUIItemTip : MonoBehaviour
{
    public UISprite iconBgSprite;
    public UISprite qualitySprite;
    public UISprite iconSprite;
    public UILabel nameLabel;
    public UILabel numLabel;
}
