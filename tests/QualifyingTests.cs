using System;
using Xunit;
using static CityGame;

public class QualifyingTests
{
    // Job: the ranked challenge. Two roles (Rival made first, so ranked first); the played role, at
    // level 30, opens the qualifying screen from its routine task row: rank 2, ten challenges, Rival
    // to challenge. The duel against Rival is won by attacks: the clearing screen shows the win's
    // gold and honor, and back on the screen the role is first with a challenge less; the records
    // page tells of the win, the rank list holds both roles; Rival's row is worshipped and shows his
    // role view. A prayer brings the blessing; the rank
    // reward is taken (its honor adds up) and a second take is refused.
    [Fact]
    public void ChallengeWonRaisesTheRankPrayAndRewardOnce()
    {
        using (PlayerGame g = new PlayerGame("qualifying-test-"))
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
            g.Run("click UI Root/MenuQualifying/Rank_01/buttons0");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/m_lblRoleName: Rival Lv1"), "Rival's role view");
            Assert.Contains("MenuQualifying/m_lblRoleRank: 2", g.Show());
            g.Run("click UI Root/MenuQualifying/BtnBack");

            g.Run("click UI Root/MenuQualifying/BtnPray");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/m_lblPrayBuff: Blessing: Attack up by 10%."), "the blessing");
            g.Run("click UI Root/MenuQualifying/BtnAward");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/m_lblAwardTime: Next reward in"), "the reward taken");
            g.WaitFor(() => g.Show().Contains("MenuQualifying/m_lblHonor: 110"), "the reward's honor");
            g.Run("click UI Root/MenuQualifying/BtnAward");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: Today's rank reward is already claimed."), "the second take refused");
        }
    }
}
