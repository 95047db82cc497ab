using UnityEngine;
using Xunit;

public class CityMapTests
{
    // In the city, the npc table's elder stands in the city and going to him (the GM
    // console's PathFinding, what a tap on him asks) plays his dialog; taps on the screen go on and
    // its skip button ends it; the main screen's map button opens the world map with the tables'
    // chapter and levels, a level's dialog, and its back button brings the main screen back.
    // (Entering a level from the map and coming back is in BattleTests.)
    [Fact]
    public void NpcDialogAndWorldMapFromTheCity()
    {
        using (PlayerGame g = new PlayerGame("citymap-test-"))
        {
            g.ToCity("Mapper");
            g.WaitFor(() => ActorManager.Instance().GetNpcByNpcCfgID(1) != null, "the elder");
            g.Run("gm PathFinding(1)");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuDialog/m_top_label: "), "the elder's dialog");
            Vector3 apart = ActorManager.Instance().GetNpcByNpcCfgID(1).Position - ActorManager.Instance().LocalPlayer.Position;
            Assert.InRange(new Vector3(apart.x, 0, apart.z).magnitude, 0f, 2f);
            string first = g.Show();
            Assert.DoesNotContain("screen UI Root/MenuMainUI", first);
            Assert.Contains("UI Root/MenuDialog/m_npcNameLabel: 【Village Elder】[-]", first);
            Assert.Contains("UI Root/MenuDialog/m_dialogLabel: Welcome to Riverton, young hero.", first);
            Assert.Contains("UI Root/MenuDialog/m_top_label: Tap the screen to go on", first);
            g.Run("wait 30", "click UI Root/MenuDialog");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuDialog/m_dialogLabel: Goblins roam the woods to the east."), "the second line");
            g.Run("wait 30", "click UI Root/MenuDialog");
            g.WaitFor(() => !g.Show().Contains("screen UI Root/MenuDialog"), "the dialog's end");
            Assert.Contains("screen UI Root/MenuMainUI", g.Show());

            // Talked to again, the dialog's skip button ends it at its first line.
            g.Run("gm PathFinding(1)");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuDialog/m_dialogLabel: Welcome to Riverton, young hero."), "the dialog again");
            g.Run("click UI Root/MenuDialog/SkipBtn");
            g.WaitFor(() => !g.Show().Contains("screen UI Root/MenuDialog"), "the skipped dialog's end", 30);
            Assert.Contains("screen UI Root/MenuMainUI", g.Show());

            g.Run("wait 30", "click UI Root/MenuMainUI/MapButton");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuBigWorld/m_mapName: Chapter 1: Goblin Woods"), "the world map");
            g.Wait(30);
            string map = g.Show();
            Assert.DoesNotContain("screen UI Root/MenuMainUI", map);
            Assert.Contains("/Level_1101/m_LevelName: Goblin Woods\n", map);
            Assert.Contains("/Level_1102/m_LevelName: Goblin Camp\n[C2B9AD]Opens at level 3\n", map);

            // A level opens its dialog with the table's name and cost; back closes the dialog,
            // back again the map.
            g.Run("click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101");
            string level = g.Show();
            Assert.Contains("UI Root/MenuBigWorld/m_LD_levelName: Goblin Woods", level);
            Assert.Contains("UI Root/MenuBigWorld/m_LD_Ap: 5", level);
            g.Run("wait 30", "click UI Root/MenuBigWorld/BackButton", "wait 30");
            Assert.Contains("screen UI Root/MenuBigWorld", g.Show());
            g.Run("click UI Root/MenuBigWorld/BackButton", "wait 30");
            Assert.DoesNotContain("screen UI Root/MenuBigWorld", g.Show());
            Assert.Contains("screen UI Root/MenuMainUI", g.Show());
        }
    }
}
