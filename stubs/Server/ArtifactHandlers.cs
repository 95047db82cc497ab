// Stands in for the game server's artifact and signet logic: each role's artifact is kept
// in memory; unlocking the next artifact and ranking up take their materials from the role's bag
// (as the artifact tables ask), signets take the experience asked for and go up a star at the
// table's need. Each request is answered with the game's own reply message. The element bag is the
// role's Bag_Element cells (elements come there as made items, RewardHandlers.BagOf); a signet takes
// one element of a cell, the one it held going back to the bag, and gives it back when unequipped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public static class ArtifactHandlers
{
    private const int Refused = 1;

    private static Dictionary<string, string[]> s_artifacts, s_rankUps, s_signets;

    private static readonly ConditionalWeakTable<GameRole, RoleArtifactStruct> s_states = new ConditionalWeakTable<GameRole, RoleArtifactStruct>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileGetArtifactInfoReq.wCmd] = (c, m) => Answer(c, a => new GCMobileGetArtifactInfoRst { artifactInfo = a });
        s.Handlers[CGMobileElemenBagReq.wCmd] = OnElementBag;
        s.Handlers[CGMobileArtifactSignetEquipElementReq.wCmd] = (c, m) =>
        {
            CGMobileArtifactSignetEquipElementReq req = GameHandlers.Read(new CGMobileArtifactSignetEquipElementReq(), m);
            Answer(c, a => OnEquipElement(c.Role, a, req));
        };
        s.Handlers[CGMobileArtifactUpReq.wCmd] = (c, m) => Answer(c, a => OnArtifactUp(c, a));
        s.Handlers[CGMobileArtifactRankUpReq.wCmd] = (c, m) => Answer(c, a => OnRankUp(c, a));
        s.Handlers[CGMobileArtifactSignetAddExpReq.wCmd] = (c, m) =>
        {
            CGMobileArtifactSignetAddExpReq req = new CGMobileArtifactSignetAddExpReq();
            req.FromByteArray(m, 0, m.Length);
            GCObjEventMobile taken = null;
            Answer(c, a => OnSignetAddExp(c.Role, a, req.signetType, req.exp, out taken));
            if (taken != null)
            {
                c.Send(taken);
            }
        };
    }

    private static void Answer(GameConnection c, Func<RoleArtifactStruct, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(s_states.GetValue(c.Role, NewArtifact));
        }
        c.Send(msg);
    }

    /// <summary>The role's artifact; null while it never asked for it.</summary>
    internal static RoleArtifactStruct Of(GameRole role)
    {
        RoleArtifactStruct a;
        return s_states.TryGetValue(role, out a) ? a : null;
    }

    /// <summary>No artifact yet, rank 1; signet i is of type i + 1 at its star-0 row.</summary>
    private static RoleArtifactStruct NewArtifact(GameRole role)
    {
        RoleArtifactStruct a = new RoleArtifactStruct { artifactRank = 1 };
        for (int i = 0; i < a.signetList.Length; i++)
        {
            a.signetList[i].signetType = i + 1;
            a.signetList[i].signetID = SignetRow(i + 1, 0);
        }
        return a;
    }

    /// <summary>The artifact whose preID is the current one, for its item.</summary>
    private static MsgBase OnArtifactUp(GameConnection c, RoleArtifactStruct a)
    {
        foreach (string[] row in Table("Artifact_mobile", ref s_artifacts).Values)
        {
            if (row[3] == a.artifactID.ToString() && Pay(c, int.Parse(row[12]), int.Parse(row[13])))
            {
                a.artifactID = ushort.Parse(row[0]);
                return new GCMobileArtifactUpRst { newArtifactID = a.artifactID };
            }
        }
        return new GCMobileArtifactUpRst { errorCode = Refused, newArtifactID = a.artifactID };
    }

    /// <summary>The next rank's row, for its two items.</summary>
    private static MsgBase OnRankUp(GameConnection c, RoleArtifactStruct a)
    {
        string[] row;
        if (a.artifactID > 0 && Table("ArtifactRankUp_mobile", ref s_rankUps).TryGetValue((a.artifactRank + 1).ToString(), out row)
            && Has(c, int.Parse(row[5]), int.Parse(row[6])) && Has(c, int.Parse(row[7]), int.Parse(row[8])))
        {
            Pay(c, int.Parse(row[5]), int.Parse(row[6]));
            Pay(c, int.Parse(row[7]), int.Parse(row[8]));
            a.artifactRank++;
            return new GCMobileArtifactRankUpRst { newArtifactRank = a.artifactRank };
        }
        return new GCMobileArtifactRankUpRst { errorCode = Refused, newArtifactRank = a.artifactRank };
    }

    /// <summary>The experience is taken from the role (the data event that tells the client) and
    /// goes to the signet; at the next row's need it takes that row.</summary>
    private static MsgBase OnSignetAddExp(GameRole role, RoleArtifactStruct a, int signetType, uint exp, out GCObjEventMobile taken)
    {
        taken = null;
        if (signetType < 1 || signetType > a.signetList.Length || role.Exp < exp)
        {
            return new GCMobileArtifactSignetAddExpRst { errorCode = Refused };
        }
        taken = new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_EXP, chgVal = -(int)exp, originVal = role.Exp };
        role.Exp -= exp;
        ArtifactSignetStruct sig = a.signetList[signetType - 1];
        sig.signetStarExp += exp;
        string[] row, up;
        Dictionary<string, string[]> signets = Table("ArtifactSignet_mobile", ref s_signets);
        while (signets.TryGetValue(sig.signetID.ToString(), out row) && signets.TryGetValue(row[4], out up) && sig.signetStarExp >= uint.Parse(up[6]))
        {
            sig.signetStarExp -= uint.Parse(up[6]);
            sig.signetID = uint.Parse(up[0]);
            sig.signetStarLv = uint.Parse(up[2]);
        }
        return new GCMobileArtifactSignetAddExpRst { curSingetInfo = sig };
    }

    /// <summary>The element bag's filled cells, 60 a page (at least one page).</summary>
    private static void OnElementBag(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<GCMobileElemenBagRst> pages = new List<GCMobileElemenBagRst> { new GCMobileElemenBagRst { isBegin = true } };
        lock (c.World.Lock)
        {
            List<ItemInMsg_CSharp> bag = Elements(c.Role);
            for (int i = 0; i < bag.Count; i++)
            {
                GCMobileElemenBagRst page = pages[pages.Count - 1];
                if (bag[i] == null)
                {
                    continue;
                }
                if (page.validEleNum == page.elementList.Length)
                {
                    pages.Add(page = new GCMobileElemenBagRst());
                }
                page.elementList[page.validEleNum++] = Grid(bag, i);
            }
        }
        pages[pages.Count - 1].isEnd = true;
        pages.ForEach(c.Send);
    }

    /// <summary>Equip: one element of the cell into the signet, the one it held back into the bag;
    /// unequip: the signet's element back into the bag. The cells changed (from: the taken cell,
    /// to: where an element went back) and the signet; nothing changes for a cell without the
    /// element or a signet the artifact lacks.</summary>
    private static MsgBase OnEquipElement(GameRole role, RoleArtifactStruct a, CGMobileArtifactSignetEquipElementReq req)
    {
        List<ItemInMsg_CSharp> bag = Elements(role);
        GCMobileArtifactSignetEquipElementRst rst = new GCMobileArtifactSignetEquipElementRst { isUnEquip = req.isUnEquip, errorCode = Refused };
        bool has = req.elementPos < bag.Count && bag[req.elementPos] != null && bag[req.elementPos].itemType == req.elementID;
        rst.fromGrid = req.elementPos < bag.Count ? Grid(bag, req.elementPos) : new ElementGridStruct { gridPos = req.elementPos };
        if (req.signetType < 1 || req.signetType > a.signetList.Length)
        {
            return rst;
        }
        ArtifactSignetStruct sig = a.signetList[req.signetType - 1];
        rst.signetInfo = sig;
        if (req.isUnEquip ? sig.equipElementID == 0 : !has)
        {
            return rst;
        }
        if (!req.isUnEquip)
        {
            if (--bag[req.elementPos].itemDurableOrNum == 0)
            {
                bag[req.elementPos] = null;
            }
            rst.fromGrid = Grid(bag, req.elementPos);
        }
        if (sig.equipElementID > 0)
        {
            GCMoveItemResponse back = RewardHandlers.Make(role, (ushort)sig.equipElementID, 1, -1);
            if (back != null)
            {
                rst.toGrid = Grid(bag, back.slotTgt);
            }
        }
        sig.equipElementID = req.isUnEquip ? 0u : req.elementID;
        rst.errorCode = 0;
        return rst;
    }

    private static List<ItemInMsg_CSharp> Elements(GameRole role)
    {
        List<ItemInMsg_CSharp> bag;
        if (!role.Bags.TryGetValue((int)BagType.Bag_Element, out bag))
        {
            role.Bags[(int)BagType.Bag_Element] = bag = new List<ItemInMsg_CSharp>();
        }
        return bag;
    }

    /// <summary>Cell i of the element bag as the element messages carry it (an empty one: element 0).</summary>
    private static ElementGridStruct Grid(List<ItemInMsg_CSharp> bag, int i)
    {
        ItemInMsg_CSharp it = i < bag.Count ? bag[i] : null;
        return new ElementGridStruct { gridPos = (ushort)i, elementID = it == null ? (ushort)0 : it.itemType, elementNum = it == null ? 0 : it.itemDurableOrNum };
    }

    private static uint SignetRow(int type, int starLv)
    {
        foreach (string[] row in Table("ArtifactSignet_mobile", ref s_signets).Values)
        {
            if (row[1] == type.ToString() && row[2] == starLv.ToString())
            {
                return uint.Parse(row[0]);
            }
        }
        return 0;
    }

    private static bool Has(GameConnection c, int itemID, int num)
    {
        List<ItemInMsg_CSharp> bag;
        long have = 0;
        if (itemID > 0 && c.Role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag))
        {
            bag.ForEach(it => have += it != null && it.itemType == itemID ? it.itemDurableOrNum : 0);
        }
        return itemID <= 0 || have >= num;
    }

    /// <summary>Takes num of the item from the normal bag, telling the client each cell's new count.</summary>
    private static bool Pay(GameConnection c, int itemID, int num)
    {
        if (!Has(c, itemID, num))
        {
            return false;
        }
        List<ItemInMsg_CSharp> bag;
        uint left = itemID > 0 ? (uint)num : 0;
        if (c.Role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag))
        {
            for (int i = 0; i < bag.Count && left > 0; i++)
            {
                if (bag[i] != null && bag[i].itemType == itemID)
                {
                    uint n = Math.Min(left, bag[i].itemDurableOrNum);
                    left -= n;
                    c.Send(BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)i, n));
                }
            }
        }
        return true;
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
