using System.Collections.Generic;

/// <summary>
/// The recharge side: the packs the server offers (GCGetRechargeListRst), the first-recharge and
/// month-card state (GCGetRechargeSysInfoRst) and the store's product list. Buying goes through
/// the order request and the platform's billing; only the server's success notice adds crystals.
/// </summary>
public class GamePayManager
{
    private static GamePayManager m_instance;

    public static GamePayManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GamePayManager();
        }
        return m_instance;
    }

    // cardID -> pack
    public Dictionary<uint, RechargeListItem> m_RechargeList = new Dictionary<uint, RechargeListItem>();
    public RechargeProductInfo[] m_ProductInfoList;

    private RechargeSys m_rechargeSys = new RechargeSys();
    private bool[] m_firstRechargePickFlags = new bool[3];
    private bool m_monthCardPickFlag;

    GamePayManager()
    {
        GlobalEvent.Instance().OnGCRechargeOrderRstDelegate += OnRechargeOrderRst;
    }

    public bool isFirstPay
    {
        get { return m_rechargeSys.isFirstPay; }
    }

    public uint firstRechargeHowLong
    {
        get { return m_rechargeSys.firstRechargeHowLong; }
    }

    // index 0..2: the rewards of days two to four
    public bool[] firstRechargePickFlags
    {
        get { return m_firstRechargePickFlags; }
    }

    public bool haveMonthCard
    {
        get { return m_rechargeSys.haveMonthCard; }
    }

    public ulong monthCardEndTime
    {
        get { return m_rechargeSys.monthCardEndTime; }
    }

    public bool monthCardPickFlag
    {
        get { return m_monthCardPickFlag; }
    }

    public void Init()
    {
        getRechargeList();
        GetRechargeSysInfo();
    }

    public void OnReset()
    {
        m_RechargeList.Clear();
        m_rechargeSys = new RechargeSys();
        m_firstRechargePickFlags = new bool[3];
        m_monthCardPickFlag = false;
    }

    // The screen shows the list it has and redraws it when the server's list comes.
    public void ShowPayUI()
    {
        getRechargeList();
        ComponentSingleton<GamePayUI>.Ins.Show();
    }

    public void getRechargeList()
    {
        CGGetRechargeListReq req = new CGGetRechargeListReq();
        req.isios = UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer;
        NetworkProxy.SendMsg(req, true, false);
    }

    public void GetRechargeSysInfo()
    {
        NetworkProxy.SendMsg(new CGGetRechargeSysInfoReq(), true, false);
    }

    public void updatepaydata(RechargeListItem item)
    {
        if (item != null)
        {
            m_RechargeList[item.cardID] = item;
        }
    }

    public void updateRechargeInfo(RechargeSys info, bool[] firstRechargePickFlags, bool monthCardPickFlag)
    {
        if (info != null)
        {
            m_rechargeSys = info;
        }
        if (firstRechargePickFlags != null)
        {
            m_firstRechargePickFlags = firstRechargePickFlags;
        }
        m_monthCardPickFlag = monthCardPickFlag;
    }

    public RechargeListItem getRechargeInfo(uint cardId)
    {
        RechargeListItem item;
        return m_RechargeList.TryGetValue(cardId, out item) ? item : null;
    }

    public RechargeListItem getRechargeInfo(string productId)
    {
        uint cardId;
        return uint.TryParse(productId, out cardId) ? getRechargeInfo(cardId) : null;
    }

    // Starts a purchase: the server opens an order for the pack and the platform's billing takes
    // the payment; nothing is granted here.
    public void GetPayPackage(uint cardId)
    {
        RechargeListItem item = getRechargeInfo(cardId);
        if (item == null)
        {
            return;
        }
        CGRechargeOrderReq req = new CGRechargeOrderReq();
        req.productID = item.cardID.ToString();
        NetworkProxy.SendMsg(req, true, false);
    }

    // The server opened the order: the platform's billing takes the payment, and polls the server
    // for the balance.
    void OnRechargeOrderRst(GCRechargeOrderRst msg)
    {
        if (msg.errorCode == 0)
        {
            SDKManager_Tw.instance.Pay(msg.productID, (int)msg.price);
        }
    }

    // day: 0..2 for the rewards of days two to four
    public void PickFristRechargeReward(int day)
    {
        CGPickFristRechargeRewardReq req = new CGPickFristRechargeRewardReq();
        req.day = (ushort)day;
        NetworkProxy.SendMsg(req, true, false);
    }

    public void PickMonthCardReward()
    {
        NetworkProxy.SendMsg(new CGPickMonthCardRewardReq(), true, false);
    }

    // The server confirmed a payment: the new state is asked for again.
    public void HandleRechargeSuccessNoti(GCRechargeSuccessInfoNoti msg)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("Recharge success: " + msg.productID + " crystal " + msg.getCrystal);
        }
        getRechargeList();
        GetRechargeSysInfo();
    }
}
