/*
 * Drives the modal limited-purchase panel. InitMenuProc finds the accessor, adds a black backdrop,
 * sets the render queue, starts the remaining-time countdown and subscribes to
 * OnRefreshBuyLimitData; DestroyMenuProc unsubscribes. Each refresh writes the discount, the
 * prices for the current localisation and the reward grid. A buy click starts a 30 second cooldown
 * on the button, checks free bag slots and then sends the purchase request. Because the click time
 * is static, a cooldown begun before the panel closed resumes on the next refresh.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuyLimitUI : UILogicBase<BuyLimitUI>
{
    public BuyLimitUIAccessor m_accessor;

    private uint m_buyBtnCDTime = 30;
    private int m_crystalCost;
    private List<UIVisitor> m_itemViList = new List<UIVisitor>();
    
    //---------------------------------------

    private static float m_lastClickTime = 0;
    private float GetRemainTime
    {
        // Seconds left of the cooldown: a click 12 s ago with m_buyBtnCDTime 30 gives 18. The
        // value goes negative once the cooldown has run out.
        get { return (float) m_buyBtnCDTime - (Time.realtimeSinceStartup - m_lastClickTime); }
    }

    private bool CanBlueCrystalBuy
    {
        get
        {
            return false;

        }
    }   

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuBuyLimit; }
    }

   protected override bool NeedModal
    {
        get { return true; }
    }

    protected override GUIMenuConfig.E_UINameType[] ConflictBlockMenuTypes
    {
        get
        {
            return new GUIMenuConfig.E_UINameType[]
                {
                    GUIMenuConfig.E_UINameType.MenuOpenActivity,
                    GUIMenuConfig.E_UINameType.MenuMail,
                    GUIMenuConfig.E_UINameType.MenuTotalLogin,
                    GUIMenuConfig.E_UINameType.MenuCarnival,
                    GUIMenuConfig.E_UINameType.MenuGoldenCastle,
                    GUIMenuConfig.E_UINameType.MenuRoutineTasks,
                    GUIMenuConfig.E_UINameType.MenuDailyMission,
                    GUIMenuConfig.E_UINameType.MenuActivity,
                    GUIMenuConfig.E_UINameType.MenuForceRank,
                    GUIMenuConfig.E_UINameType.MenuSetting,
                    GUIMenuConfig.E_UINameType.MenuFightEvaluation,
                    GUIMenuConfig.E_UINameType.MenuRewardUI,
                    GUIMenuConfig.E_UINameType.MenuGoldenHand,
                    GUIMenuConfig.E_UINameType.MenuActionPointBox,
                    GUIMenuConfig.E_UINameType.MenuVip
                };
        }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<BuyLimitUIAccessor>();
        }

        GUIHelper.CreateBlackBG(m_accessor.transform);
        //重置渲染队列
        UIPanel panel = m_accessor.transform.GetComponent<UIPanel>();
        GUIHelper.SetRenderQueue(panel, GUIMenuConfig.E_RenderQueueStartAt.FightEvaluationUI);

        InitUIData();
        GUIGlobalEvent.Instance().OnRefreshBuyLimitData += OnRefreshBuyLimitData;
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();

        Clear();
        GUIGlobalEvent.Instance().OnRefreshBuyLimitData -= OnRefreshBuyLimitData;
    }

    private void OnRefreshBuyLimitData(UIItem[] items, int percent, int newPrice, string priceUnit , int crystalCost)
    {
        m_crystalCost = crystalCost;

        m_accessor.m_lblPercent.text = percent.ToString();

        if (CanBlueCrystalBuy)
        {
            GUIHelper.HideTransform(m_accessor.m_buyInfoTs);
            GUIHelper.ShowTransform(m_accessor.m_crystalCostTs);
            m_accessor.m_lblCrystalCost.text = crystalCost.ToString();
        }

        else
        {
            GUIHelper.ShowTransform(m_accessor.m_buyInfoTs);
            GUIHelper.HideTransform(m_accessor.m_crystalCostTs);

            switch (LocalizationRectiflerBase.CurLocaliztionType)
            {
                case E_LocalizationType.English:
                // English prices divide newPrice by 100 as floats, e.g. newPrice 1000 at percent
                // 250 gives 25 for the old-price label and 10 for the new. The other cases use
                // integer maths, so 33 at 250 percent gives 82 rather than 82.5.
                m_accessor.m_lblOldPrice.text = priceUnit + ((float)newPrice / 100 * percent / 100).ToString();
                    m_accessor.m_lblNewPrice.text = priceUnit + ((float)newPrice / 100).ToString();
                    break;

                case E_LocalizationType.Korean:
                    // Korean puts the unit after the number; the default case puts it before.
                    m_accessor.m_lblOldPrice.text = (newPrice * percent / 100).ToString() + priceUnit;
                    m_accessor.m_lblNewPrice.text = newPrice.ToString() + priceUnit;
                    break;
                default:
                    m_accessor.m_lblOldPrice.text = priceUnit + (newPrice * percent / 100).ToString();
                    m_accessor.m_lblNewPrice.text = priceUnit + newPrice.ToString();
                    break;
            }
        }

        // Resumes a cooldown left over from an earlier click, truncated to whole seconds: 18.7 s
        // left starts an 18 s timer.
        if (m_lastClickTime > 0 && GetRemainTime > 0)
        {
            ClickTimerCoolDown((uint) GetRemainTime);
        }

        //初始化格子
        int count = 0;

        for (int i = 0; i < items.Length; i++)
        {
            var visitor = GUIHelper.GetTableExElement(i, m_itemViList, m_accessor.m_tableEx);

            GUIHelper.FormatEquipView(visitor.sprites[0], items[i].Cfg, visitor.sprites[1], true);

            // The level label shows +Level only for equipment with a level above 0, e.g. +3;
            // anything else gets an empty string.
            visitor.labels[0].text = items[i].isEquip()
                                         && items[i].Level > 0
                                         ? "+" + items[i].Level
                                         : string.Empty;

            visitor.labels[1].text = "x" + items[i].Count.ToString();

            visitor.labels[2].text = GUIHelper.SetQulityItemColor(items[i].Cfg.name, (int) items[i].Cfg.quality);

            // The press tip is attached to the parent of labels[0], using that parent's
            // BoxCollider, and shows under m_showRoot.
            PressShowItemInfo.Get(visitor.labels[0].transform.parent.gameObject, m_accessor.m_showRoot, items[i].Cfg,
                                  visitor.labels[0].transform.parent.GetComponent<BoxCollider>(), 20);

            count++;
        }

        // Visitors past this refresh's item count stay in the list but are deactivated; with 5
        // cached and 3 items, entries 3 and 4 are hidden.
        for (int i = count; i < m_itemViList.Count; i++)
        {
            GUIHelper.ShowActive(m_itemViList[i].mTrans, false);
        }

        m_accessor.m_scrollView.ResetPosition();
    }

    private void DisplayRemainTime()
    {
        TimeCoolDown coolComp = TimeCoolDown.Begin(m_accessor.m_lblRemainTime, Helper.GetRemainSecondsToZero());
        coolComp.mTimeType = TimeCoolDown.TimeType.FormatTimeSpanHMS;
    }   

    private void InitUIData()
    {
        DisplayRemainTime();
        m_accessor.m_lblTip.text = GUIHelper.ParseStringTable(1041002);
    }

    private void Clear()
    {
        // Emptying the visitor list on destroy means the next open starts filling from an empty
        // list.
        m_itemViList.Clear();
        m_crystalCost = 0;
    }

    private void ClickTimerCoolDown(uint remainTime)
    {
        GUIHelper.HideTransform(m_accessor.m_buyInfoTs);
        GUIHelper.HideTransform(m_accessor.m_crystalCostTs);

        EnableBuyBtn(false);

        // The countdown runs on the button's own label with a string-table prefix. When done it
        // calls TimerOnFinish, which shows the price group again and re-enables the button.
        TimeCoolDown comp = TimeCoolDown.Begin(m_accessor.m_lblBtnRemainTime, remainTime);
        m_accessor.m_lblBtnRemainTime.color = GUIHelper.DisableColor;
        comp.coolTimePrefix = GUIHelper.ParseStringTable(1050512);

        comp.OnFinish = TimerOnFinish;
    }

    private void TimerOnFinish()
    {
        if (CanBlueCrystalBuy)
        {
            GUIHelper.ShowTransform(m_accessor.m_crystalCostTs);
        }
        else
        {
            GUIHelper.ShowTransform(m_accessor.m_buyInfoTs);
        }

        m_accessor.m_lblBtnRemainTime.text = string.Empty;

        EnableBuyBtn(true);
    }

    private void EnableBuyBtn(bool enable)
    {
        m_accessor.m_buyBtn.enabled = enable;
        m_accessor.m_buyBtn.defaultColor = enable ? Color.white : GUIHelper.DisableColor;

        for (int i = 0; i < m_accessor.m_buyBtn.tweenTargets.Length; i++)
        {
            m_accessor.m_buyBtn.tweenTargets[i].GetComponent<UISprite>().color = enable ? Color.white : GUIHelper.DisableColor;
        }

        // Switching the BoxCollider off along with the button component keeps the greyed button
        // from receiving touches.
        m_accessor.m_buyBtn.GetComponent<BoxCollider>().enabled = enable;
    }

    private void BuyBtnOnClick()
    {
        GUISFXHelper.PlaySFX(E_SfxType.qianchongta_lingjiang);
        // The cooldown starts before the bag check, so a click with too few free slots still locks
        // the button for 30 s.
        m_lastClickTime = Time.realtimeSinceStartup;
        ClickTimerCoolDown(m_buyBtnCDTime);

        if (!IsEnoughEmptySlot()) return;

        if (CanBlueCrystalBuy)
        {
            GUIGlobalEventHandler.Instance().BuyLimitUseBlueCrystalReq();
        }
        else
        {
            GUIGlobalEventHandler.Instance().BuyLimitUseRMBReq();
        }
    }

    private bool IsEnoughEmptySlot()
    {
        // needCount comes from the BUY_LIMIT_BAG_SLOT world parameter, and equal counts pass: 3
        // needed with 3 free returns true.
        var needCount = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.BUY_LIMIT_BAG_SLOT).parValue;
        var bagCount = BagManager.Instance().getAllEmptySlot();
        if (needCount > bagCount)
        {
            // Confirming the hint hides this panel and opens the bag menu; no purchase request is
            // sent.
            GUIHelper.CreateCleanBagHint(bagCount, () => 
            {
                ComponentSingleton<BuyLimitUI>.Ins.Hide(true);
                Helper.QuickOpenMenu(E_COMMON_UI.BAG);               
            }, null);

            return false;
        }

        return true;
    }

    private void CloseBtnOnClick()
    {
        Hide(true);
    }
}
