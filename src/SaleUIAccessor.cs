/*
 * Holds the scene references for the sale screen, grouped into shared panels, item and equipment
 * search controls, item details and shop search. Each time the component is enabled, it sets up
 * the entry tweens: the left tween object is always shown, and one of the two right tween objects
 * is picked by whether the sell item panel is open.
 */
using UnityEngine;

public class SaleUIAccessor : UIAccessorBase
{
    #region 公有
    public Transform m_buyTagTrans;
    public Transform m_sellTagTrans;
    public Transform m_searchTagTrans;

    public Transform m_buySysTrans;
    public Transform m_sellSysTrans;
    public Transform m_searchSysTrans;

    public Transform m_shopGropTrans;
    public Transform m_shopItemsTrans;
    public UILabel m_lblBuyShopName;
    public Transform m_BagCellEx;       // 道具格子(小)

    public Transform m_shopSellItemTrans;
    public UILabel m_lblSellShopName;
    public UIInput m_inputShopName;

    public UIScrollView m_scrollViewItem;
    public UIScrollView m_scrollViewShop;

    public Transform m_bagCellTrans;
    public Transform m_btnShopRefresh;
    public UILabel m_lblRefresh;
    public UIButton m_btnRename;
    public UIButton m_btnConfirmRename;
    public Transform m_itemInfoRoot;
    public Transform m_itemInfoHintRoot;
    public UILabel m_lblEmptyTip;
    public UIScrollView m_shopInfoDetailScrollView;
    public UIScrollView m_bagScrollView;
    //新手引导
    public Transform m_helpButtonRoot;

    //动画
    public GameObject tweenLeft;
    public GameObject tweenRight;
    public GameObject tweenRightOther;
    #endregion

    #region 商品搜索之物品搜索
    public UIPopupPlusList m_searchFirstPop;        // 首个弹框
    public UILabel m_searchFirstLabel;
    public Transform m_searchItemGroupTs;           // 物品Group
    public UITableEX m_searchBtnEx;                 // 搜索按钮
    #endregion

    #region 商品搜索之装备搜索
    public Transform m_searchEquipGroupTs;          // 装备Group
    public UIPopupPlusList m_searchJobPop;          // 职业弹框
    public UILabel m_searchJobLabel;                // Label
    public UIPopupPlusList m_searchLevelPop;        // 等级弹框
    public UILabel m_searchLevelLabel;              // Label
    public UIPopupPlusList m_searchPartPop;         // 部位弹框
    public UILabel m_searchPartLabel;               // Label
    #endregion

    #region item详情
    public UITableEX m_searchItemInfoEx;            // 搜索物品详情Table
    public UIScrollView m_searchItemInfoSV;         // 搜面图物品详情滚轴
    #endregion

    #region 搜索商城
    public UIPopupPlusList m_searchItemPop;         // 搜索物品弹框
    public UILabel m_searchItemLabel;               // 搜索物品Label
    #endregion
    
    /// <summary>
    /// Runs every time the object becomes active, so the right-side choice follows whichever panel
    /// is open at that moment.
    /// </summary>
    public void OnEnable()
    {        
        SetRightAnimation();
    }

    /// <summary>
    /// Exactly one of tweenRight and tweenRightOther ends up active. activeInHierarchy is true only
    /// when the sell panel and all of its parents are active, so a panel that is enabled under a
    /// hidden parent counts as closed and tweenRight is used.
    /// </summary>
    public void SetRightAnimation()
    {
        tweenLeft.SetActive(true);

        if (m_shopSellItemTrans.gameObject.activeInHierarchy)                           // 打开出售窗口
        {
            tweenRight.SetActive(false);
            tweenRightOther.SetActive(true);
        }
        else
        {
            tweenRight.SetActive(true);
            tweenRightOther.SetActive(false);
        }
    }
}
