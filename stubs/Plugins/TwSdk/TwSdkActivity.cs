// Stands in for the Taiwan platform SDK behind the game's Android activity (the Java methods that
// SDKManager_Tw calls on "currentActivity"). A sign-in answers at once, as the SDK's callback to
// SDKManager_Tw.LoginSuccess would, with the account the SDK holds (Account, and its token); a
// purchase answers unpaid (nothing is reported). Every other call is taken and answers nothing.
using System.Collections;
using System.Runtime.CompilerServices;
using UnityEngine;

public static class TwSdkActivity
{
    /// <summary>The account the SDK signs in with.</summary>
    public static string Account = "local";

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
            info.Add("gid", Account);
            info.Add("token", "token:" + Account);
            SDKManager_Tw.instance.LoginSuccess(React.JsonSerializer.Encode(info));
        }
        return null;
    }
}
