using System;
using UnityEngine;
using Xunit;
using static CityGame;

public class TowerTests
{
    const string Abyss = "UI Root/MenuAbyss/";

    static AbyssLevelElement Floor(int n)
    {
        return PlayerHost.Find(Abyss + "m_levelRoot/AbyssLevelElement" + (n - 1)).GetComponent<AbyssLevelElement>();
    }

    // The abyss: at level 18 the routine task "Abyss Trial" links to the abyss, which
    // shows the floors the client drew for the day (the server keeps them). A tap on floor 1 opens
    // its dialog, whose confirm button enters the floor's level; the user's attacks beat it, and
    // after the clearing the abyss shows floor 1 passed, its chest waiting. Floor 2 stays shut
    // while that chest waits; once it is taken, the wipe-out button passes floor 2.
    [Fact]
    public void AbyssFloorFoughtThenWipedOut()
    {
        using (PlayerGame g = new PlayerGame("tower-test-"))
        {
            g.ToCity("Delver");
            g.Run("gm LevelUp(20)", "wait 30", "click UI Root/MenuMainUI/NewDailyTaskBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuRoutineTasks/ProgressLabel"), "the routine tasks");
            g.Run("click " + TaskTests.RoutineRow(g, "Abyss Trial") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("MenuAbyss/m_levelRoot/AbyssLevelElement0/m_lblBossName: Abyss Gate"), "the abyss");
            Assert.Contains("MenuAbyss/m_levelRoot/AbyssLevelElement0/m_lblNum: 1", g.Show());
            Assert.Equal("abyss_boss_icon", Floor(1).m_levelIcon.spriteName);

            g.Run("wait 30", "click " + Abyss + "m_levelRoot/AbyssLevelElement0/Level/m_LevelCollider", "wait 10");
            Assert.Contains("MenuAbyss/m_lblLevelContent: The first gate of the abyss.", g.Show());
            g.Run("click " + Abyss + "BtnConfirm");
            g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "floor 1's level");
            TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuClearingDraw") != null, "clearing");
            g.Run("wait 150", "click UI Root/MenuClearingDraw/m_drawCards0", "wait 10", "click UI Root/MenuClearingDraw/m_drawCards1", "wait 60", "click UI Root/MenuClearingDraw");
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find(Abyss + "m_levelRoot/AbyssLevelElement0") != null && Floor(1).m_levelIcon.spriteName != "abyss_boss_icon", "the abyss with floor 1 passed", 3000);
            Assert.Equal("BAOXIANG2Open", Floor(1).m_boxSprite.spriteName);

            g.Run("wait 30", "click " + Abyss + "m_levelRoot/AbyssLevelElement1/Level/m_LevelCollider", "wait 10");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: This gate has not opened yet.", g.Show());
            g.Run("click UI Root/MenuMSGBox/Ok", "click " + Abyss + "m_levelRoot/AbyssLevelElement0/AbyssBox_01", "wait 10", "click " + Abyss + "BtnGetChestOK");
            g.WaitFor(() => Floor(1).m_boxSprite.spriteName == "BAOXIANG2Opened", "floor 1's chest taken");
            Assert.Equal("abyss_boss_icon", Floor(2).m_levelIcon.spriteName);
            g.Run("click " + Abyss + "WipeOutButton");
            g.WaitFor(() => Floor(2).m_levelIcon.spriteName != "abyss_boss_icon", "floor 2 passed");
            Assert.Null(PlayerHost.Find("UI Root/MenuMSGBox"));
        }
    }
}
