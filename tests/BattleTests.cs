using System;
using Xunit;
using static CityGame;

public class BattleTests
{
    // From the world map a user enters level 1101 for its action points; on the battle
    // screen the level 1 Warrior's HP and MP of the job table (300/300, 50/50);
    // the GM's two buff drops (Strength Orb, Guard Orb) show one after the other; a skill,
    // the attack button and (hurt by the goblins) the potion, which heals; the king's fall drops
    // the level's items where he stood, by the user, who picks them up (the potion onto the bag's
    // potion stack, the ear past the GM's stack of 99, item_mobile's max_superposition, into the
    // next cell); the clearing's cards are drawn and a tap on the screen takes the rewards and
    // leaves for the city.
    // The cleared level's (three stars) one-sweep button, with a sweep ticket, shows the sweep's
    // 200 coins and 9 of 10 sweeps left, and takes the ticket. The main screen's experience and
    // gold follow the clearing (level 2, 1200) and the sweep (100 experience, 1400). While sweeps
    // remain the dialog hides its reset button, which takes no tap. Nine more sweeps leave 0 of 10,
    // and the dialog's reset (VIP 0: one a day, "Resets left: 1/1") gives the 10 again; a second
    // reset, tapped before the first's reply, is refused (row 69401, "This level's sweeps can't be
    // reset again today.").
    [Fact]
    public void Level1101FoughtPickedAndLeft()
    {
        using (PlayerGame g = new PlayerGame("battle-test-"))
        {
            g.ToCity("Fighter");
            g.Run("gm @makeitem 1001 2 0", "wait 5", "gm @makeitem 4001 99 1");
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(1001) == 2 && BagManager.Instance().getItemTotalNum(4001) == 99, "the potions and the ears");
            g.Run("click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
            g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "level 1101");
            Assert.IsType<GamePolicyPVE>(GameStatePlay.Instance().GamePolicy);
            g.WaitFor(() => g.Show().Contains("m_HpLabel: 300/300\n") && g.Show().Contains("m_MpLabel: 50/50\n"), "the level 1 Warrior's 300 HP and 50 MP (Job_mobile)");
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
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(4001) == 100, "the picked drop");
            Assert.Equal(2, (int)BagManager.Instance().getItemTotalNum(1001));
            g.WaitFor(() => g.Show().Contains("MenuClearingDraw/m_rewards_exp_label: 100"), "the clearing's experience");
            // The tap leaves within the unpicked cards' reveal, which ends with the screen.
            g.Run("wait 150", "click UI Root/MenuClearingDraw/m_drawCards0", "click UI Root/MenuClearingDraw/m_drawCards1", "click UI Root/MenuClearingDraw");
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
            g.Wait(30);
            Assert.Null(UnityEngine.EngineLoop.LastException);
            MainScreenReads(g, "EXP 0[FFFF00]/400[-]", "1200");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 60", "click UI Root/MenuBag/m_bagTableEx/norbag_01", "wait 10");
            Assert.Contains("m_props_name: [00FF00]Goblin Ear[-]\n", g.Show());
            // After the tip's slide, the sell tab: a ticked cell sells its stack at the ear's price, 1.
            g.Run("wait 30", "click UI Root/MenuBag/m_rightTags/BagSellTag", "click UI Root/MenuBag/m_bagTableEx/norbag_02", "wait 5");
            Assert.Contains("/m_SellCount: 1\n", g.Show());
            g.Run("click UI Root/MenuBag/m_bagTableEx/norbag_02", "click UI Root/MenuBag/m_bagTableEx/norbag_01", "wait 5");
            Assert.Contains("/m_SellCount: 99\n", g.Show());
            g.Run("click UI Root/MenuCommon/BackIconBtn", "wait 30");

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
            Assert.StartsWith("no active object", g.Do("click UI Root/MenuBigWorld/ResetRaidBtn"));
            g.Run("click UI Root/MenuBigWorld/BackButton", "wait 10", "click UI Root/MenuBigWorld/BackButton", "wait 30");
            MainScreenReads(g, "EXP 100[FFFF00]/400[-]", "1400");

            // The other 9 sweeps, then the dialog's reset (VIP 0: 1 a day) gives the level its 10 again; a second tap's reset is refused.
            g.Run("gm @makeitem 12013 9 0", "wait 10", "click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/MutilRaid");
            for (int left = 4; left >= 0; left--)
            {
                g.WaitFor(() => PlayerHost.Find("UI Root/MenuSweepReward") != null && BagManager.Instance().getItemTotalNum(12013) == left, "the sweep's reward");
                g.Run("click UI Root/MenuSweepReward/buttons0", "wait 10", left > 0 ? "click UI Root/MenuBigWorld/OnceRaid" : "wait 1");
            }
            Assert.Contains("UI Root/MenuBigWorld/raidTimesLabel: Sweeps left: 0/10\n", g.Show());
            Assert.Contains("UI Root/MenuBigWorld/m_DL_ResetLabel: Resets left: 1/1\n", g.Show());
            g.Run("click UI Root/MenuBigWorld/ResetRaidBtn", "click UI Root/MenuBigWorld/ResetRaidBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuBigWorld/raidTimesLabel: Sweeps left: 10/10\n"), "the level's sweeps again");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMSGBox/m_MsgLabel: This level's sweeps can't be reset again today.\n"), "the second reset refused");
            g.Run("click UI Root/MenuMSGBox/m_OkBtn", "wait 10", "click UI Root/MenuBigWorld/BackButton", "wait 10", "click UI Root/MenuBigWorld/BackButton", "wait 30");
        }
    }

    // The main screen's experience, and its gold as the gold store reads it (the screen's own "1K" hides it).
    internal static void MainScreenReads(PlayerGame g, string exp, string gold)
    {
        g.WaitFor(() => g.Show().Contains("UI Root/MenuMainUI/m_refreshExpCtrl/m_ExpLabel: " + exp), "the main screen's " + exp);
        g.Run("click UI Root/MenuMainUI/GoldenCastleBtn", "wait 30", "click UI Root/MenuGoldenCastle/openGoldenTreasureBtn", "wait 30");
        Assert.Contains("UI Root/MenuGoldStore/goldLabel: " + gold + "\n", g.Show());
        g.Run("click UI Root/MenuGoldStore/Close", "wait 10", "click UI Root/MenuGoldenCastle/ExitGoldenCastleUI", "wait 10");
    }
}
