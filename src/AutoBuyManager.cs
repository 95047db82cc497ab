using System;

/// <summary>
/// Buys what the player lacks: a confirm box with the crystal cost, the mall purchase of the
/// missing items, and the caller's action once they arrive in the bag. Crystal costs are paid red
/// first, blue for the rest (AssetProperty.subTotalCrytal).
/// </summary>
public class AutoBuyManager
{
    private static AutoBuyManager m_instance;

    public static AutoBuyManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new AutoBuyManager();
        }
        return m_instance;
    }

    private Action m_onGoodsBought;
    private bool m_isWaitingGoods;

    public bool IsWaitingGoods
    {
        get { return m_isWaitingGoods; }
    }

    // The bought items arrived in the bag.
    public void boughtGoods()
    {
        m_isWaitingGoods = false;
        Action cb = m_onGoodsBought;
        m_onGoodsBought = null;
        if (cb != null)
        {
            cb();
        }
    }

    public void autoBuyOne(int msgId, int num, int itemId, Action onBought, E_OperateAutoModelType mode)
    {
        autoBuyOne(msgId, num, itemId, onBought, 0);
    }

    // msgId: the question; failMsgId: shown when the mall does not sell the item.
    public void autoBuyOne(int msgId, int num, int itemId, Action onBought, int failMsgId = 0)
    {
        ItemMallConfig cfg = ItemMallConfigManager.Instance().GetItemCfgListByBuyTypeForAutoBuy(itemId);
        if (cfg == null || num <= 0)
        {
            if (failMsgId != 0)
            {
                Helper.ShowOpHint(failMsgId);
            }
            return;
        }
        uint cost = (uint)(cfg.UnitPrice * num);
        Helper.ShowOpMsgWithOkAndCancel(msgId, delegate
        {
            if (MyPlayerInfo.Instance().MyAssetProperty.totalCrystal < cost)
            {
                gotoCharge();
                return;
            }
            CGMobileBuyMallGoodsReq req = new CGMobileBuyMallGoodsReq();
            req.goodsId = (uint)cfg.Index;
            req.goodsCount = (uint)num;
            req.autoBuyGoods = true;
            req.itemId = (uint)itemId;
            req.totalCost = cost;
            m_onGoodsBought = onBought;
            m_isWaitingGoods = true;
            NetworkProxy.SendMsg(req, true, false);
        }, null, num, cfg.ItemName);
        ChargeCostTipByTotalCrystal(cost);
    }

    // Pays cost in crystals (red first) after the player confirms msgId.
    public void AutoUseCrystal(int msgId, int cost, Action onPay, bool showCost)
    {
        Helper.ShowOpMsgWithOkAndCancel(msgId, delegate
        {
            if (MyPlayerInfo.Instance().MyAssetProperty.totalCrystal < (uint)cost)
            {
                gotoCharge();
                return;
            }
            if (onPay != null)
            {
                onPay();
            }
        }, null, cost);
        if (showCost)
        {
            ChargeCostTipByTotalCrystal((uint)cost);
        }
    }

    // Pays cost in blue crystal only.
    public void AutoUseBlueCrystal(int msgId, int cost, Action onPay, bool showCost)
    {
        Helper.ShowOpMsgWithOkAndCancel(msgId, delegate
        {
            if (MyPlayerInfo.Instance().MyAssetProperty.blue_crystal < (uint)cost)
            {
                gotoCharge();
                return;
            }
            if (onPay != null)
            {
                onPay();
            }
        }, null, cost);
        if (showCost)
        {
            CostTip((uint)cost, 0, (uint)cost);
        }
    }

    // [red, blue] that pay cost: red first, blue for the rest.
    public uint[] RedBlueCostUseGeneralCrystal(uint cost)
    {
        uint red = MyPlayerInfo.Instance().MyAssetProperty.red_crystal;
        uint useRed = cost < red ? cost : red;
        return new uint[] { useRed, cost - useRed };
    }

    public void CostTip(uint totalCost, uint redCost, uint blueCost, bool show = true)
    {
        ComponentSingleton<MSGBoxUI>.Ins.SetCostText(GUIHelper.ParseCrystalFaceStr(totalCost, redCost, blueCost), show);
    }

    public void ChargeCostTipByTotalCrystal(uint cost, bool show = true)
    {
        uint[] rb = RedBlueCostUseGeneralCrystal(cost);
        CostTip(cost, rb[0], rb[1], show);
    }

    // type 0: red first then blue; otherwise the whole cost in one kind.
    public void ChargeCostTipByTotalCrystal(uint cost, int type, bool show)
    {
        if (type == 0)
        {
            ChargeCostTipByTotalCrystal(cost, show);
        }
        else
        {
            CostTip(cost, cost, 0, show);
        }
    }

    public void gotoCharge()
    {
        Helper.ShowOpMsgWithOkAndCancel(1000001, OnGotoCharge, null);
    }

    public void OnGotoCharge()
    {
        GamePayManager.Instance().ShowPayUI();
    }
}
