// Stands in for the Taiwan platform SDK behind the game's Android activity (the Java methods that
// SDKManager_Tw calls on "currentActivity"). A sign-in answers at once, as the SDK's callback to
// SDKManager_Tw.LoginSuccess would, with the account the SDK holds for the device (made on its first
// sign-in and kept in the device's persistent data, so two devices are two accounts; Account, when
// set, is used instead) and its token; a purchase answers unpaid (nothing is reported). Every other
// call is taken and answers nothing.
using System;
using System.Collections;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class TwSdkActivity
{
    /// <summary>The account the SDK signs in with; null: the device's own.</summary>
    public static string Account;

    [ModuleInitializer]
    internal static void Register()
    {
        AndroidJavaObject.CallHandler = Call;
    }

    static object Call(string objectName, string method, object[] args)
    {
        if (objectName == "com.unity3d.player.UnityPlayer.currentActivity" && method == "Login" && SDKManager_Tw.instance != null)
        {
            Hashtable info = new Hashtable();
            string account = Account ?? DeviceAccount();
            info.Add("gid", account);
            info.Add("token", "token:" + account);
            SDKManager_Tw.instance.LoginSuccess(React.JsonSerializer.Encode(info));
        }
        return null;
    }

    /// <summary>The device's account: made on the first sign-in and kept in its persistent data.</summary>
    static string DeviceAccount()
    {
        string path = Path.Combine(Application.persistentDataPath, "twsdk_account.txt");
        if (!File.Exists(path))
        {
            File.WriteAllText(path, "tw" + Guid.NewGuid().ToString("N").Substring(0, 12));
        }
        return File.ReadAllText(path).Trim();
    }
}
