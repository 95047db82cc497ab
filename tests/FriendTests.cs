using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class FriendTests
{
    // Job 23: the main screen's friend button opens the friend screen, which gets the friend list,
    // the invitations (another role asked to befriend this one) and the day's gift counts from the
    // server; agreeing makes the two friends; the friend's action point gift is taken and counted;
    // a gift goes back to the friend; a request goes to a third role; the close call brings the
    // main screen back.
    [Fact]
    public void InvitationGiftsAndRequest()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        try
        {
            Boot(server, "friend-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("friend" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in ActorManager.Instance().Monsters.Values.ToList())
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Friend" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            GameWorld world = server.Game.World;
            GameRole me = world.Accounts.Values.SelectMany(a => a.Roles).Single(r => r.Name == name);
            int rst;
            GameRole elder = world.CreateRole(world.Login("elder-" + name), "Elder" + name, 0, out rst);
            GameRole stranger = world.CreateRole(world.Login("stranger-" + name), "Stranger" + name, 0, out rst);
            lock (world.Lock)
            {
                FriendHandlers.Invite(world, elder, me.ID);
            }
            // What the friend screen's pages would show, as the manager hands it to them.
            List<FriendListItem> friends = null;
            List<FriendInviteListItem> invites = null;
            FriendRecvAPInfo gifts = null;
            GUIGlobalEvent.Instance().OnGameFriendsInfoDelegate += x => friends = x;
            GUIGlobalEvent.Instance().OnGameInviteReqDelegate += x => invites = x;
            GUIGlobalEvent.Instance().OnGameFriendRcvInfoDelegate += x => gifts = x;

            ComponentSingleton<MainUI>.Ins.gameObject.SendMessage("TencentFriendsBtOnClick");
            Assert.True(ComponentSingleton<FriendRankUI>.Ins.IsShow);
            FramesUntil(() => friends != null && invites != null && gifts != null);
            Assert.Empty(friends);
            Assert.Equal(elder.ID, invites.Single().targetId);
            Assert.Equal(0u, gifts.curRecvTimes);

            GUIGlobalEventHandler.Instance().SetCGAgreeFriendReq(elder.ID, true);
            FramesUntil(() => friends.Count == 1);
            Assert.Equal(elder.ID, friends[0].targetId);
            Assert.Empty(invites);

            lock (world.Lock)
            {
                FriendHandlers.SendAP(world, elder, me.ID);
            }
            GUIGlobalEventHandler.Instance().SetGameFriednRcvAp(elder.ID);
            FramesUntil(() => gifts.curRecvTimes == 1);
            Assert.False(friends.Single().isCanRecvAP);

            GUIGlobalEventHandler.Instance().SetGameFriednSendAp(elder.ID);
            FramesUntil(() => { lock (world.Lock) { return FriendHandlers.State(elder).APFrom.Contains(me.ID); } });

            GUIGlobalEventHandler.Instance().SetCGAddFriendReq(stranger.ID);
            FramesUntil(() => { lock (world.Lock) { return FriendHandlers.State(stranger).Invites.Contains(me.ID); } });

            GUIGlobalEventHandler.Instance().SetTencentFriendsUIClose();
            Assert.False(ComponentSingleton<FriendRankUI>.Ins.IsShow);
            Assert.True(ComponentSingleton<MainUI>.Ins.IsShow);
        }
        finally
        {
            server.Stop();
        }
    }
}
