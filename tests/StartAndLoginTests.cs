// Boot, resource update, login and roles, from the program's start: a user's run of the Player
// (PlayerGame) with the server stand-ins in this process. The engine and the game keep static
// state (singletons), so these four are stages of one shared run (StartAndLoginRun): each test
// brings the run to its stage and checks what the stage left behind.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// An xUnit class fixture: one instance is shared by every test in StartAndLoginTests and disposed
/// after them, so the game and the stages reached persist. Reach runs only the stages not yet done,
/// in order, so the tests can run in any order and each stage runs once.
/// </summary>
public sealed class StartAndLoginRun : IDisposable
{
    /// <summary>
    /// Scene paths of the login and role screens, prefixed to child names in commands and lookups.
    /// </summary>
    const string Login = "UI Root/MenuLogin";
    const string Role = "UI Root/MenuRole";

    readonly PlayerGame m_game = new PlayerGame("game-tests-");
    /// <summary>
    /// The number of completed stages: Reach(n) runs stages m_stage..n-1, so Reach(2) after
    /// Reach(1) runs only stage 1.
    /// </summary>
    int m_stage;

    // What each stage saw.
    public string LoginScreen, RoleScreen, RefusedName, Created, RoleList;
    public ServerListItemConfig[] ServerList;
    public int TablesVersion;
    public float LoadingBarMax;
    public GameAccount Account;
    public string[] RolesAfterCreate, RolesAfterDelete;
    public int RoleRowsAfterCreate;
    public ulong SelectedRole;
    public EGameState StateAfterSelect;
    public int LevelAfterSelect;
    public string CityScreen;

    public ServerStub Server { get { return m_game.Server; } }

    public void Dispose() { m_game.Dispose(); }

    /// <summary>The open screens and their labels, as the Player's show prints them.</summary>
    public string Show() { return m_game.Show(); }

    public void Do(string command) { m_game.Run(command); }

    void WaitFor(Func<bool> cond, int max, string what) { m_game.WaitFor(cond, what, max); }

    public void Reach(int stage)
    {
        for (; m_stage < stage; m_stage++)
        {
            switch (m_stage)
            {
                case 0: // boot, version and tables, loading bar, login screen
                    // The condition is polled repeatedly, so it records the slider's highest value
                    // while the loading screen exists; the test expects 1, a full bar.
                    WaitFor(() =>
                    {
                        GameObject bar = PlayerHost.Find("UI Root/MenuLoading/m_londingSlider");
                        if (bar != null)
                            LoadingBarMax = Math.Max(LoadingBarMax, bar.GetComponent<UISlider>().value);
                        // Requires the server field as well as the Login state, so the login
                        // screen has been built.
                        return CityGame.InState(EGameState.Login) && PlayerHost.Find(Login + "/inputUI_currServer") != null;
                    }, 900, "the login screen");
                    m_game.Wait(1);
                    LoginScreen = Show();
                    ServerList = AssetBundleDownloader.Instance().serverConfigList;
                    // The tables version is read from PlayerPrefs under the name of the enum
                    // value.
                    TablesVersion = PlayerPrefs.GetInt(E_LOCAL_DATA.ver.ToString());
                    break;
                case 1: // resource update: nothing more to do, stage 0 read it all
                    break;
                case 2: // log in: the TW sign-in, connect, handshake, account, role list
                    Do("click " + Login + "/EnterGame");
                    WaitFor(() => CityGame.InState(EGameState.SelectRole) && PlayerHost.Find(Role + "/m_NameInput") != null, 900, "the role screen");
                    // The role screen can appear while the loading screen is still open; waiting
                    // until it is gone keeps it out of RoleScreen, as the test asserts.
                    WaitFor(() => !Show().Contains("screen UI Root/MenuLoading"), 900, "the loading screen gone");
                    RoleScreen = Show();
                    // World.Lock guards the server's world; Single fails the stage unless exactly
                    // one account exists.
                    lock (Server.Game.World.Lock)
                        Account = Server.Game.World.Accounts.Values.Single();
                    break;
                case 3: // roles: a refused name, a name too long, create, delete, create, select, enter the city
                    Do("type " + Role + "/m_NameInput admin1");
                    Do("click " + Role + "/CreateRoleButton");
                    // A fixed wait, since a refused name leaves no role count to wait for; the
                    // test expects the refusal message in RefusedName.
                    Wait(15);
                    RefusedName = Show();
                    // 15 characters, over the name rule's 14: the server refuses it, no role.
                    Do("type " + Role + "/m_NameInput Abcdefghijklmno");
                    Do("click " + Role + "/CreateRoleButton");
                    CreateRole("Hero");
                    Created = Show();
                    CreateRole("Doomed");
                    RolesAfterCreate = Roles();
                    // Counts inactive rows too; the test expects 5 rows with two roles.
                    RoleRowsAfterCreate = PlayerHost.Find(Role + "/RoleSelectItemParent").GetComponentsInChildren<RoleSelectItem>(true).Length;
                    // The tests check only that one of the two roles remains, not which one.
                    Do("click " + Role + "/DeleteRoleButton"); // the selected one
                    // Three confirmations, each clicked after 3 frames.
                    for (int i = 0; i < 3; i++)
                    {
                        Wait(3);
                        Do("click UI Root/MenuMSGBox/m_OkBtn");
                    }
                    // Waits until the server's roles and the client's list agree on one role.
                    WaitFor(() => Roles().Length == 1 && MyPlayerInfo.Instance().BasicRoleList.Count == 1, 300, "the deletion");
                    RolesAfterDelete = Roles();
                    // Back to the login, which signs in again by itself (the SDK holds its token):
                    // the role list now holds the one left.
                    Do("click " + Role + "/BackLoginButton");
                    WaitFor(() => CityGame.InState(EGameState.Login), 300, "the login screen again");
                    WaitFor(() => CityGame.InState(EGameState.SelectRole) && PlayerHost.Find(Role + "/m_NameInput") != null, 900, "the role list");
                    Wait(5);
                    RoleList = Show();
                    Do("click " + Role + "/GameStartButton");
                    WaitFor(() => CityGame.InState(EGameState.City), 900, "the city");
                    SelectedRole = MyPlayerInfo.Instance().RoleID;
                    StateAfterSelect = GameDirector.Instance().CurGameState.GetGameState();
                    LevelAfterSelect = GameInfo.Instance().LevelID;
                    WaitFor(() => PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, 300, "the main screen");
                    CityScreen = Show();
                    break;
            }
        }
    }

