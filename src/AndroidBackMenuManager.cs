/// <summary>
/// The Android back key's menu flow; a new role starts with it empty.
/// </summary>
public class AndroidBackMenuManager
{
    private static AndroidBackMenuManager m_instance;

    public static AndroidBackMenuManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new AndroidBackMenuManager();
        }
        return m_instance;
    }

    // The back key is not routed on this platform, so no flow is kept.
    public void ClearAllMenuFlow()
    {
    }
}
