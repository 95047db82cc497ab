/*
 * Holds the inspector references for the VIP menu; VipUI finds this component on its control
 * object and reads and writes the fields directly. At Start it hides the popup, its blocker, the
 * tooltip root and the tile template, so the menu opens with only the main view visible.
 */
using UnityEngine;

public class VipUIAccessor : UIAccessorBase
{
    public UILabel UpgradeDesLabel;

    public UISlider VipSlider;

    public UILabel VipProgressLabel;

    /// <summary>
    /// The one-time and daily box sprites carry the VipUIReward components that VipUI fills and
    /// AwardBtnPress reads.
    /// </summary>
    public UISprite RewardSprite;
    public UISprite RewardSpriteTip;

    public UISprite DailyRewardSprite;
    public UISprite DailyRewardSpriteTip;

    public Transform normalTip;
    public Transform dailyTip;

    public UILabel DownLeftDesLabel;
    public UILabel DownRightDesLabel;

    public GameObject TopLevelGo;

    public GameObject SecondUI;
    public GameObject SecondBlock;
    public UILabel SecondUITitleLabel;
    public UISprite ItemBgSprite;
    public UISprite ItemIconSprite;
    public UILabel ItemCountLabel;
    public UISprite ItemQualitySprite;
    public UIButton GetItemButton;

    public Transform itemTipParent;
    public VipUIItemTipRoot tipRoot;

    /// <summary>
    /// Hidden template that VipUI clones under scdViewpTemplateParent for each popup tile.
    /// </summary>
    public VipUIItemTip scdViewTemplate;
    public Transform scdViewpTemplateParent;
    public Transform itemTipRoot;

    public UILabel ItemPriceLabel;
    public UISprite ScdItemIconSprite;

    /// <summary>
    /// Price rows for the two boxes, filled or blanked by VipUI.SetPriceDetail.
    /// </summary>
    public UILabel OnceTejiaText;
    public UILabel OnceYuanjiaText;
    public UILabel OnceTejiaPrice;
    public UILabel OnceYuanjiaPrice;
    public UILabel OnceDeletePrice;
    public UISprite OnceIconS;

    public UILabel DailyTejiaText;
    public UILabel DailyYuanjiaText;
    public UILabel DailyTejiaPrice;
    public UILabel DailyYuanjiaPrice;
    public UILabel DailyDeletePrice;
    public UISprite DailyIcons;

    public UILabel LabelGetItemButton;
    public GameObject SecondUIPrice;

	// Use this for initialization
	void Start () {
        SecondUI.SetActive(false);
        SecondBlock.SetActive(false);
        tipRoot.gameObject.SetActive(false);
        scdViewTemplate.gameObject.SetActive(false);
	}
}
