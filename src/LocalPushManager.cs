using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Notifications the device shows while the game is in the background: when the stamina will
/// be full. The boot scene carries this component where the platform has device notifications;
/// scheduled ones are kept by type until cancelled.
/// </summary>
public class LocalPushManager : MonoBehaviour
{
    public enum OnceType
    {
        ActionPoint,
    }

    public static LocalPushManager instance;

    // type -> when it fires
    private Dictionary<OnceType, DateTime> m_scheduled = new Dictionary<OnceType, DateTime>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    // The stamina notification fires when the stamina will be full.
    public void checkApFullNoti()
    {
        AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
        if (asset == null || asset.ap >= AssetProperty.MAX_AP)
        {
            CancelEvent(OnceType.ActionPoint);
            return;
        }
        int seconds = asset.nextAddFullApTime - GameInfo.GetNowTimeSpan();
        if (seconds <= 0)
        {
            CancelEvent(OnceType.ActionPoint);
            return;
        }
        m_scheduled[OnceType.ActionPoint] = DateTime.Now.AddSeconds(seconds);
        if (Logger.ms_bEnabled)
        {
            Logger.Log("Local push " + OnceType.ActionPoint + " in " + seconds + " s");
        }
    }

    public void CancelEvent(OnceType type)
    {
        m_scheduled.Remove(type);
    }
}
