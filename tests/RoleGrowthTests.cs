using System;
using System.Linq;
using Xunit;

public class RoleGrowthTests
{
    // A new role, from the login in the Player: the world map shows its action points; level
    // 1101 is entered for its 5 points and cleared, and the level's experience raises the role to
    // level 2. The GM console's @makeitem puts a sword into the bag, and the quick-equip panel's
    // button wears it. The day's sign-in puts its 5 healing potions into the bag.
    [Fact]
    public void ANewRolePlaysLevelsMakesItemsAndSignsIn()
    {
        using (PlayerGame game = new PlayerGame("growth-test-"))
        {
            game.ToCity("Grower");
            GameRole role = game.Role("Grower");
            game.Run("click UI Root/MenuMainUI/MapButton", "wait 60");
            Assert.Contains("UI Root/MenuBigWorld/m_actionPointLabel: 100/100", game.Show());
            ClearLevel1101(game, true);
            Assert.Contains("UI Root/MenuMainUI/m_heroLevelLabel: 2", game.Show());
            Assert.Contains("m_ExpLabel: EXP 0[FFFF00]/400[-]", game.Show());
            Assert.Equal(2, role.Level);
            Assert.Equal(95u, role.ActionPoints);

            game.Run("gm @makeitem 2001 1 0");
            game.WaitFor(() => BagManager.Instance().bagCells.Any(c => c != null && c.Cfg.id == 2001), "the sword");
            Assert.Contains("MenuRapidEquip/m_lblName: [00FF00]Short Sword[-]", game.Show());
            game.Run("click UI Root/MenuMainUI/m_rapidEquipRoot/MenuRapidEquip/BtnEquip", "wait 5", "click UI Root/MenuMSGBox/m_OkBtn");
            game.WaitFor(() => BagManager.Instance().equipCells[0] != null, "the sword worn");
            Assert.Equal(2001u, BagManager.Instance().equipCells[0].Cfg.id);
            Assert.DoesNotContain(BagManager.Instance().bagCells, c => c != null && c.Cfg.id == 2001);
            Assert.Equal(2001, role.Bags[(int)BagType.EquipBlob][0].itemType);

            int potions = BagManager.Instance().getItemTotalNum(1001);
            game.Run("click UI Root/MenuMainUI/SignSysBtn", "wait 30", "click UI Root/MenuSignSys/Sign");
            game.WaitFor(() => BagManager.Instance().getItemTotalNum(1001) == potions + 5 && game.Show().Contains("UI Root/MenuSignSys/titile: Days signed in this month: 1"), "the sign-in's potions");
        }
    }

    /// <summary>From the city: the world map's level 1101 is entered, its monsters killed by the GM
    /// console, two cards drawn on the clearing screen and its background tapped, back to the city.</summary>
    public static void ClearLevel1101(PlayerGame game, bool mapOpen = false)
    {
        if (!mapOpen)
            game.Run("click UI Root/MenuMainUI/MapButton", "wait 30");
        game.Run("click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
        game.WaitFor(() => CityGame.InState(EGameState.Play) && ActorManager.Instance().Monsters.Count > 0, "level 1101");
        for (int i = 0; i < 10 && !ComponentSingleton<ClearingDrawUI>.Ins.IsShow; i++)
            game.Run("wait 60", "gm KillAll", "wait 60");
        game.WaitFor(() => ComponentSingleton<ClearingDrawUI>.Ins.IsShow && ComponentSingleton<ClearingDrawUI>.Ins.m_accessor.m_rewards_exp_label.text == "100", "the clearing");
        game.Run("wait 150", "click UI Root/MenuClearingDraw/m_drawCards0", "click UI Root/MenuClearingDraw/m_drawCards1", "click UI Root/MenuClearingDraw/m_drawCards2", "click UI Root/MenuClearingDraw/m_drawCards3", "wait 60", "click UI Root/MenuClearingDraw");
        game.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null, "the city");
        game.Wait(30);
    }

    // Experience past several levels raises the role level by level, keeping what is left over
    // (1450: 100 to level 2, 400 to 3, 900 to 4, 50 left); the experience table's last level (60)
    // takes no more. The client still hears the server after the 56 levels: a gold grant shows.
    [Fact]
    public void ExperienceRaisesLevelByLevelUpToTheTablesLast()
    {
        using (PlayerGame game = new PlayerGame("growth-test-"))
        {
            game.ToCity("Climber");
            GameRole role = game.Role("Climber");
            game.Run("gm @makeitem 65530 1450 0");
            game.WaitFor(() => MyPlayerInfo.Instance().Level == 4 && MyPlayerInfo.Instance().Exp == 50, "level 4");
            string shown = game.Show();
            Assert.Contains("UI Root/MenuMainUI/m_heroLevelLabel: 4", shown);
            Assert.Contains("m_ExpLabel: EXP 50[FFFF00]/1600[-]", shown);
            Assert.Equal(4, role.Level);

            game.Run("gm @makeitem 65530 8000000 0");
            game.WaitFor(() => MyPlayerInfo.Instance().Level == 60, "level 60");
            game.Wait(10);
            Assert.Contains("UI Root/MenuMainUI/m_heroLevelLabel: 60", game.Show());
            Assert.Equal(60, role.Level);
            Assert.Equal(0u, role.Exp);

            game.Run("gm @makeitem 65535 1000 0");
            game.WaitFor(() => game.Show().Contains("UI Root/MenuMainUI/m_cionLabel: 2K\n"), "the gold");
            Assert.Contains("UI Root/MenuMainUI/m_heroLevelLabel: 60", game.Show());
        }
    }

    // The EXP bar follows a grant that comes after a level-up: 30, then 100 takes level 2 with 30
    // left (the level-up refreshes the bar without its effect while the first gain's tween waits),
    // then 100 more fills the bar to 130/400.
    [Fact]
    public void ExpBarMovesOnAfterALevelUp()
    {
        using (PlayerGame game = new PlayerGame("growth-test-"))
        {
            game.ToCity("Filler");
            game.Run("gm @makeitem 65530 30 0");
            game.WaitFor(() => MyPlayerInfo.Instance().Exp == 30, "30 experience");
            game.Run("gm @makeitem 65530 100 0");
            game.WaitFor(() => MyPlayerInfo.Instance().Level == 2 && MyPlayerInfo.Instance().Exp == 30, "level 2");
            game.Wait(30);
            game.Run("gm @makeitem 65530 100 0");
            game.WaitFor(() => MyPlayerInfo.Instance().Exp == 130, "130 experience");
            game.Wait(30);
            UISlider bar = PlayerHost.Find("UI Root/MenuMainUI/m_refreshExpCtrl/m_ExpProgress").GetComponent<UISlider>();
            Assert.Equal(0.325f, bar.value, 3);
        }
    }
}

/// <summary>The Player's path of an object on screen (as `show` prints it), for the tests' clicks on
/// what a screen lists.</summary>
public static class PlayerPath
{
    public static string Of(UnityEngine.GameObject go) { return PlayerHost.PathOf(go.transform, go.transform.root); }
}
