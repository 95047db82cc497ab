using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

public class MineEscortTests
{
    // The treasure hunt screen shows the server's mining state and starts mining (counted from
    // eleven minutes ago; a second start is refused); its stop button takes the ten minutes' coins
    // and experience; the routine tasks' escort link opens the escort screen with the day's counts; its escort button
    // gets the lowest-tier cart, the crystal escort (free in the tables) makes it the highest
    // tier's, whose start takes the goblin ear it needs and puts it on the road; the server ends the
    // escort, the result screen opens and the cart's coins and experience (three levels up) are the
    // role's. Then another Player's cart on the road shows in the plunder list; plundering it takes
    // half its coins at once and one of the day's plunders; it can't be plundered twice. The
    // routine tasks count the escort and the plunder. A second cart ends while the role fights a
    // level: its result screen and coins come with the return to the city.
    [Fact]
    public void MineEscortAndPlunder()
    {
        MineEscortHandlers.EscortSeconds = 3;
        using (PlayerGame g = new PlayerGame("mine-test-"))
        try
        {
            g.ToCity("Miner");
            g.Run("click UI Root/MenuMainUI/ScoopMineBtn");
            g.WaitFor(() => g.Show().Contains("100 every ten minutes"), "the mine screen");
            Assert.Contains("m_ExplainLabel: Treasure map 1", g.Show());
            MineEscortHandlers.HeadStart = 660;
            g.Run("click UI Root/MenuScoopMine/m_StartMineBtn");
            g.WaitFor(() => g.Show().Contains("m_workTimeLabel: Mined for"), "the mining");
            g.Run("click UI Root/MenuScoopMine/m_StartMineBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMSGBox/m_MsgLabel: This cannot be done."), "a second start refused");
            g.Run("click UI Root/MenuMSGBox/m_OkBtn", "click UI Root/MenuScoopMine/m_StopMineBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: [00FF00]Gold[-] +100\n"), "the mine's coins");
            g.Run("click UI Root/MenuScoopMine/quitMine");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMainUI/m_refreshExpCtrl/m_ExpLabel: EXP 50[FFFF00]/100[-]"), "the mine's experience");

            TaskTests.OpenRoutineTasks(g);
            g.Run("click " + TaskTests.RoutineRow(g, "Escort") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("m_EscorTimesLabel: 3/3"), "the escort screen");
            Assert.Contains("m_plundercountLabel: 3/3", g.Show());

            g.Run("click UI Root/MenuEscortUI/m_Escortbtn");
            g.WaitFor(() => g.Show().Contains("m_NeedItemIconinfo/labels1: [43c93d]100"), "the cart and what it needs");
            Assert.Contains("Experience[ffecb4]*500", g.Show());
            g.Run("gm @makeitem 4001 1 0", "wait 10", "click UI Root/MenuEscortUI/m_startCrystalEscortbtn");
            g.WaitFor(() => g.Show().Contains("m_CurrentEscortTypeLabel: [916bff]Royal cart[-]"), "the crystal escort's cart");
            Assert.Contains("m_NeedItemIconinfo/labels1: [43c93d]1/1", g.Show());

            g.Run("click UI Root/MenuEscortUI/m_startEscortUIbtn");
            g.WaitFor(() => g.Show().Contains("m_EscorTimesLabel: 2/3"), "the cart on the road");
            Assert.Equal(1100, g.Role("Miner").Gold);
            // The cart on the road is not given back.
            g.Run("click UI Root/MenuEscortUI/m_Cancelbtn", "wait 30");
            Assert.Contains("m_EscorTimesLabel: 2/3", g.Show());

            g.WaitFor(() => g.Show().Contains("screen UI Root/MenuEscortResultUI"), "the escort's end", 3000);
            Assert.Equal(5100, g.Role("Miner").Gold);

