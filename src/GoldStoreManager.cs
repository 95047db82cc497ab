/*
 * Runs the gold store box draws. It asks the server for remaining draw counts and sale timing,
 * prices four box kinds from world parameters, and checks bag space and currency before it sends a
 * draw request. It then shows the drawn items. The constructor subscribes for life to the
 * base-info and draw-result events. OnEnter adds the UI handlers, shows the store and requests
 * base info, and OnExit undoes all three. Every successful draw requests base info again, so
 * counts and prices come from server data through SetGoldStoreLeft.
 */
using UnityEngine;
 using System.Collections.Generic;

public class GoldStoreManager : ICommonManager
{
    private static GoldStoreManager _instance = null;
    public static GoldStoreManager Instance()
    {
        if (_instance == null)
        {
            _instance = new GoldStoreManager();
        }
        return _instance;
    }

    /// <summary>
    /// Remaining draws per box kind as last reported by the server; a draw request is sent only
    /// while the matching count is above zero.
    /// </summary>
    uint _woodHaveTimes = 0;
    uint _silverHaveTimes = 0;
    uint _goldHaveTimes = 0;
    uint _mixHaveTimes = 0;


    /// <summary>
    /// Value of Time.realtimeSinceStartup when base info last arrived; LotteryLeftTime counts down
    /// from it.
    /// </summary>
    float _remmberTime = 0;

    /// <summary>
    /// 半价剩余时长(秒)
    /// </summary>
    uint _lotteryEndTime = 0;

    public GoldStoreManager()
    {
        GlobalEvent.Instance().OnGoldenHallBoxRstDelegate += GoldStoreManager_OnGoldenHallBoxRstDelegate;
        GlobalEvent.Instance().OnGoldHallLeftTimesDelegate += SetGoldStoreLeft;
    }

    public void OnEnter()
    {
        GUIGlobalEventHandler.Instance().OnGoldStoreCloseDelegate += GoldStoreManager_OnGoldStoreCloseDelegate;
        GUIGlobalEventHandler.Instance().OnGoldStoreLotteryDelegate += GoldStoreManager_OnGoldStoreLotteryDelegate;

        ComponentSingleton<GoldStoreUI>.Ins.Show();

        Init();

        // 设置可跳过抽左轮动画
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = true;
    }

    public void OnExit()
    {
        GUIGlobalEventHandler.Instance().OnGoldStoreCloseDelegate -= GoldStoreManager_OnGoldStoreCloseDelegate;
        GUIGlobalEventHandler.Instance().OnGoldStoreLotteryDelegate -= GoldStoreManager_OnGoldStoreLotteryDelegate;
        ComponentSingleton<GoldStoreUI>.Ins.Hide(true);

        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;
    }

    public void OnReset()
    {
    }


    /// <summary>
    /// The reply arrives through SetGoldStoreLeft, which fills the counts; until then they keep
    /// their old values, which are zero after a close.
    /// </summary>
    void Init()
    {
        NetworkProxy.SendCGMobileGoldenHallBoxBaseInfoReq();
    }

    /// <summary>
    /// 是否可以限时半价
    /// </summary>
    public bool CanbeSaleLottery
    {
        // Golden guarders get the discount whatever the timer says; everyone else gets it only
        // while LotteryLeftTime is positive.
        get
        {
			//超级黄金守卫玩家拥有半价抽奖
            if (GameInfo.Instance().IsGoldenGuarder)
            {
                return true;
            }
			//黄金礼包期间
            return LotteryLeftTime > 0;
        }
    }

    /// <summary>
    /// 离结束剩余时间(秒)
    /// </summary>
    public float LotteryLeftTime
    {
        get
        {
            // Uses real time, which time scale does not affect. Example: a 600 second duration
            // recorded at 100 s and read at 250 s gives 600 - 150 = 450. After expiry it goes
            // negative instead of stopping at zero.
            return (float)_lotteryEndTime - (Time.realtimeSinceStartup - _remmberTime);
        }
    }

