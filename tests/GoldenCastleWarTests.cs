using System;
using Xunit;
using static CityGame;

public class GoldenCastleWarTests
{
    // The golden castle war: Keeper founds the world's first union, which holds the hall;
    // Sieger, on another device, founds his. The main screen's golden castle button opens the
    // castle screen with the server's hall (its war on); the castle page's start button enters
    // the war's level. The battle screen's exit, confirmed, leaves it for the city; entered again,
    // the user's attacks break the hall's crystal: the server ends the war lost for the guard, the
    // result screen shows, and its button leaves for the city, where the castle screen names
    // Sieger's union as the hall's holder.
    [Fact]
    public void WarLeftAndWonByAttacks()
    {
        string account = TwSdkActivity.Account;
        try
        {
            using (PlayerGame g = new PlayerGame("castle-test-"))
            {
                TwSdkActivity.Account = "castle-a";
                g.ToCity("Keeper");
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30", "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Keepers", "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 30");
                FriendTests.OtherDevice(g, "castle-b");
                g.ToCity("Sieger");
                g.Run("gm LevelUp(30)", "wait 30", "click UI Root/MenuMainUI/UnionBtn", "wait 30", "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Siegers",
                    "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 30", "click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 10", "click UI Root/MenuMainUI/GoldenCastleBtn");
                g.WaitFor(() => g.Show().Contains("MenuGoldenCastle/m_EntyPage/labels0: Held by Keepers"), "the castle screen");
                g.Run("click UI Root/MenuGoldenCastle/openCastleBtn", "wait 10");
                Assert.Contains("MenuGoldenCastle/m_OnWarUI/labels3: 100.00%", g.Show());

                g.Run("click UI Root/MenuGoldenCastle/StartWarBtn");
                g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 1 && PlayerHost.Find("UI Root/MenuMainBattle") != null, "the war");
                Assert.Equal(ELevelType.GoldenCastle, GameInfo.Instance().LevelType);
                g.Run("click UI Root/MenuMainBattle/ExitBattleButton", "wait 10", "click UI Root/MenuMSGBox/m_OkBtn");
                g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city");

                g.Run("wait 30", "click UI Root/MenuMainUI/GoldenCastleBtn");
                g.WaitFor(() => g.Show().Contains("MenuGoldenCastle/m_EntyPage/labels0"), "the castle screen");
                g.Run("click UI Root/MenuGoldenCastle/openCastleBtn", "wait 10", "click UI Root/MenuGoldenCastle/StartWarBtn");
                g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 1, "the war's crystal");
                g.Wait(30);
                Assert.Contains("m_CrystaHPLaber: 10000(100.00%)", g.Show());
                TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuGoldenCastleResult") != null, "result screen");
                Assert.Contains("m_ResultVisitor/labels0: You took the golden castle from Keepers", g.Show());
                g.Run("click UI Root/MenuGoldenCastleResult/m_ResultVisitor/buttons0");
                g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city");
                Assert.Null(PlayerHost.Find("UI Root/MenuGoldenCastleResult"));
                g.Run("wait 30", "click UI Root/MenuMainUI/GoldenCastleBtn");
                g.WaitFor(() => g.Show().Contains("MenuGoldenCastle/m_EntyPage/labels0: Held by Siegers"), "the hall held by the winner");
            }
        }
        finally
        {
            TwSdkActivity.Account = account;
        }
    }
}
