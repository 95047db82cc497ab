/// <summary>
/// Voice chat: the channel a recorded message goes to and the recording state. Recording and
/// playback are the voice service's; where the platform has none, a recording sends nothing.
/// </summary>
public class MUChatManager
{
    private static MUChatManager m_instance;

    public static MUChatManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new MUChatManager();
        }
        return m_instance;
    }

    private MUGotyeSendTarget m_sendTarget = MUGotyeSendTarget.Room;
    private bool m_talking;
    private bool m_loggedIn;

    public MUGotyeSendTarget SendTarget
    {
        get { return m_sendTarget; }
    }

    public void SetMsgSendTarget(MUGotyeSendTarget target)
    {
        m_sendTarget = target;
    }

    // The role entered the game: it joins the voice service under its role.
    public void SendMsg()
    {
        m_loggedIn = true;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("MUChat login " + MyPlayerInfo.Instance().RoleID);
        }
    }

    // send: the recording goes to the current target; otherwise it is dropped.
    public void StopTalk(bool send)
    {
        bool wasTalking = m_talking;
        m_talking = false;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("MUChat stop talk, send " + (send && wasTalking && m_loggedIn) + " to " + m_sendTarget);
        }
    }

    public void TestChatVoice()
    {
        m_talking = true;
        StopTalk(true);
    }

    public void ClearMenuData()
    {
        m_sendTarget = MUGotyeSendTarget.Room;
    }

    public void OnReset()
    {
        m_talking = false;
        m_loggedIn = false;
        m_sendTarget = MUGotyeSendTarget.Room;
    }
}
