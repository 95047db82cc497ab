// Stands in for the game server's copy (level) logic: entering a level, the scene-loaded
// handshake and who runs the monsters, the potion, a boss's death and its drops, picking them up,
// reviving, the clearing score, sweeps (and their reset) and leaving for the city; and of the timed
// modes the kingdom (dungeon) boss: the bosses' state, the fight's entry, its damage
// ranking and experience. Each role's copy is kept in memory; each request is answered with the
// game's own reply message, built from the request, that state and the tables in src/Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class BattleHandlers
{
    /// <summary>The copy a role is in.</summary>
    private class CopyState
    {
        public uint LevelID;
        /// <summary>The level's fight is over (its clearing reported): the copy can't be rejoined.</summary>
        public bool Scored;
        public DateTime EnteredAt;
        /// <summary>Ends the fight when the copy's time is up.</summary>
        public System.Threading.Timer Clock;
        /// <summary>Monster instance -> config ID and place, as the client reported their spawns.</summary>
        public Dictionary<uint, uint> Monsters = new Dictionary<uint, uint>();
        public Dictionary<uint, PosInMsg_CSharp> Places = new Dictionary<uint, PosInMsg_CSharp>();
        /// <summary>Sweeps done, by level (the stand-in's day never ends).</summary>
        public Dictionary<uint, uint> Sweeps = new Dictionary<uint, uint>();
        /// <summary>Resets of the sweeps done, by level.</summary>
        public Dictionary<uint, uint> Resets = new Dictionary<uint, uint>();
        /// <summary>The stars of each cleared level's best clearing, by level.</summary>
        public Dictionary<uint, uint> Stars = new Dictionary<uint, uint>();
        /// <summary>Dropped items lying in the copy, by item UID.</summary>
        public Dictionary<ulong, ItemInMsg_CSharp> Drops = new Dictionary<ulong, ItemInMsg_CSharp>();
    }

    /// <summary>A copy's fight time in seconds (the real server's own setting; a test may shorten it).</summary>
    public static uint CopyTimeLimit = 600;
    private static ulong s_nextItemUID = 900000;
    private static Dictionary<string, string[]> s_levels, s_monsters, s_worldMap, s_bosses;
    private static readonly ConditionalWeakTable<GameRole, CopyState> s_states = new ConditionalWeakTable<GameRole, CopyState>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileCopyTeamReq.wCmd] = OnCopyTeam;
        s.Handlers[CGMobileCopyLoadingComplete.wCmd] = OnLoadingComplete;
        s.Handlers[CGMobileIncopyCustomMsg.wCmd] = OnCustomMsg;
        s.Handlers[CGMobileObjectDie.wCmd] = OnObjectDie;
        s.Handlers[CGMobilePlayerRebirth.wCmd] = (c, m) =>
        {
            CGMobilePlayerRebirth req = Read(new CGMobilePlayerRebirth(), m);
            if (c.Role != null)
            {
                List<MsgBase> paid = Use(c, RebornCoin);
                paid.ForEach(c.Send);
                c.Send(new GCMobileCopyRebirthRst { rst = paid.Count > 0, playerID = c.Account.PlayerID, rebirthType = req.rebirthType });
            }
        };
        // The potion button: a healing potion from the bag, else its mall price.
        s.Handlers[CGUseBloodConditionReq.wCmd] = (c, m) =>
        {
            if (c.Role != null)
            {
                lock (c.World.Lock)
                {
                    c.Send(new GCUseBloodConditionRes { price = BagHandlers.Cell(c.Role, Potion) >= 0 ? 0 : MallPrice(Potion) });
                }
            }
        };
        s.Handlers[CGUseBloodBottleReq.wCmd] = (c, m) =>
        {
            if (c.Role != null)
            {
                List<MsgBase> paid = Use(c, Potion);
                paid.ForEach(c.Send);
                c.Send(new GCUseBloodBottleRes { oriHp = Read(new CGUseBloodBottleReq(), m).oriHp, isSuccess = paid.Count > 0 });
            }
        };
        s.Handlers[CGSoloCopyFightReport.wCmd] = OnFightReport;
        s.Handlers[CGMobileLeaveCopyReq.wCmd] = OnLeaveCopy;
        s.Handlers[CGMobileCopySweepReq.wCmd] = OnSweep;
        s.Handlers[CGResetSweepNumReq.wCmd] = OnResetSweeps;
        s.Handlers[CGMobileKindomBossInfoReq.wCmd] = OnKindomBossInfo;
        s.Handlers[CGMobileUnionBossFightingReq.wCmd] = OnBossFighting;
        Action<GameConnection, byte[]> move = s.Handlers[CGMoveItemRequest.wCmd];
        s.Handlers[CGMoveItemRequest.wCmd] = (c, m) =>
        {
            CGMoveItemRequest req = Read(new CGMoveItemRequest(), m);
            if (req.rgnSrc == (int)E_ITEMOP_REGION_CSharp.OUTER)
            {
                OnPick(c, req);
            }
            else
            {
                move(c, m);
            }
        };
    }

    /// <summary>The items the client spends in a fight: a revive's reborn coin (GamePolicyBase.RefreshReboinUIInfo)
    /// and the potion button's healing potion.</summary>
    private const ushort RebornCoin = 134, Potion = 1001;
    /// <summary>The sweep ticket, one a sweep (WorldMapUI.IsEnoughRaidItem).</summary>
    private const ushort SweepTicket = 12013;

    /// <summary>The mall row's price of one of the item (in crystals).</summary>
    private static uint MallPrice(ushort item)
    {
        Dictionary<string, string> row = ShopHandlers.Table("itemMall_mobile").Find(r => r["ItemId"] == item.ToString());
        return row == null ? uint.MaxValue : uint.Parse(row["UnitPrice"]);
    }

    /// <summary>Uses one of the item: from the bag, else bought at its mall price in crystals. What
    /// tells the client (the cell or the crystals); empty when the role has neither.</summary>
    private static List<MsgBase> Use(GameConnection c, ushort item)
    {
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            int cell = BagHandlers.Cell(c.Role, item);
            MsgBase paid = cell >= 0 ? BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)cell, 1) : ShopHandlers.Pay(c.Role, false, MallPrice(item));
            if (paid != null)
            {
                sent.Add(paid);
            }
        }
        return sent;
    }

    private static CopyState State(GameConnection c)
    {
        return s_states.GetValue(c.Role, r => new CopyState());
    }

    /// <summary>Entering a level alone: the team is made at once and the player is sent to its map,
    /// a world map level for its action points (refused without them). Entering the level the role
    /// is still in (the client's rejoin after a lost link) costs nothing; a level whose fight is over
    /// can't be rejoined, and the role leaves it.</summary>
    private static void OnCopyTeam(GameConnection c, byte[] m)
    {
        CGMobileCopyTeamReq req = Read(new CGMobileCopyTeamReq(), m);
        if (c.Role == null || req.reqType != NetworkProxy.COPY_TEAM_REQ_ENTER)
        {
            return;
        }
        bool known = Table("Level_mobile", ref s_levels).ContainsKey(req.copyTypeID.ToString());
        GCObjEventMobile spent = null;
        bool again, over;
        lock (c.World.Lock)
        {
            CopyState st = State(c);
            again = known && st.LevelID == req.copyTypeID;
            over = again && st.Scored;
            uint cost = known && !again ? ActionPointCost(req.copyTypeID, req.copyDiffcult) : 0;
            if (cost > 0)
            {
                spent = RewardHandlers.SpendActionPoints(c.Role, cost);
                known = spent != null;
            }
            if (over)
            {
                st.LevelID = 0;
                st.Drops.Clear();
                st.Monsters.Clear();
                st.Places.Clear();
            }
        }
        c.Send(new GCMobileCopyTeamRst
        {
            rstType = (int)(over ? ECopyTeamRstType.ECopyTeamReconnEnterFailed : known ? ECopyTeamRstType.ECopyTeamSuc : ECopyTeamRstType.ECopyTeamTeamInterrupted),
            copyTypeID = req.copyTypeID,
            copyTeamID = c.Account.PlayerID,
            isInviteMode = req.isInviteMode,
            isAcceptInvite = req.isAcceptInvite,
        });
        if (!known || over)
        {
            return;
        }
        if (spent != null)
        {
            c.Send(spent);
        }
        lock (c.World.Lock)
        {
            CopyState st = State(c);
            st.LevelID = req.copyTypeID;
            st.Scored = false;
            st.Monsters.Clear();
            st.Places.Clear();
            st.Drops.Clear();
        }
        c.Send(new GCMobileSwitchMap { switchRst = (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED, tgtMapID = req.copyTypeID });
    }

    /// <summary>The action points a world map level costs: its row's, on the harder and hardest
    /// difficulties the WorldPar's (224, 232) where the table has them; 0 for other levels.</summary>
    private static uint ActionPointCost(uint level, int difficulty)
    {
        string[] map;
        if (!Table("worldMap_mobile", ref s_worldMap).TryGetValue(level.ToString(), out map))
        {
            return 0;
        }
        uint par = difficulty == (int)EMobileCopyDiffcult.ECopyDiffcultHarder ? ShopHandlers.WorldPar((E_WORLD_PAR)224)
            : difficulty == (int)EMobileCopyDiffcult.ECopyDiffcultHardest ? ShopHandlers.WorldPar((E_WORLD_PAR)232) : 0;
        return par > 0 ? par : uint.Parse(map[Column("worldMap_mobile", "ActionPointCost")]);
    }

    /// <summary>The level has loaded: its only player runs the monsters, and the fight starts.</summary>
    private static void OnLoadingComplete(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        uint level;
        CopyState st;
        DateTime entered = DateTime.UtcNow;
        lock (c.World.Lock)
        {
            st = State(c);
            level = st.LevelID;
            st.EnteredAt = entered;
        }
        if (level == 0)
        {
            return;
        }
        c.Send(new GCMobileAICtrler { copyTypeID = level, copyTeamID = c.Account.PlayerID, ctrlerPlayerID = c.Account.PlayerID });
        c.Send(new GCPlayerSceneLoadedAck());
        // The copy's clock: its time, and the time-out if the player is still in it when it runs out.
        uint limit = CopyTimeLimit;
        c.Send(new GCMobileCopyCopyFightTimeLimit { timeLimit = limit, copyLeftTime = limit });
        lock (c.World.Lock)
        {
            st.Clock = new System.Threading.Timer(o =>
            {
                lock (c.World.Lock)
                {
                    if (st.LevelID != level || st.EnteredAt != entered)
                    {
                        return;
                    }
                }
                c.Send(new GCMobileCopyCopyFightTimeOut { timeLimit = limit });
            }, null, limit * 1000L, System.Threading.Timeout.Infinite);
        }
        string[] boss = DungeonBoss(level);
        if (boss != null)
        {
            SendRanking(c, boss, 0);
        }
    }

    /// <summary>The dungeon boss (a row of the boss table that is no union's) fought in a level.</summary>
    private static string[] DungeonBoss(uint level)
    {
        foreach (string[] row in Table("UnionBoss_mobile", ref s_bosses).Values)
        {
            if (row[Column("UnionBoss_mobile", "LevelID")] == level.ToString() && row[Column("UnionBoss_mobile", "IsUnionBoss")] == "0")
            {
                return row;
            }
        }
        return null;
    }

    /// <summary>The boss fight's damage ranking: the role alone, the boss's life from the monster table.</summary>
    private static void SendRanking(GameConnection c, string[] boss, uint damage)
    {
        string[] monster;
        if (!Table("Monster_mobile", ref s_monsters).TryGetValue(boss[Column("UnionBoss_mobile", "BossID")], out monster))
        {
            return;
        }
        uint hp = uint.Parse(monster[Column("Monster_mobile", "HP")]);
        GCMobileUnionBossFightingNewRank rank = new GCMobileUnionBossFightingNewRank { bossType = (int)EBossFightType.E_BFT_UNIONBOSS, bossHpMax = hp, bossHpLeft = hp - Math.Min(hp, damage), curPlayerNum = 1 };
        rank.selfRankInfo = rank.rankInfoArr[0];
        rank.selfRankInfo.roleName = c.Role.Name;
        rank.selfRankInfo.roleUID = (uint)c.Role.ID;
        rank.selfRankInfo.dmgValue = damage;
        c.Send(rank);
    }

    /// <summary>The kingdom's bosses: the first dungeon boss of the table can be fought, at full life,
    /// for its cost (the row's Cost) in the union's money. The world's oldest union holds the lair: its owner opens the fight.</summary>
    private static void OnKindomBossInfo(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        GCMobileKindomBossInfoRst rst = new GCMobileKindomBossInfoRst();
        foreach (string[] row in Table("UnionBoss_mobile", ref s_bosses).Values)
        {
            if (row[Column("UnionBoss_mobile", "IsUnionBoss")] == "0")
            {
                rst.kindomBossInfo.currentBossIndex = int.Parse(row[0]);
                rst.kindomBossInfo.leftHpPercent = 10000;
                rst.kindomBossInfo.fightConsum = uint.Parse(row[Column("UnionBoss_mobile", "Cost")]);
                break;
            }
        }
        lock (c.World.Lock)
        {
            List<GuildHandlers.Guild> unions = GuildHandlers.Guilds(c.World);
            GuildHandlers.Guild mine = unions.Find(g => g.Roles.Contains(c.Role));
            if (unions.Count > 0)
            {
                rst.kindomBossInfo.ownerUnionID = unions[0].Info.simpleInfo.unionID;
                rst.kindomBossInfo.ownerUnionName = unions[0].Info.simpleInfo.unionName;
            }
            if (mine != null)
            {
                rst.selfUnionID = mine.Info.simpleInfo.unionID;
                rst.selfUnionMoney = mine.Info.unionMoney;
                rst.isUnionOwner = mine.Info.ownerRoleUID == c.Role.ID;
            }
        }
        c.Send(rst);
    }

    /// <summary>The fight button of a dungeon boss: the row's Cost, which the request must name, is paid from
    /// the union's money (refused otherwise) and the player goes to the boss's level.</summary>
    private static void OnBossFighting(GameConnection c, byte[] m)
    {
        CGMobileUnionBossFightingReq req = Read(new CGMobileUnionBossFightingReq(), m);
        string[] boss;
        if (c.Role == null || !Table("UnionBoss_mobile", ref s_bosses).TryGetValue(req.bossIndex.ToString(), out boss))
        {
            return;
        }
        uint level = uint.Parse(boss[Column("UnionBoss_mobile", "LevelID")]);
        bool paid;
        lock (c.World.Lock)
        {
            GuildHandlers.Guild mine = GuildHandlers.Guilds(c.World).Find(g => g.Roles.Contains(c.Role));
            // A union boss's summons was paid by GuildBossHandlers, which sends its entry here at 0.
            paid = boss[Column("UnionBoss_mobile", "IsUnionBoss")] == "1" || mine != null && req.useUnionMoney == uint.Parse(boss[Column("UnionBoss_mobile", "Cost")]) && mine.Info.unionMoney >= req.useUnionMoney;
            if (paid)
            {
                if (mine != null)
                {
                    mine.Info.unionMoney -= req.useUnionMoney;
                }
                CopyState st = State(c);
                st.LevelID = level;
                st.Scored = false;
                st.Monsters.Clear();
                st.Places.Clear();
                st.Drops.Clear();
            }
        }
        if (!paid)
        {
            // No code names a refusal of the boss fight request; any value but 0 is one for the client.
            c.Send(new GCMobileUnionBossFightingRst { bossFightingRst = -1, bossIndex = req.bossIndex });
            return;
        }
        c.Send(new GCMobileUnionBossFightingRst { bossIndex = req.bossIndex });
        c.Send(new GCMobileSwitchMap { switchRst = (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED, tgtMapID = level });
    }

    /// <summary>The client runs the monsters and reports each one it spawns.</summary>
    private static void OnCustomMsg(GameConnection c, byte[] m)
    {
        CGMobileIncopyCustomMsg req = Read(new CGMobileIncopyCustomMsg(), m);
        if (c.Role == null || req.cliMsgType != (uint)ECliCustomMsgType.SYNC_SPAWN_MONSTER)
        {
            return;
        }
        lock (c.World.Lock)
        {
            State(c).Monsters[req.customArg2] = req.customArg1;
            State(c).Places[req.customArg2] = req.srcPos;
        }
    }

    /// <summary>A monster of the copy the client killed: a boss's drops (the level's drop list on
    /// the world map) fall where it stood, then the server confirms the death.</summary>
    private static void OnObjectDie(GameConnection c, byte[] m)
    {
        CGMobileObjectDie req = Read(new CGMobileObjectDie(), m);
        if (c.Role == null)
        {
            return;
        }
        uint cfgID;
        GCMobilePickableItems drops = null;
        lock (c.World.Lock)
        {
            CopyState st = State(c);
            st.Monsters.TryGetValue(req.deadID, out cfgID);
            string[] monster, map;
            if (cfgID != 0 && Table("Monster_mobile", ref s_monsters).TryGetValue(cfgID.ToString(), out monster)
                && monster[Column("Monster_mobile", "MonsterType")] == ((int)EMonsterType.Boss).ToString()
                && Table("worldMap_mobile", ref s_worldMap).TryGetValue(st.LevelID.ToString(), out map))
            {
                drops = new GCMobilePickableItems { monsterID = req.deadID, dropPos = st.Places[req.deadID] };
                string[] items = map[Column("worldMap_mobile", "DropItems")].Split(';');
                for (int i = 0; i < items.Length && i < drops.pickableItems.Length; i++)
                {
                    ItemInMsg_CSharp item = drops.pickableItems[i].resItemInfo;
                    item.itemUID = ++s_nextItemUID;
                    item.itemType = ushort.Parse(items[i]);
                    item.itemDurableOrNum = 1;
                    st.Drops[item.itemUID] = item;
                }
                drops.isPkgFull = !RewardHandlers.Fits(c.Role, Array.ConvertAll(items, i => new KeyValuePair<uint, uint>(uint.Parse(i), 1)));
            }
        }
        if (cfgID == 0)
        {
            return;
        }

        if (drops != null)
        {
            c.Send(drops);
        }
        c.Send(new GCMobileObjectDieRst { killerInstID = req.killerID, defenderCfgID = cfgID, defenderInstID = req.deadID });
    }

    /// <summary>A dropped item picked up goes where a grant puts it (onto its stack, into its bag);
    /// the reply names the bag, the cell and what it holds. With no room the drop is not taken.</summary>
    private static void OnPick(GameConnection c, CGMoveItemRequest req)
    {
        GCMoveItemResponse rst = new GCMoveItemResponse { bagType = req.bagType, rgnSrc = req.rgnSrc, rgnTgt = req.rgnTgt, itemSrc = req.itemSrc };
        rst.response = (int)RunItemErrorCode_CSharp.TYPE_BAG_GRID_EMPTY;
        lock (c.World.Lock)
        {
            ItemInMsg_CSharp item;
            if (c.Role != null && State(c).Drops.TryGetValue(req.itemSrc.itemUID, out item))
            {
                GCMoveItemResponse given = RewardHandlers.Make(c.Role, item.itemType, item.itemDurableOrNum, -1);
                rst.response = (int)RunItemErrorCode_CSharp.TYPE_BAG_FULL;
                if (given != null)
                {
                    State(c).Drops.Remove(item.itemUID);
                    given.itemSrc = item;
                    rst = given;
                }
            }
        }
        c.Send(rst);
    }

    /// <summary>A sweep of a cleared level: its money and experience and one of each of the world
    /// map's drops (into the bag as a grant puts them, by mail with no room), within the map's
    /// sweeps a day, for the level's action points and a sweep ticket; then the role's level states.</summary>
    private static void OnSweep(GameConnection c, byte[] m)
    {
        CGMobileCopySweepReq req = Read(new CGMobileCopySweepReq(), m);
        GCMobileCopySweepRst rst = new GCMobileCopySweepRst { levelTypeID = req.levelTypeID };
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            string[] level, map;
            if (c.Role == null || !Table("Level_mobile", ref s_levels).TryGetValue(req.levelTypeID.ToString(), out level)
                || !Table("worldMap_mobile", ref s_worldMap).TryGetValue(req.levelTypeID.ToString(), out map))
            {
                return;
            }
            CopyState st = State(c);
            uint done, limit = uint.Parse(map[Column("worldMap_mobile", "SweepLimitToday")]);
            st.Sweeps.TryGetValue(req.levelTypeID, out done);
            int ticket = BagHandlers.Cell(c.Role, SweepTicket);
            GCObjEventMobile spent = done < limit && st.Stars.ContainsKey(req.levelTypeID) && ticket >= 0 ? RewardHandlers.SpendActionPoints(c.Role, ActionPointCost(req.levelTypeID, req.copyDiffcult)) : null;
            if (spent != null)
            {
                sent.Add(spent);
                sent.Add(BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)ticket, 1));
                st.Sweeps[req.levelTypeID] = ++done;
                rst.sweepExpVal = uint.Parse(level[Column("Level_mobile", "SweepExp")]);
                rst.sweepMoneyNum = uint.Parse(level[Column("Level_mobile", "SweepMoney")]);
                sent.AddRange(RewardHandlers.Grant(c, RewardHandlers.GoldItem, rst.sweepMoneyNum));
                string[] items = map[Column("worldMap_mobile", "DropItems")].Split(';');
                List<KeyValuePair<uint, uint>> left = new List<KeyValuePair<uint, uint>>();
                for (int i = 0; i < items.Length && i < rst.sweepPrizeItems.Length; i++)
                {
                    ItemInMsg_CSharp item = rst.sweepPrizeItems[i];
                    item.itemUID = ++s_nextItemUID;
                    item.itemType = ushort.Parse(items[i]);
                    item.itemDurableOrNum = 1;
                    GCMoveItemResponse given = RewardHandlers.Make(c.Role, item.itemType, item.itemDurableOrNum, -1);
                    if (given != null)
                    {
                        sent.Add(given);
                    }
                    else
                    {
                        left.Add(new KeyValuePair<uint, uint>(item.itemType, item.itemDurableOrNum));
                    }
                }
                sent.AddRange(MailHandlers.Post(c.Role, left));
                RewardHandlers.AddExp(c, rst.sweepExpVal, sent);
            }
            else
            {
                rst.sweepRst = 1;
            }
            rst.leftSweepTimes = limit - done;
        }
        c.Send(rst);
        sent.ForEach(c.Send);
        SendLevelStates(c);
    }

    /// <summary>The level dialog's reset: a cleared level's sweeps today start again, within the VIP
    /// table's story level resets (the client's StoryLevelResetTimes); then the role's level states.</summary>
    private static void OnResetSweeps(GameConnection c, byte[] m)
    {
        CGResetSweepNumReq req = Read(new CGResetSweepNumReq(), m);
        GCResetSweepNumRes rst = new GCResetSweepNumRes { result = (int)ResetSweepNumResCode.ResetSweepNum_SYS_ERROR };
        lock (c.World.Lock)
        {
            string[] map;
            if (c.Role == null)
            {
                return;
            }
            uint level, resets;
            CopyState st = State(c);
            if (Table("worldMap_mobile", ref s_worldMap).TryGetValue(req.worldMapID.ToString(), out map)
                && st.Stars.ContainsKey(level = uint.Parse(map[Column("worldMap_mobile", "LevelID")])))
            {
                st.Resets.TryGetValue(level, out resets);
                if (resets < ShopHandlers.Vip0(VipPlusConfig.Type.StoryLevelResetTimes))
                {
                    st.Resets[level] = resets + 1;
                    st.Sweeps.Remove(level);
                    rst.result = (int)ResetSweepNumResCode.ResetSweepNum_SUCCEED;
                }
                else
                {
                    rst.result = (int)ResetSweepNumResCode.ResetSweepNum_Reset_Limit;
                }
            }
        }
        c.Send(rst);
        SendLevelStates(c);
    }

    /// <summary>The role's level states, 50 a message: each cleared level's stars, sweeps and resets today.</summary>
    public static void SendLevelStates(GameConnection c)
    {
        List<GCGetPlayerLevelState> packs = new List<GCGetPlayerLevelState> { new GCGetPlayerLevelState() };
        lock (c.World.Lock)
        {
            CopyState st = State(c);
            int n = 0;
            foreach (KeyValuePair<uint, uint> cleared in st.Stars)
            {
                if (n == 50)
                {
                    packs.Add(new GCGetPlayerLevelState { packNo = (uint)packs.Count });
                    n = 0;
                }
                PlayerLevelStruct level = packs[packs.Count - 1].playerLevelState[n++];
                uint done, resets;
                st.Sweeps.TryGetValue(cleared.Key, out done);
                st.Resets.TryGetValue(cleared.Key, out resets);
                level.levelID = cleared.Key;
                level.levelGetStarNumOrComTowerNum = (sbyte)cleared.Value;
                level.sweepNumToday = (byte)done;
                level.sweepResetNum = (byte)resets;
            }
        }
        packs.ForEach(c.Send);
    }

    /// <summary>The level is cleared: the score gives the level's money and experience (their data
    /// events follow once the client is back in the city, the role's level-ups at once), and stars
    /// by the time taken against the level's Star03 (three) and Star02 (two) seconds, kept (the
    /// best) for the role's level states that follow.</summary>
    private static void OnFightReport(GameConnection c, byte[] m)
    {
        CGSoloCopyFightReport req = Read(new CGSoloCopyFightReport(), m);
        string[] level;
        GCMobileCopyScore score = new GCMobileCopyScore { maxHitVal = req.maxDmgVal, maxDmgVal = req.beDmgedAmount, monsterKilled = req.monsterKilled };
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            CopyState st = c.Role == null ? null : State(c);
            if (st == null || st.LevelID == 0 || !Table("Level_mobile", ref s_levels).TryGetValue(st.LevelID.ToString(), out level))
            {
                return;
            }
            st.Scored = true;
            // A dungeon boss's lair is cleared by its boss's fall: the boss fight ends won, with the
            // boss's experience, as a world boss's.
            string[] boss = DungeonBoss(st.LevelID);
            if (boss != null)
            {
                WorldBossHandlers.Won(c, boss[Column("UnionBoss_mobile", "BossID")], 0).ForEach(c.Send);
                c.Send(new GCMobileUnionBossFightingEnd { isSucceed = true });
                return;
            }
            score.timeUsed = (uint)(DateTime.UtcNow - st.EnteredAt).TotalSeconds;
            score.starNum = score.timeUsed <= uint.Parse(level[Column("Level_mobile", "Star03")]) ? 3u : score.timeUsed <= uint.Parse(level[Column("Level_mobile", "Star02")]) ? 2u : 1u;
            score.moneyNum = uint.Parse(level[Column("Level_mobile", "SweepMoney")]);
            score.expNum = uint.Parse(level[Column("Level_mobile", "SweepExp")]);
            sent.AddRange(RewardHandlers.Grant(c, RewardHandlers.GoldItem, score.moneyNum));
            RewardHandlers.AddExp(c, score.expNum, sent);
            uint best;
            st.Stars.TryGetValue(st.LevelID, out best);
            st.Stars[st.LevelID] = Math.Max(best, score.starNum);
        }
        c.Send(score);
        CityHandlers.SendInCity(c, sent);
        SendLevelStates(c);
    }

    /// <summary>Leaving the copy (cleared, dead or by the exit button) goes back to the city.</summary>
    private static void OnLeaveCopy(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        lock (c.World.Lock)
        {
            CopyState st = State(c);
            st.LevelID = 0;
            st.Drops.Clear();
            st.Monsters.Clear();
            st.Places.Clear();
        }
        c.Send(new GCMobileSwitchMap { switchRst = (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED, tgtMapID = c.World.CityMapID });
    }

    private static readonly Dictionary<string, List<string>> s_heads = new Dictionary<string, List<string>>();

    private static int Column(string table, string name)
    {
        lock (s_heads)
        {
            return s_heads[table].IndexOf(name);
        }
    }

    /// <summary>A table of src/Resources by its first column (ID), rows split on commas.</summary>
    private static Dictionary<string, string[]> Table(string name, ref Dictionary<string, string[]> cache)
    {
        lock (s_heads)
        {
            return cache ?? (cache = ReadTable(name));
        }
    }

    private static Dictionary<string, string[]> ReadTable(string name)
    {
        Dictionary<string, string[]> rows = new Dictionary<string, string[]>();
        string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", name + ".csv"));
        s_heads[name] = new List<string>(lines[0].Split(','));
        foreach (string line in lines)
        {
            string[] cells = line.Split(',');
            rows[cells[0]] = cells;
        }
        return rows;
    }
}
