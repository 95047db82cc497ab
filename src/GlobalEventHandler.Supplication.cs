/// <summary>
/// Supplication (the prayer tab of the common frame): nothing answered its open event, its
/// screen's prayer and reopen requests, or handed the server's info and prayer results to the
/// screen. Subscribed in Init, removed in Shutdown.
/// </summary>
public partial class GlobalEventHandler
{
    void InitSupplication()
    {
        GlobalEvent.Instance().OnOpenSupplicationUI += HandleOnOpenSupplicationUI;
        GlobalEvent.Instance().OnMobileGetSupplication += HandleOnMobileGetSupplication;
        GlobalEvent.Instance().OnMobileSupplicateResult += HandleOnMobileSupplicateResult;
        GUIGlobalEventHandler.Instance().OnRequestSupplication += HandleOnRequestSupplication;
        GUIGlobalEventHandler.Instance().OnRequestReopenSupplication += HandleOnRequestReopenSupplication;
    }

    void ShutdownSupplication()
    {
        GlobalEvent.Instance().OnOpenSupplicationUI -= HandleOnOpenSupplicationUI;
        GlobalEvent.Instance().OnMobileGetSupplication -= HandleOnMobileGetSupplication;
        GlobalEvent.Instance().OnMobileSupplicateResult -= HandleOnMobileSupplicateResult;
        GUIGlobalEventHandler.Instance().OnRequestSupplication -= HandleOnRequestSupplication;
        GUIGlobalEventHandler.Instance().OnRequestReopenSupplication -= HandleOnRequestReopenSupplication;
    }

    // The screen opens and asks for the role's supplication info.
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
