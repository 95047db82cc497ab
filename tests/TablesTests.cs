using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// Engine and game state are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TablesTests
{
    /// <summary>src/Resources of the repo, found from the test's base directory upward.</summary>
    public static string ResourcesDir()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
        {
            string path = Path.Combine(dir.FullName, "src", "Resources");
            if (Directory.Exists(path))
                return path;
        }
        throw new DirectoryNotFoundException("src/Resources");
    }

    // The start creates the config managers over the shipped tables; the rows the tests use
    // come back through them, and the world parameters reach the game's settings.
    [Fact]
    public void InitSingletonsReadsTheShippedTables()
    {
        EngineLoop.Reset();
        EngineLoop.ResourcesPath = ResourcesDir();
        AssetProperty.ORIGIN_AP = 0;
        GamePlayConfig.VIOLENCE_EFFECT_OPEN = false;

        IEnumerator init = new GameObject("GameDirector").AddComponent<GameDirector>().InitSingletons();
        while (init.MoveNext())
        {
        }

        Assert.Equal(100, AssetProperty.ORIGIN_AP);
        Assert.True(GamePlayConfig.VIOLENCE_EFFECT_OPEN);
        // A quoted cell keeps its comma.
        Assert.Equal("Login failed, please try again.", StringTable.GetString(EStrCategory.OperationFeedback, 1000006));
        Assert.Equal("Defeat the boss.", StringTable.GetString(EStrCategory.LevelHint, 2));

        LevelConfig city = LevelConfigManager.Instance().GetLevelConfig(1000);
        Assert.Equal(ELevelType.City, city.Type);
        Assert.Equal("City01", city.Scene);
        // Points split by '|', coordinates by ';'.
        Assert.Equal(new[] { new Vector3(10, 0, 10), new Vector3(12, 0, 10) }, city.Entry);
        Assert.Equal(2100, LevelConfigManager.Instance().GetLevelConfigByLevelType(ELevelType.Newbie).ID);

        JobConfig archer = JobConfigManager.Instance().GetJobConfigByType(E_JOB_TYPE.ARCHER);
        Assert.Equal(3, archer.JobID);
        Assert.Equal(new uint[] { 40122, 40123 }, ActorConfigManager.Instance().GetActorConfig(archer.ActorCfgID).SkillSlots);

        // Items and equipment share one manager.
        Assert.Equal(999999999u, ItemConfigManager.Instance().GetItemConfigFromCSV(65535).stack);
        Assert.Equal(1, ItemConfigManager.Instance().GetItemConfigFromCSV(2002).class_limit);
        Assert.Equal(20u, WorldParConfigManager.Instance().getParConfig(2).parValue);
    }
}
