using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class TaskTests
{
    // Job 31: in the city, the main task the server hands the player shows on the main screen's
    // task HUD; the daily task board's dice count shows; the routine task screen lists the
    // server's progress and its claim button takes a done task's activeness.
    [Fact]
    public void TasksFromTheCity()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        string data = Path.Combine(Path.GetTempPath(), "task-test-" + Guid.NewGuid().ToString("N"));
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
            GUIGlobalEventHandler.Instance().StartBtnOnClick("task" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in new System.Collections.Generic.List<Monster>(ActorManager.Instance().Monsters.Values))
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            GUIGlobalEventHandler.Instance().CreateName("Task" + Guid.NewGuid().ToString("N").Substring(0, 4));
            FramesUntil(() => InState(EGameState.City));
            Frames(60);

            // The city's local player sends its init-complete once it stands in the world; the
            // server answers with the current main task, which the main screen's task HUD shows
            // and whose button (a monster to kill) opens the world map.
            GUIHelper.OpenAndRefreshMainUI(false);
            MainUI main = ComponentSingleton<MainUI>.Ins;
            FramesUntil(() => TaskInfo.Instance().CurrentTask == 1);
            Assert.True(main.m_accessor.m_missionNPCRoot.gameObject.activeSelf);
            Assert.Equal("0", main.m_accessor.m_npcLabel.text);
            main.ActiveMissionOnClick();
            Assert.True(ComponentSingleton<WorldMapUI>.Ins.IsShow);

            // The daily task board's dice left, from the board's data the city asked for.
            Assert.Equal("5/5", main.m_accessor.m_dailytaskDiceCount.text);

            // The routine task button opens the list for the role's level: the done task first
            // with its claim button, the one above the role's level locked. Claiming it adds its
            // activeness and takes its row away.
            GUIHelper.OpenAndRefreshMainUI(false);
            main.gameObject.SendMessage("NewDailyTaskBtnOnClick");
            RoutineTasksUI ui = ComponentSingleton<RoutineTasksUI>.Ins;
            Assert.True(ui.IsShow);
            TaskInfoTemplate[] rows = ui.m_accessor.m_ItemListGrid.GetComponentsInChildren<TaskInfoTemplate>();
            Assert.Equal(2, rows.Length);
            Assert.Equal("Goblin Hunt[00FF00](3/3)[-]", rows[0].labels[0].text);
            Assert.Equal("Claim", rows[0].m_buttonLabel.text);
            Assert.Equal("Opens at level 10", rows[1].m_buttonLabel.text);
            Assert.False(rows[1].buttons[0].isEnabled);
            Assert.Equal("0/30", ui.m_accessor.ProgressLabel.text);
            UICamera.SimulateClick(rows[0].buttons[0].gameObject);
            FramesUntil(() => ui.m_accessor.ProgressLabel.text == "10/30");
            rows = ui.m_accessor.m_ItemListGrid.GetComponentsInChildren<TaskInfoTemplate>();
            Assert.Single(rows);
            Assert.Equal(2, rows[0].TaskType);
        }
        finally
        {
            server.Stop();
        }
    }
}
