using System;
using System.Linq;
using Xunit;

public class MineEscortTests
{
    // Job 30: the treasure hunt screen shows the server's mining state and starts mining; the
    // routine tasks' escort link opens the escort screen with the day's counts; its escort button
    // gets the lowest-tier cart, whose start takes the gold it needs and puts it on the road; the
    // server ends the escort, the result screen opens and the cart's reward is the role's. Then
    // another Player's cart on the road shows in the plunder list; plundering it takes half its
    // coins at once and one of the day's plunders; it can't be plundered
    // twice.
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
            g.Run("click UI Root/MenuScoopMine/m_StartMineBtn");
            g.WaitFor(() => g.Show().Contains("m_workTimeLabel: Mined for"), "the mining");
            g.Run("click UI Root/MenuScoopMine/quitMine", "wait 30");

            TaskTests.OpenRoutineTasks(g);
            g.Run("click " + TaskTests.RoutineRow(g, "Escort") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("m_EscorTimesLabel: 3/3"), "the escort screen");
            Assert.Contains("m_plundercountLabel: 3/3", g.Show());

            g.Run("click UI Root/MenuEscortUI/m_Escortbtn");
            g.WaitFor(() => g.Show().Contains("m_NeedItemIconinfo/labels1: [43c93d]100"), "the cart and what it needs");
            Assert.Contains("Experience[ffecb4]*500", g.Show());

            g.Run("click UI Root/MenuEscortUI/m_startEscortUIbtn");
            g.WaitFor(() => g.Show().Contains("m_EscorTimesLabel: 2/3"), "the cart on the road");
            Assert.Equal(900, g.Role("Miner").Gold);
            // The cart on the road is not given back.
            g.Run("click UI Root/MenuEscortUI/m_Cancelbtn", "wait 30");
            Assert.Contains("m_EscorTimesLabel: 2/3", g.Show());

            g.WaitFor(() => g.Show().Contains("screen UI Root/MenuEscortResultUI"), "the escort's end", 3000);
            Assert.Equal(1900, g.Role("Miner").Gold);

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
            }
        }
        finally
        {
            MineEscortHandlers.EscortSeconds = 180;
        }
    }
}
