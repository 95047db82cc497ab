using UnityEngine;

/// <summary>
/// The day's limited gift pack: the recharge list's gift pack (card type 2), bought once a day
/// with blue crystal or through the store's payment. The main screen shows its button while it
/// can still be bought.
/// </summary>
public class BuyLimitManager
{
    private const uint GIFT_PACK_CARD_TYPE = 2;
    private const string FIRST_DAY_KEY = "BuyLimitFirstDay_";

    private static BuyLimitManager m_instance;

    public static BuyLimitManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new BuyLimitManager();
        }
        return m_instance;
    }

    private bool m_boughtToday;

    BuyLimitManager()
    {
        GlobalEvent.Instance().OnBuyLimitUseBlueCrystalRst += HandleUseBlueCrystalRst;
        GUIGlobalEventHandler.Instance().OnBuyLimitUseRMBReq += HandleUseRMBReq;
    }

    RechargeListItem GiftPack
    {
        get
        {
            foreach (RechargeListItem item in GamePayManager.Instance().m_RechargeList.Values)
            {
                if (item.cardType == GIFT_PACK_CARD_TYPE)
                {
                    return item;
                }
            }
            return null;
        }
    }

    public bool IsOpen
    {
        get { return !m_boughtToday && GiftPack != null; }
    }

    // The role's first day in the game: the first day this role was seen on this device.
    public bool IsFirstDayLogIn
    {
        get
        {
            string key = FIRST_DAY_KEY + MyPlayerInfo.Instance().RoleID;
            string today = GameInfo.Instance().CurrentTime.ToString("yyyyMMdd");
            if (!PlayerPrefs.HasKey(key))
            {
                PlayerPrefs.SetString(key, today);
            }
            return PlayerPrefs.GetString(key) == today;
        }
    }

    // A new day: the pack can be bought again.
    public void SendMsg()
    {
        m_boughtToday = false;
        GUIGlobalEvent.Instance().ShowBuyLimitBtnInMainUI(IsOpen);
    }

    public void CheckAndDelayOpenButLimitUI()
    {
        GUIGlobalEvent.Instance().ShowBuyLimitBtnInMainUI(IsOpen);
    }

    public void OnEnter()
    {
        RechargeListItem pack = GiftPack;
        if (m_boughtToday || pack == null)
        {
            return;
        }
        // The pack holds its extra: getExtCrystal of the item extCrystalType.
        UIItem extra = new UIItem();
        extra.Cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(pack.extCrystalType);
        extra.Count = pack.getExtCrystal;
        ComponentSingleton<BuyLimitUI>.Ins.Show();
        GUIGlobalEvent.Instance().RefreshBuyLimitData(extra.Cfg != null && extra.Count > 0 ? new UIItem[] { extra } : new UIItem[0], 100, pack.needMoney, string.Empty, pack.getCrystal);
    }

    void HandleUseRMBReq()
    {
        RechargeListItem pack = GiftPack;
        if (pack != null)
        {
            GamePayManager.Instance().GetPayPackage(pack.cardID);
        }
    }

    void HandleUseBlueCrystalRst(int rst)
    {
        if (rst != 0)
        {
            Helper.ShowOpFeedback(rst);
            return;
        }
        m_boughtToday = true;
        ComponentSingleton<BuyLimitUI>.Ins.Hide(true);
        GUIGlobalEvent.Instance().ShowBuyLimitBtnInMainUI(false);
    }
}
