using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LuckyDrawTests
{
    static T[] Rows<T>(Transform table) where T : Component
    {
        return table.GetComponentsInChildren<T>().Where(v => v.transform.parent == table).ToArray();
    }

    // A new role gets 100 crystals from the GM console and has its 1000 gold; it reaches
    // level 10 by made experience and enters the world again. The main screen's money tree button
    // opens the tree (10 crystals a shake); a shake pays out 5 to 20 crystals and the winner is
    // listed when the tree opens again. The add-coin button opens the golden hand with 5 uses, the
    // first free by its table: it gives 1000 gold and 10 a level, and the next use costs 10 crystals. The treasure box button opens the lottery box: its first single draw is
    // free, the next costs 10 crystals. The common frame's prayer tab opens supplication: a prayer
    // costs 1000 gold, the next 2000.
    [Fact]
    public void LuckyDrawsPayOut()
    {
        using (PlayerGame game = new PlayerGame("lucky-test-"))
        {
            string name = "Lucky";
            game.ToCity(name);
            GameRole role = game.Role(name);
            // The money tree opens at level 10, on the world's next entry (its info is asked on entering).
            game.Run("gm @makeitem 65534 100 0", "wait 2", "gm @makeitem 65530 28500 0");
            game.WaitFor(() => MyPlayerInfo.Instance().Level == 10, "level 10");
            game.EnterAgain();
            game.WaitFor(() => CityGame.InState(EGameState.City) && MyPlayerInfo.Instance().MyAssetProperty.blue_crystal == 100 && PlayerHost.Find("UI Root/MenuMainUI/GoldTreeBtn") != null, "the city with the crystals and the money tree");
            string main = "UI Root/MenuMainUI/";

            // The money tree.
            game.Run("click " + main + "GoldTreeBtn");
            GoldTreeUI tree = ComponentSingleton<GoldTreeUI>.Ins;
            GoldTreeAccessor tacc = tree.GetWinObj().GetComponentInChildren<GoldTreeAccessor>();
            game.WaitFor(() => tree.IsShow && tacc.CostLabel.text == "10", "the tree");
            Assert.True(tacc.GetButton.isEnabled);
            game.Run("click " + PlayerPath.Of(tree.GetWinObj()) + "/GetButton", "wait 30");
            uint crystals = role.Crystal;
            Assert.InRange(crystals, 95u, 110u);
            game.Run("click " + PlayerPath.Of(tree.GetWinObj()) + "/Close");
            Assert.False(tree.IsShow);
            game.Wait(1);
            game.Run("click " + main + "GoldTreeBtn");
            tacc = tree.GetWinObj().GetComponentInChildren<GoldTreeAccessor>();
            game.WaitFor(() => tacc.rightItems[0].NameLabel.text.StartsWith(name), "the winners");
            Assert.Contains((crystals - 90).ToString(), tacc.rightItems[0].GemLabel.text);
            game.Run("click " + PlayerPath.Of(tree.GetWinObj()) + "/Close");

            // The golden hand.
            game.Run("click " + main + "AddCoin");
            GoldenHandUI hand = ComponentSingleton<GoldenHandUI>.Ins;
            GoldenHandAccessor hacc = hand.GetWinObj().GetComponentInChildren<GoldenHandAccessor>();
            game.WaitFor(() => hand.IsShow && hacc.GemLabel.text == "0", "the golden hand");
            Assert.Equal(5u, GoldenHandManager.Instance.RemainTiems);
            game.Run("click " + PlayerPath.Of(hand.GetWinObj()) + "/Use");
            game.WaitFor(() => GoldenHandManager.Instance.RemainTiems == 4, "the use");
            game.Wait(5);
            Assert.Equal(2100, role.Gold);
            Assert.Equal("10", hacc.GemLabel.text);
            game.Run("click " + PlayerPath.Of(hand.GetWinObj()) + "/Close");
            Assert.False(hand.IsShow);

            // The lottery box: its prizes (the ruby at its gem level, Lv1); the single draw is free
            // at first; its prize comes into the bag and the free time starts counting; the next
            // single draw costs 10 crystals.
            game.Run("click " + main + "ValueableBoxBtn");
            LotteryBoxUI box = ComponentSingleton<LotteryBoxUI>.Ins;
            LotteryBoxAccessor bacc = box.GetWinObj().GetComponentInChildren<LotteryBoxAccessor>();
            game.WaitFor(() => box.IsShow && !bacc.OneTimeNeedIco.gameObject.activeSelf, "the lottery box");
            Assert.Contains("UI Root/MenuLotteryBoxUI/UITableGo/item1(Clone)/labels1: Lv1\n", game.Show());
            Assert.Equal("10", bacc.OneTimeNeedL.text);
            int potions = BagManager.Instance().bagCells.Where(c => c != null && c.Cfg.id == 1001).Sum(c => c.Count);
            game.Run("click " + PlayerPath.Of(box.GetWinObj()) + "/BuyOneTimeButton");
            game.WaitFor(() => bacc.OneTimeFreeTimeLabel.gameObject.activeSelf, "the free draw");
            rewardnode prize = bacc.rewardpanel.GetComponent<rewardnode>();
            Assert.True(prize.m_cells[0].gameObject.activeSelf);
            Assert.True(BagManager.Instance().bagCells.Where(c => c != null && c.Cfg.id == 1001).Sum(c => c.Count) == potions + 5
                || BagManager.Instance().gemCells.Any(c => c != null && c.Cfg.id == 1));
            Assert.Equal(crystals, role.Crystal);
            game.Wait(35);
            game.Run("click " + PlayerPath.Of(box.GetWinObj()) + "/BuyOneTimeButton");
            game.WaitFor(() => role.Crystal == crystals - 10, "the paid draw");
            game.Run("click " + PlayerPath.Of(box.GetWinObj()) + "/exitLotteryUI");
            Assert.False(box.IsShow);

            // Supplication, the common frame's prayer tab: the first prayer costs 1000 gold and
            // leaves 39 of 40; the next costs 2000.
            game.Run("click " + main + "HeroIconBtn", "wait 5", "click UI Root/MenuCommon/m_ButtonEx/Common_07");
            SupplicationUI pray = ComponentSingleton<SupplicationUI>.Ins;
            SupplicationUIAccessor pacc = pray.GetWinObj().GetComponentInChildren<SupplicationUIAccessor>();
            game.WaitFor(() => pray.IsShow && pacc.m_NeedGoldLaber.text == "1000", "supplication");
            Assert.Equal("40/40", pacc.m_supplicationCount.text);
            game.Run("click " + PlayerPath.Of(pray.GetWinObj()) + "/GoldSupplicationBtn");
            game.WaitFor(() => pacc.m_NeedGoldLaber.text == "2000", "the prayer");
            Assert.Equal("39/40", pacc.m_supplicationCount.text);
            Assert.Equal(1100, role.Gold);
        }
    }

    // A lottery prize that finds no room in the bag (40 cells, each holding a staff the GM
    // console made) comes by mail: ten draws for 90 of 100 crystals, then the main screen's mail
    // button lists a reward mail beside the welcome mail, and reading it shows the potions.
    [Fact]
    public void FullBagPrizeByMail()
    {
        using (PlayerGame game = new PlayerGame("lucky-full-test-"))
        {
            game.ToCity("Crammed");
            for (int i = 0; i < 40; i++)
                game.Run("gm @makeitem 2002 1 " + i, "wait 2");
            game.Run("gm @makeitem 65534 100 0");
            game.WaitFor(() => BagManager.Instance().bagCells.Count(c => c != null) == 40 && game.Role("Crammed").Crystal == 100, "a full bag and the crystals");
            game.Run("click UI Root/MenuMainUI/ValueableBoxBtn", "wait 30", "click UI Root/MenuLotteryBoxUI/BuyTenTimesButton");
            game.WaitFor(() => MailManager.Instance().HasNew, "the prize mail");
            game.Run("click UI Root/MenuLotteryBoxUI/exitLotteryUI", "wait 10", "click UI Root/MenuMainUI/MailBtn", "wait 30");
            string list = game.Show();
            Assert.Contains("/labels1: Welcome", list);
            string reward = list.Split('\n').First(l => l.Contains("/labels1: Reward")).Trim();
            game.Run("click " + reward.Substring(0, reward.IndexOf("/labels1")), "wait 30");
            Assert.Contains("Healing Potion[-]5", game.Show());
        }
    }
}
