// Stands in for the game server's Maya training: each role's six limb groups of six energy
// holes (quality and attributes, a rolled attribute set awaiting its save) and its knowledge are
// kept in memory. A hole opens at the Maya table's level; breaking its stone costs knowledge
// (FirstNeedSeeing, then NeedSeeing) and NeedMayaStone stones from the bag, and rolls a quality by the table's odds; rolling attributes
// costs the quality's knowledge and gives three different attributes, their values in the asked area's range, kept once saved.
// The knowledge is the role's (GameRole.Knowledge, sent in the role's details at login), granted as
// the item 65533 of a reward (RewardHandlers: the daily board's knowledge squares, a made item).
// Knowledge spent goes out as the role's data event. Every reply is the game's own message, built from the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

public static class MayaHandlers
{
    private const int OK = (int)MayaReturnCode.Maya_TYPE_SUCCESS;
    private const int PartNum = 6, HoleNum = 6;
    // The Maya stone (MayaUI.m_mayaID) a stone break takes NeedMayaStone of.
    private const ushort MayaStone = 12009;
    // The attributes a roll gives (PlayerAttributeType).
    private static readonly byte[] RollTypes = { (byte)PlayerAttributeType.HIT, (byte)PlayerAttributeType.DODGE, (byte)PlayerAttributeType.HP, (byte)PlayerAttributeType.CRI };

    private class Maya
    {
        public HoleInMayaSys[,] Holes = new HoleInMayaSys[PartNum, HoleNum];
        public HoleAttInMayaSys[,][] Rolled = new HoleAttInMayaSys[PartNum, HoleNum][];
        /// <summary>The data event of the knowledge the last request spent, sent before its reply.</summary>
        public GCObjEventMobile Spent;
        /// <summary>The bag cells the last stone break took its stones from, sent before its reply.</summary>
        public List<MsgBase> Stones;
    }

