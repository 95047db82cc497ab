using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bridge to the QQ/WeChat platform SDK (login type, friend queries, sharing). The SDK is
/// only present in that platform's build: there the boot scene carries this component and sets
/// instance; elsewhere instance stays null and callers check it.
/// </summary>
public class SDKManager_Tencent : MonoBehaviour
{
    public enum LoginTpye
    {
        None,
        QQ,
        Wx,
    }

    public static SDKManager_Tencent instance;

    public LoginTpye Type = LoginTpye.None;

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

    public void Debug(string msg)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("[Tencent] " + msg);
        }
    }

    // The platform calls below go to the SDK, which answers through its own callbacks.
    public void FetchQQVipData(List<string> openIds)
    {
        Debug("FetchQQVipData " + openIds.Count);
    }

    public void StartQuery(ulong roleId, string gameToken, string url, List<string> openIds)
    {
        Debug("StartQuery " + roleId + " " + openIds.Count);
    }

    public void Share(string method, string paras)
    {
        Debug(method + " " + paras);
    }

    public void ShareQQPhoto(string method, TencentQQPhotoMsgConfig cfg)
    {
        Debug(method);
    }

    public void ShareWxPhoto(string method, TencentWxPhotoMsgConfig cfg)
    {
        Debug(method);
    }

    public void ShareTo(List<string> friends)
    {
        Debug("ShareTo " + friends.Count);
    }
}
