using System;
using System.Linq;
using Xunit;
using static CityGame;

public class AutoFightTests
{
    // Above level 5 the battle screen's auto button turns auto fight on, and its icon
    // then offers manual play; the hero's auto-fight AI walks to level 1101's goblins and strikes
    // with no attack pressed. Tapped off, the hero stands while the king lives; tapped on again, the
    // hero beats the goblins to the clearing.
    [Fact]
    public void Level1101FoughtByTheAutoButton()
    {
        using (PlayerGame g = new PlayerGame("autofight-test-"))
        {
            g.ToCity("Auto");
            g.Run("gm LevelUp(10)", "wait 30", "click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
            g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "level 1101");
            UISprite icon = ComponentSingleton<MainBattleUI>.Ins.m_accessor.m_AutoIcon;
            Assert.Equal("quanzidong", icon.spriteName);

            g.Run("click UI Root/MenuMainBattle/AutoBattleButton");
            Assert.Equal("shoudong", icon.spriteName);
            g.WaitFor(() => ActorManager.Instance().Monsters.Values.Any(m => m.ActorData.HP < m.ActorData.MaxHP), "the hero's first blow");

            g.Run("click UI Root/MenuMainBattle/AutoBattleButton", "wait 15");
            Assert.Equal("quanzidong", icon.spriteName);
            int[] hp = ActorManager.Instance().Monsters.Values.Select(m => m.ActorData.HP).ToArray();
            g.Wait(90);
            Assert.Equal(hp, ActorManager.Instance().Monsters.Values.Select(m => m.ActorData.HP).ToArray());

            g.Run("click UI Root/MenuMainBattle/AutoBattleButton");
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuClearingDraw") != null, "the clearing", 1500);
        }
    }
}
