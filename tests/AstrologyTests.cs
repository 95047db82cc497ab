using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class AstrologyTests
{
    const string Star = "UI Root/MenuAstrology";

    // In the city, the hero icon's frame and its astrology button show the star tower's
    // first floor from the server, its odds by quality name; its draw button draws a star on the
    // tower (paid with the role's 1000 gold), its pick button puts the star into the cache, a tap on
    // the cached star moves it into the star bag, dragging it onto the first sign wears it, adding
    // its attack to the role, and dragging it back takes it off; the star's info names both its
    // attributes; a pick with no star waiting leaves wearing open; the locked second slot (level 20)
    // is bought for 95 crystals; its upgrade without fragments shows where to get them; of four more
    // draws, a star of another sign is worn on the bought slot; the bag tidied up, its lower-quality
    // stars decompose into their fragments.
    [Fact]
    public void StarTowerDrawPickWearAndTakeOff()
    {
        using (PlayerGame g = new PlayerGame("astrology-test-"))
        {
            g.ToCity("Star");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 30", "click UI Root/MenuCommon/m_ButtonEx/Common_03");
            g.WaitFor(() => g.Show().Contains(Star + "/m_towerCostLabel: 1000"), "the star tower");
            Assert.Contains(Star + "/m_probabilityLabel: [00FF00]Common[-][00FF00]60%[-]\n[0098F9]Fine[-][0098F9]30%[-]\n[916BFF]Rare[-][916BFF]10%[-]", g.Show());

            g.Run("click " + Star + "/AstrologyBtn", "wait 30", "click " + Star + "/GetChipBtn");
            g.WaitFor(() => g.Show().Contains(Star + "/m_towerStarEX/CacheStar_00/labels1: Lv1"), "the cached star");
            string cached = g.Show();
            string star = Regex.Match(cached, "CacheStar_00/labels0: (.*)\n").Groups[1].Value;
            Assert.Matches(@"^\[[0-9A-F]{6}\][A-Z][a-z]+\[-\]$", star);
            Assert.Contains("UI Root/MenuCommon/m_coinLabel: 0", cached);
            g.Run("click " + Star + "/GetChipBtn", "wait 30");

            g.Run("click " + Star + "/m_towerStarEX/CacheStar_00", "wait 30", "click " + Star + "/MyAstrologyBtn");
            g.WaitFor(() => g.Show().Contains(Star + "/m_chirtBagEX/BagStar_00/m_name: " + star), "the star in the bag");
            Assert.DoesNotContain("CacheStar_00", g.Show());

            float attack = MyPlayerInfo.Instance().Property.getProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, E_PROPERTY.ATK);
            g.Run("drag " + Star + "/m_chirtBagEX/BagStar_00 " + Star + "/m_chirt/Chirt0");
            g.WaitFor(() => g.Show().Contains(Star + "/m_chirt/Chirt0/m_name: " + star) && !g.Show().Contains("BagStar_00/m_name"), "the worn star");
            g.WaitFor(() => MyPlayerInfo.Instance().Property.getProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, E_PROPERTY.ATK) > attack, "the star's attack");

            g.Run("drag " + Star + "/m_chirt/Chirt0 " + Star + "/m_chirtBagEX/BagStar_00");
            g.WaitFor(() => g.Show().Contains(Star + "/m_chirtBagEX/BagStar_00/m_name: " + star) && !g.Show().Contains("Chirt0/m_name"), "the star back in the bag");
            g.WaitFor(() => MyPlayerInfo.Instance().Property.getProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, E_PROPERTY.ATK) == attack, "the attack without the star");

            g.Run("gm @makeitem 65534 95 0");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuCommon/m_blueCrystalLabel: 95\n"), "the crystals");
            g.Run("click " + Star + "/m_chirt/Chirt1", "wait 10");
            Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: Open this star slot for 95 crystals?\n", g.Show());
            g.Run("click UI Root/MenuMSGBox/m_OkBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuCommon/m_blueCrystalLabel: 0\n") && !g.Show().Contains("Chirt1/m_level: Lv 20 (locked)"), "the slot bought");

            // Its upgrade without fragments: the box tells where to get them.
            g.Run("click " + Star + "/m_chirtBagEX/BagStar_00", "wait 10");
            Assert.Matches(Regex.Escape(Star + "/m_info_name: " + star.Replace("[-]", "Lv1[-]")) + @" \[FFECB4\]\+\d+\[-\]\[FFC766\]Attack \[FFECB4\]\+\d+\[-\]\[FFC766\]Defence\n", g.Show());
            g.Run("click " + Star + "/UpgradeBtn", "wait 10");
            Assert.Contains("UI Root/MenuHyperlinkBox/m_lblTopTitle: How to get\n", g.Show());

            // Worn again on the first sign; four more draws into the bag; one of another sign on the second.
            g.Run("click UI Root/MenuHyperlinkBox/CancelBtn", "wait 10", "drag " + Star + "/m_chirtBagEX/BagStar_00 " + Star + "/m_chirt/Chirt0", "wait 30");
            g.Run("gm @makeitem 65535 4000 0", "wait 60", "click " + Star + "/StarTowerBtn", "wait 30");
            for (int i = 0; i < 4; i++)
            {
                g.Run("click " + Star + "/AstrologyBtn", "wait 30", "click " + Star + "/GetChipBtn", "wait 30", "click " + Star + "/m_towerStarEX/CacheStar_00", "wait 30");
            }
            g.Run("click " + Star + "/MyAstrologyBtn");
            g.WaitFor(() => Regex.Matches(g.Show(), "BagStar_\\d+/m_name: ").Count == 4, "four stars in the bag");
            string sign = Regex.Replace(star, @"\[[^\]]*\]", "");
            Match other = Regex.Matches(g.Show(), "(BagStar_\\d+)/m_name: (.*)\n").FirstOrDefault(m => Regex.Replace(m.Groups[2].Value, @"\[[^\]]*\]", "") != sign);
            Assert.True(other != null, "a star of another sign than " + sign);
            attack = MyPlayerInfo.Instance().Property.getProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, E_PROPERTY.ATK);
            g.Run("drag " + Star + "/m_chirtBagEX/" + other.Groups[1].Value + " " + Star + "/m_chirt/Chirt1");
            g.WaitFor(() => g.Show().Contains(Star + "/m_chirt/Chirt1/m_name: " + other.Groups[2].Value + "\n") && g.Show().Contains(Star + "/m_chirt/Chirt0/m_name: " + star + "\n")
                && MyPlayerInfo.Instance().Property.getProperty(E_PROPERTY_ITEM_TYPE.ASTROLOGY, E_PROPERTY.ATK) > attack, "two signs worn");

            // The bag tidied up, its Common (5) and Fine (10) stars decompose together into their fragments.
            int fragments = Regex.Matches(g.Show(), @"BagStar_\d+/m_name: \[(00FF00|0098F9)\]").Sum(m => m.Groups[1].Value == "00FF00" ? 5 : 10);
            g.Run("click " + Star + "/CleanUpBtn", "click " + Star + "/BatchDecomponseBtn");
            g.WaitFor(() => g.Show().Contains(Star + "/m_ownChipCount: " + fragments + "\n"), "the fragments");
        }
    }
}
