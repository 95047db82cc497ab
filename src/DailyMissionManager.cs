/// <summary>
/// The daily mission screen (stamina pickups, strengthen and level rewards of the day): opening it
/// shows DailyMissionUI and lets NotificationManager fill it; its buttons' requests go to the
/// server here, and a reward taken asks for the new state; closing it goes back to the main screen.
/// </summary>
public class DailyMissionManager
{
    private static DailyMissionManager m_instance;

    public static DailyMissionManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new DailyMissionManager();
        }
        return m_instance;
    }

    DailyMissionManager()
    {
        GUIGlobalEventHandler.Instance().OnCloseDailyMissionUIDelegate += OnExit;
        GUIGlobalEventHandler.Instance().OnGetReachLevelRewardDelegate += OnGetReachLevelReward;
        GUIGlobalEventHandler.Instance().OnGetActionPointRewardDelegate += OnGetActionPoint;
        GUIGlobalEventHandler.Instance().OnGetStrengthRewardDelegate += OnGetStrengthReward;
        GlobalEvent.Instance().OnReceiveReachLevelGiftResDelegate += OnReceiveReachLevelGiftRes;
        GlobalEvent.Instance().OnGetActionPointRst += OnGetActionPointRst;
    }

    public void OnEnter()
    {
        ComponentSingleton<DailyMissionUI>.Ins.Show();
        GUIGlobalEventHandler.Instance().ExcuteOpenDailyMissionUI();
        NetworkProxy.SendGetRewardToReachLevelInfo();
    }

    public void OnExit()
    {
        ComponentSingleton<DailyMissionUI>.Ins.Hide(true);
        GUIGlobalEventHandler.Instance().OpenMainMenu();
    }

    void OnGetReachLevelReward(uint id)
    {
        NetworkProxy.SendMsg(new CGReceiveReachLevelGiftReq { giftID = id });
    }

    // The screen's id of a pickup is its place in the list; the server knows the time of day.
    void OnGetActionPoint(uint id)
    {
        NetworkProxy.SendMsg(new CGAddActionPointTiming());
    }

    void OnGetStrengthReward(uint id)
    {
        NetworkProxy.SendMsg(new CGMobilePickItemUpRewardReq { rewardId = id });
    }

    void OnReceiveReachLevelGiftRes(int result)
    {
        NetworkProxy.SendGetRewardToReachLevelInfo();
    }

    void OnGetActionPointRst(bool success)
    {
        NetworkProxy.SendMsg(new CGGetAddSixtyActionPointTime());
    }
}
