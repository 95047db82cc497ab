// Stands in for the game server's treasure mining and escort (job 30): each role's mining is kept
// in memory (idle, or mining since a start time), and its escort (the cart it holds, the day's
// escorts, crystal escorts and plunders left); the requests are answered with the game's own reply
// messages, the yield worked out from the mine table and the time mined, the carts from the
// escort table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public static class MineEscortHandlers
{
    private class MineState
    {
        // null while idle.
        public DateTime? Started;
        // The escort: the cart held (0 for none) and the day's counts left.
        public EscortData Escort = new EscortData
        {
            escortCount = Escorts, maxEscortCount = Escorts, crystalEscortCount = CrystalEscorts,
            maxCrystalEscortCount = CrystalEscorts, plunderCount = Plunders, maxPlunderCount = Plunders,
        };
    }

    // The day's escorts, crystal escorts and plunders.
    private const int Escorts = 3, CrystalEscorts = 1, Plunders = 3;
    // GCSelectEscortRst's success code.
    private const int EscortSelected = 82000;

    // Seconds a started mining counts as already mined (a test sets it; 0 in play).
    public static int HeadStart = 0;
    // The mines a role has: its unlocked map count (the stand-in's roles have the first).
    private const int Mines = 1;
    // Yields come every ten minutes; the basket is full after WorldPar 61's hours.
    private const int Period = 600;
    private const int Refused = 1;

    private static Dictionary<string, string[]> s_mines, s_worldPar, s_escorts;
    private static readonly ConditionalWeakTable<GameRole, MineState> s_states = new ConditionalWeakTable<GameRole, MineState>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGScoopMineSysReq.wCmd] = (c, m) => Answer(c, (role, st) => Info(st));
        s.Handlers[CGStartScoopMineReq.wCmd] = (c, m) => Answer(c, (role, st) =>
        {
            GCStartScoopMineRes rst = new GCStartScoopMineRes { result = Refused };
            if (st.Started == null)
            {
                st.Started = DateTime.UtcNow.AddSeconds(-HeadStart);
                rst.result = 0;
            }
            return rst;
        });
        s.Handlers[CGGetMineRewardReq.wCmd] = (c, m) =>
        {
            CGGetMineRewardReq req = new CGGetMineRewardReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, (role, st) => OnClaim(role, st, req.consumeCrystal));
        };
        s.Handlers[CGGetSelfEscortInfoReq.wCmd] = (c, m) => Answer(c, (role, st) => new GCGetSelfEscortInfoRst { selfEscortData = st.Escort });
        s.Handlers[CGSelectEscortReq.wCmd] = (c, m) =>
        {
            CGSelectEscortReq req = new CGSelectEscortReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, (role, st) => OnSelectEscort(role, st, req.isCrystalEscort));
        };
        s.Handlers[CGCancelSelectEscortReq.wCmd] = (c, m) => Answer(c, (role, st) =>
        {
            GCCancelSelectEscortRst rst = new GCCancelSelectEscortRst { escortId = st.Escort.escortId, rst = st.Escort.escortId != 0 ? 0 : Refused };
            st.Escort.escortId = 0;
            return rst;
        });
        // No other role escorts a cart in the stand-in: nothing to plunder.
        s.Handlers[CGGetCanBePlunderListReq.wCmd] = (c, m) => c.Send(new GCGetCanBePlunderListRst());
    }

    /// <summary>A role without a cart is given one for its level: the lowest tier, or with a
    /// crystal escort (one of the day's) the highest.</summary>
    private static GCSelectEscortRst OnSelectEscort(GameRole role, MineState st, bool crystal)
    {
        GCSelectEscortRst rst = new GCSelectEscortRst { isCrystalEscort = crystal, rst = Refused };
        if (st.Escort.escortId != 0 || (crystal && st.Escort.crystalEscortCount <= 0))
        {
            return rst;
        }
        string[] pick = null;
        foreach (string[] row in Table("Escort_mobile", ref s_escorts).Values)
        {
            int tier, minLevel;
            if (int.TryParse(row[1], out tier) && int.TryParse(row[2], out minLevel) && role.Level >= minLevel
                && (pick == null || (crystal ? tier > int.Parse(pick[1]) : tier < int.Parse(pick[1]))))
            {
                pick = row;
            }
        }
        if (pick == null)
        {
            return rst;
        }
        if (crystal)
        {
            st.Escort.crystalEscortCount--;
        }
        st.Escort.escortId = uint.Parse(pick[0]);
        rst.escortId = st.Escort.escortId;
        rst.rst = EscortSelected;
        return rst;
    }

    private static void Answer(GameConnection c, Func<GameRole, MineState, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(c.Role, s_states.GetValue(c.Role, r => new MineState()));
        }
        c.Send(msg);
    }

    /// <summary>Ten-minute periods mined within the basket's time, and those past it (on the floor).</summary>
    private static void Periods(MineState st, out int inBasket, out int onFloor)
    {
        int full = int.Parse(Table("WorldPar_mobile", ref s_worldPar)["61"][2]) * 3600;
        int mined = st.Started == null ? 0 : (int)(DateTime.UtcNow - st.Started.Value).TotalSeconds;
        inBasket = Math.Min(mined, full) / Period;
        onFloor = Math.Max(0, mined - full) / Period;
    }

    private static GCScoopMineSysRes Info(MineState st)
    {
        GCScoopMineSysRes rst = new GCScoopMineSysRes();
        ScoopMineSysStruct sys = rst.scoopMineSys;
        sys.mineID = Mines;
        sys.curMineStatus = (uint)(st.Started == null ? CurMineStatus.NoStatus_Mine : CurMineStatus.Scooping_Mine);
        if (st.Started == null)
        {
            return rst;
        }
        sys.startTime = (uint)new DateTimeOffset(st.Started.Value).ToUnixTimeSeconds();
        int inBasket, onFloor;
        Periods(st, out inBasket, out onFloor);
        sys.coinAndExp = (uint)inBasket;
        sys.coinAndExpOnFloor = onFloor;
        // Each mine's drops: a period yields its item by the item's chance in a hundred.
        for (int i = 1; i <= Mines; i++)
        {
            string[] row = Table("ScoopMineConfig_mobile", ref s_mines)[i.ToString()];
            for (int k = 0; k < 3; k++)
            {
                int per = int.Parse(row[5 + 3 * k]);
                sys.mine[i].awardItemListInBasket[k] = (uint)(inBasket * per / 100);
                sys.mine[i].awardItemListOnFloor[k] = (uint)(onFloor * per / 100);
            }
        }
        return rst;
    }

    /// <summary>Ends the mining: the coins of the periods mined (the floor's too when paid for) go
    /// to the role; the mine is idle again.</summary>
    private static GCGetMineRewardRes OnClaim(GameRole role, MineState st, bool consumeCrystal)
    {
        GCGetMineRewardRes rst = new GCGetMineRewardRes { result = Refused, curMineStatus = (int)CurMineStatus.NoStatus_Mine };
        if (st.Started == null)
        {
            return rst;
        }
        int inBasket, onFloor;
        Periods(st, out inBasket, out onFloor);
        int periods = inBasket + (consumeCrystal ? onFloor : 0);
        for (int i = 1; i <= Mines; i++)
        {
            role.Gold += periods * long.Parse(Table("ScoopMineConfig_mobile", ref s_mines)[i.ToString()][1]);
        }
        st.Started = null;
        rst.result = 0;
        return rst;
    }

    /// <summary>A table of src/Resources by its first column, rows split on commas.</summary>
    private static Dictionary<string, string[]> Table(string name, ref Dictionary<string, string[]> cache)
    {
        if (cache == null)
        {
            Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", name + ".csv")))
            {
                string[] cells = line.Split(',');
                rows[cells[0]] = cells;
            }
            cache = rows;
        }
        return cache;
    }
}
