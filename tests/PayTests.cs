using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class PayTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
    }

    static void FramesUntil(EGameState state)
    {
        for (int i = 0; i < 3000 && (GameDirector.Instance() == null || GameDirector.Instance().CurGameState == null || GameDirector.Instance().CurGameState.GetGameState() != state); i++)
            Frames(1);
        Assert.Equal(state, GameDirector.Instance().CurGameState.GetGameState());
    }

    // Job 26: in the city the pay screen lists the server's recharge packs; buying one opens an
    // order, the platform's billing answers unpaid and the server confirms nothing, so no crystals
    // and no VIP come of it. The VIP screen lets a VIP 0 role take its level 0 one-time gift, once,
    // and not the gift of VIP 1.
    [Fact]
    public void RechargeListShowsPurchaseEndsUnpaidAndVipGiftIsTakenAsAllowed()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        string data = Path.Combine(Path.GetTempPath(), "pay-test-" + Guid.NewGuid().ToString("N"));
        string res = Path.Combine(data, "Resources"), src = TablesTests.ResourcesDir();
        foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
        {
            string to = Path.Combine(res, Path.GetRelativePath(src, f));
            Directory.CreateDirectory(Path.GetDirectoryName(to));
            File.WriteAllText(to, File.ReadAllText(f).Replace(":" + ServerStub.DefaultHttpPort + "/", ":" + server.HttpPort + "/"));
        }
        try
        {
            EngineLoop.Reset();
            EngineLoop.ResourcesPath = res;
            Application.dataPath = Path.Combine(data, "Data");
            Application.persistentDataPath = Path.Combine(data, "Persistent");
            Application.streamingAssetsPath = Path.Combine(data, "StreamingAssets");
            Application.temporaryCachePath = Path.Combine(data, "Cache");
            Directory.CreateDirectory(Application.persistentDataPath);
            Directory.CreateDirectory(Application.temporaryCachePath);
            new GameObject("AssetBundleDownloader").AddComponent<AssetBundleDownloader>();
            new GameObject("BackgroundLoadManager").AddComponent<BackgroundLoadManager>();
            new GameObject("SDKManager_Tw").AddComponent<SDKManager_Tw>();
            new GameObject("GameDirector").AddComponent<GameDirector>();
            FramesUntil(EGameState.Login);
            GUIGlobalEventHandler.Instance().StartBtnOnClick("pay" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(EGameState.SelectRole);
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(EGameState.Play);
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Payer" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(EGameState.City);
            Frames(30);

            // The recharge list, as the main screen's crystal button opens it.
            GamePayManager.Instance().ShowPayUI();
            Frames(30);
            GamePayAccessor pay = ComponentSingleton<GamePayUI>.Ins.m_accessor;
            Assert.True(ComponentSingleton<GamePayUI>.Ins.IsShow);
            Assert.Equal("60", pay.m_PayBaglist[0].labels[0].text);
            Assert.Equal("6", pay.m_PayBaglist[0].labels[1].text);
            Assert.Equal(1, pay.m_PayBaglist[0].Index);
            Assert.Equal("6480", pay.m_PayBaglist[5].labels[0].text);
            Assert.Equal("300", pay.m_yuekaVisitor.labels[0].text);
            Assert.Equal("0/60", pay.progressLabel.text);

            // Buying the first pack: an order, the billing, the balance polls; nothing is granted.
            uint crystals = MyPlayerInfo.Instance().MyAssetProperty.blue_crystal;
            Assert.True(UICamera.SimulateClick(pay.m_PayBaglist[0].buttons[0].gameObject));
            Frames(200);
            Assert.Equal(crystals, MyPlayerInfo.Instance().MyAssetProperty.blue_crystal);
            Assert.Equal(0u, VipManager.Instance().TotalRecharge);
            Assert.Equal(0u, VipManager.Instance().VipLevel);
            Assert.Equal("0/60", pay.progressLabel.text);

            // The VIP screen, as the main screen's VIP button opens it: the level 0 gift is taken once.
            GUIGlobalEventHandler.Instance().OpenVIP();
            VipManager.Instance().OnEnter();
            Frames(10);
            VipUIAccessor vip = ComponentSingleton<VipUI>.Ins.GetWinObj().GetComponent<VipUIAccessor>();
            Assert.Equal("0/60", vip.VipProgressLabel.text);
            Assert.Equal("onlyRewardBoxOpen", vip.RewardSprite.spriteName);
            Assert.Equal("dailyRewardBoxClose", vip.DailyRewardSprite.spriteName);
            GUIGlobalEventHandler.Instance().SetOpenVipSencondView(false);
            Assert.True(vip.SecondUI.activeSelf);
            Assert.True(vip.GetItemButton.isEnabled);
            GUIGlobalEventHandler.Instance().SetGetVipReward();
            Frames(30);
            Assert.Equal("onlyRewardBoxEmpty", vip.RewardSprite.spriteName);
            GUIGlobalEventHandler.Instance().SetOpenVipSencondView(false);
            Assert.False(vip.GetItemButton.isEnabled);

            // VIP 1's gift is shown closed and cannot be taken.
            GUIGlobalEventHandler.Instance().SetNextVipShow();
            Assert.Equal("onlyRewardBoxClose", vip.RewardSprite.spriteName);
            GUIGlobalEventHandler.Instance().SetOpenVipSencondView(false);
            Assert.False(vip.GetItemButton.isEnabled);

            // Going back to the role screen drops the role's recharge data (and the city's managers).
            GUIGlobalEventHandler.Instance().SetRequestReturnRoleUI();
            Assert.Empty(GamePayManager.Instance().m_RechargeList);
        }
        finally
        {
            server.Stop();
        }
    }
}
