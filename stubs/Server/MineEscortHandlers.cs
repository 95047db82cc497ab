// Stands in for the game server's treasure mining and escort: each role's mining is kept
// in memory (idle, or mining since a start time), and its escort (the cart it holds, the day's
// escorts, crystal escorts and plunders left); the requests are answered with the game's own reply
// messages, the yield worked out from the mine table and the time mined, the carts from the
// escort table. A started escort takes what its cart needs and is on the road for EscortSeconds,
// open to one plunder by another role (which takes half its reward at once); at its end the role
// gets the cart's reward for its level (what a plunder left of it) and the result notice. A panda
// from the bag starts the mine's boost for WorldPar 1034's hours: a period whose yield comes while
// it runs yields WorldPar 1035's share (per cent) more.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

public static class MineEscortHandlers
{
    private class MineState
    {
        // null while idle.
        public DateTime? Started;
        // The mine boost's start (null: never used).
        public DateTime? BuffStarted;
        // The escort: the cart held (0 for none) and the day's counts left.
        public EscortData Escort = new EscortData
        {
            escortCount = Escorts, maxEscortCount = Escorts, crystalEscortCount = CrystalEscorts,
            maxCrystalEscortCount = CrystalEscorts, plunderCount = Plunders, maxPlunderCount = Plunders,
        };
        // The held cart's start on the road (null while held or none), its end and the connection
        // its result goes to.
        public DateTime? OnRoadSince;
        public Timer EscortEnd;
        public GameConnection Owner;
    }

    // The day's escorts, crystal escorts and plunders.
    private const int Escorts = 3, CrystalEscorts = 1, Plunders = 3;
    // GCSelectEscortRst's success code.
    private const int EscortSelected = 82000;
    // A cart on the road: open to a plunder, or plundered already (DartCarInfo's states).
    private const uint CartOpen = 0, CartPlundered = 3;
    // Refusals of a start or plunder (string ids the client shows): no cart held, the cart on the
    // road already, none of the day's escorts or plunders left, the cart's need unmet, a cart not
    // to be plundered.
    private const int NoCart = 1082006, OnRoad = 1082007, NoEscorts = 1082008, NoPlunders = 1082009, NeedUnmet = 1050422, NotPlunderable = 1050421;

    // The routine tasks' types of an escort and a plunder (DailyTask_mobile).
    private const int RoutineEscort = 28, RoutinePlunder = 29;

    // Seconds a started escort is on the road (the escort screen's EscortDurtime).
    public static int EscortSeconds = 180;

    // Seconds a started mining counts as already mined (MineEscortTests sets it; 0 in play).
    public static int HeadStart = 0;

