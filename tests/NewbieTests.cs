using System;
using Xunit;
using static CityGame;

public class NewbieTests
{
    // From the role screen a user takes the newbie level (the simulated server runs it),
    // beats its goblins with the battle screen's attack button, takes the clearing's reward, names
    // the role on the naming screen (a name the account's other role holds is refused there) and
    // reaches the city as the new role.
    [Fact]
    public void NewbieLevelIsWonByAttacksNamedAndLeftForTheCity()
    {
        using (PlayerGame g = new PlayerGame("newbie-test-"))
        {
            g.WaitFor(() => InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
            g.Run("click UI Root/MenuLogin/EnterGame");
            g.WaitFor(() => InState(EGameState.SelectRole) && PlayerHost.Find("UI Root/MenuRole/m_NameInput") != null, "the role screen");
            g.Run("type UI Root/MenuRole/m_NameInput Taken", "click UI Root/MenuRole/CreateRoleButton");
            g.WaitFor(() => MyPlayerInfo.Instance().BasicRoleList.Count > 0, "the first role");
            g.Wait(10);
            g.Run("click UI Root/MenuRole/CreateRoleUIButton", "click UI Root/MenuRole/Archer", "click UI Root/MenuRole/NewPlayereButton");
            g.WaitFor(() => ActorManager.Instance().Monsters.Count == 2 && PlayerHost.Find("UI Root/MenuMainBattle/AttackButton") != null, "the newbie level's goblins");
            Assert.True(MComm.CommIns.UseSimServer);

            for (int i = 0; i < 60 && PlayerHost.Find("UI Root/MenuLevelClearing") == null; i++)
                g.Run("click UI Root/MenuMainBattle/AttackButton", "wait 15");
            Assert.Contains("MenuLevelClearing/m_Kills: 2", g.Show());

            g.Run("click UI Root/MenuLevelClearing/m_GetRewardBtn");
            g.WaitFor(() => PlayerHost.Find("UI Root/MenuCreateName/m_NameInput") != null, "the naming screen");
            g.Run("type UI Root/MenuCreateName/m_NameInput Taken", "click UI Root/MenuCreateName/m_CreateBtn", "wait 30");
            Assert.Contains("MenuCreateName/m_FeedbackLabel: This name is already taken.", g.Show());

            g.Run("type UI Root/MenuCreateName/m_NameInput Newbie1", "click UI Root/MenuCreateName/m_CreateBtn");
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city");
            g.Wait(30);
            Assert.Contains("MenuMainUI/m_heroNameLabel: Newbie1", g.Show());
            Assert.Null(PlayerHost.Find("UI Root/MenuCreateName"));
        }
    }
}
