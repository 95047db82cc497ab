/*
 * Widget references for the level result screen; LevelClearingUI gets this component from its
 * control object and fills these widgets from each result event.
 */
using UnityEngine;

/// <summary>
/// Widgets of the level result screen.
/// </summary>
public class LevelClearingAccessor : UIAccessorBase
{
    public UILabel m_LevelName;
    public UILabel m_ClearTime;
    /// <summary>
    /// Only stars whose index is below the star count are enabled, so a count of 2 lights the first
    /// two.
    /// </summary>
    public UISprite[] m_Stars;
    public UILabel m_MaxHit;
    public UILabel m_Kills;
    public UILabel m_Coin;
    public UILabel m_Exp;
    public UILabel m_Honor;
    /// <summary>
    /// Each drop cell needs sprites[0] for the icon, sprites[1] and labels[0] for the count, and is
    /// hidden when unused.
    /// </summary>
    public UIVisitor[] m_DropItems;
    public GameObject m_GetRewardBtn;
}
