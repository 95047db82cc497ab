using UnityEngine;

/// <summary>
/// The Korean store's install and purchase tracking. The Korean SDK adds this component; the
/// tracking reports go to its service where the SDK is present and are only logged elsewhere.
/// </summary>
public class SocketManager : MonoBehaviour
{
    public static SocketManager instance;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void SendInstalled()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("tracking: installed");
        }
    }

    public void SendBuyer(float money)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("tracking: buyer " + money);
        }
    }
}