    // Maya table rows by (limb, hole): the named columns below.
    private static Dictionary<string, Dictionary<string, uint>> s_table;
    private static readonly Random s_random = new Random();
    private static readonly ConditionalWeakTable<GameRole, Maya> s_roles = new ConditionalWeakTable<GameRole, Maya>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetMayaDataReq.wCmd] = (c, m) =>
        {
            for (int limb = 1; limb <= PartNum; limb++)
            {
                int group = limb;
                Answer(c, st =>
                {
                    GCGetMayaDataRes rst = new GCGetMayaDataRes { limbGroup = group, result = OK };
                    for (int h = 0; h < HoleNum; h++)
                    {
                        rst.holeList[h] = st.Holes[group - 1, h];
                        rst.holeList[h].isLock = c.Role.Level < Row(group, h)["NeedCharacterLevel"];
                    }
                    return rst;
                });
            }
        };
        s.Handlers[CGUpdateQualityReq.wCmd] = (c, m) =>
        {
            CGUpdateQualityReq req = new CGUpdateQualityReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, st => OnBreak(c.Role, st, req));
        };
        s.Handlers[CGUpdateMayaAttReq.wCmd] = (c, m) =>
        {
            CGUpdateMayaAttReq req = new CGUpdateMayaAttReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, st => OnRoll(c.Role, st, req));
        };
        s.Handlers[CGSaveMayaAddAttReq.wCmd] = (c, m) =>
        {
            CGSaveMayaAddAttReq req = new CGSaveMayaAddAttReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, st =>
            {
                GCSaveMayaAddAttRes rst = new GCSaveMayaAddAttRes { limbGroup = req.limbGroup, holeIdx = req.holeIdx, result = (int)MayaReturnCode.Maya_TYPE_SYSTEM_ERROR };
                if (Valid(req.limbGroup, req.holeIdx) && st.Rolled[req.limbGroup - 1, req.holeIdx] != null)
                {
                    st.Holes[req.limbGroup - 1, req.holeIdx].attribute = rst.attribute = st.Rolled[req.limbGroup - 1, req.holeIdx];
                    st.Rolled[req.limbGroup - 1, req.holeIdx] = null;
                    rst.result = OK;
                }
                return rst;
            });
        };
    }

    private static void Answer(GameConnection c, Func<Maya, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            Maya st = s_roles.GetValue(c.Role, r => NewMaya());
            msg = reply(st);
            if (st.Spent != null)
            {
                sent.Add(st.Spent);
            }
            sent.AddRange(st.Stones ?? new List<MsgBase>());
            st.Spent = null;
            st.Stones = null;
        }
        sent.Add(msg);
        foreach (MsgBase one in sent)
        {
            c.Send(one);
        }
    }

    private static Maya NewMaya()
    {
        Maya st = new Maya();
        for (int p = 0; p < PartNum; p++)
        {
            for (int h = 0; h < HoleNum; h++)
            {
                st.Holes[p, h] = new HoleInMayaSys();
            }
        }
        return st;
    }

    private static bool Valid(int limb, uint hole)
    {
        return limb >= 1 && limb <= PartNum && hole < HoleNum;
    }

    /// <summary>Takes cost knowledge from the role; the data event that tells the client.</summary>
    private static GCObjEventMobile Spend(GameRole role, uint cost)
    {
        GCObjEventMobile spent = new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_SKILLPOINT, chgVal = -(int)cost, originVal = role.Knowledge };
        role.Knowledge -= cost;
        return spent;
    }

    private static List<ItemInMsg_CSharp> Bag(GameRole role)
    {
        List<ItemInMsg_CSharp> bag;
        return role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag) ? bag : new List<ItemInMsg_CSharp>();
    }

    private static long Stones(GameRole role)
    {
        return Bag(role).FindAll(it => it != null && it.itemType == MayaStone).Sum(it => (long)it.itemDurableOrNum);
    }

    /// <summary>Takes num Maya stones out of the bag; the removals that tell the client.</summary>
    private static List<MsgBase> Take(GameRole role, uint num)
    {
        List<MsgBase> sent = new List<MsgBase>();
        List<ItemInMsg_CSharp> bag = Bag(role);
        for (int i = 0; i < bag.Count && num > 0; i++)
        {
            if (bag[i] != null && bag[i].itemType == MayaStone)
            {
                uint take = Math.Min(num, bag[i].itemDurableOrNum);
                num -= take;
                bag[i].itemDurableOrNum -= take;
                sent.Add(new GCBagRemoveItemRes { bagType = (int)BagType.Bag_Normal, gridNum = (uint)i, nErrorCode = (int)RunItemErrorCode_CSharp.TYPE_SUCCESS, equipItem = new ItemInMsg_CSharp { itemUID = bag[i].itemUID, itemType = MayaStone, itemDurableOrNum = bag[i].itemDurableOrNum } });
                if (bag[i].itemDurableOrNum == 0)
                {
                    bag[i] = null;
                }
            }
        }
        return sent;
    }

    /// <summary>Breaking the hole's stone: a quality by GetGreen/Blue/Purple/OrgProba; a better one is kept.</summary>
    private static MsgBase OnBreak(GameRole role, Maya st, CGUpdateQualityReq req)
    {
        GCUpdateQualityRes rst = new GCUpdateQualityRes { limbGroup = (uint)req.limbGroup, holeIdx = req.holeIdx, result = (int)MayaReturnCode.Maya_TYPE_SYSTEM_ERROR };
        if (!Valid(req.limbGroup, req.holeIdx))
        {
            return rst;
        }
        Dictionary<string, uint> row = Row(req.limbGroup, (int)req.holeIdx);
        HoleInMayaSys hole = st.Holes[req.limbGroup - 1, req.holeIdx];
        uint cost = hole.quality == 0 ? row["FirstNeedSeeing"] : row["NeedSeeing"];
        if (role.Level < row["NeedCharacterLevel"])
        {
            rst.result = (int)MayaReturnCode.Maya_TYPE_PLAYERLEVEL_NOTENOUGH;
        }
        else if (role.Knowledge < cost)
        {
            rst.result = (int)MayaReturnCode.Maya_TYPE_SEEING_NOTENOUGH;
        }
        else if (Stones(role) < row["NeedMayaStone"])
        {
            rst.result = (int)MayaReturnCode.Maya_TYPE_MAYASTONE_NOTENOUGH;
        }
        else
        {
            st.Spent = Spend(role, cost);
            st.Stones = Take(role, row["NeedMayaStone"]);
            int roll = s_random.Next(100), quality = (int)MayaQuality.Maya_Quality_Green;
            foreach (string odds in new[] { "GetGreenProba", "GetBlueProba", "GetPurpleProba" })
            {
                if (roll < row[odds])
                {
                    break;
                }
                roll -= (int)row[odds];
                quality++;
            }
            hole.quality = (byte)Math.Max(hole.quality, quality);
            rst.quality = quality;
            rst.result = OK;
        }
        return rst;
    }

    /// <summary>Rolling a quality hole's attributes in the asked area (1-4): kept aside until saved.</summary>
    private static MsgBase OnRoll(GameRole role, Maya st, CGUpdateMayaAttReq req)
    {
        GCUpdateMayaAttRes rst = new GCUpdateMayaAttRes { result = (int)MayaReturnCode.Maya_TYPE_SYSTEM_ERROR };
        string[] areas = { "One", "Two", "Three", "Four" };
        if (!Valid(req.limbGroup, req.holeIdx) || req.area < 1 || req.area > areas.Length || st.Holes[req.limbGroup - 1, req.holeIdx].quality == 0)
        {
            return rst;
        }
        Dictionary<string, uint> row = Row(req.limbGroup, (int)req.holeIdx);
        string[] exp = { "NeedSeeingGreen", "NeedSeeingBlue", "NeedSeeingPurple", "NeedSeeingOrange" };
        uint cost = row[exp[st.Holes[req.limbGroup - 1, req.holeIdx].quality - 1]];
        if (role.Knowledge < cost)
        {
            rst.result = (int)MayaReturnCode.Maya_TYPE_SEEING_NOTENOUGH;
            return rst;
        }
        st.Spent = Spend(role, cost);
        string area = areas[req.area - 1];
        // Three different types: a hole holds one attribute of each type (MayaManager's total).
        byte[] types = RollTypes.OrderBy(t => s_random.Next()).ToArray();
        HoleAttInMayaSys[] rolled = new HoleAttInMayaSys[3];
        for (int i = 0; i < rolled.Length; i++)
        {
            rolled[i] = new HoleAttInMayaSys
            {
                attribute = types[i],
                attributeVal = (uint)s_random.Next((int)row[area + "AreaMinVal"], (int)row[area + "AreaMaxVal"] + 1),
            };
        }
        st.Rolled[req.limbGroup - 1, req.holeIdx] = rst.cacheAddMayaAtt.attribute = rolled;
        rst.cacheAddMayaAtt.limbGroup = req.limbGroup;
        rst.cacheAddMayaAtt.holeIdx = req.holeIdx;
        rst.result = OK;
        return rst;
    }

    /// <summary>The Maya table row of a limb (1-6) and hole (0-5), by column name.</summary>
    private static Dictionary<string, uint> Row(int limb, int hole)
    {
        if (s_table == null)
        {
            Dictionary<string, Dictionary<string, uint>> table = new Dictionary<string, Dictionary<string, uint>>();
            string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "Maya_mobile.csv"));
            string[] head = lines[0].Split(',');
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                Dictionary<string, uint> row = new Dictionary<string, uint>();
                for (int j = 0; j < head.Length && j < cells.Length; j++)
                {
                    uint v;
                    if (uint.TryParse(cells[j], out v))
                    {
                        row[head[j]] = v;
                    }
                }
                table[row["Limb"] + ":" + row["Hole"]] = row;
            }
            s_table = table;
        }
        return s_table[limb + ":" + hole];
    }
}
