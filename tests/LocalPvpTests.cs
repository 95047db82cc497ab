using System;
using System.Text.RegularExpressions;
using Xunit;
using static CityGame;

public class LocalPvpTests
{
    /// <summary>The login with the GM console opened, two roles made on the role screen (the first, Rival, a
    /// magician; the second, played, an archer) and the city.</summary>
    internal static void TwoRolesToCity(PlayerGame g, string name)
    {
        g.WaitFor(() => InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
        for (int i = 0; i < 10; i++)
            g.Run("click UI Root/MenuLogin/opengm");
        g.Run("click UI Root/MenuLogin/EnterGame");
        g.WaitFor(() => InState(EGameState.SelectRole) && PlayerHost.Find("UI Root/MenuRole/m_NameInput") != null, "the role screen");
        g.Run("click UI Root/MenuRole/Magician", "type UI Root/MenuRole/m_NameInput Rival", "click UI Root/MenuRole/CreateRoleButton");
        g.WaitFor(() => MyPlayerInfo.Instance().BasicRoleList.Count == 1, "the rival");
        g.Run("wait 10", "click UI Root/MenuRole/CreateRoleUIButton", "click UI Root/MenuRole/Archer", "type UI Root/MenuRole/m_NameInput " + name, "click UI Root/MenuRole/CreateRoleButton");
        g.WaitFor(() => MyPlayerInfo.Instance().BasicRoleList.Count == 2, "the played role");
        g.Run("wait 10", "click UI Root/MenuRole/GameStartButton");
        g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city");
        g.Wait(30);
    }

    /// <summary>The main screen's quick-enter tip that names the arena, and the local PvP screen it opens.</summary>
    internal static void OpenLocalPvp(PlayerGame g)
    {
        Match tip = Regex.Match(g.Show(), @"(UI Root/MenuMainUI/ManorQuickEnterTip\(Clone\)(\[\d+\])?)/labels0: Arena");
        Assert.True(tip.Success, g.Show());
        g.Run("click " + tip.Groups[1].Value + "/buttons0");
        g.WaitFor(() => g.Show().Contains("MenuLocalPvp/m_lblChallengeCnt"), "the local PvP screen");
    }

    // In the arena's hours (the server's clock says 15:00) the main screen's arena tip opens
    // the local PvP screen; its match button finds the rival, the duel loads and the user's attacks
    // fell him: the server counts the win and the user is back on the PvP screen with a challenge
    // less. After three wins the first chest is claimed: its 1000 gold and 5 potions. A fourth duel
    // is lost (the user falls: no reviving in a duel): a challenge less, no win.
    [Fact]
    public void DuelsWonByAttacksAndLost()
    {
        ArenaHandlers.ClockOffset = DateTime.Today.AddHours(15) - DateTime.Now;
        try
        {
            using (PlayerGame g = new PlayerGame("localpvp-test-"))
            {
                TwoRolesToCity(g, "Champ");
                OpenLocalPvp(g);
                Assert.Contains("MenuLocalPvp/m_lblChallengeCnt: 10/10", g.Show());

                for (int won = 1; won <= 3; won++)
                {
                    g.Run("click UI Root/MenuLocalPvp/BtnMatch");
                    g.WaitFor(() => InState(EGameState.Play) && ((GamePolicyPVP)GameStatePlay.Instance().GamePolicy).FightBegin && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "the duel (after the match's 4 s countdown)", 4000);
                    TowerClimbTests.AttackUntil(g, () => InState(EGameState.City), "way back");
                    g.WaitFor(() => InState(EGameState.City) && g.Show().Contains("MenuLocalPvp/m_lblChallengeCnt: " + (10 - won) + "/10"), "the PvP screen after the duel");
                    Assert.Contains("MenuLocalPvp/m_lblMyWinCnt: " + won + " wins", g.Show());
                }
                Assert.Contains("MenuMainUI/m_cionLabel: 1K", g.Show());
                g.Run("click UI Root/MenuLocalPvp/AwardBox_00");
                g.WaitFor(() => g.Show().Contains("MenuItemPopup/m_grid/Item00/labels1: x5"), "the first chest's items");
                Assert.Contains("MenuMainUI/m_cionLabel: 2K", g.Show());
                g.Run("click UI Root/MenuItemPopup/CloseBtn");

                g.Run("click UI Root/MenuLocalPvp/BtnMatch");
                g.WaitFor(() => InState(EGameState.Play) && ((GamePolicyPVP)GameStatePlay.Instance().GamePolicy).FightBegin, "the fourth duel", 4000);
                g.Run("gm Sucide");
                g.WaitFor(() => InState(EGameState.City) && g.Show().Contains("MenuLocalPvp/m_lblChallengeCnt: 6/10"), "the PvP screen after the lost duel");
                Assert.Contains("MenuLocalPvp/m_lblMyWinCnt: 3 wins", g.Show());
                Assert.Null(PlayerHost.Find("UI Root/MenuReborn"));
            }
        }
        finally
        {
            ArenaHandlers.ClockOffset = TimeSpan.Zero;
        }
    }
}
