using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class SdkTests
{
    static void Boot()
    {
        EngineLoop.Reset();
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "src", "Resources")))
            dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
        EngineLoop.ResourcesPath = Path.Combine(dir, "src", "Resources");
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "sdk-tests");
        Directory.CreateDirectory(Application.persistentDataPath);
        // The boot scene's director (its Start, which boots the whole game, is not run here).
        GameObject director = new GameObject("GameDirector");
        director.SetActive(false);
        typeof(GameDirector).GetField("ms_Instance", BindingFlags.NonPublic | BindingFlags.Static)
            .SetValue(null, director.AddComponent<GameDirector>());
        // A city left by an earlier test keeps its tick time in the NotificationManager; start a fresh one.
        typeof(NotificationManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
    }

    // Job 39: the login screen's enter button asks SDKManager_Tw to sign in (GameStateLogin.OnSDKEnterGame);
    // the SDK's answer reaches SDKManager_Tw.LoginSuccess, which keeps the account the login then sends.
    [Fact]
    public void TwSignInReachesTheGameWithTheSdkAccount()
    {
        Boot();
        SDKManager_Tw tw = new GameObject("SDKManager_Tw").AddComponent<SDKManager_Tw>();
        bool signedIn = false;
        tw.LoginSuccessCallback = () => signedIn = true;
        TwSdkActivity.Account = "acc42";

        tw.Login();

        Assert.True(signedIn);
        Assert.Equal("acc42", SDKManager_Tw.instance.userId);
        Assert.Equal("token:acc42", SDKManager_Tw.instance.accessToken);
    }

    // Job 40: the city calls NotificationManager.Update every frame; every 10 s it works out the
    // day's action-point times from the world table and hands them to the daily-mission screen.
    [Fact]
    public void CityTickComputesTheActionPointTimesFromTheTable()
    {
        Boot();
        // A fresh manager, as on a new start: an earlier city test's manager keeps its last tick time.
        typeof(NotificationManager).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        List<DailyMissionActionPoint> times = null;
        Action<List<DailyMissionActionPoint>> onTimes = list => times = list;
        GUIGlobalEventHandler.Instance().OnGetActionPointDelegate += onTimes;
        try
        {
            NotificationManager.Instance().Update();
            Assert.Null(times);

            EngineLoop.RunFrame(11f);
            NotificationManager.Instance().Update();

            Assert.Equal(new uint[] { 12, 18, 21, 23 }, times.Select(t => t.ap));
            Assert.Equal(new[] { 10000, 10001, 10002, 10003 }, times.Select(t => t.index));
        }
        finally
        {
            GUIGlobalEventHandler.Instance().OnGetActionPointDelegate -= onTimes;
        }
    }
}
