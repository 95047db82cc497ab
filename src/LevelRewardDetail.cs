/*
 * Holds references to two sprites and two labels; it has no logic.
 */
#pragma warning disable 0618
using UnityEngine;

public class LevelRewardDetail : MonoBehaviour
{
    public UISprite icon;
    public UISprite qualityIcon;
    public UILabel count;
    public UILabel lvLabel;
}
