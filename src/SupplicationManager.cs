/// <summary>
/// Supplication (the prayer tab of the common frame): opens the prayer screen and asks for the
/// role's supplication info, sends its prayers and reopens, and hands the server's info and prayer
/// results to the screen. Nothing answered these before; GlobalEventHandler.Init starts it.
/// </summary>
public class SupplicationManager
{
    private static SupplicationManager m_instance;

    public static SupplicationManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new SupplicationManager();
        }
        return m_instance;
    }

    SupplicationManager()
    {
        GlobalEvent.Instance().OnOpenSupplicationUI += HandleOnOpenSupplicationUI;
        GlobalEvent.Instance().OnMobileGetSupplication += HandleOnMobileGetSupplication;
        GlobalEvent.Instance().OnMobileSupplicateResult += HandleOnMobileSupplicateResult;
        GUIGlobalEventHandler.Instance().OnRequestSupplication += HandleOnRequestSupplication;
        GUIGlobalEventHandler.Instance().OnRequestReopenSupplication += HandleOnRequestReopenSupplication;
    }

    void HandleOnOpenSupplicationUI(bool open)
    {
        if (open)
        {
            ComponentSingleton<SupplicationUI>.Ins.Show();
            NetworkProxy.SendMobileGetSupplicationReq();
        }
        else
        {
            ComponentSingleton<SupplicationUI>.Ins.Hide(true);
        }
    }

    void HandleOnMobileGetSupplication(SupplicationInfo info)
    {
        GUIGlobalEvent.Instance().MobileSupplicationinfo(info);
    }

    void HandleOnMobileSupplicateResult(GCMobileSupplicateRst data)
    {
        GUIGlobalEvent.Instance().MobileSupplicateResult(data.attrType, data.addAttrValue, data.totalAttrValue, (int)data.extraAttrType, data.addExtraAttrValue, data.TotalExtraAttrValue, data.supplicationGrade, data.supplicationCount, data.supplicationGradeProgress);
    }

    void HandleOnRequestSupplication(bool isGold, uint cost)
    {
        CGMobileSupplicateReq req = new CGMobileSupplicateReq();
        req.useGold = isGold;
        req.SupplicationCost = cost;
        NetworkProxy.SendMsg(req, true, false);
    }

    void HandleOnRequestReopenSupplication()
    {
        NetworkProxy.SendMsg(new CGMobileReopenSupplicationReq(), true, false);
    }
}
