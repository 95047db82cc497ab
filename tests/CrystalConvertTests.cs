using System;
using Xunit;

public class CrystalConvertTests
{
    const string Convert = "UI Root/MenuCrystalConvert";

    // The main screen's red crystal button opens the exchange with the server's offer (10 blue
    // crystals for 10 red); its exchange button pays 10 of the 15 blue crystals the GM console gave
    // and the main screen shows both counts. With 5 left the next tap sends nothing: it offers the
    // top-up, whose button leaves the exchange for the pay screen.
    [Fact]
    public void ConvertsBlueToRedFromTheMainScreen()
    {
        using (PlayerGame g = new PlayerGame("crystal-"))
        {
            string name = "Conv" + Guid.NewGuid().ToString("N").Substring(0, 6);
            g.ToCity(name);
            g.Run("gm @makeitem 65534 15 0");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuMainUI/m_blueCrystalLabel: 15\n"), "the crystals");

            g.Run("click UI Root/MenuMainUI/AddRedCrystal");
            g.WaitFor(() => g.Show().Contains(Convert + "/m_costLabel: 10\n"), "the offer");
            Assert.Contains(Convert + "/m_getLabel: 10\n", g.Show());

            g.Run("click " + Convert + "/ConvertBtn");
            g.WaitFor(() => g.Show().Contains(Convert + "/m_resultLabel: +10\n"), "the exchange");
            string s = g.Show();
            Assert.Contains("UI Root/MenuMainUI/m_redCrystalLabel: 10\n", s);
            Assert.Contains("UI Root/MenuMainUI/m_blueCrystalLabel: 5\n", s);
            Assert.Equal(5u, g.Role(name).Crystal);
            Assert.Equal(10u, g.Role(name).RedCrystal);

            g.Run("click " + Convert + "/ConvertBtn", "wait 30");
            Assert.Contains("UI Root/MenuHintBoxEx/m_msgLabel: Not enough crystals. Go and recharge?", g.Show());
            Assert.Equal(10u, g.Role(name).RedCrystal);
            g.Run("click UI Root/MenuHintBoxEx/m_OkButton", "wait 30");
            s = g.Show();
            Assert.Contains("screen UI Root/MenuGamePayUI", s);
            Assert.DoesNotContain("screen " + Convert, s);
        }
    }
}
