// Stands in for the game server's astrology (star sign) logic: each role's star tower
// floor and the star waiting on it, its cache, bag and worn stars and its star fragments are kept
// in memory. A tower draw costs the floor's gold, draws a level-1 star by the floor's quality odds
// and climbs a floor by its odds (else falls back to floor 0), a star still waiting there becoming
// its fragments; the star is picked into the cache, moved to the bag, worn, decomposed into
// fragments or upgraded with them, as the astrology tables say; the bag as the client tidied it is
// taken when it holds the same stars. The star slots open are those the role bought or as many as
// its level opens; the next is bought with crystals for the levels it opens early. Every reply is
// the game's own message, built from the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class AstrologyHandlers
{
    private const int OK = (int)AstrologyReturnCode.Astrology_TYPE_SUCCESS;
    private const int Fail = (int)AstrologyReturnCode.Astrology_TYPE_SYSTEM_ERROR;

    private class Stars
    {
        public uint Floor;
        public uint Waiting;
        public uint Fragments;
        public uint Bought;
        public uint[] Cache = new uint[12];
        public uint[] Bag = new uint[30];
        public uint[] Equip = new uint[12];
    }

    // Star table rows by id: quality, level, nextLevelId, upgradeNeedNum, decomposedNum.
    private static Dictionary<uint, uint[]> s_stars;
    // Floor table rows by floor: needGold, goFloorProb, then the quality odds.
    private static Dictionary<uint, uint[]> s_floors;
    // Slot table rows by hole (from 0): openLevel, spendCrystalFactor.
    private static Dictionary<uint, uint[]> s_holes;
    private static readonly Random s_random = new Random();
    private static readonly ConditionalWeakTable<GameRole, Stars> s_roles = new ConditionalWeakTable<GameRole, Stars>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetEquipAstrology.wCmd] = (c, m) => Answer(c, st => new GCGetEquipAstrology { equipAstrologyList = (uint[])st.Equip.Clone() });
        s.Handlers[CGEnterMyGuardAstrology.wCmd] = (c, m) => Answer(c, st => new GCEnterMyGuardAstrology
        {
            alreadyEquipAstrologyGridNum = (uint)Array.FindAll(st.Equip, id => id != 0).Length, decNum = st.Fragments,
            equipAstrologyLimitGridNum = Limit(c.Role, st),
        });
        s.Handlers[CGAddEquipGridNumInAstrology.wCmd] = (c, m) =>
        {
            GCObjEventMobile paid = null;
            Answer(c, st =>
            {
                GCAddEquipGridNumInAstrology rst = new GCAddEquipGridNumInAstrology { result = Fail, newLimit = Limit(c.Role, st) };
                uint[] hole;
                if (s_holes.TryGetValue(rst.newLimit, out hole) && (paid = ShopHandlers.Pay(c.Role, false, (uint)(hole[0] - c.Role.Level) * hole[1])) != null)
                {
                    st.Bought = ++rst.newLimit;
                    rst.result = OK;
                }
                return rst;
            });
            if (paid != null)
            {
                c.Send(paid);
            }
        };
        s.Handlers[CGEnterAstrologySys.wCmd] = (c, m) => Answer(c, st =>
        {
            GCEnterAstrologySys rst = new GCEnterAstrologySys { curFloor = st.Floor, curGetAstrology = st.Waiting, decNum = st.Fragments };
            Array.Copy(st.Cache, rst.cacheAstrologyList, st.Cache.Length);
            Array.Copy(st.Bag, rst.getAstrologyList, st.Bag.Length);
            return rst;
        });
        s.Handlers[CGAddAstrologyFloor.wCmd] = (c, m) =>
        {
            long gold = c.Role != null ? c.Role.Gold : 0;
            Answer(c, st => OnDraw(c.Role, st, Read(new CGAddAstrologyFloor(), m)));
            // The gold the draw took, as the server tells a role its gold changed.
            if (c.Role != null && c.Role.Gold != gold)
            {
                c.Send(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_GOLD, chgVal = (int)(c.Role.Gold - gold), originVal = (uint)gold });
            }
        };
        s.Handlers[CGGetAstrologyCurFloor.wCmd] = (c, m) => Answer(c, st =>
        {
            GCGetAstrologyCurFloor rst = new GCGetAstrologyCurFloor { result = Fail, gridNumInCache = Array.IndexOf(st.Cache, 0u) };
            if (st.Waiting != 0 && rst.gridNumInCache >= 0)
            {
                st.Cache[rst.gridNumInCache] = rst.astrologyID = st.Waiting;
                st.Waiting = 0;
                st.Floor = 0;
                rst.result = OK;
            }
            return rst;
        });
        s.Handlers[CGFromCacheToBagInAstrology.wCmd] = (c, m) => Answer(c, st => OnCacheToBag(st, Read(new CGFromCacheToBagInAstrology(), m)));
        s.Handlers[CGEquipMyAstrology.wCmd] = (c, m) => Answer(c, st => OnEquip(st, Read(new CGEquipMyAstrology(), m)));
        s.Handlers[CGDecMyAstrology.wCmd] = (c, m) => Answer(c, st => OnDecompose(st, Read(new CGDecMyAstrology(), m)));
        s.Handlers[CGUpgradeMyAstrology.wCmd] = (c, m) => Answer(c, st => OnUpgrade(st, Read(new CGUpgradeMyAstrology(), m)));
        s.Handlers[CGClearAstrologyBagReq.wCmd] = (c, m) => Answer(c, st => OnClearBag(st, Read(new CGClearAstrologyBagReq(), m)));
    }

    private static void Answer(GameConnection c, Func<Stars, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            Tables();
            msg = reply(s_roles.GetValue(c.Role, r => new Stars()));
        }
        c.Send(msg);
    }

    private static MsgBase OnDraw(GameRole role, Stars st, CGAddAstrologyFloor req)
    {
        GCAddAstrologyFloor rst = new GCAddAstrologyFloor { result = Fail, fromFloor = st.Floor, toFloor = st.Floor, curGetAstrology = st.Waiting, curDecNum = st.Fragments };
        uint[] floor;
        if (req.curFloor != st.Floor || !s_floors.TryGetValue(st.Floor, out floor) || role.Gold < floor[0])
        {
            return rst;
        }
        role.Gold -= floor[0];
        // The quality by the floor's odds (qualities 1, 2, ... in order), then a level-1 star of it.
        int roll = s_random.Next(100), quality = 1;
        for (int i = 2; i < floor.Length && roll >= floor[i]; i++)
        {
            roll -= (int)floor[i];
            quality++;
        }
        List<uint> level1 = new List<uint>(), ofQuality = new List<uint>();
        foreach (KeyValuePair<uint, uint[]> star in s_stars)
        {
            if (star.Value[1] == 1)
            {
                level1.Add(star.Key);
                if (star.Value[0] == quality)
                {
                    ofQuality.Add(star.Key);
                }
            }
        }
        List<uint> from = ofQuality.Count > 0 ? ofQuality : level1;
        // A star left waiting on the tower becomes its decomposedNum fragments.
        uint[] waiting;
        if (s_stars.TryGetValue(st.Waiting, out waiting))
        {
            st.Fragments += waiting[4];
        }
        st.Waiting = from.Count > 0 ? from[s_random.Next(from.Count)] : 0;
        st.Floor = s_random.Next(100) < floor[1] && s_floors.ContainsKey(st.Floor + 1) ? st.Floor + 1 : 0;
        rst.toFloor = st.Floor;
        rst.curGetAstrology = st.Waiting;
        rst.curDecNum = st.Fragments;
        rst.result = OK;
        return rst;
    }

    private static MsgBase OnCacheToBag(Stars st, CGFromCacheToBagInAstrology req)
    {
        for (int i = 0; i < req.storeNum && i < req.cacheGridNum.Length; i++)
        {
            uint from = req.cacheGridNum[i], to = req.bagGridNum[i];
            if (req.cacheAstrologyId[i] == 0)
            {
                continue;
            }
            if (from >= st.Cache.Length || to >= st.Bag.Length || st.Cache[from] != req.cacheAstrologyId[i] || st.Bag[to] != 0)
            {
                return new GCFromCacheToBagInAstrology { result = Fail };
            }
            st.Bag[to] = st.Cache[from];
            st.Cache[from] = 0;
        }
        return new GCFromCacheToBagInAstrology { result = OK };
    }

    /// <summary>The bag star and the worn star (either may be none) change places.</summary>
    private static MsgBase OnEquip(Stars st, CGEquipMyAstrology req)
    {
        GCEquipMyAstrology rst = new GCEquipMyAstrology
        {
            result = Fail, from_Grid_Bag = req.from_Grid_Bag, from_Astrology_Bag = req.from_Astrology_Bag,
            to_Grid_EuqipList = req.to_Grid_EuqipList, to_Astrology_EquipList = req.to_Astrology_EquipList,
        };
        if (req.from_Grid_Bag < st.Bag.Length && req.to_Grid_EuqipList < st.Equip.Length
            && st.Bag[req.from_Grid_Bag] == req.from_Astrology_Bag && st.Equip[req.to_Grid_EuqipList] == req.to_Astrology_EquipList)
        {
            st.Bag[req.from_Grid_Bag] = req.to_Astrology_EquipList;
            st.Equip[req.to_Grid_EuqipList] = req.from_Astrology_Bag;
            rst.result = OK;
        }
        return rst;
    }

    /// <summary>Each star named (bag, or worn for area 0) gives its decomposedNum fragments.</summary>
    private static MsgBase OnDecompose(Stars st, CGDecMyAstrology req)
    {
        uint[] area = req.decArea == 1 ? st.Bag : st.Equip;
        for (int i = 0; i < req.decNum && i < req.Dec_Grid.Length; i++)
        {
            uint grid = req.Dec_Grid[i];
            uint[] star;
            if (grid < area.Length && area[grid] == req.Dec_AstrologyID[i] && s_stars.TryGetValue(area[grid], out star))
            {
                st.Fragments += star[4];
                area[grid] = 0;
            }
        }
        return new GCDecMyAstrology { result = OK, decNum = st.Fragments };
    }

    /// <summary>The client's tidied bag becomes the bag when it holds the same stars.</summary>
    private static MsgBase OnClearBag(Stars st, CGClearAstrologyBagReq req)
    {
        uint[] mine = (uint[])st.Bag.Clone(), tidied = (uint[])req.getAstrologyList.Clone();
        Array.Sort(mine);
        Array.Sort(tidied);
        if (!mine.AsSpan().SequenceEqual(tidied))
        {
            return new GCClearAstrologyBagRes { result = (int)AstrologyReturnCode.Astrology_TYPE_Clean_Fail };
        }
        Array.Copy(req.getAstrologyList, st.Bag, st.Bag.Length);
        return new GCClearAstrologyBagRes { result = OK };
    }

    /// <summary>The star's upgradeNeedNum fragments make it its next level.</summary>
    private static MsgBase OnUpgrade(Stars st, CGUpgradeMyAstrology req)
    {
        uint[] area = req.decArea == 1 ? st.Bag : st.Equip;
        uint[] star;
        GCUpgradeMyAstrology rst = new GCUpgradeMyAstrology { result = Fail, curDecNum = st.Fragments };
        if (req.Upgrade_Grid < area.Length && area[req.Upgrade_Grid] == req.Upgrade_AstrologyID && s_stars.TryGetValue(req.Upgrade_AstrologyID, out star)
            && star[2] != 0 && st.Fragments >= star[3])
        {
            st.Fragments -= star[3];
            area[req.Upgrade_Grid] = star[2];
            rst.curDecNum = st.Fragments;
            rst.result = OK;
        }
        return rst;
    }

    /// <summary>The role's open slots: those it bought, or as many as its level opens.</summary>
    private static uint Limit(GameRole role, Stars st)
    {
        uint open = 0;
        foreach (uint[] hole in s_holes.Values)
        {
            if (hole[0] <= role.Level)
            {
                open++;
            }
        }
        return Math.Max(st.Bought, open);
    }

    private static void Tables()
    {
        if (s_stars != null)
        {
            return;
        }
        string dir = Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources");
        Dictionary<uint, uint[]> floors = new Dictionary<uint, uint[]>();
        foreach (string[] row in Rows(Path.Combine(dir, "AstrologyFloor_mobile.csv"), "floor", "needGold", "goFloorProb", "qualityProb"))
        {
            List<uint> cells = new List<uint> { uint.Parse(row[1]), uint.Parse(row[2]) };
            cells.AddRange(Array.ConvertAll(row[3].Split(';'), uint.Parse));
            floors[uint.Parse(row[0])] = cells.ToArray();
        }
        s_floors = floors;
        s_holes = ByFirst(Path.Combine(dir, "AstrologyHole_mobile.csv"), "hole", "openLevel", "spendCrystalFactor");
        s_stars = ByFirst(Path.Combine(dir, "Astrology_mobile.csv"), "id", "quality", "level", "nextLevelId", "upgradeNeedNum", "decomposedNum");
    }

    /// <summary>A table's rows of numbers by their first named column: the other columns.</summary>
    private static Dictionary<uint, uint[]> ByFirst(string file, params string[] cols)
    {
        Dictionary<uint, uint[]> rows = new Dictionary<uint, uint[]>();
        foreach (string[] row in Rows(file, cols))
        {
            rows[uint.Parse(row[0])] = Array.ConvertAll(row[1..], uint.Parse);
        }
        return rows;
    }

    /// <summary>The named columns of a table's rows.</summary>
    private static IEnumerable<string[]> Rows(string file, params string[] cols)
    {
        string[] lines = File.ReadAllLines(file);
        List<string> head = new List<string>(lines[0].Split(','));
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            yield return Array.ConvertAll(cols, col => cells[head.IndexOf(col)]);
        }
    }
}
