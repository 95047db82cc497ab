using Xunit;

public class GmConsoleTests
{
    // Job 37: from the Player's start to the login screen, ten taps on its hidden GM opener
    // (LoginUI.opengmOnClick) turn the console on; a command typed into it (Cheat.OnGUI ->
    // CheckCode) then runs its branch, here a message box.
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
            }
            finally
            {
                Defines.CHEAT_SHOW = false;
            }
        }
    }
}
