using System;
using Xunit;
using static CityGame;

public class LevelFailureTests
{
    /// <summary>The world map's level 1101 entered, until its goblins stand.</summary>
    static void Enter1101(PlayerGame g)
    {
        g.Run("click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
        g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && PlayerHost.Find("UI Root/MenuMainBattle") != null, "level 1101");
    }

    // A level lost: in level 1101 the user falls (GM console): the reborn screen's revive,
    // with a reborn coin, brings him back at full life; fallen again, its exit leaves for the city.
    // Entered again, the server's clock for the copy runs out: its time-out box's OK leaves for the city.
    [Fact]
    public void RevivedThenLostByDeathAndByTime()
    {
        try
        {
            using (PlayerGame g = new PlayerGame("failure-test-"))
            {
                g.ToCity("Loser");
                g.Run("gm @makeitem 134 1 0");
                g.WaitFor(() => BagManager.Instance().getItemTotalNum(134) == 1, "the reborn coin");
                Enter1101(g);
                LocalPlayer me = ActorManager.Instance().LocalPlayer;
                g.Run("gm Sucide");
                g.WaitFor(() => PlayerHost.Find("UI Root/MenuReborn") != null, "the reborn screen");
                g.Run("click UI Root/MenuReborn/RebornBtn");
                g.WaitFor(() => me.IsAlive && PlayerHost.Find("UI Root/MenuReborn") == null, "the revive");
                Assert.Equal(me.ActorData.MaxHP, me.ActorData.HP);

                g.Run("gm Sucide");
                g.WaitFor(() => PlayerHost.Find("UI Root/MenuReborn") != null, "the reborn screen");
                g.Run("click UI Root/MenuReborn/ExitBtn");
                g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuReborn") == null, "the city");

                BattleHandlers.CopyTimeLimit = 2;
                g.Wait(30);
                Enter1101(g);
                g.WaitFor(() => g.Show().Contains("screen UI Root/MenuMSGBox"), "the time-out box", 3000);
                Assert.True(InState(EGameState.Play));
                g.Run("click UI Root/MenuMSGBox/m_OkBtn");
                g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null, "the city");
            }
        }
        finally
        {
            BattleHandlers.CopyTimeLimit = 600;
        }
    }
}
