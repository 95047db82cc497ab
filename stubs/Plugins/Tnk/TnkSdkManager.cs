// Stands in for the Tnk ad/tracking SDK's manager component: it takes the events the game reports
// (app start with the user id, level completed) and sends them nowhere.
using UnityEngine;

public class TnkSdkManager : MonoBehaviour
{
    public static TnkSdkManager instance;

    private void Awake()
    {
        instance = this;
    }

    public void ApplicationStart(string userId)
    {
    }

    public void ApplicationLevelCompleted()
    {
    }
}
