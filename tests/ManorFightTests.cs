using Xunit;

public class ManorFightTests
{
    // The manor fight: without a union the main screen's manor fight button (from level
    // 40, by the GM console) opens the union screen with a refusal (1002039); the role founds a
    // union there, and the union screen's manor page lists the union fight table's fight, whose
    // entry leaves the union screen and loads the fight's level under the union fight policy.
    [Fact]
    public void EnterTheManorFight()
    {
        using (PlayerGame g = new PlayerGame("manor-test-"))
        {
            g.ToCity("Warden");
            // The main screen shows the button once it is opened again at the new level.
            g.Run("gm LevelUp(40)", "wait 30", "click UI Root/MenuMainUI/UnionBtn", "wait 30", "click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 10",
                "click UI Root/MenuMainUI/UnionManorFightBtn/UnionManorFightBtn", "wait 10");
            string screen = g.Show();
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Join a guild first.", screen);
            Assert.Contains("screen UI Root/MenuUnion", screen);
            g.Run("click UI Root/MenuMSGBox/m_OkBtn",
                "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Wardens", "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 30",
                "click UI Root/MenuUnion/m_MainPage/m_InfoPage/ManorBtn", "wait 10");
            Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_ManorPage/m_fightEX/m_itemPrototype/labels0: Hold the manor.", g.Show());
            g.Run("click UI Root/MenuUnion/m_SecondPage/m_ManorPage/m_fightEX/m_itemPrototype/buttons0");
            g.WaitFor(() => CityGame.InState(EGameState.Play) && ActorManager.Instance().LocalPlayer != null, "the manor fight");
            Assert.IsType<GamePolicyUnionFight>(GameStatePlay.Instance().GamePolicy);
            Assert.Equal(ELevelType.UnionFight, GameInfo.Instance().LevelType);
            Assert.DoesNotContain("screen UI Root/MenuUnion", g.Show());
        }
    }
}
