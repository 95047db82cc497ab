/// <summary>
/// The daily mission screen (stamina pickups, strengthen, fight and tower rewards of the day):
/// opening it lets NotificationManager fill it; closing it goes back to the main screen.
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
    }

    public void OnEnter()
    {
        GUIGlobalEventHandler.Instance().ExcuteOpenDailyMissionUI();
    }

    public void OnExit()
    {
        GUIGlobalEventHandler.Instance().OpenMainMenu();
    }
}