    void Wait(int frames) { m_game.Wait(frames); }

    void CreateRole(string name)
    {
        int before = Roles().Length;
        Do("type " + Role + "/m_NameInput " + name);
        Do("click " + Role + "/CreateRoleButton");
        // The role counts as created only once both the server's record and the client's list have
        // grown by exactly one.
        WaitFor(() => Roles().Length == before + 1 && MyPlayerInfo.Instance().BasicRoleList.Count == before + 1, 300, "role " + name);
        Wait(2);
    }

    string[] Roles()
    {
        // Gathers role names across all accounts under the world's lock, since WaitFor conditions
        // call it repeatedly.
        lock (Server.Game.World.Lock)
            return Server.Game.World.Accounts.Values.SelectMany(a => a.Roles).Select(r => r.Name).ToArray();
    }
}

public class StartAndLoginTests : IClassFixture<StartAndLoginRun>
{
    readonly StartAndLoginRun m_run;

    public StartAndLoginTests(StartAndLoginRun run) { m_run = run; }

    [Fact]
    public void StartOpensTheLoginScreenWithTheServerList()
    {
        // Runs stage 0 only, the first time.
        m_run.Reach(1);
        Assert.Equal(1f, m_run.LoadingBarMax);
        Assert.DoesNotContain("screen UI Root/MenuLoading", m_run.LoginScreen);
        Assert.Contains("screen UI Root/MenuLogin", m_run.LoginScreen);
        Assert.Contains("UI Root/MenuLogin/inputUI_currServer: Local", m_run.LoginScreen);
        Assert.Contains("UI Root/MenuLogin/serverRangeLabel: Servers 1-10", m_run.LoginScreen);
    }

    [Fact]
    public void ResourceUpdateReadsVersionServerListAndTables()
    {
        m_run.Reach(2);
        Assert.Equal(1013119, m_run.TablesVersion);
        Assert.Contains("UI Root/MenuLogin/verLabel: ver:1013119", m_run.LoginScreen);
        ServerListItemConfig local = Assert.Single(m_run.ServerList);
        Assert.Equal("127.0.0.1", local.ip);
        // The server list holds a single entry pointing at the stub's game port.
        Assert.Equal(m_run.Server.GamePort, local.port);
    }

    [Fact]
    public void LogInShowsTheRoleScreen()
    {
        m_run.Reach(3);
        Assert.NotNull(m_run.Account);
        Assert.Contains("screen UI Root/MenuRole", m_run.RoleScreen);
        Assert.DoesNotContain("screen UI Root/MenuLogin", m_run.RoleScreen);
        Assert.DoesNotContain("screen UI Root/MenuLoading", m_run.RoleScreen);
    }

    [Fact]
    public void RolesCreateRefuseDeleteSelectAndEnterTheCity()
    {
        // Runs stage 3 if no earlier test has; the last two tests share its results.
        m_run.Reach(4);
        Assert.Contains("m_warnLabel: That name is not allowed.", m_run.RefusedName);
        Assert.Contains("UI Root/MenuHintBox/m_MSGLabel: The role has been created.", m_run.Created);
        Assert.Equal(new[] { "Hero", "Doomed" }, m_run.RolesAfterCreate);
        string left = Assert.Single(m_run.RolesAfterDelete);
        Assert.Contains(left, m_run.RolesAfterCreate);
        Assert.Contains("roleNamelLabel: " + left, m_run.RoleList);
        Assert.DoesNotContain("screen UI Root/MenuLoading", m_run.RoleList);
        Assert.Equal(m_run.Account.Roles.Single().ID, m_run.SelectedRole);
        Assert.Equal(EGameState.City, m_run.StateAfterSelect);
        Assert.Equal(1000, m_run.LevelAfterSelect);
        Assert.Contains("UI Root/MenuMainUI/m_heroNameLabel: " + left, m_run.CityScreen);
        Assert.Contains("UI Root/MenuMainUI/m_AcitonPointLabel: 100/100", m_run.CityScreen);
        Assert.NotNull(ActorManager.Instance().LocalPlayer);
    }

    [Fact]
    public void CreatedRolesFillTheEmptyRowsOfTheFive()
    {
        m_run.Reach(4);
        Assert.Equal(5, m_run.RoleRowsAfterCreate);
    }
}
