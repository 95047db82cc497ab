using System;
using Xunit;
using static CityGame;

public class BattleTests
{
    // Job 7: from the world map a user enters level 1101 for its action points; on the battle
    // screen the GM's two buff drops (Strength Orb, Guard Orb) show one after the other; a skill,
    // the attack button and (hurt by the goblins) the potion, which heals; the king's fall drops
    // the level's items where he stood, by the user, who picks them up; the clearing's cards are
    // drawn and a tap on the screen takes the rewards and leaves for the city.
    // The cleared level's (three stars) one-sweep button, with a sweep ticket, shows the sweep's
    // 200 coins and 9 of 10 sweeps left, and takes the ticket.
    [Fact]
    public void Level1101FoughtPickedAndLeft()
    {
        using (PlayerGame g = new PlayerGame("battle-test-"))
        {
            g.ToCity("Fighter");
            g.Run("gm @makeitem 1001 2 0");
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(1001) == 2, "the potions");
            g.Run("click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
            g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "level 1101");
            Assert.IsType<GamePolicyPVE>(GameStatePlay.Instance().GamePolicy);
            g.Run("gm buffdrop");
            g.WaitFor(() => g.Show().Contains("m_BuffDropC/BuffDrop(Clone)/m_visitor/labels0: Strength Orb"), "the GM's first buff drop");
            g.WaitFor(() => g.Show().Contains("m_BuffDropC/BuffDrop(Clone)/m_visitor/labels0: Guard Orb"), "the GM's second buff drop");

            LocalPlayer me = ActorManager.Instance().LocalPlayer;
            g.Run("click UI Root/MenuMainBattle/Skill_1Button");
            g.WaitFor(() => me.ActorData.HP < me.ActorData.MaxHP, "the goblins' blows");
            int hurt = me.ActorData.HP;
            g.Run("click UI Root/MenuMainBattle/HPButton");
            Assert.True(me.ActorData.HP > hurt);
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(1001) == 1, "the potion taken");

            TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuClearingDraw") != null, "clearing");
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(4001) == 1, "the picked drop");
            Assert.Equal(2, (int)BagManager.Instance().getItemTotalNum(1001));
            g.WaitFor(() => g.Show().Contains("MenuClearingDraw/m_rewards_exp_label: 100"), "the clearing's experience");
            // The tap leaves within the unpicked cards' reveal, which ends with the screen.
            g.Run("wait 150", "click UI Root/MenuClearingDraw/m_drawCards0", "click UI Root/MenuClearingDraw/m_drawCards1", "click UI Root/MenuClearingDraw");
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
            g.Wait(30);
            Assert.Null(UnityEngine.EngineLoop.LastException);

            g.Run("gm @makeitem 12013 1 0");
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(12013) == 1, "the ticket");
            g.Run("click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/OnceRaid");
            // The ticket's take follows the sweep's reply; the close reads the bag.
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuSweepReward") != null && BagManager.Instance().getItemTotalNum(12013) == 0, "the sweep's reward and the ticket taken");
            string shown = g.Show();
            Assert.Contains("UI Root/MenuSweepReward/labels1: 200\n", shown);
            Assert.Contains("UI Root/MenuBigWorld/raidTimesLabel: Sweeps left: 9/10\n", shown);
            g.Run("click UI Root/MenuSweepReward/buttons0", "wait 10");
            Assert.Contains("UI Root/MenuBigWorld/raidNeedLabel: 0\n", g.Show());

            // Level 1102 (open at level 3) holds its goblins, their chief and the Goblin King, whose drops are the
            // clearing's cards; beaten, it pays 300/150.
            g.Run("gm @makeitem 65530 400 0");
            g.WaitFor(() => MyPlayerInfo.Instance().Level >= 3, "level 3");
            g.Run("click UI Root/MenuBigWorld/BackButton", "wait 10", "click UI Root/MenuBigWorld/BackButton", "wait 30", "click UI Root/MenuMainUI/MapButton", "wait 30",
                "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1102", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
            g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count >= 3, "level 1102's goblins and chief");
            TowerClimbTests.AttackUntil(g, () => PlayerHost.Find("UI Root/MenuClearingDraw") != null, "1102's clearing");
            g.WaitFor(() => g.Show().Contains("m_rewards_coin_label: 300\n  UI Root/MenuClearingDraw/m_rewards_exp_label: 150\n") && g.Show().Contains("You may draw 1 cards."), "1102's 300 coin, 150 exp and its card");
        }
    }
}
