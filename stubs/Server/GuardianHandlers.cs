// Stands in for the game server's guardian logic: each role's guardian (its type, the end
// of its term, auto-renewal) is kept in memory. Using a renewal book (an item of type 7, sub-type 9)
// from the bag adds the book's effect_value in seconds to the term, and a role without a guardian
// gets the first one; the guardian can be changed to any unlocked one; auto-renewal is switched.
// The role's guardian info goes out as it enters the world (BagHandlers) with the left seconds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public static class GuardianHandlers
{
    private const int Success = (int)OperationFeedback.OF_GUARDIAN_SUCCESS;
    private const int Refused = 1;

    private class GuardianState
    {
        public ushort Type;
        public DateTime End;
        public bool Auto;
        public uint Special;
    }

    private static Dictionary<string, string[]> s_items, s_guardians;

    private static readonly ConditionalWeakTable<GameRole, GuardianState> s_states = new ConditionalWeakTable<GameRole, GuardianState>();

    public static void Register(GameServerStub s)
    {
        Action<GameConnection, byte[]> use = s.Handlers[CGUseItemRequest.wCmd];
        s.Handlers[CGUseItemRequest.wCmd] = (c, m) => OnUse(c, m, use);
        s.Handlers[CGMobileGuardianSelectReq.wCmd] = (c, m) =>
        {
            CGMobileGuardianSelectReq req = new CGMobileGuardianSelectReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, st => OnSelect(st, req.selectGuardianType));
        };
        s.Handlers[CGMobileGuardianAutoResumeOnOffReq.wCmd] = (c, m) =>
        {
            CGMobileGuardianAutoResumeOnOffReq req = new CGMobileGuardianAutoResumeOnOffReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, st =>
            {
                st.Auto = req.isOn;
                return new GCMobileGuardianAutoResumeOnOffRst { rst = Success, isOn = st.Auto };
            });
        };
    }

    /// <summary>The role's guardian as it enters the world.</summary>
    public static GCMobileGuardianInfo Info(GameConnection c)
    {
        GCMobileGuardianInfo info = new GCMobileGuardianInfo();
        lock (c.World.Lock)
        {
            GuardianState st = s_states.GetValue(c.Role, r => new GuardianState());
            info.guardianInfo.guardianType = st.Type;
            info.guardianInfo.endAbsoluteTime = LeftSeconds(st);
            info.guardianInfo.isAutoResume = st.Auto;
            info.specialGuardians = st.Special;
        }
        return info;
    }

    private static void Answer(GameConnection c, Func<GuardianState, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(s_states.GetValue(c.Role, r => new GuardianState()));
        }
        c.Send(msg);
    }

    /// <summary>The bag's use answer first; a renewal book then renews the term.</summary>
    private static void OnUse(GameConnection c, byte[] m, Action<GameConnection, byte[]> use)
    {
        CGUseItemRequest req = new CGUseItemRequest();
        req.FromByteArray(m, 0, m.Length);
        string[] book = null;
        uint had = Count(c, req.bagType, req.itemPosInBag, ref book);
        use(c, m);
        string[] after = null;
        uint used = had - Count(c, req.bagType, req.itemPosInBag, ref after);
        if (book == null || book[8] != "7" || book[9] != "9" || used == 0)
        {
            return;
        }
        Answer(c, st =>
        {
            DateTime from = st.End > DateTime.UtcNow ? st.End : DateTime.UtcNow;
            st.End = from.AddSeconds(used * double.Parse(book[15]));
            if (st.Type == 0)
            {
                st.Type = 1;
            }
            return new GCMobileGuardianResumeRst { rst = Success, guardianType = st.Type, newLeftTime = LeftSeconds(st), isAutoResume = st.Auto, specialGuardians = st.Special };
        });
    }

    /// <summary>Types 1 and 2 are always there, the others once their bit (type - 1) is unlocked.</summary>
    private static MsgBase OnSelect(GuardianState st, ushort type)
    {
        if (!Table("Guardian_mobile", ref s_guardians).ContainsKey(type.ToString()) || (type > 2 && (st.Special >> (type - 1) & 1) == 0))
        {
            return new GCMobileGuardianSelectRst { rst = Refused, selectGuardianType = st.Type };
        }
        st.Type = type;
        return new GCMobileGuardianSelectRst { rst = Success, selectGuardianType = st.Type };
    }

    private static uint LeftSeconds(GuardianState st)
    {
        return (uint)Math.Max(0, Math.Ceiling((st.End - DateTime.UtcNow).TotalSeconds));
    }

    /// <summary>The count in a bag cell, and the item table's row of what it holds.</summary>
    private static uint Count(GameConnection c, int bagType, int slot, ref string[] row)
    {
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> bag;
            if (c.Role == null || !c.Role.Bags.TryGetValue(bagType, out bag) || slot >= bag.Count || bag[slot] == null)
            {
                return 0;
            }
            Table("item_mobile", ref s_items).TryGetValue(bag[slot].itemType.ToString(), out row);
            return bag[slot].itemDurableOrNum;
        }
    }

    /// <summary>A table of src/Resources by its first column, rows split on commas.</summary>
    private static Dictionary<string, string[]> Table(string name, ref Dictionary<string, string[]> cache)
    {
        if (cache == null)
        {
            cache = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", name + ".csv")))
            {
                string[] cells = line.Split(',');
                cache[cells[0]] = cells;
            }
        }
        return cache;
    }
}
