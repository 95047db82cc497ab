using System;
using Xunit;
using static CityGame;

public class QualifyingTests
{
    // The ranked challenge. Two roles (Rival made first, so ranked first); the played role, at
    // level 30, opens the qualifying screen from its routine task row: rank 2, ten challenges, Rival
    // to challenge. The duel against Rival is won by attacks: the clearing screen shows the win's
    // gold and honor, and back on the screen the role is first with a challenge less; the records
    // page tells of the win, the rank list holds both roles; Rival's row is worshipped and shows his
    // role view, and a second worship is refused. A reset with no wait is refused as such. A prayer
    // brings the blessing. The rank reward waits for 21:00 (HH:MM:SS) for the role made now, and its
    // take is refused; the role made two days ago takes rank 1's 100 honor, once. After a new login
    // the screen shows the win's and the reward's honor.
    [Fact]
    public void ChallengeWonRaisesTheRankPrayAndRewardDay()
    {
        using (PlayerGame g = new PlayerGame("qualifying-test-"))
        try
        {
            LocalPvpTests.TwoRolesToCity(g, "Champ");
            g.Run("gm LevelUp(30)", "wait 30");
            TaskTests.OpenRoutineTasks(g);
            g.Run("click " + TaskTests.RoutineRow(g, "Ranked Challenge") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/Rival_00/labels0: Rival"), "the qualifying screen and its rivals");
            string shown = g.Show();
            Assert.Contains("MenuQualifying/m_lblMyRank: 2", shown);
            Assert.Contains("MenuQualifying/m_lblRemainCount: 10/10", shown);
            Assert.Contains("MenuQualifying/Rival_00/labels1: 1", shown);
            Assert.Matches(@"MenuQualifying/m_lblAwardTime: Next reward in \d\d:\d\d:\d\d", shown);
            g.Run("click UI Root/MenuQualifying/BtnAward");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: A new role's first rank reward comes after 21:00."), "the new role's reward held");
            g.Run("click UI Root/MenuQualifying/BtnRevertTime");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: There is no wait to clear."), "the reset with no wait refused");

            g.Run("click UI Root/MenuQualifying/Rival_00/buttons0");
            g.WaitFor(() => InState(EGameState.Play) && ((GamePolicyPVP)GameStatePlay.Instance().GamePolicy).FightBegin && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "the duel", 4000);
            TowerClimbTests.AttackUntil(g, () => g.Show().Contains("screen UI Root/MenuLevelClearing"), "clearing screen");
            shown = g.Show();
            Assert.Contains("MenuLevelClearing/m_Coin: 500", shown);
            Assert.Contains("MenuLevelClearing/m_Honor: 10", shown);
            g.Run("wait 30", "click UI Root/MenuLevelClearing/m_GetRewardBtn");
            g.WaitFor(() => InState(EGameState.City) && g.Show().Contains("MenuQualifying/m_lblRemainCount: 9/10"), "the qualifying screen after the duel");
            Assert.Contains("MenuQualifying/m_lblMyRank: 1", g.Show());

            g.Run("click UI Root/MenuQualifying/BtnRecord");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/Record_00/labels0: Won against Rival: rank 1"), "the records");
            g.Run("click UI Root/MenuQualifying/BtnRank");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/Rank_01/labels1: Rival"), "the rank list");
            Assert.Contains("MenuQualifying/Rank_00/labels1: Champ", g.Show());
            g.Run("click UI Root/MenuQualifying/Rank_01/buttons1");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/Rank_01/labels3: 1"), "Rival's worship");
            g.Run("click UI Root/MenuQualifying/Rank_01/buttons1");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: You have already worshipped today."), "the second worship refused");
            g.Run("click UI Root/MenuQualifying/Rank_01/buttons0");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/m_lblRoleName: Rival Lv1"), "Rival's role view");
            Assert.Contains("MenuQualifying/m_lblRoleRank: 2", g.Show());
            g.Run("click UI Root/MenuQualifying/BtnBack");

            g.Run("click UI Root/MenuQualifying/BtnPray");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/m_lblPrayBuff: Blessing: Attack up by 10%."), "the blessing");
            QualifyingHandlers.Aged = 2 * 86400;
            g.Run("click UI Root/MenuQualifying/BtnAward");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/m_lblHonor: 110"), "the rank reward's honor");
            g.Run("click UI Root/MenuQualifying/BtnAward");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: Today's rank reward is already claimed."), "the second take refused");

            g.Run("click UI Root/MenuQualifying/BtnClose", "wait 30", "click UI Root/MenuMainUI/SettingBt", "wait 30", "click UI Root/MenuSetting/btn_logout");
            g.WaitFor(() => InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
            g.Run("click UI Root/MenuLogin/EnterGame");
            g.WaitFor(() => InState(EGameState.SelectRole) && PlayerHost.Find("UI Root/MenuRole/RoleSelectItemParent/1/roleNamelLabel") != null, "the role screen");
            g.Run("click UI Root/MenuRole/RoleSelectItemParent/1", "wait 10", "click UI Root/MenuRole/GameStartButton");
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city again");
            TaskTests.OpenRoutineTasks(g);
            g.Run("click " + TaskTests.RoutineRow(g, "Ranked Challenge") + "/buttons0");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/m_lblMyName: Champ"), "the qualifying screen after a new login");
            Assert.Contains("MenuQualifying/m_lblHonor: 110", g.Show());
        }
        finally
        {
            QualifyingHandlers.Aged = 0;
        }
    }
}
