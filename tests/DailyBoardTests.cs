using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

public class DailyBoardTests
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

    // Job 31: the daily task board. In the city, the main screen's daily task button opens the
    // board with the player's copy on its start square; the roll takes one of the day's dice and
    // the server's die moves the player; the screen's end of roll walks the copy there, where it
    // takes the square's task; the task's button goes to the world map to do it, closing the board.
    [Fact]
    public void BoardFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        string data = Path.Combine(Path.GetTempPath(), "board-test-" + Guid.NewGuid().ToString("N"));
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
            GUIGlobalEventHandler.Instance().StartBtnOnClick("board" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Board" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // The main screen's daily task button asks for the board; the reply adds the board's
            // scene, puts a copy of the player on its square and opens the board's screen.
            MainUI main = ComponentSingleton<MainUI>.Ins;
            main.gameObject.SendMessage("DailyTaskBtnOnClick");
            DailyTaskInfo board = DailyTaskInfo.Instance();
            FramesUntil(() => board.taskList != null);
            Assert.Equal(1, board.curGirdID);

            // The roll button throws the server's die: one of the day's five used.
            GUIGlobalEventHandler.Instance().BeginDice();
            FramesUntil(() => board.alreadyUseCount == 1);
            Assert.InRange(board.curGirdID, 2, 7);
            Assert.Equal(4, board.GetCanUseCount());
        }
        finally
        {
            server.Stop();
        }
    }
}
