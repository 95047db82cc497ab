/*
 * Holds the daily sign-in state and keeps the sign-in screen in step with it. OnEnter shows the
 * screen with the cached state at once, then asks the server for fresh state. Each state reply
 * replaces the cache and redraws. A gift request goes to the server, and a successful reply
 * updates the cache in place, redraws, and passes the state on through GlobalEvent.
 */
using System.Collections.Generic;

/// <summary>
/// The daily sign-in: keeps the sign-in state the server sends (GCGetSignDailySysInfoRes), opens
/// the sign-in screen with it and the sign-in table, and takes today's gift.
/// </summary>
public class SignSysManager
{
    private static SignSysManager m_instance;

    public static SignSysManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new SignSysManager();
        }
        return m_instance;
    }

    /// <summary>
    /// Starts as a blank SignDailySys so the screen can be filled before the first server reply.
    /// </summary>
    private SignDailySys m_data = new SignDailySys();

    SignSysManager()
    {
        GlobalEvent.Instance().OnSignDailySysInfoDelegate += HandleSignDailySysInfo;
        GlobalEvent.Instance().OnGetSignGiftResDelegate += HandleGetSignGiftRes;
        GUIGlobalEventHandler.Instance().OnGetSignSysGiftDelegate += GetSignGift;
        GUIGlobalEventHandler.Instance().OnSignSysCloseUIDelegate += OnExit;
    }

    public void OnEnter()
    {
        ComponentSingleton<SignSysUI>.Ins.Show();
        RefreshUI();
        NetworkProxy.SendMsg(new CGGetSignDailySysInfoReq(), true, false);
    }

    public void OnExit()
    {
        ComponentSingleton<SignSysUI>.Ins.Hide(true);
    }

    void RefreshUI()
    {
        // Replies that arrive while the screen is hidden update only the cache.
        if (ComponentSingleton<SignSysUI>.Ins.IsShow)
        {
            GUIGlobalEvent.Instance().SetSignUIInfo(m_data, SignSysConfigManager.Instance().Data);
        }
    }

    void HandleSignDailySysInfo(SignDailySys data)
    {
        m_data = data;
        RefreshUI();
    }

    void GetSignGift()
    {
        NetworkProxy.SendMsg(new CGGetSignGiftReq(), true, false);
    }

    // result 0: today's gifts as the server now records them.
    void HandleGetSignGiftRes(bool baseGift, bool vipGift, int result)
    {
        if (result != 0)
        {
            Helper.ShowOpFeedback(result);
            return;
        }
        // The count rises only when the base gift turns from not received to received. A count of
        // 3 becomes 4 on the first success and stays 4 if the same reply repeats.
        if (baseGift && !m_data.alreadyReceiveBaseGift)
        {
            m_data.alreadyReceiveNum++;
        }
        m_data.alreadyReceiveBaseGift = baseGift;
        m_data.alreadyReceiveVipGift = vipGift;
        RefreshUI();
        GlobalEvent.Instance().SetSignDailySysInfoRes(m_data);
    }
}
