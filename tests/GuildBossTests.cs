using System;
using System.Linq;
using Xunit;

public class GuildBossTests
{
    // The union boss, with two accounts on one server: Raider founds a union and donates
    // its money; the union screen's boss page lists the union's boss with its cost, and summoning
    // it pays the cost from the union's money, leaves the union screen and loads the boss's hall
    // under the union boss policy; Raider leaves the hall and logs out. Helper joins the union; its
    // summon is refused while the fight runs (the union has no money left, and the city stays), and
    // the boss page's join button brings Helper into the fight running. The hall's buff panel shows
    // the gold price; Helper's gold buys the gold line's attack buff at 10%, then 20%, and a buy
    // short of gold is refused; the buff shows again when he has left the hall and joined again.
    // Helper's attacks beat the boss: the server ends the fight won (the clearing screen shows its
    // rank, first as the hall's only fighter, the contribution and the boss's experience, Exp 500),
    // Helper earns the boss's contribution, and the clearing's reward button leads back to the city.
    [Fact]
    public void SummonAndJoin()
    {
        string account = TwSdkActivity.Account;
        try
        {
            using (PlayerGame g = new PlayerGame("guildboss-test-"))
            {
                TwSdkActivity.Account = "boss-a";
                g.ToCity("Raider");
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30",
                    "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Raiders", "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 30",
                    "click UI Root/MenuUnion/m_MainPage/m_InfoPage/DonateBtn", "wait 30",
                    "click UI Root/MenuUnion/m_SecondPage/m_DonatePage/m_donateEX/m_itemPrototype[0]/buttons0", "wait 30",
                    "click UI Root/MenuUnion/m_SecondPage/SecondBackBtn", "click UI Root/MenuUnion/m_MainPage/m_InfoPage/BossBtn", "wait 30");
                string screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_BossPage/m_bossEX/m_itemPrototype/labels0: Goblin Warchief", screen);
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_BossPage/m_bossEX/m_itemPrototype/labels1: 100", screen);
                g.Run("click UI Root/MenuUnion/m_SecondPage/m_BossPage/m_bossEX/m_itemPrototype/buttons0");
                InHall(g);
                Assert.Equal(1, GameInfo.Instance().UnionBossID);
                Assert.Equal(6, ActorManager.Instance().Monsters.Values.Single().MonsterCfg.ID);
                Assert.Equal(0u, UnionMoney(g));
                g.Run("click UI Root/MenuMainBattle/ExitBattleButton", "wait 10", "click UI Root/MenuMSGBox/m_OkBtn");
                g.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
                g.Run("click UI Root/MenuMainUI/SettingBt", "wait 30", "click UI Root/MenuSetting/btn_logout");
                g.WaitFor(() => CityGame.InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");

                FriendTests.OtherDevice(g, "boss-b");
                g.ToCity("Helper");
                g.Run("gm @makeitem 65535 1000 0", "click UI Root/MenuMainUI/UnionBtn", "wait 30", "click UI Root/MenuUnion/m_MainPage/m_JoinPage/m_unionEX/m_itemPrototype/buttons0", "wait 30",
                    "click UI Root/MenuUnion/m_MainPage/m_InfoPage/BossBtn", "wait 30",
                    "click UI Root/MenuUnion/m_SecondPage/m_BossPage/m_bossEX/m_itemPrototype/buttons0", "wait 30");
                Assert.True(CityGame.InState(EGameState.City));
                Assert.Contains("screen UI Root/MenuUnion", g.Show());
                g.Run("click UI Root/MenuUnion/m_SecondPage/m_BossPage/JoinBossBtn");
                InHall(g);
                // The HUD's buff panel at the boss row's gold price: each 1000 gold buys a step of the
                // gold line's ladder (UnionBoss_mobile's Buff1 4, Strength I, up to Buff1Max): Helper's
                // 2000 gold buys attack 10%, then 20%; a third buy is refused, short of gold.
                g.Run("click UI Root/MenuBattleHUD/WBHaveBuff", "wait 5");
                Assert.Contains("UI Root/MenuBattleHUD/m_wbBuffInner/m_wbBuffInnerLbls2: 1K\n", g.Show());
                // The buttons are off from a tap until the server's answer.
                UIButton buy = PlayerHost.Find("UI Root/MenuBattleHUD/m_wbBuffInner/WBGoldBtn").GetComponent<UIButton>();
                string[] attack = { "10%", "20%", "20%" };
                for (int i = 0; i < attack.Length; i++)
                {
                    g.Run("click UI Root/MenuBattleHUD/m_wbBuffInner/WBGoldBtn");
                    g.WaitFor(() => buy.isEnabled, "the buy's answer");
                    string panel = g.Show();
                    Assert.Contains("UI Root/MenuBattleHUD/m_wbBuffInner/m_wbBuffInnerLbls0: " + attack[i] + "\n", panel);
                    Assert.Contains("UI Root/MenuBattleHUD/m_wbBuffInner/m_wbBuffInnerLbls4: Atta\n", panel);
                }
                // Out of the hall and back in: the server tells the panel the buff bought.
                g.Run("click UI Root/MenuMainBattle/ExitBattleButton", "wait 10", "click UI Root/MenuMSGBox/m_OkBtn");
                g.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30", "click UI Root/MenuUnion/m_MainPage/m_InfoPage/BossBtn", "wait 30",
                    "click UI Root/MenuUnion/m_SecondPage/m_BossPage/JoinBossBtn");
                InHall(g);
                g.Run("click UI Root/MenuBattleHUD/WBHaveBuff", "wait 5");
                Assert.Contains("UI Root/MenuBattleHUD/m_wbBuffInner/m_wbBuffInnerLbls4: Atta\n", g.Show());

                TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuLevelClearing") != null, "clearing screen", 200);
                Assert.Null(PlayerHost.Find("UI Root/MenuLevelFailure"));
                Assert.Equal(10u, Contribution(g, "Helper"));
                string clearing = g.Show();
                Assert.Contains("UI Root/MenuLevelClearing/m_LevelName: Rank 1\n", clearing);
                Assert.Contains("UI Root/MenuLevelClearing/m_Kills: 10\n", clearing);
                // The boss monster's experience (Monster_mobile: the Goblin Warchief's 500).
                Assert.Contains("UI Root/MenuLevelClearing/m_Exp: 500\n", clearing);
                g.Run("wait 60", "click UI Root/MenuLevelClearing/m_GetRewardBtn");
                g.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
            }
        }
        finally
        {
            TwSdkActivity.Account = account;
        }
    }

    // The fight's time runs out with the boss alive: the server ends it lost, the failure screen
    // shows and no contribution is earned; a tap on the screen leads back to the city, and Raider
    // logs out.
    [Fact]
    public void FightTimeUpIsLost()
    {
        TimeSpan time = GuildBossHandlers.FightTime;
        GuildBossHandlers.FightTime = TimeSpan.FromSeconds(8);
        try
        {
            using (PlayerGame g = new PlayerGame("guildboss-test-"))
            {
                g.ToCity("Raider");
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30",
                    "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Raiders", "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 30",
                    "click UI Root/MenuUnion/m_MainPage/m_InfoPage/DonateBtn", "wait 30",
                    "click UI Root/MenuUnion/m_SecondPage/m_DonatePage/m_donateEX/m_itemPrototype[0]/buttons0", "wait 30",
                    "click UI Root/MenuUnion/m_SecondPage/SecondBackBtn", "click UI Root/MenuUnion/m_MainPage/m_InfoPage/BossBtn", "wait 30");
                uint donated = Contribution(g, "Raider");
                g.Run("click UI Root/MenuUnion/m_SecondPage/m_BossPage/m_bossEX/m_itemPrototype/buttons0");
                InHall(g);
                g.WaitFor(() => PlayerHost.Find("UI Root/MenuLevelFailure") != null, "the failure screen", 5000);
                Assert.Null(PlayerHost.Find("UI Root/MenuLevelClearing"));
                Assert.Equal(donated, Contribution(g, "Raider"));
                g.Run("wait 60", "click UI Root/MenuLevelFailure");
                g.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
                g.Run("click UI Root/MenuMainUI/SettingBt", "wait 30", "click UI Root/MenuSetting/btn_logout");
                g.WaitFor(() => CityGame.InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
            }
        }
        finally
        {
            GuildBossHandlers.FightTime = time;
        }
    }

    /// <summary>The boss's hall, loaded under the union boss policy, with the union screen left.</summary>
    static void InHall(PlayerGame g)
    {
        g.WaitFor(() => CityGame.InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null && ActorManager.Instance().Monsters.Count == 1, "the boss's hall");
        Assert.IsType<GamePolicyUnionBoss>(GameStatePlay.Instance().GamePolicy);
        Assert.DoesNotContain("screen UI Root/MenuUnion", g.Show());
    }

    static uint Contribution(PlayerGame g, string role)
    {
        lock (g.Server.Game.World.Lock)
        {
            return GuildHandlers.Guilds(g.Server.Game.World).Single().Members[g.Role(role)].roleContribution;
        }
    }

    static uint UnionMoney(PlayerGame g)
    {
        lock (g.Server.Game.World.Lock)
        {
            return GuildHandlers.Guilds(g.Server.Game.World).Single().Info.unionMoney;
        }
    }
}
