using System;
using System.Linq;
using Xunit;
using static CityGame;

public class CrystalLandTests
{
    // The crystal land: the main screen's entrance opens the land's screen with the role's
    // gathers left; its enter button loads the land's level under the crystal land policy with the
    // server's crystals, on line 1 in union mode; the battle screen's peace button switches the
    // mode through the server; the user's attacks beat the land's monsters, and the battle
    // screen's exit, confirmed, leads back to the city (the land has no result screen).
    [Fact]
    public void LandFromTheMainScreenFoughtAndLeft()
    {
        using (PlayerGame g = new PlayerGame("crystal-test-"))
        {
            g.ToCity("Miner");
            g.Run("click UI Root/MenuMainUI/m_HyPerlinkEntrance/buttons0", "wait 10");
            Assert.Contains("UI Root/MenuCrystalLand/m_lblLeftTimes: Gathers left: 5", g.Show());
            g.Run("click UI Root/MenuCrystalLand/m_EnterBtn");
            g.WaitFor(() => InState(EGameState.Play) && ActorManager.Instance().Monsters.Count == 2 && GatherableItem.ms_dictGatherableItems.Count == 3, "the land with its crystals", 3000);
            Assert.IsType<GamePolicyCrystalLand>(GameStatePlay.Instance().GamePolicy);
            g.WaitFor(() => g.Show().Contains("CrystalLandInBattle(Clone)/currentModeLabel: Guild mode"), "the union mode");
            Assert.Equal(1, MyPlayerInfo.Instance().Line);

            g.Run("click UI Root/MenuMainBattle/PeaceMode");
            g.WaitFor(() => MyPlayerInfo.Instance().PVPMode == ECrystalGatherMode.ECGM_PEACE, "the server's peace mode");
            Assert.Contains("CrystalLandInBattle(Clone)/currentModeLabel: Peace mode", g.Show());

            TowerClimbTests.AttackUntil(g, () => ActorManager.Instance().Monsters.Values.All(m => !m.IsAlive), "land's monsters beaten");
            g.Run("click UI Root/MenuMainBattle/ExitBattleButton", "wait 10", "click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => InState(EGameState.City) && PlayerHost.Find("UI Root/MenuLoading") == null, "the city", 3000);
        }
    }
}
