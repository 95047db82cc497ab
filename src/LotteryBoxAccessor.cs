/*
 * Holds public references to the lottery box screen's widgets, which screen code reads by field
 * name. The class has no logic of its own, so each field stays null until something assigns it.
 */
using UnityEngine;

/// <summary>
/// Widgets of the LotteryBox screen's prefab, as its screen logic reads them.
/// </summary>
public class LotteryBoxAccessor : UIAccessorBase
{
    public GameObject UITableGo;
    public UISprite OneTimeNeedIco;
    public GameObject PaperBtn_2;
    public GameObject PaperBtn_1;
    public GameObject PaperBtn_3;
    public UILabel OneTimeFreeTimeLabel;
    public UIPanel rewardpanel;
    public UISprite TenTimesNeedIco;
    public UITableEX Tablescript;
    public UILabel OneTimeBtnLabel;
    public UITableEX BroadCastList;
    public GameObject item0;
    public GameObject item2;
    public UILabel OneTimeNeedL;
    public UILabel TenTimesNeedL;
    public UILabel DiscountLabel;
    public Transform iteminfoshowroot;
    public Transform showProbabilityBtn;
    public UIButton TenTimesBtn;
    public UIButton OneTimeBtn;
    public UILabel labBuyTimes;
    public GameObject item1;
    public UISprite m_BGSprite;
    public UILabel Paper_name_1;
    public UILabel Paper_name_2;
    public UILabel Paper_name_3;
}