            MineEscortHandlers.EscortSeconds = 300;
            using (OtherPlayer other = new OtherPlayer("plunder-other-"))
            {
                other.ToCity(g, "Carter");
                other.Send("click UI Root/MenuMainUI/NewDailyTaskBtn", "wait 60", "click UI Root/MenuRoutineTasks/m_ItemListGrid/ItemPrefab(Clone)[6]/buttons0",
                    "wait 60", "click UI Root/MenuEscortUI/m_Escortbtn", "wait 60", "click UI Root/MenuEscortUI/m_startEscortUIbtn", "wait 60", "show");
                other.WaitFor(g, () => other.Output.Contains("m_EscorTimesLabel: 2/3"), "Carter's cart on the road");

                g.Run("click UI Root/MenuEscortUI/m_ChangeListbtn");
                // The list's rows show no text of their own: the row's cart info tells the owner.
                g.WaitFor(() => PlayerHost.Find("UI Root/MenuEscortUI/m_carsNode").GetComponentsInChildren<DartCarInfo>().Any(d => d.m_GuardianName == "Carter"), "Carter's cart in the list");
                g.Run("click UI Root/MenuEscortUI/m_carsNode/m_DartCargo(Clone)/Clickable/m_eventclickGo");
                g.WaitFor(() => g.Show().Contains("m_LootInfo/labels0: Carter"), "the plunder panel");
                long gold = g.Role("Miner").Gold;
                g.Run("click UI Root/MenuEscortUI/m_StartLootBtn");
                g.WaitFor(() => g.Show().Contains("m_plundercountLabel: 2/3"), "the plunder");
                Assert.Equal(gold + 500, g.Role("Miner").Gold);

                g.Run("click UI Root/MenuEscortUI/m_StartLootBtn", "wait 30");
                Assert.Contains("This cart cannot be plundered now.", g.Show());
                Assert.Equal(gold + 500, g.Role("Miner").Gold);

                g.Run("click UI Root/MenuEscortUI/m_exitEscortUIbtn");
                g.WaitFor(() => g.Show().Contains("UI Root/MenuMainUI/m_heroLevelLabel: 4\n"), "the escort's experience on the main screen");
                TaskTests.OpenRoutineTasks(g);
                Assert.Matches(@"labels0: Escort\[\w+\]\(1/1\)", g.Show());
                Assert.Matches(@"labels0: Plunder\[\w+\]\(1/1\)", g.Show());

                // The mine boost: the panda button within a mining's first ten minutes (counted from
                // 590 s ago) uses a panda from the bag: two hours' count-down, the button off; the
                // period mined under it shows half more in the basket.
                MineEscortHandlers.HeadStart = 590;
                g.Run("click UI Root/MenuRoutineTasks/m_ExitRoutineTasksUIBtn", "gm @makeitem 12048 1 9", "wait 10", "click UI Root/MenuMainUI/ScoopMineBtn");
                g.WaitFor(() => g.Show().Contains("100 every ten minutes"), "the mine screen");
                g.Run("click UI Root/MenuScoopMine/m_StartMineBtn");
                g.WaitFor(() => g.Show().Contains("m_workTimeLabel: Mined for"), "the mining");
                g.Run("click UI Root/MenuScoopMine/m_PandaBtn");
                g.WaitFor(() => g.Show().Contains("m_PandaBtn/labels1: 01:59"), "the boost's count-down");
                Assert.Contains("disabled object", g.Do("click UI Root/MenuScoopMine/m_PandaBtn"));
                g.WaitFor(() => { Thread.Sleep(10); return g.Show().Contains("m_workTimeLabel: Mined for 10m2"); }, "ten minutes mined (the server's too)", 3000);
                g.Run("click UI Root/MenuScoopMine/quitMine", "wait 10", "click UI Root/MenuMainUI/ScoopMineBtn");
                g.WaitFor(() => Regex.IsMatch(g.Show(), @"MenuScoopMine/m_infoTablego/m_iteminfogo\(Clone\)\[\d\]/labels0: 150\n"), "the boosted period");
            }

            // A cart that ends while its owner is in level 1101 (fought to its clearing): back in the
            // city the result screen opens and the gold store reads the server's gold.
            MineEscortHandlers.EscortSeconds = 30;
            g.Run("click UI Root/MenuScoopMine/quitMine", "click UI Root/MenuEscortResultUI/CloseBtn", "gm EscortTest");
            g.WaitFor(() => g.Show().Contains("m_EscorTimesLabel: 2/3"), "the escort screen again");
            g.Run("click UI Root/MenuEscortUI/m_Escortbtn", "wait 30", "click UI Root/MenuEscortUI/m_startEscortUIbtn");
            g.WaitFor(() => g.Show().Contains("m_EscorTimesLabel: 1/3"), "the second cart on the road");
            g.Run("click UI Root/MenuEscortUI/m_exitEscortUIbtn", "wait 10", "click UI Root/MenuMainUI/MapButton", "wait 30",
                "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
            g.WaitFor(() => CityGame.InState(EGameState.Play) && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "level 1101");
            long onRoad = g.Role("Miner").Gold;
            TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuClearingDraw") != null, "clearing");
            g.WaitFor(() => { Thread.Sleep(10); return g.Role("Miner").Gold >= onRoad + 1000; }, "the cart's end", 3000);
            g.Run("click UI Root/MenuClearingDraw/m_drawCards0", "click UI Root/MenuClearingDraw");
            g.WaitFor(() => g.Show().Contains("screen UI Root/MenuEscortResultUI"), "the escort's result in the city", 3000);
            g.Run("click UI Root/MenuEscortResultUI/CloseBtn", "wait 10", "click UI Root/MenuMainUI/GoldenCastleBtn", "wait 30", "click UI Root/MenuGoldenCastle/openGoldenTreasureBtn", "wait 30");
            Assert.Contains("UI Root/MenuGoldStore/goldLabel: " + g.Role("Miner").Gold + "\n", g.Show());
        }
        finally
        {
            MineEscortHandlers.EscortSeconds = 180;
            MineEscortHandlers.HeadStart = 0;
        }
    }
}
