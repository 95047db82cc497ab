/*
 * Shows one team member's icon, level, and health and mana bars, filling each bar with a ratio
 * clamped to the range 0 to 1.
 */
using UnityEngine;

/// <summary>
/// Team player element
/// </summary>
public partial class TeamPlayerElement : MonoBehaviour
{
    public UISprite mHPFill;
    public UISprite mMPFill;
    public UISprite mHeroIcon;
    public UILabel mLevel;
    public int UID;
    /// <summary>
    /// 刷新HP
    /// </summary>
    /// <param name="curHP"></param>
    /// <param name="allHp"></param>
    public void RefreshHP(int curHP, int allHp)
    {
        // The ratio is clamped to 0..1. For example, 150/100 gives 1.5, which becomes a full bar,
        // and -5/100 becomes an empty one.
        float temp = (float)curHP/ (float)allHp;
        
        if (temp > 1.0)
        {
            temp = 1.0f;
        }
        if (temp < 0)
        {
            temp = 0f;
        }
        mHPFill.fillAmount = temp;
    }
    /// <summary>
    /// 刷新MP
    /// </summary>
    /// <param name="curMP"></param>
    /// <param name="allMP"></param>
    public void RefreshMP(int curMP, int allMP)
    {
        // Clamped the same way as HP. 30/120 fills a quarter of the bar.
        float temp = (float)curMP / (float)allMP;
        
        if (temp > 1.0)
        {
            temp = 1.0f;
        }
        if (temp < 0)
        {
            temp = 0f;
        }
        mMPFill.fillAmount = temp;
    }
    public void SetInfo(string spriteName, int level)
    {
        mHeroIcon.spriteName = spriteName;
        // Resizes the icon to the new sprite's pixel size.
        mHeroIcon.MakePixelPerfect();
        mLevel.text = level.ToString();
    }
}
