using System;
using System.IO;
using UnityEngine;
using Xunit;

public class FriendTests
{
    // With two accounts on one server (the Player started afresh on it for each): Birch
    // taps Alder's row on the power board (the details show Alder's +1 sword) and
    // asks Alder to be friends from there (asking again is refused); Alder's friend screen lists the invitation,
    // and agreeing lists Birch as a friend, whom Alder sends an action point gift; Birch's friend
    // screen lists Alder with the gift, and taking it counts one of the day's ten and adds its two
    // action points to the role's.
    [Fact]
    public void InviteAgreeSendTake()
    {
        string account = TwSdkActivity.Account;
        try
        {
            using (PlayerGame g = new PlayerGame("friend-test-"))
            {
                TwSdkActivity.Account = "friend-a";
                g.ToCity("Alder");
                g.Run("gm @makeitem 2001 1 0", "wait 5", "gm @setequiplevel 0 1", "wait 60", "click UI Root/MenuMainUI/m_rapidEquipRoot/MenuRapidEquip/BtnEquip", "wait 2", "click UI Root/MenuMSGBox/m_OkBtn", "wait 10");
                OtherDevice(g, "friend-b");
                g.ToCity("Birch");
                g.Run("click UI Root/MenuMainUI/ForceRankBtn", "wait 60", "click UI Root/MenuForceRank/ForcePanel/ForceWrapContent/1", "wait 10");
                Assert.Contains("UI Root/MenuForceRank/TargetNameLabel: Alder", g.Show());
                g.WaitFor(() => g.Show().Contains("UI Root/MenuForceRank/m_equipments0/labels0: +1"), "Alder's details: his +1 sword");
                g.Run("click UI Root/MenuForceRank/Addfriend", "wait 10", "click UI Root/MenuMSGBox/m_OkBtn", "click UI Root/MenuForceRank/Addfriend", "wait 10");
                Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: The friend request could not be sent.", g.Show());
                g.Run("click UI Root/MenuMSGBox/m_OkBtn", "click UI Root/MenuForceRank/Close");

                OtherDevice(g, "friend-a");
                Enter(g);
                g.Run("click UI Root/MenuMainUI/TencentFriendsBt", "wait 30");
                string screen = g.Show();
                Assert.Contains("UI Root/MenuFriendRank/m_inviteEX/m_itemPrototype/labels0: Birch", screen);
                Assert.DoesNotContain("m_friendEX/m_itemPrototype/", screen);
                Assert.Contains("UI Root/MenuFriendRank/m_recvTimesLabel: 0/10", screen);
                g.Run("click UI Root/MenuFriendRank/m_inviteEX/m_itemPrototype/buttons0", "wait 30");
                screen = g.Show();
                Assert.Contains("UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/labels0: Birch", screen);
                Assert.DoesNotContain("m_inviteEX/m_itemPrototype/", screen);
                g.Run("click UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/buttons0", "wait 30");
                // Taking a gift Birch never sent: the button isn't there.
                Assert.Equal("no active object UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/buttons1\n", g.Do("click UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/buttons1").Replace("\r", ""));
                g.Run("click UI Root/MenuFriendRank/CloseBtn");

                OtherDevice(g, "friend-b");
                Enter(g);
                uint ap = MyPlayerInfo.Instance().MyAssetProperty.ap;
                g.Run("click UI Root/MenuMainUI/TencentFriendsBt", "wait 30");
                Assert.Contains("UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/labels0: Alder", g.Show());
                g.Run("click UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/buttons1", "wait 30");
                screen = g.Show();
                Assert.Contains("UI Root/MenuMSGBox/m_MsgLabel: You received 2 action points.", screen);
                Assert.Contains("UI Root/MenuFriendRank/m_recvTimesLabel: 1/10", screen);
                Assert.Contains("UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/labels0: Alder", screen);
                Assert.Equal("no active object UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/buttons1\n", g.Do("click UI Root/MenuFriendRank/m_friendEX/m_itemPrototype/buttons1").Replace("\r", ""));
                g.Run("click UI Root/MenuFriendRank/CloseBtn", "wait 5");
                Assert.DoesNotContain("screen UI Root/MenuFriendRank", g.Show());
                Assert.Equal(ap + 2, MyPlayerInfo.Instance().MyAssetProperty.ap);
            }
        }
        finally
        {
            TwSdkActivity.Account = account;
        }
    }

    /// <summary>The Player starts afresh on the same server, signed in to the SDK with another
    /// account (the game's event hubs outlive a start: close a screen before).</summary>
    internal static void OtherDevice(PlayerGame g, string account)
    {
        string res = EngineLoop.ResourcesPath, data = Path.GetDirectoryName(Application.persistentDataPath);
        EngineLoop.Reset();
        TwSdkActivity.Account = account;
        g.Player.Boot(res, data);
    }

    /// <summary>The login and the account's role into the city.</summary>
    internal static void Enter(PlayerGame g)
    {
        g.WaitFor(() => CityGame.InState(EGameState.Login) && PlayerHost.Find("UI Root/MenuLogin/inputUI_currServer") != null, "the login screen");
        g.Run("click UI Root/MenuLogin/EnterGame");
        g.WaitFor(() => CityGame.InState(EGameState.SelectRole) && PlayerHost.Find("UI Root/MenuRole") != null, "the role screen");
        g.Wait(30);
        g.Run("click UI Root/MenuRole/GameStartButton");
        g.WaitFor(() => CityGame.InState(EGameState.City) && PlayerHost.Find("UI Root/MenuMainUI") != null && PlayerHost.Find("UI Root/MenuLoading") == null, "the city");
        g.Wait(30);
    }
}
