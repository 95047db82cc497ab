using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public class ManorFightTests
{
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineLoop.RunFrame(1f / 30f);
            Thread.Sleep(2);
        }
    }

    static void FramesUntil(Func<bool> done)
    {
        for (int i = 0; i < 3000 && !done(); i++)
            Frames(1);
        Assert.True(done());
    }

    static bool InState(EGameState state)
    {
        return GameDirector.Instance() != null && GameDirector.Instance().CurGameState != null && GameDirector.Instance().CurGameState.GetGameState() == state;
    }

    // Job 20, the manor fight: from the union screen a member joins the manor's fight; the union
    // screen is left and the fight's level loads under the union fight policy; the fight's end
    // names the member's union the winner: the result screen, then the city.
    [Fact]
    public void JoinFightWinBackToCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        string data = Path.Combine(Path.GetTempPath(), "manor-test-" + Guid.NewGuid().ToString("N"));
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
            new GameObject("GameDirector").AddComponent<GameDirector>();
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("manor" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in ActorManager.Instance().Monsters.Values.ToList())
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Manor" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            GameWorld world = server.Game.World;
            GameRole role = world.Accounts.Values.SelectMany(a => a.Roles).Single(r => r.Name == name);
            GuildHandlers.Guild guild;
            lock (world.Lock)
            {
                guild = GuildHandlers.Found(world, role, "Raiders");
            }

            Helper.QuickOpenMenu(E_COMMON_UI.UNION);
            Assert.True(ComponentSingleton<UnionUI>.Ins.IsShow);
            GUIGlobalEventHandler.Instance().RequestEnterManorFight(1);
            FramesUntil(() => InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null);
            Assert.IsType<GamePolicyUnionFight>(GameStatePlay.Instance().GamePolicy);
            Assert.Equal(ELevelType.UnionFight, GameInfo.Instance().LevelType);
            Assert.False(ComponentSingleton<UnionUI>.Ins.IsShow);

            bool? won = null;
            GUIGlobalEvent.Instance().OnSet1v1Win += (medal, score, win) => won = win;
            ManorHandlers.End(world, guild, 1);
            FramesUntil(() => ComponentSingleton<LevelClearingUI>.Ins.IsShow);
            Assert.True(won);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            ComponentSingleton<MainBattleUI>.Ins.gameObject.SendMessage("ExitBattleButtonOnClick");
            MSGBoxUI box = ComponentSingleton<MSGBoxUI>.Ins;
            UIEventListener.Get(box.m_accessor.m_OkBtn).onClick(box.m_accessor.m_OkBtn);
            FramesUntil(() => InState(EGameState.City));
        }
        finally
        {
            server.Stop();
        }
    }
}
