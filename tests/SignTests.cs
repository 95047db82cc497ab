using System;
using UnityEngine;
using Xunit;

public class SignTests
{
    // A new role of the Player's login, in the city: the main screen's sign-in button opens
    // the sign-in screen with the server's state; its sign button takes today's gift (the table's
    // first row: 5 healing potions, into the bag) and the screen marks the day; its close button
    // closes it. The total-login button opens the calendar with the day to take, its button takes
    // it (a healing potion and 1000 gold) and the next day shows. The online reward is claimed (2
    // healing potions and 500 gold) and the next stage shows.
    [Fact]
    public void SignInFromTheCity()
    {
        SignHandlers.OnlineSecondsAtStart = 300;
        using (PlayerGame game = new PlayerGame("sign-test-"))
        {
            game.ToCity("Signer");
            GameRole role = game.Role("Signer");
            string main = "UI Root/MenuMainUI/";

            game.Run("click " + main + "SignSysBtn");
            SignSysUI ui = ComponentSingleton<SignSysUI>.Ins;
            game.WaitFor(() => ui.IsShow && ui._accessor.titile.text == "Days signed in this month: 0", "the sign-in screen");
            Assert.False(ui._accessor.items[0].okSprite.enabled);
            Assert.Equal("qdfangkuang2", ui._accessor.items[0].selectSprite.spriteName);

            game.Run("click UI Root/MenuSignSys/Sign");
            game.WaitFor(() => ui._accessor.titile.text == "Days signed in this month: 1", "the day signed");
            game.WaitFor(() => BagManager.Instance().getItemTotalNum(1001) == 5, "the day's potions");
            Assert.True(ui._accessor.items[0].okSprite.enabled);
            Assert.Equal("qdfangkuang", ui._accessor.items[0].selectSprite.spriteName);

            game.Run("click UI Root/MenuSignSys/Close");
            Assert.False(ui.IsShow);

            game.Run("click " + main + "TotalLoginBtn");
            TotalLoginUI total = ComponentSingleton<TotalLoginUI>.Ins;
            game.WaitFor(() => total.IsShow && total.m_accessor.GiftDesLabel.text == "1", "the total login");
            Assert.Equal("1", total.m_accessor.LoginDesLabel.text);
            Assert.True(total.m_accessor.GetButton.isEnabled);
            long gold = role.Gold;
            game.Run("click UI Root/MenuTotalLogin/LoginDesLabel/GetButton");
            game.WaitFor(() => total.m_accessor.GiftDesLabel.text == "2" && BagManager.Instance().getItemTotalNum(1001) == 6, "the day taken");
            Assert.Equal(gold + 1000, role.Gold);
            Assert.False(total.m_accessor.GetButton.isEnabled);
            game.Run("click UI Root/MenuTotalLogin/Close");
            Assert.False(total.IsShow);

            // The main screen's online reward button (the role starts with the first stage's 300 s
            // online here) opens the reward screen with its title, text and items, whose button
            // claims it; the next stage comes back, counting down its own 900 s.
            UIVisitor online = ComponentSingleton<MainUI>.Ins.m_accessor.m_onlineRewardsBtn.GetComponent<UIVisitor>();
            game.WaitFor(() => online.gameObject.activeSelf && online.sprites[0].spriteName == "gift01" && online.sprites[1].enabled, "the online reward");
            game.Run("click " + main + "m_onlineRewardsBtn");
            Assert.True(ComponentSingleton<RewarUI>.Ins.IsShow);
            string reward = game.Show();
            Assert.Contains("UI Root/MenuRewardUI/labels0: Online reward\n", reward);
            Assert.Contains("UI Root/MenuRewardUI/labels1: Your online reward\n", reward);
            Assert.Contains("UI Root/MenuRewardUI/labels2: [00FF00]Healing Potion[-] x2\n", reward);
            gold = role.Gold;
            game.Run("click " + PlayerPath.Of(ComponentSingleton<RewarUI>.Ins.GetWinObj()) + "/Get");
            game.WaitFor(() => online.sprites[0].spriteName == "gift02" && BagManager.Instance().getItemTotalNum(1001) == 8, "the next stage");
            Assert.Equal(gold + 500, role.Gold);
            game.Wait(5);
            Assert.StartsWith("00:1", online.labels[0].text);
        }
        SignHandlers.OnlineSecondsAtStart = 0;
    }
}
