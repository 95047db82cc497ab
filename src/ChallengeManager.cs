/// <summary>
/// Challenges between players. Nothing of it is kept on the client yet; a new role resets it.
/// </summary>
public class ChallengeManager
{
    private static ChallengeManager m_instance;

    public static ChallengeManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new ChallengeManager();
        }
        return m_instance;
    }

    public void OnReset()
    {
    }
}