    /// <summary>
    /// The timer fields must be stored before CanbeSaleLottery is read below, because that property
    /// reads LotteryLeftTime from them.
    /// </summary>
    private void SetGoldStoreLeft(GCMobileGoldenHallBoxBaseInfoRst msg)
    {
        uint wodleft = msg.woodLeftCount;
        uint siverleft = msg.silverLeftCount;
        uint mixleft = msg.mixLeftCount;
        uint goldleft = msg.goldLeftCount;

        //将要结束的時間
        uint endTime = msg.goldCastSpecialEndTime;

        //记录开启前时间
        _remmberTime = Time.realtimeSinceStartup;

        //设置开启时长
        _lotteryEndTime = endTime;

        //通知下一个时间段
        GUIGlobalEvent.Instance().SetSaleLotteryEndTime(endTime);

        //基础参数改变
        if (!CanbeSaleLottery)
        {
            // Both branches pass true; they differ only in whether the normal or the discount
            // prices for the four kinds are sent.
            uint price1 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_NEED_COPPER).parValue;
            uint price2 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_NEED_BLUE_CRYSTAL).parValue;
            uint price3 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_GOLD_NEED_RED_CRYSTAL).parValue;
            uint price4 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_MIX_NEED_BLUE_CRYSTAL).parValue;
            GUIGlobalEvent.Instance().SetGoldStoreBasicData(true, price1, price2, price3, price4);
        }
        else
        {
            uint originPrice1 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_DISCOUNT_NEED_COPPER).parValue;
            uint originPrice2 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_DISCOUNT_NEED_BLUE_CRYSTAL).parValue;
            uint originPrice3 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_GOLD_DISCOUNT_NEED_RED_CRYSTAL).parValue;
            uint originPrice4 = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_MIX_DISCOUNT_NEED_BLUE_CRYSTAL).parValue;
            GUIGlobalEvent.Instance().SetGoldStoreBasicData(true, originPrice1, originPrice2, originPrice3, originPrice4);
        }

        //剩余抽奖次数
        _woodHaveTimes = wodleft;
        _silverHaveTimes = siverleft;
        _mixHaveTimes = mixleft;
        _goldHaveTimes = goldleft;

        // The per-kind prices sent with the counts come from the VIP parameters, and golden
        // guarders get the discounted VIP set.
        bool isSuper = (GameInfo.Instance().IsGoldenGuarder);

        if (isSuper) //如果是超级玩家
        {
            uint needCopper = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_DISCOUNT_VIP_NEED_COPPER).parValue;
            uint needBluCyrstal = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_SILVE_DISCOUNT_VIP_NEED_BLUE_CRYSTAL).parValue;
            uint needMixCrystal = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_MIX_DISCOUNT_VIP_NEED_BLUE_CRYSTAL).parValue;

            uint needRedCyrsatl = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_GOLD_DISCOUNT_VIP_NEED_RED_CRYSTAL).parValue;
            GUIGlobalEvent.Instance().SetGoldStoreLeftTimes(wodleft, needCopper, siverleft, needBluCyrstal, goldleft, needRedCyrsatl, mixleft, needMixCrystal);
        }
        else
        {
            uint needCopper = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_VIP_NEED_COPPER).parValue;
            uint needBluCyrstal = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_SILVE_VIP_NEED_BLUE_CRYSTAL).parValue;
            uint needMixCrystal = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_MIX_VIP_NEED_CRYSTAL).parValue;

            uint needRedCyrsatl = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_GOLD_VIP_NEED_RED_CRYSTAL).parValue;
            GUIGlobalEvent.Instance().SetGoldStoreLeftTimes(wodleft, needCopper, siverleft, needBluCyrstal, goldleft, needRedCyrsatl, mixleft, needMixCrystal);
        }
        //设置选中位置
        GUIGlobalEvent.Instance().SetGoldStoreSetIndex();
    }


    /// <summary>
    /// Zeroing the counts means no draw request can go out after the store reopens until fresh base
    /// info arrives.
    /// </summary>
    private void GoldStoreManager_OnGoldStoreCloseDelegate()
    {
        _woodHaveTimes = 0;
        _silverHaveTimes = 0;
        _goldHaveTimes = 0;
        _mixHaveTimes = 0;
        OnExit();
    }

    /// <summary>
    /// Checks run in this order: a full bag (getEmptySlot below zero) stops every type, then the
    /// currency check, then the remaining count. The cost is the unit price times times, so a price
    /// of 50 with 10 draws needs 500. If the count is zero but the player can pay, nothing is sent
    /// and no message is shown.
    /// </summary>
    private void GoldStoreManager_OnGoldStoreLotteryDelegate(int type, int times)
    {
        if (BagManager.Instance().getEmptySlot() < 0)
        {
            Helper.showOpMsgWithOK(69003, null);
            return;
        }

        if (type == 1)
        {
			//消費元宝
            E_WORLD_PAR e = CanbeSaleLottery ? E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_DISCOUNT_NEED_COPPER : E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_NEED_COPPER;
            // The discount parameter is used whenever CanbeSaleLottery holds, which includes
            // golden guarders outside the timed sale.
            uint needNumber = WorldParConfigManager.Instance().getParConfig(e).parValue * (uint)times;
            long haveNumber = Helper.GetResNumber(E_ITEM_RES_SUBTYPE.GOLD);
            if (needNumber > haveNumber)
            {
                //购买元宝
                GoToGetMoney();
                return;
            }
            if (_woodHaveTimes > 0)
            {
                NetworkProxy.SendCGMobileDrawGoldenHallBoxReq(type, times);
            }
        }
        else if (type == 2)
        {
            E_WORLD_PAR e = CanbeSaleLottery ? E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_DISCOUNT_NEED_BLUE_CRYSTAL : E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_NORMAL_NEED_BLUE_CRYSTAL;
            uint needNumber = WorldParConfigManager.Instance().getParConfig(e).parValue * (uint)times;
            long haveNumber1 = Helper.GetResNumber(E_ITEM_RES_SUBTYPE.BLUE_CRYSTAL);
            long haveNumber2 = Helper.GetResNumber(E_ITEM_RES_SUBTYPE.RED_CRYSTAL);
            // Blue and red crystals count together for types 2 and 3; type 4 counts blue crystal
            // only.
            if (needNumber > (haveNumber1 + haveNumber2))
            {
                GoToRecharge();
                return;
            }

            if (_silverHaveTimes > 0)
            {
                NetworkProxy.SendCGMobileDrawGoldenHallBoxReq(type, times);
                // The cost tip is raised right after the request is sent, not when the server
                // replies.
                AutoBuyManager.Instance().ChargeCostTipByTotalCrystal(needNumber, 0, false);
            }
        }
        else if (type == 3)
        {
            E_WORLD_PAR e = CanbeSaleLottery ? E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_GOLD_DISCOUNT_NEED_RED_CRYSTAL : E_WORLD_PAR.GOLD_GOLDEN_HALL_BOX_GOLD_NEED_RED_CRYSTAL;
            uint needNumber = WorldParConfigManager.Instance().getParConfig(e).parValue * (uint)times;
            long haveNumber1 = Helper.GetResNumber(E_ITEM_RES_SUBTYPE.BLUE_CRYSTAL);
            long haveNumber2 = Helper.GetResNumber(E_ITEM_RES_SUBTYPE.RED_CRYSTAL);
            if (needNumber > (haveNumber1 + haveNumber2))
            {
                GoToRecharge();
                return;
            }

            if (_goldHaveTimes > 0)
            {
                NetworkProxy.SendCGMobileDrawGoldenHallBoxReq(type, times);
                AutoBuyManager.Instance().ChargeCostTipByTotalCrystal(needNumber, 0, false);
            }
        }
        else if (type == 4)
        {
            E_WORLD_PAR e = CanbeSaleLottery ? E_WORLD_PAR.GOLD_MIX_DISCOUNT_NEED_BLUE_CRYSTAL : E_WORLD_PAR.GOLD_MIX_NEED_BLUE_CRYSTAL;
            uint needNumber = WorldParConfigManager.Instance().getParConfig(e).parValue * (uint)times;
            long haveNumber1 = Helper.GetResNumber(E_ITEM_RES_SUBTYPE.BLUE_CRYSTAL);

            if (needNumber > haveNumber1)
            {
                GoToRecharge();
                return;
            }

            if (_mixHaveTimes > 0)
            {
                NetworkProxy.SendCGMobileDrawGoldenHallBoxReq(type, times);
                AutoBuyManager.Instance().ChargeCostTipByTotalCrystal(needNumber, 2, false);
            }
        }
}


    /// <summary>
    /// Confirming first closes the store through the close handler, which also resets the counts,
    /// and then opens the pay UI; the other button has no callback.
    /// </summary>
    private void GoToRecharge()
    {
        string t1 = GUIHelper.ParseStringTable(1050134);
        ComponentSingleton<HintBoxExUI>.Ins.ShowHintBoxEx(t1, GUIHelper.ParseStringTable(1050093), () =>
        {
            GoldStoreManager_OnGoldStoreCloseDelegate();
            GamePayManager.Instance().ShowPayUI();
        }, GUIHelper.ParseStringTable(1050089), null);
    }


    private void GoToGetMoney()
    {

        Helper.CreateHyperlinkBox_Coin();
    }

    /// <summary>
    /// For any result other than 69000 only the message is shown. Otherwise base info is requested
    /// again, so counts and prices refresh while the reward UI opens.
    /// </summary>
    private void GoldStoreManager_OnGoldenHallBoxRstDelegate(GCMobileDrawGoldenHallBoxRst msg)
    {
        int boxType = msg.boxType;
        int rst = msg.rst;
        if (rst != 69000)
        {
            Helper.showOpMsg(rst);
            return;
        }

        NetworkProxy.SendCGMobileGoldenHallBoxBaseInfoReq();

        ComponentSingleton<QTELateUI>.Ins.Show();

        List<QTELateUI.ItemData> items = new List<QTELateUI.ItemData>();
        // drawedItemType and drawedItemNum are read at the same index, and entries with item id 0
        // are skipped.
        for (int i = 0; i < msg.drawedItemType.Length; i++)
        {
            ushort itemId = msg.drawedItemType[i];
            uint count = msg.drawedItemNum[i];
			if(itemId!=0)
			{
                items.Add(new QTELateUI.ItemData() { itemId = itemId, count = (int)count });
			}
        }
        // Passes 5 when more than five items were drawn and 0 otherwise, e.g. 10 items give 5 and
        // 3 items give 0.
        int max = 5;
        if(items.Count <= 5)
        {
            max = 0;
        }
        // boxType is cast directly to QTELateUI.ERewardType.
        ComponentSingleton<QTELateUI>.Ins.SetInfo((QTELateUI.ERewardType)boxType, items,max);
    }
}
