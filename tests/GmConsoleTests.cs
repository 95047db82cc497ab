using Xunit;

public class GmConsoleTests
{
    // From the Player's start to the login screen, ten taps on its hidden GM opener
    // (LoginUI.opengmOnClick) turn the console on; a command typed into it (Cheat.OnGUI ->
    // CheckCode) then runs its branch, here a message box. In level 1101, "KillMonster(101)"
    // kills the goblin as a plain hit, with no exception.
    [Fact]
    public void TypedCommandRunsOnceTheLoginScreenOpenedTheConsole()
    {
        using (PlayerGame g = new PlayerGame("gm-tests-"))
        {
            try
            {
                g.WaitFor(() => PlayerHost.Find("UI Root/MenuLogin") != null, "the login screen");
                g.Run("gm CreateMsgBox", "wait 2");
                Assert.DoesNotContain("screen UI Root/MenuMSGBox", g.Show());

                for (int i = 0; i < 10; i++)
                    g.Run("click UI Root/MenuLogin/opengm");
                g.Run("gm CreateMsgBox", "wait 2");
                Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Hello world", g.Show());

                g.Run("click UI Root/MenuMSGBox/m_OkBtn");
                g.ToCity("Gamer");
                g.Run("click UI Root/MenuMainUI/MapButton", "wait 30", "click UI Root/MenuBigWorld/m_MapTableEx/1/m_LevelRoot/Level_1101", "wait 10", "click UI Root/MenuBigWorld/QuickEnterBtn");
                g.WaitFor(() => CityGame.InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "level 1101");
                Monster goblin = ActorManager.Instance().GetMonster(101);
                g.Run("gm KillMonster(101)");
                g.WaitFor(() => !goblin.IsAlive, "the goblin's death");
                Assert.Null(UnityEngine.EngineLoop.LastException);
            }
            finally
            {
                Defines.CHEAT_SHOW = false;
            }
        }
    }
}
