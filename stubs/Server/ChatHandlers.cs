// Stands in for the game server's chat service: a message (CGChat) goes out as GCChat,
// under the sender's role as the server knows it, to the roles in the world that its channel
// reaches: everyone for the world and all-server channels, the sender's union for union chat, the
// target and the sender for private talk. A private message to a role that isn't online, or union
// chat without a union, comes back to the sender refused. A world channel line uses up a horn
// (12011) the sender holds. (No teams are kept: team chat reaches
// the sender alone.) The GM commands that the client's console builds (Cheat.OneKeyUpdateIE), sent
// as world chat, are carried out instead: "@makeitem ID COUNT SLOT" makes COUNT of the item into
// the bag (cell SLOT when it is free; gold, crystals, knowledge and experience go to the role) with
// the got-item notice; "@setequiplevel SLOT LEVEL" sets the level of the equipment in that cell.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class ChatHandlers
{
    // Non-zero errorCode refuses the message.
    private const int Refused = 1;
    // The horn a world channel line uses up (ChatUI.SendChatData).
    private const ushort Horn = 12011;
    private static readonly ConditionalWeakTable<GameWorld, List<GameConnection>> ms_online = new ConditionalWeakTable<GameWorld, List<GameConnection>>();

    public static void Register(GameServerStub s)
    {
        Action<GameConnection, byte[]> selectRole;
        s.Handlers.TryGetValue(CGSelectRole.wCmd, out selectRole);
        s.Handlers[CGSelectRole.wCmd] = (c, m) =>
        {
            selectRole?.Invoke(c, m);
            lock (c.World.Lock)
            {
                List<GameConnection> online = Online(c.World);
                if (!online.Contains(c))
                {
                    online.Add(c);
                }
            }
        };
        s.Handlers[CGChat.wCmd] = OnChat;
    }

    /// <summary>The connections whose role was selected (under World.Lock).</summary>
    internal static List<GameConnection> Online(GameWorld w)
    {
        return ms_online.GetValue(w, x => new List<GameConnection>());
    }

    private static void OnChat(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        CGChat req = new CGChat();
        req.FromByteArray(m, 0, m.Length);
        if (req.chatType == (int)EChatTypeMobile.E_WORLD_CHAT && OnCommand(c, req.chatCont.Split(' ')))
        {
            return;
        }
        GCChat chat = new GCChat
        {
            chatType = req.chatType,
            extInfo = req.extInfo,
            sourcePlayerID = c.Role.ID,
            sourcePlayerName = c.Role.Name,
            targetPlayerID = req.tgtRoleUID,
            targetPlayerName = req.tgtName,
            chatCont = req.chatCont,
            cliChatInfo = req.cliChatInfo,
            chatAdditionType = req.chatAdditionType,
            sendTime = (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
        };
        List<GameConnection> to = new List<GameConnection>();
        GCBagRemoveItemRes horn = null;
        lock (c.World.Lock)
        {
            List<GameConnection> online = Online(c.World);
            int cell = req.chatType == (int)EChatTypeMobile.E_WORLD_CHAT ? BagHandlers.Cell(c.Role, Horn) : -1;
            if (cell >= 0)
            {
                horn = BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)cell, 1);
            }
            switch ((EChatTypeMobile)req.chatType)
            {
                case EChatTypeMobile.E_PRIVATE_CHAT:
                    to.AddRange(online.FindAll(x => x.Role != null && x.Role.ID == req.tgtRoleUID));
                    break;
                case EChatTypeMobile.E_UNION_CHAT:
                    GuildHandlers.Guild g = GuildHandlers.Guilds(c.World).Find(x => x.Members.ContainsKey(c.Role));
                    if (g != null)
                    {
                        to.AddRange(online.FindAll(x => x.Role != null && g.Members.ContainsKey(x.Role)));
                    }
                    break;
                case EChatTypeMobile.E_TEAM_CHAT:
                    to.Add(c);
                    break;
                default:
                    to.AddRange(online.FindAll(x => x.Role != null));
                    break;
            }
        }
        if (to.Count == 0)
        {
            chat.errorCode = Refused;
            c.Send(chat);
            return;
        }
        if (horn != null)
        {
            c.Send(horn);
        }
        to.Remove(c);
        foreach (GameConnection x in to)
        {
            x.Send(chat);
        }
        // The sender reads its own private message's time on its own clock (ChatLabel.SetData).
        if (req.chatType == (int)EChatTypeMobile.E_PRIVATE_CHAT)
        {
            chat.sendTime = req.sendTime;
        }
        c.Send(chat);
    }

    private static bool OnCommand(GameConnection c, string[] args)
    {
        uint a, b, slot = 0;
        if (args.Length != (args[0] == "@makeitem" ? 4 : args[0] == "@setequiplevel" ? 3 : -1)
            || !uint.TryParse(args[1], out a) || !uint.TryParse(args[2], out b) || (args.Length == 4 && !uint.TryParse(args[3], out slot)))
        {
            return false;
        }
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            if (args[0] == "@makeitem")
            {
                sent = RewardHandlers.Grant(c, new[] { new KeyValuePair<uint, uint>(a, b) }, (int)slot);
            }
            else
            {
                List<ItemInMsg_CSharp> bag;
                ItemInMsg_CSharp item = c.Role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag) && a < bag.Count ? bag[(int)a] : null;
                if (item != null && RewardHandlers.IsEquipment(item.itemType))
                {
                    item.itemLev = (ushort)b;
                    sent.Add(new GCMoveItemResponse
                    {
                        response = (int)RunItemErrorCode_CSharp.TYPE_SUCCESS, bagType = (int)BagType.Bag_Normal,
                        rgnSrc = (int)E_ITEMOP_REGION_CSharp.OUTER, itemSrc = item, rgnTgt = (int)E_ITEMOP_REGION_CSharp.BAG, slotTgt = (byte)a, itemTgt = item,
                    });
                }
            }
        }
        sent.ForEach(c.Send);
        return true;
    }
}
