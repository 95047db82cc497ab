using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;
using static CityGame;

public class ChatTests
{
    // Job 21: in the city the chat screen opens with the main screen; its chat button opens the
    // big panel. Its equipment button lists the role's equipment, and a row sent on the
    // all-server channel comes back from the server as a link named after the item into the world
    // tab; typed text sent after the cooldown comes back under the role's name.
    [Fact]
    public void LinkAndTextOnTheAllServerChannel()
    {
        ServerStub server = new ServerStub();
        server.Start(0, 0);
        // The new role starts with a Short Sword in its bag.
        Action<GameConnection, byte[]> create = server.Game.Handlers[CGCreateRole.wCmd];
        server.Game.Handlers[CGCreateRole.wCmd] = (c, m) =>
        {
            create(c, m);
            lock (c.World.Lock)
            {
                List<ItemInMsg_CSharp> bag = new List<ItemInMsg_CSharp>(new ItemInMsg_CSharp[BagManager.BAG_NUM]);
                bag[0] = new ItemInMsg_CSharp { itemUID = 601, itemType = 2001, itemDurableOrNum = 100 };
                c.Account.Roles[c.Account.Roles.Count - 1].Bags[(int)BagType.Bag_Normal] = bag;
            }
        };
        // Chat screens of earlier tests' games (in the same process) stay on these events; this
        // game's chat screen is to be their only listener.
        foreach (string e in new[] { "OnShowChatData", "OnInitEquipDisplay" })
            typeof(GUIGlobalEvent).GetField(e, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(GUIGlobalEvent.Instance(), null);
        try
        {
            Boot(server, "chat-test-");
            FramesUntil(() => InState(EGameState.Login));
            GUIGlobalEventHandler.Instance().StartBtnOnClick("chat" + Guid.NewGuid().ToString("N").Substring(0, 8), "pw");
            FramesUntil(() => InState(EGameState.SelectRole));
            GUIGlobalEventHandler.Instance().EnterNewBieGuide((int)E_JOB_TYPE.WARRIOR);
            FramesUntil(() => InState(EGameState.Play));
            Frames(60);
            foreach (Monster m in ActorManager.Instance().Monsters.Values.ToList())
                m.SubtractHP(null, m.ActorData.MaxHP);
            Frames(60);
            GUIGlobalEventHandler.Instance().LevelClearingGetRewards();
            Frames(60);
            string name = "Chat" + Guid.NewGuid().ToString("N").Substring(0, 4);
            GUIGlobalEventHandler.Instance().CreateName(name);
            FramesUntil(() => InState(EGameState.City));
            Frames(30);

            ChatUI chat = ComponentSingleton<ChatUI>.Ins;
            Assert.True(chat.IsShow);
            chat.gameObject.SendMessage("ChatButtonOnClick");
            Assert.True(chat.IsChatOpen);
            Assert.Equal(E_ChatType.AllServer, chat.CurTagType);
            ChatGrid world = chat.m_accessor.m_worldGrid;

            chat.gameObject.SendMessage("EquipDisplayOnClick");
            UIVisitor sword = chat.m_accessor.m_equipEX.GetComponentsInChildren<UIVisitor>().Single();
            UIEventListener.Get(sword.gameObject).onClick(sword.gameObject);
            FramesUntil(() => world.GetChatLabel(1) != null);
            Assert.Equal("Short Sword", world.GetChatLabel(1).chatLink.m_msg.Text);

            // The chat's cooldown runs three seconds of the clock.
            Thread.Sleep(3100);
            Frames(2);
            chat.m_accessor.m_input.value = "hello there";
            chat.gameObject.SendMessage("SendBtnOnClick");
            Assert.Equal(string.Empty, chat.m_accessor.m_input.value);
            FramesUntil(() => world.GetChatLabel(2) != null);
            Assert.Contains("hello there", world.GetChatLabel(2).m_msg.Text);
            Assert.Equal(name, world.GetChatLabel(2).roleName);
        }
        finally
        {
            server.Stop();
        }
    }
}