    // The mines a role has: its unlocked map count (the stand-in's roles have the first).
    private const int Mines = 1;
    // Yields come every ten minutes; the basket is full after WorldPar 61's hours.
    private const int Period = 600;
    private const int Refused = 1;
    // No crystal escorts left today (the client's text for it).
    private const int NoCrystalEscorts = (int)E_CLI_CODE_STRID.STRINCODE423;
    // The boost's item (the panda, GameStateCity.UsePandaBuff) and its refusals
    // (GCUseScoopMineBuffRes: 1 a boost on already, 4 what it costs missing).
    private const ushort Panda = 12048;
    private const int BuffOn = 1, BuffUnpaid = 4;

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
            List<MsgBase> paid = new List<MsgBase>();
            Answer(c, (role, st) => OnClaim(c, st, req.consumeCrystal, paid));
            paid.ForEach(c.Send);
        };
        s.Handlers[CGUseScoopMineBuffReq.wCmd] = OnUseBuff;
        s.Handlers[CGGetSelfEscortInfoReq.wCmd] = (c, m) => Answer(c, (role, st) => SelfInfo(st));
        s.Handlers[CGSelectEscortReq.wCmd] = (c, m) =>
        {
            CGSelectEscortReq req = new CGSelectEscortReq();
            req.FromByteArray(m, 0, m.Length);
            List<MsgBase> paid = new List<MsgBase>();
            Answer(c, (role, st) => OnSelectEscort(role, st, req.isCrystalEscort, paid));
            paid.ForEach(c.Send);
        };
        s.Handlers[CGCancelSelectEscortReq.wCmd] = (c, m) => Answer(c, (role, st) =>
        {
            // A cart on the road is not given back.
            bool held = st.Escort.escortId != 0 && st.OnRoadSince == null;
            GCCancelSelectEscortRst rst = new GCCancelSelectEscortRst { escortId = st.Escort.escortId, rst = held ? 0 : NoCart };
            if (held)
            {
                st.Escort.escortId = 0;
            }
            return rst;
        });
        s.Handlers[CGGetCanBePlunderListReq.wCmd] = (c, m) => Answer(c, (role, st) => PlunderList(c.World, role));
        s.Handlers[CGGetPlunderEscortInfoReq.wCmd] = (c, m) =>
        {
            CGGetPlunderEscortInfoReq req = new CGGetPlunderEscortInfoReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, (role, st) => PlunderInfo(c.World, req.escortOwnerId));
        };
        s.Handlers[CGStartEscortOrPlunderReq.wCmd] = (c, m) =>
        {
            CGStartEscortOrPlunderReq req = new CGStartEscortOrPlunderReq();
            req.FromByteArray(m, 0, m.Length);
            if (req.isEscort)
            {
                OnStartEscort(c, req);
            }
            else
            {
                OnPlunder(c, req);
            }
        };
    }

    /// <summary>The held cart goes on the road: what it needs is taken, one of the day's escorts
    /// used; its end comes EscortSeconds later.</summary>
    private static void OnStartEscort(GameConnection c, CGStartEscortOrPlunderReq req)
    {
        if (c.Role == null)
        {
            return;
        }
        GCStartEscortOrPlunderRst rst = new GCStartEscortOrPlunderRst { isEscort = true, crystalEscort = req.crystalEscort };
        List<MsgBase> paid = new List<MsgBase>();
        GCGetSelfEscortInfoRst info;
        lock (c.World.Lock)
        {
            MineState st = s_states.GetValue(c.Role, r => new MineState());
            string[] cart;
            Table("Escort_mobile", ref s_escorts).TryGetValue(st.Escort.escortId.ToString(), out cart);
            rst.rst = cart == null ? NoCart : st.OnRoadSince != null ? OnRoad : st.Escort.escortCount <= 0 ? NoEscorts
                : !TakeNeed(c, uint.Parse(cart[3]), uint.Parse(cart[4]), paid) ? NeedUnmet : 0;
            if (rst.rst == 0)
            {
                st.Escort.escortCount--;
                st.Escort.escortState = CartOpen;
                st.OnRoadSince = DateTime.UtcNow;
                st.Owner = c;
                GameRole role = c.Role;
                st.EscortEnd = new Timer(o => EndEscort(role, st), null, EscortSeconds * 1000, Timeout.Infinite);
            }
            info = SelfInfo(st);
        }
        foreach (MsgBase msg in paid)
        {
            c.Send(msg);
        }
        c.Send(rst);
        c.Send(info);
    }

    /// <summary>What a cart needs: gold, or items from the normal bag; taken when the role has it.</summary>
    private static bool TakeNeed(GameConnection c, uint item, uint num, List<MsgBase> paid)
    {
        if (item == 0 || num == 0)
        {
            return true;
        }
        if (item == RewardHandlers.GoldItem)
        {
            if (c.Role.Gold < num)
            {
                return false;
            }
            paid.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_GOLD, chgVal = -(int)num, originVal = (uint)c.Role.Gold });
            c.Role.Gold -= num;
            return true;
        }
        List<ItemInMsg_CSharp> bag;
        if (!c.Role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag) || bag.Where(x => x != null && x.itemType == item).Sum(x => (long)x.itemDurableOrNum) < num)
        {
            return false;
        }
        for (int slot = 0; slot < bag.Count && num > 0; slot++)
        {
            if (bag[slot] != null && bag[slot].itemType == item)
            {
                uint n = Math.Min(num, bag[slot].itemDurableOrNum);
                paid.Add(BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)slot, n));
                num -= n;
            }
        }
        return true;
    }

    /// <summary>The escort's end: the cart's reward for the role's level (half of it when the cart
    /// was plundered) goes to the role, the cart is done and the result goes to the role's client
    /// (the one it is online with now), which hears it only in the city (CityHandlers.SendInCity).</summary>
    private static void EndEscort(GameRole role, MineState st)
    {
        List<MsgBase> msgs = new List<MsgBase>();
        GameConnection c = st.Owner;
        lock (c.World.Lock)
        {
            c = ChatHandlers.Online(c.World).Find(x => x.Role == role) ?? c;
            string[] cart;
            if (st.OnRoadSince == null || !Table("Escort_mobile", ref s_escorts).TryGetValue(st.Escort.escortId.ToString(), out cart))
            {
                return;
            }
            uint share = st.Escort.escortState == CartPlundered ? 2u : 1u;
            uint exp, gold;
            Reward(c, role, cart, role.Level, share, msgs, out exp, out gold);
            msgs.Add(new GCEscortResultNtf { result = (int)EscortResultType.Success, exp = exp, gold = gold });
            msgs.AddRange(TaskHandlers.Count(role, RoutineEscort));
            st.Escort.escortId = 0;
            st.Escort.escortState = CartOpen;
            st.Escort.progress++;
            st.OnRoadSince = null;
            st.EscortEnd.Dispose();
            msgs.Add(SelfInfo(st));
        }
        CityHandlers.SendInCity(c, msgs);
    }

    /// <summary>A cart's reward for a level (Escort_mobile: coins and experience growing by level
    /// above its minimum, its items), a share of it (1 whole, 2 half) given to role, whose client
    /// is c; the items that find no room in the bag come by mail.</summary>
    private static void Reward(GameConnection c, GameRole role, string[] cart, int level, uint share, List<MsgBase> msgs, out uint exp, out uint gold)
    {
        uint above = (uint)Math.Max(0, level - int.Parse(cart[2]));
        gold = (uint.Parse(cart[5]) + above * uint.Parse(cart[6])) / share;
        exp = share == 1 ? uint.Parse(cart[7]) + above * uint.Parse(cart[8]) : 0;
        msgs.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_GOLD, chgVal = (int)gold, originVal = (uint)role.Gold });
        role.Gold += gold;
        if (c.Role == role)
        {
            RewardHandlers.AddExp(c, exp, msgs);
        }
        List<KeyValuePair<uint, uint>> left = new List<KeyValuePair<uint, uint>>();
        for (int i = 9; i <= 11; i += 2)
        {
            uint item = uint.Parse(cart[i]), num = uint.Parse(cart[i + 1]) / share;
            MsgBase given = item != 0 && num != 0 ? ShopHandlers.Give(role, (ushort)item, num) : null;
            if (given != null)
            {
                msgs.Add(given);
            }
            else if (item != 0 && num != 0)
            {
                left.Add(new KeyValuePair<uint, uint>(item, num));
            }
        }
        List<MsgBase> news = MailHandlers.Post(role, left);
        if (c.Role == role)
        {
            msgs.AddRange(news);
        }
    }

    /// <summary>Another role's open cart on the road is plundered: one of the day's plunders is
    /// used, the plunderer takes half the cart's reward (for its owner's level) at once.</summary>
    private static void OnPlunder(GameConnection c, CGStartEscortOrPlunderReq req)
    {
        if (c.Role == null)
        {
            return;
        }
        GCStartEscortOrPlunderRst rst = new GCStartEscortOrPlunderRst { isEscort = false };
        List<MsgBase> msgs = new List<MsgBase>();
        lock (c.World.Lock)
        {
            MineState st = s_states.GetValue(c.Role, r => new MineState());
            GameRole owner = c.World.Accounts.Values.SelectMany(a => a.Roles).FirstOrDefault(r => r.ID == req.escortOwnerId && r != c.Role);
            MineState target;
            string[] cart = null;
            if (owner == null || !s_states.TryGetValue(owner, out target) || target.OnRoadSince == null || target.Escort.escortState != CartOpen
                || !Table("Escort_mobile", ref s_escorts).TryGetValue(target.Escort.escortId.ToString(), out cart))
            {
                rst.rst = NotPlunderable;
            }
            else if (st.Escort.plunderCount <= 0)
            {
                rst.rst = NoPlunders;
            }
            else
            {
                st.Escort.plunderCount--;
                target.Escort.escortState = CartPlundered;
                uint exp, gold;
                Reward(c, c.Role, cart, owner.Level, 2, msgs, out exp, out gold);
                msgs.Add(new GCEscortResultNtf { result = (int)EscortResultType.Success, exp = exp, gold = gold });
                msgs.AddRange(TaskHandlers.Count(c.Role, RoutinePlunder));
            }
            msgs.Insert(0, rst);
            msgs.Add(SelfInfo(st));
        }
        foreach (MsgBase msg in msgs)
        {
            c.Send(msg);
        }
    }

    private static GCGetSelfEscortInfoRst SelfInfo(MineState st)
    {
        st.Escort.escortDurationTime = Left(st);
        return new GCGetSelfEscortInfoRst { selfEscortData = st.Escort };
    }

    /// <summary>Seconds the cart has left on the road (0 while none is).</summary>
    private static uint Left(MineState st)
    {
        return st.OnRoadSince == null ? 0 : (uint)Math.Max(0, EscortSeconds - (DateTime.UtcNow - st.OnRoadSince.Value).TotalSeconds);
    }

    /// <summary>The carts of other roles on the road, as many as the list holds.</summary>
    private static GCGetCanBePlunderListRst PlunderList(GameWorld w, GameRole me)
    {
        GCGetCanBePlunderListRst rst = new GCGetCanBePlunderListRst();
        int i = 0;
        foreach (GameRole r in w.Accounts.Values.SelectMany(a => a.Roles))
        {
            MineState st;
            if (r == me || i >= rst.canBePlunderList.Length || !s_states.TryGetValue(r, out st) || st.OnRoadSince == null)
            {
                continue;
            }
            rst.canBePlunderList[i++] = new CanBePlunderEscort
            {
                roleId = r.ID, roleName = r.Name, roleUnionName = string.Empty, roleLevel = (uint)r.Level, roleEscortId = st.Escort.escortId,
                roleEscortState = st.Escort.escortState, roleEscortDurationTime = Left(st),
            };
        }
        return rst;
    }

    /// <summary>A role's cart on the road, as the plunder panel shows it (no cart: escort id 0).</summary>
    private static GCGetPlunderEscortInfoRst PlunderInfo(GameWorld w, ulong ownerId)
    {
        GCGetPlunderEscortInfoRst rst = new GCGetPlunderEscortInfoRst { rst = NotPlunderable };
        GameRole owner = w.Accounts.Values.SelectMany(a => a.Roles).FirstOrDefault(r => r.ID == ownerId);
        MineState st;
        if (owner != null && s_states.TryGetValue(owner, out st) && st.OnRoadSince != null)
        {
            rst.rst = 0;
            rst.escortId = st.Escort.escortId;
            rst.escortState = (int)st.Escort.escortState;
            rst.escortDurationTime = Left(st);
        }
        return rst;
    }

    /// <summary>A role without a cart is given one for its level: the lowest tier, or with a
    /// crystal escort (one of the day's, also for the cart held, for WorldPar
    /// ESCORT_CRYSTAL_TOTAL_NOOD crystals) the highest.</summary>
    private static GCSelectEscortRst OnSelectEscort(GameRole role, MineState st, bool crystal, List<MsgBase> paid)
    {
        GCSelectEscortRst rst = new GCSelectEscortRst { isCrystalEscort = crystal, rst = crystal && st.Escort.crystalEscortCount <= 0 ? NoCrystalEscorts : OnRoad };
        if ((st.Escort.escortId != 0 && !crystal) || st.OnRoadSince != null || (crystal && st.Escort.crystalEscortCount <= 0))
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
            GCObjEventMobile price = ShopHandlers.Pay(role, false, ShopHandlers.WorldPar(E_WORLD_PAR.ESCORT_CRYSTAL_TOTAL_NOOD));
            if (price == null)
            {
                return rst;
            }
            paid.Add(price);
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

    /// <summary>Of the mining's periods first + 1 to first + count, those whose yield came while the boost ran.</summary>
    private static int Boosted(MineState st, int first, int count)
    {
        int n = 0;
        for (int k = first + 1; st.BuffStarted != null && k <= first + count; k++)
        {
            DateTime yield = st.Started.Value.AddSeconds(k * Period);
            if (yield >= st.BuffStarted.Value && yield < st.BuffStarted.Value.AddHours(ShopHandlers.WorldPar(E_WORLD_PAR.SCOOPMINE_BUFFDURATION)))
            {
                n++;
            }
        }
        return n;
    }

    /// <summary>The mine boost: one panda from the bag starts it, unless one is on; the result,
    /// the panda taken and the mine's state with the boost go out.</summary>
    private static void OnUseBuff(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> sent = new List<MsgBase>();
        GCUseScoopMineBuffRes rst = new GCUseScoopMineBuffRes { rstCode = BuffUnpaid };
        lock (c.World.Lock)
        {
            MineState st = s_states.GetValue(c.Role, r => new MineState());
            int slot = BagHandlers.Cell(c.Role, Panda);
            if (st.BuffStarted != null && st.BuffStarted.Value.AddHours(ShopHandlers.WorldPar(E_WORLD_PAR.SCOOPMINE_BUFFDURATION)) > DateTime.UtcNow)
            {
                rst.rstCode = BuffOn;
            }
            else if (slot >= 0)
            {
                sent.Add(BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)slot, 1));
                st.BuffStarted = DateTime.UtcNow;
                rst.rstCode = 0;
            }
            sent.Insert(0, rst);
            sent.Add(Info(st));
        }
        sent.ForEach(c.Send);
    }

    private static GCScoopMineSysRes Info(MineState st)
    {
        GCScoopMineSysRes rst = new GCScoopMineSysRes();
        if (st.BuffStarted != null)
        {
            rst.scoopMineBuffStartTime = (ulong)new DateTimeOffset(st.BuffStarted.Value).ToUnixTimeSeconds();
        }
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
        rst.coinAndExpByBuff = (ushort)Boosted(st, 0, inBasket);
        rst.coinAndExpByBuffOnFloor = (ushort)Boosted(st, inBasket, onFloor);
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

    /// <summary>Ends the mining: the coins and experience of the periods mined (the floor's too
    /// when paid for) go to the role, their data events into paid; the mine is idle again.</summary>
    private static GCGetMineRewardRes OnClaim(GameConnection c, MineState st, bool consumeCrystal, List<MsgBase> paid)
    {
        GCGetMineRewardRes rst = new GCGetMineRewardRes { result = Refused, curMineStatus = (int)CurMineStatus.NoStatus_Mine };
        if (st.Started == null)
        {
            return rst;
        }
        int inBasket, onFloor;
        Periods(st, out inBasket, out onFloor);
        uint periods = (uint)(inBasket + (consumeCrystal ? onFloor : 0));
        // The boosted periods' share more, in hundredths of a period.
        uint boost = (uint)(Boosted(st, 0, inBasket) + (consumeCrystal ? Boosted(st, inBasket, onFloor) : 0)) * ShopHandlers.WorldPar(E_WORLD_PAR.SCOOPMINE_BUFF_EFFECT);
        for (int i = 1; i <= Mines; i++)
        {
            string[] mine = Table("ScoopMineConfig_mobile", ref s_mines)[i.ToString()];
            paid.AddRange(RewardHandlers.Grant(c, RewardHandlers.GoldItem, periods * uint.Parse(mine[1]) + boost * uint.Parse(mine[1]) / 100));
            RewardHandlers.AddExp(c, periods * uint.Parse(mine[2]) + boost * uint.Parse(mine[2]) / 100, paid);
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
