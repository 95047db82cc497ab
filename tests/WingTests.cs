using System;
using UnityEngine;
using Xunit;

public class WingTests
{
    const string Bag = "UI Root/MenuBag/";
    const string Wing = Bag + "m_wing_root/WingMenu(Clone)/";
    const string Super = "UI Root/MenuSuperWing/";

    static string Label(string path)
    {
        GameObject go = PlayerHost.Find(path);
        return go != null ? go.GetComponent<UILabel>().text : null;
    }

    // The bag's fashion button opens the super wing screen even before a wing is active;
    // with 20 wing feathers and a super wing made by the GM console, the bag's wing button shows
    // the first wing with the feathers it takes, its activate button spends 10 on it, and the
    // super wing screen lists the super wing, whose wear button puts it on.
    [Fact]
    public void WingIsActivatedAndSuperWingIsWorn()
    {
        using (PlayerGame g = new PlayerGame("wing-test-"))
        {
            g.ToCity("Wing" + Guid.NewGuid().ToString("N").Substring(0, 4));
            g.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 30", "click " + Bag + "DressButton");
            g.WaitFor(() => PlayerHost.Find(Super + "m_TitleLabel") != null, "the super wing screen");
            Assert.Empty(ComponentSingleton<SuperWingUI>.Ins.wingdatelist);
            // Its mall's wings with 0 crystals: the server refuses for want of crystals.
            g.Run("click " + Super + "m_mallTogglebtn", "wait 30", "click " + Super + "m_itemMallPrototype/m_itemSliderEx/m_itemPrototype/m_itemPrototype/m_tranInfo", "wait 30", "click UI Root/MenuUnionBuyItem/m_OkBtn");
            g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: Not enough crystals. Go and recharge?\n"), "the refused purchase");
            g.Run("click " + Super + "ExitButton", "wait 10");
            Assert.Null(PlayerHost.Find(Super));

            g.Run("gm @makeitem 12008 20 0", "wait 5", "gm @makeitem 6001 1 1");
            g.WaitFor(() => BagManager.Instance().getItemTotalNum(6001) == 1 && BagManager.Instance().getItemTotalNum(12008) == 20, "the made items");
            g.Run("click " + Bag + "WingBtn", "wait 30");
            Assert.Contains("20/10", Label(Wing + "m_wing_activeRoot/m_wing_ownlabel"));
            Assert.Equal("Feather WingsLv1", Label(Wing + "m_wing_name"));

            g.Run("click " + Bag + "ActiveWingBtn");
            g.WaitFor(() => MyPlayerInfo.Instance().wingData.refWingData.isActivate && BagManager.Instance().getItemTotalNum(12008) == 10, "the active wing");
            Assert.Equal(1, MyPlayerInfo.Instance().wingData.cfg.level);
            // The page stays after the activation (its count-down row hides alone) and upgrades.
            g.Run("click " + Bag + "WingBtn", "wait 30", "click " + Wing + "m_wing_upgradeBtn", "wait 30");
            Assert.Equal("9 more blessing to the next level", Label(Wing + "m_upgrade_explain"));
            // The activation view's feather count is moved out of the page with its view.
            WingAccessor page = PlayerHost.Find(Wing.TrimEnd('/')).GetComponent<WingAccessor>();
            Assert.Equal(2000f, page.transform.InverseTransformPoint(page.m_wing_ownlabel.transform.position).x, 1);
            // The full blessing turns the button to the upgrade, with its effect.
            for (int i = 0; i < 9; i++)
                g.Run("click " + Wing + "m_wing_upgradeBtn", "wait 15");
            Assert.NotNull(PlayerHost.Find(Wing + "UpBtnVfxRoot"));

            g.Run("click " + Bag + "DressButton");
            g.WaitFor(() => Label(Super + "m_TitleLabel") == "Flame Wings", "the super wing listed");
            g.Run("click " + Super + "m_WingInfoVisitor/buttons0");
            g.WaitFor(() => MyPlayerInfo.Instance().SuperWingID == 6001, "the super wing worn");
            g.Wait(10);
            Assert.Equal(GUIHelper.ParseStringTable(1050969), Label(Super + "m_WingInfoVisitor/labels2"));

            // The worn super wing's attack bonus stays after a new login.
            g.Run("click " + Super + "ExitButton", "wait 10", "click " + Bag + "AttributeBtn", "wait 10");
            string attack = Label("UI Root/MenuRoleAttributes/m_attributes3");
            g.Run("click UI Root/MenuRoleAttributes/CloseBtn", "wait 5", "click UI Root/MenuCommon/BackIconBtn", "wait 30");
            g.EnterAgain();
            g.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null, "the city");
            g.Run("click UI Root/MenuMainUI/HeroIconBtn", "wait 30", "click " + Bag + "AttributeBtn", "wait 10");
            Assert.Equal(attack, Label("UI Root/MenuRoleAttributes/m_attributes3"));
        }
    }
}
