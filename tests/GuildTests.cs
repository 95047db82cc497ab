using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class GuildTests
{
    // With two accounts on one server (the Player started afresh on it for each): the
    // main screen's union button opens the union screen on founding or joining; founding with no
    // name is refused (1002016); Founder founds "Elders" (its success text) and owns it, donates gold (the union's
    // money and Founder's contribution rise, with its text) and buys a potion from the union's shop with the
    // contribution (the info page shows both); Joiner finds Elders in the union list and joins it
    // (its members: Founder, the owner, and Joiner), then quits it (with the box's OK) and is back
    // on the list.
    [Fact]
    public void FoundDonateBuyJoinQuit()
    {
        string account = TwSdkActivity.Account;
        try
        {
            using (PlayerGame g = new PlayerGame("guild-test-"))
            {
                TwSdkActivity.Account = "guild-a";
                g.ToCity("Founder");
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30", "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 5");
                string screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_JoinPage/m_needLevelLabel: 0", screen);
                Assert.Contains("Enter a guild name.", screen);
                Assert.DoesNotContain("m_unionEX/m_itemPrototype/", screen);

                g.Run("type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Elders", "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn");
                g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: The guild has been created."), "the success text");
                g.Run("wait 30");
                screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_nameLabel: Elders", screen);
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_memberEX/m_itemPrototype/labels0: Founder", screen);

                g.Run("click UI Root/MenuUnion/m_MainPage/m_InfoPage/DonateBtn", "wait 30",
                    "click UI Root/MenuUnion/m_SecondPage/m_DonatePage/m_donateEX/m_itemPrototype[0]/buttons0");
                g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: Thank you for your donation."), "the donation's text");
                g.Run("wait 30");
                screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_DonatePage/m_moneyLabel: 100", screen);
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_DonatePage/m_donateTimesLabel: 1", screen);
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_DonatePage/m_contributionLabel: 10", screen);
                Assert.Equal(500, g.Role("Founder").Gold);

                g.Run("click UI Root/MenuUnion/m_SecondPage/SecondBackBtn", "click UI Root/MenuUnion/m_MainPage/m_InfoPage/ShopBtn", "wait 30");
                screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_ShopPage/m_shopEX/m_itemPrototype[0]/labels0: [00FF00]Healing Potion[-]", screen);
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_ShopPage/m_shopEX/m_itemPrototype[0]/labels1: 20", screen);
                g.Run("click UI Root/MenuUnion/m_SecondPage/m_ShopPage/m_shopEX/m_itemPrototype[0]/buttons0", "wait 10");
                Assert.Contains("UI Root/MenuUnionBuyItem/m_ItemName: [00FF00]Healing Potion[-]", g.Show());
                g.Run("click UI Root/MenuUnionBuyItem/m_OkBtn");
                g.WaitFor(() => g.Show().Contains("UI Root/MenuHintBox/m_MSGLabel: Bought."), "the purchase's text");
                g.Run("wait 30");
                screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_ShopPage/m_shopEX/m_itemPrototype[0]/labels1: 19", screen);
                Assert.Contains("UI Root/MenuUnion/m_SecondPage/m_ShopPage/m_contributionLabel: 5", screen);
                Assert.Equal(1u, g.Role("Founder").Bags[(int)BagType.Bag_Normal].Single(x => x != null && x.itemType == 1001).itemDurableOrNum);
                Assert.Equal(1, (int)BagManager.Instance().getItemNum(1001));
                // The info page shows what is left and the own row the donation.
                g.Run("click UI Root/MenuUnion/m_SecondPage/SecondBackBtn", "wait 5");
                screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_contributionLabel: 5\n", screen);
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_memberEX/m_itemPrototype/labels3: Donated 1 times\n", screen);
                g.Run("click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 5");
                Assert.DoesNotContain("screen UI Root/MenuUnion", g.Show());

                FriendTests.OtherDevice(g, "guild-b");
                g.ToCity("Joiner");
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30");
                screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_JoinPage/m_unionEX/m_itemPrototype/labels0: Elders", screen);
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_JoinPage/m_unionEX/m_itemPrototype/labels1: 1/50", screen);
                g.Run("click UI Root/MenuUnion/m_MainPage/m_JoinPage/m_unionEX/m_itemPrototype/buttons0", "wait 30");
                screen = g.Show();
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_nameLabel: Elders", screen);
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_memberCountLabel: 2/50", screen);
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_memberEX/m_itemPrototype[0]/labels0: Founder", screen);
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_memberEX/m_itemPrototype[0]/labels2: " + UnionMemberData.ConvertUnionJobStr(UnionMemberData.Union_Job.CDR), screen);
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_memberEX/m_itemPrototype[1]/labels0: Joiner", screen);

                g.Run("click UI Root/MenuUnion/m_MainPage/m_InfoPage/QuitUnionBtn", "wait 5", "click UI Root/MenuMSGBox/m_OkBtn", "wait 30");
                screen = g.Show();
                Assert.DoesNotContain("m_InfoPage/m_nameLabel", screen);
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_JoinPage/m_unionEX/m_itemPrototype/labels1: 1/50", screen);
            }
        }
        finally
        {
            TwSdkActivity.Account = account;
        }
    }

    // The union list goes by pages of five: six roles of six accounts found six unions; a
    // seventh sees the first five and the next page's button, whose click shows the sixth alone
    // and hides the button (no page after it: the Player would make a hidden button anew, so the
    // widget is read); the previous page's button brings the five back. The search by the fifth's
    // number shows it alone, and its join button joins it.
    [Fact]
    public void JoinListPages()
    {
        string account = TwSdkActivity.Account;
        const string list = "UI Root/MenuUnion/m_MainPage/m_JoinPage/";
        Func<GameObject> next = () => ComponentSingleton<UnionUI>.Ins.m_accessor.m_MainPage.m_JoinPage.NextPageBtn;
        try
        {
            using (PlayerGame g = new PlayerGame("guild-test-"))
            {
                for (int i = 0; i <= 6; i++)
                {
                    if (i == 0)
                    {
                        TwSdkActivity.Account = "pages-0";
                    }
                    else
                    {
                        FriendTests.OtherDevice(g, "pages-" + i);
                    }
                    g.ToCity("Lord" + i);
                    g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30");
                    if (i < 6)
                    {
                        g.Run("type " + list + "m_createNameInput Union" + i, "click " + list + "CreateUnionBtn", "wait 30");
                        g.Run("click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 5");
                    }
                }
                string screen = g.Show();
                for (int i = 0; i < 5; i++)
                {
                    Assert.Contains(list + "m_unionEX/m_itemPrototype[" + i + "]/labels0: Union" + i, screen);
                }
                Assert.DoesNotContain("Union5", screen);
                Assert.True(next().activeSelf);

                g.Run("click " + list + "NextPageBtn", "wait 30");
                screen = g.Show();
                Assert.Contains(list + "m_unionEX/m_itemPrototype/labels0: Union5", screen);
                Assert.DoesNotContain("Union0", screen);
                Assert.False(next().activeSelf);

                g.Run("click " + list + "PrevPageBtn", "wait 30");
                screen = g.Show();
                Assert.Contains(list + "m_unionEX/m_itemPrototype[0]/labels0: Union0", screen);
                Assert.Contains(list + "m_unionEX/m_itemPrototype[4]/labels0: Union4", screen);
                Assert.DoesNotContain("Union5", screen);
                Assert.True(next().activeSelf);
                string number = Regex.Match(screen, Regex.Escape(list + "m_unionEX/m_itemPrototype[4]/labels2: ") + "(\\d+)").Groups[1].Value;
                g.Run("type " + list + "m_findInput " + number, "click " + list + "FindUnionBtn", "wait 30");
                screen = g.Show();
                Assert.Contains(list + "m_unionEX/m_itemPrototype/labels0: Union4", screen);
                Assert.DoesNotContain("Union0", screen);
                g.Run("click " + list + "m_unionEX/m_itemPrototype/buttons0", "wait 30");
                Assert.Contains("UI Root/MenuUnion/m_MainPage/m_InfoPage/m_nameLabel: Union4", g.Show());
                g.Run("click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 5");
            }
        }
        finally
        {
            TwSdkActivity.Account = account;
        }
    }

    // The owner removes a member and hands the union over: Boss founds "Keep", Guest and Heir
    // join it; back on Boss's device Guest's row opens its options (Boss's own opens none), its
    // remove button and the box's OK take Guest off the union, its row and its count; Heir's
    // hand-over button and two OKs make Heir the leader, first in the rows, and Boss a member.
    [Fact]
    public void OwnerRemovesAndHandsOver()
    {
        string account = TwSdkActivity.Account;
        const string info = "UI Root/MenuUnion/m_MainPage/m_InfoPage/";
        try
        {
            using (PlayerGame g = new PlayerGame("guild-test-"))
            {
                TwSdkActivity.Account = "kick-a";
                g.ToCity("Boss");
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30", "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Keep",
                    "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 30", "click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 5");
                foreach (string name in new[] { "Guest", "Heir" })
                {
                    FriendTests.OtherDevice(g, "kick-" + name);
                    g.ToCity(name);
                    g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30", "click UI Root/MenuUnion/m_MainPage/m_JoinPage/m_unionEX/m_itemPrototype/buttons0", "wait 30",
                        "click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 5");
                }
                FriendTests.OtherDevice(g, "kick-a");
                FriendTests.Enter(g);
                g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30");
                string screen = g.Show();
                Assert.Contains(info + "m_memberCountLabel: 3/50", screen);
                Assert.Contains(info + "m_memberEX/m_itemPrototype[2]/labels0: Guest", screen);

                g.Run("click " + info + "m_memberEX/m_itemPrototype[0]/buttons0", "wait 5");
                Assert.DoesNotContain("m_memberOption", g.Show());
                g.Run("click " + info + "m_memberEX/m_itemPrototype[2]/buttons0", "wait 5");
                Assert.Contains(info + "m_memberOption/m_nameLabel: Guest", g.Show());
                g.Run("click " + info + "m_memberOption/KickMemberBtn", "wait 5", "click UI Root/MenuMSGBox/m_OkBtn", "wait 30");
                screen = g.Show();
                Assert.Contains(info + "m_memberCountLabel: 2/50", screen);
                Assert.Contains(info + "m_memberEX/m_itemPrototype[1]/labels0: Heir", screen);
                Assert.DoesNotContain("Guest", screen);
                Assert.DoesNotContain(GuildHandlers.Guilds(g.Server.Game.World), x => x.Roles.Contains(g.Role("Guest")));

                g.Run("click " + info + "m_memberEX/m_itemPrototype[1]/buttons0", "wait 5", "click " + info + "m_memberOption/TransferCDRBtn", "wait 5",
                    "click UI Root/MenuMSGBox/m_OkBtn", "wait 5", "click UI Root/MenuMSGBox/m_OkBtn", "wait 30");
                screen = g.Show();
                Assert.Contains(info + "m_memberEX/m_itemPrototype[0]/labels0: Heir", screen);
                Assert.Contains(info + "m_memberEX/m_itemPrototype[0]/labels2: " + UnionMemberData.ConvertUnionJobStr(UnionMemberData.Union_Job.CDR), screen);
                Assert.Contains(info + "m_memberEX/m_itemPrototype[1]/labels0: Boss", screen);
                Assert.Contains(info + "m_memberEX/m_itemPrototype[1]/labels2: " + UnionMemberData.ConvertUnionJobStr(UnionMemberData.Union_Job.NORMAL), screen);
                Assert.Equal(g.Role("Heir").ID, GuildHandlers.Guilds(g.Server.Game.World).Single().Info.ownerRoleUID);
                g.Run("click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 5");
            }
        }
        finally
        {
            TwSdkActivity.Account = account;
        }
    }

    // The owner's announcement and disbanding: one longer than 60 characters is refused (1002008)
    // and the page keeps the default; a short one is the union's; disbanding asks twice, then the
    // page to found or join shows an empty list.
    [Fact]
    public void OwnerAnnouncesAndDisbands()
    {
        const string info = "UI Root/MenuUnion/m_MainPage/m_InfoPage/";
        using (PlayerGame g = new PlayerGame("guild-test-"))
        {
            g.ToCity("Chief");
            g.Run("click UI Root/MenuMainUI/UnionBtn", "wait 30", "type UI Root/MenuUnion/m_MainPage/m_JoinPage/m_createNameInput Hall",
                "click UI Root/MenuUnion/m_MainPage/m_JoinPage/CreateUnionBtn", "wait 30");
            string tooLong = new string('x', 61);
            g.Run("type " + info + "m_declarationInput " + tooLong, "click " + info + "FixDeclarationBtn", "wait 30");
            string screen = g.Show();
            Assert.Contains("The announcement is too long.", screen);
            Assert.Contains(info + "m_declarationLabel: No announcement yet.", screen);

            g.Run("type " + info + "m_declarationInput Meet at noon", "click " + info + "FixDeclarationBtn", "wait 30");
            Assert.Contains(info + "m_declarationLabel: Meet at noon", g.Show());
            Assert.Equal("Meet at noon", GuildHandlers.Guilds(g.Server.Game.World).Single().Info.simpleInfo.unionDesc);

            g.Run("click " + info + "DissolveUnionBtn", "wait 5", "click UI Root/MenuMSGBox/m_OkBtn", "wait 5");
            Assert.NotEmpty(GuildHandlers.Guilds(g.Server.Game.World));
            g.Run("click UI Root/MenuMSGBox/m_OkBtn", "wait 30");
            screen = g.Show();
            Assert.DoesNotContain(info + "m_nameLabel", screen);
            Assert.Contains("UI Root/MenuUnion/m_MainPage/m_JoinPage/m_needLevelLabel", screen);
            Assert.DoesNotContain("m_unionEX/m_itemPrototype", screen);
            Assert.Empty(GuildHandlers.Guilds(g.Server.Game.World));
            g.Run("click UI Root/MenuUnion/m_MainPage/CloseBtn", "wait 5");
        }
    }
}
