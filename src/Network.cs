/// <summary>
/// Wraps the shared MComm.CommIns instance for connecting, logging in, sending and pumping network
/// work. Connect records whether InitComm succeeded, and Update uses that flag to decide whether
/// NetUpdate runs, so Connect must succeed before Update does anything. Login strings are
/// normalized so MComm never receives null for them.
/// </summary>
public class Network
{
    /// <summary>
    /// Set only by Connect, so a failed Connect leaves Update idle until a later Connect succeeds.
    /// </summary>
    private bool m_bIsConnected = false;

    public Network()
    {
    }

    //////////////////////////////////////////////////////////////////////////
    // public
    public bool Connect(string strIP, int iPort)
    {
        // Passes null as the third argument to InitComm and keeps its result as the connected
        // flag.
        m_bIsConnected = MComm.CommIns.InitComm(strIP, (int)iPort, null);
        return m_bIsConnected;
    }

    public bool StartLoginProcedure(string userName, string userPassword,
                                                EPlatformType platform,
                                                string        token)
    {
        // Turns null into string.Empty for each credential string before it reaches MComm.
        userName     = MakeNotNull(userName);
        userPassword = MakeNotNull(userPassword);
        token        = MakeNotNull(token);

        return MComm.CommIns.StartLoginProcedure(userName, userPassword,
            platform, token);
    }

    public bool StartLoginProcedure(string userName, string userPassword,
                                                EPlatformType platform,
                                                string        token,
                                                string        platformId)
    {
        userName     = MakeNotNull(userName);
        userPassword = MakeNotNull(userPassword);
        token        = MakeNotNull(token);
        platformId   = MakeNotNull(platformId);

        return MComm.CommIns.StartLoginProcedure(userName, userPassword,
                                          platform, token, platformId);
    }

    /// <summary>
    /// Returns true no matter what SendMsg does, so the result tells the caller nothing about
    /// delivery.
    /// </summary>
    public bool SendMessage(MsgBase msg)
    {
        MComm.CommIns.SendMsg(msg, false);
        return true;
    }

    public void Update()
    {
        // Skips NetUpdate entirely until a Connect call has returned true.
        if (m_bIsConnected)
        {
            MComm.CommIns.NetUpdate();
        }
    }

    private string MakeNotNull(string cotent)
    {
        // Both null and "" map to string.Empty; any other string, including whitespace, is
        // returned as is.
        if (string.IsNullOrEmpty(cotent))
        {
            return string.Empty;
        }

        return cotent;
    }
}
