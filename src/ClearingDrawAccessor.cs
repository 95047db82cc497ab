using UnityEngine;

/// <summary>
/// Holds the scene references for the victory screen: the top part with stars, the coin and
/// experience panels, and the reward cards.
/// </summary>
public class ClearingDrawAccessor : UIAccessorBase
{
    #region 界面组件

    /// <summary>
    /// The top part is moved to its final position at the start of the victory animation.
    /// </summary>
    public Transform m_Up_Root_Trans;   //上半部分Root
    public Transform m_StarRoot_Trans;  //星星Root
    public Transform m_Up_Light_Trans;  //上半部分光圈
    public UISprite m_Victory_Sprite;   //闯关胜利
    public UISprite m_victorySprite_Frame;  //胜利光效
    public UISprite m_Up_BG_Sprite;    //上半部背景

    public Transform m_Up_light_Root;
    /// <summary>
    /// 胜利之外下面的部分
    /// </summary>
    public GameObject m_rewardsEXPRoot;
    public GameObject m_rewardsCOINRoot;
    public UILabel m_rewards_coin_label;
    public UILabel m_rewards_exp_label;
    /// <summary>
    /// 下半部分的顶层Root
    /// </summary>
    public Transform m_downRoot;
    /// <summary>
    /// 卡牌Root
    /// </summary>
    public Transform m_drawRoot;
    /// <summary>
    /// 卡牌描述
    /// </summary>
    public UILabel m_drawDesLabel;
    /// <summary>
    /// 卡牌提示
    /// </summary>
    public UILabel m_drawHintLabel;
    //卡牌动画组件
    public Animation m_cardsAnim;
    //卡牌组
    public ClearingDrawCard[] m_drawCards;
    //卡牌金色光
    public Transform m_lightFrame;
    /// <summary>
    /// 幸运抽卡标识
    /// </summary>
    public UISprite m_drawLuckySprite;
    #endregion
}
