// Stands in for the game server's blood castle: a role's tries of the day (the WorldPar's
// castle count) and best score, the solo entry (a try is spent and the role is sent into the
// castle's level, the copy entry BattleHandlers answers), and the fight's end: when the level
// reports its monsters beaten (its fight report), or when the castle's time is up. The reward: a
// score by the monsters the report counts killed (none when the time ran out; its experience one a
// point), three chests of gold, experience and potions, and the flips the role gets (two when the
// castle was cleared, else one) with the chests they reveal; the score's experience and the
// flipped chests go to the role, heard once the client is back in the city. A sweep of the castle's
// level (with a best score) spends a try and gives what a cleared castle of that score gives.
using System;
using System.Collections.Generic;
using System.Threading;

public static class BloodCastleHandlers
{
    private const uint ScoreByKill = 10;
    private const uint GoldByChest = 100;
    private const uint ExpByChest = 50;
    private const uint ChestItem = 1001;
    // The routine task type of a castle fought (DailyTask_mobile).
    private const int RoutineBloodCastle = 11;
    /// <summary>The castle's time in seconds (the real server's setting).</summary>
    private const uint FightSeconds = 300;

    private class Castle
    {
        public uint Left = ShopHandlers.WorldPar(E_WORLD_PAR.BLOOD_CASTLE_COUNT);
        public uint MaxScore;
        /// <summary>In the castle's copy (until it is left); Ended once its reward is sent.</summary>
        public bool InFight;
        public bool Ended;
        public Timer Clock;
    }

    private static readonly Dictionary<GameRole, Castle> s_castles = new Dictionary<GameRole, Castle>();
    private static readonly Random s_random = new Random();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetBloodyCastleInfoReq.wCmd] = (c, m) =>
        {
            Castle bc = DevilSquareHandlers.Of(s_castles, c);
            if (bc != null)
            {
                c.Send(Info(bc));
            }
        };
        s.Handlers[CGSoloEnterBloodyCastleReq.wCmd] = (c, m) =>
        {
            Castle bc = DevilSquareHandlers.Of(s_castles, c);
            if (bc == null)
            {
                return;
            }
            lock (s_castles)
            {
                if (bc.Left == 0)
                {
                    c.Send(Info(bc));
                    return;
                }
                bc.Left--;
                bc.InFight = true;
                bc.Ended = false;
            }
            s.Handlers[CGMobileCopyTeamReq.wCmd](c, new CGMobileCopyTeamReq { reqType = NetworkProxy.COPY_TEAM_REQ_ENTER, copyTypeID = ShopHandlers.LevelOf(ELevelType.BloodCastle), isSolo = true }.GetBytes());
        };
        // A sweep of the castle's level; other levels' sweeps go on to BattleHandlers.
        Action<GameConnection, byte[]> sweep = s.Handlers[CGMobileCopySweepReq.wCmd];
        s.Handlers[CGMobileCopySweepReq.wCmd] = (c, m) =>
        {
            CGMobileCopySweepReq req = new CGMobileCopySweepReq();
            req.FromByteArray(m, 0, m.Length);
            if (req.levelTypeID == ShopHandlers.LevelOf(ELevelType.BloodCastle))
            {
                Sweep(c, req);
            }
            else
            {
                sweep(c, m);
            }
        };
        CityHandlers.After(s, CGMobileCopyLoadingComplete.wCmd, OnLoaded);
        // The castle's level reports its monsters beaten: the castle ends cleared (no copy score).
        Action<GameConnection, byte[]> report = s.Handlers[CGSoloCopyFightReport.wCmd];
        s.Handlers[CGSoloCopyFightReport.wCmd] = (c, m) =>
        {
            Castle bc = DevilSquareHandlers.Of(s_castles, c);
            bool inCastle;
            lock (s_castles)
            {
                inCastle = bc != null && bc.InFight;
            }
            if (inCastle)
            {
                CGSoloCopyFightReport req = new CGSoloCopyFightReport();
                req.FromByteArray(m, 0, m.Length);
                End(c, bc, true, req.monsterKilled);
            }
            else
            {
                report(c, m);
            }
        };
        CityHandlers.After(s, CGMobileLeaveCopyReq.wCmd, (c, m) =>
        {
            Castle bc = DevilSquareHandlers.Of(s_castles, c);
            lock (s_castles)
            {
                if (bc != null)
                {
                    bc.InFight = false;
                    bc.Clock?.Dispose();
                    bc.Clock = null;
                }
            }
        });
    }

    private static GCGetBloodyCastleInfoRst Info(Castle bc)
    {
        lock (s_castles)
        {
            return new GCGetBloodyCastleInfoRst { leftTimes = bc.Left, maxScore = bc.MaxScore };
        }
    }

    /// <summary>The castle's level has loaded: its clock runs for the castle's time, then the fight ends.</summary>
    private static void OnLoaded(GameConnection c, byte[] m)
    {
        Castle bc = DevilSquareHandlers.Of(s_castles, c);
        lock (s_castles)
        {
            if (bc == null || !bc.InFight || bc.Clock != null)
            {
                return;
            }
            bc.Clock = new Timer(o => End(c, bc, false, 0), null, FightSeconds * 1000L, Timeout.Infinite);
        }
    }

    /// <summary>The castle's end (once a fight): the reward by the kills the level reported (none
    /// when the time ran out), and what it gives the role.</summary>
    private static void End(GameConnection c, Castle bc, bool cleared, uint kills)
    {
        GCBloodyCastleRewardRst rst = new GCBloodyCastleRewardRst();
        lock (s_castles)
        {
            if (!bc.InFight || bc.Ended)
            {
                return;
            }
            bc.Ended = true;
            bc.Clock?.Dispose();
            bc.Clock = null;
            rst.credits = kills * ScoreByKill;
            bc.MaxScore = Math.Max(bc.MaxScore, rst.credits);
        }
        List<MsgBase> sent;
        lock (c.World.Lock)
        {
            sent = RewardHandlers.Grant(c, Chests(rst, cleared));
            sent.AddRange(TaskHandlers.Count(c.Role, RoutineBloodCastle));
        }
        c.Send(rst);
        CityHandlers.SendInCity(c, sent);
    }

    /// <summary>The reward of a castle ended with rst's score: the score's experience, the three
    /// chests and the flips (two when cleared, else one) with the chests they reveal; what they give.</summary>
    private static List<KeyValuePair<uint, uint>> Chests(GCBloodyCastleRewardRst rst, bool cleared)
    {
        rst.creditsExp = rst.credits;
        List<int> order = new List<int> { 0, 1, 2 };
        for (int i = 0; i < 3; i++)
        {
            rst.golds[i] = GoldByChest * (uint)(i + 1);
            rst.exps[i] = ExpByChest * (uint)(i + 1);
            rst.items[i] = ChestItem;
            rst.itemNums[i] = (uint)(i + 1);
            int j = s_random.Next(i, 3);
            rst.flipCardIndices[i] = (uint)order[j];
            order[j] = order[i];
        }
        rst.flipNum = cleared ? 2u : 1u;
        List<KeyValuePair<uint, uint>> won = new List<KeyValuePair<uint, uint>> { new KeyValuePair<uint, uint>(RewardHandlers.ExpItem, rst.creditsExp) };
        for (int i = 0; i < rst.flipNum; i++)
        {
            uint chest = rst.flipCardIndices[i];
            won.Add(new KeyValuePair<uint, uint>(RewardHandlers.GoldItem, rst.golds[chest]));
            won.Add(new KeyValuePair<uint, uint>(RewardHandlers.ExpItem, rst.exps[chest]));
            won.Add(new KeyValuePair<uint, uint>(rst.items[chest], rst.itemNums[chest]));
        }
        return won;
    }

    /// <summary>A sweep (a try left, a best score): a try is spent and
    /// the role gets what a cleared castle of its best score gives (its flips as they fall); the
    /// reply lists the experience, the gold and the chests' items, and the castle's info follows.</summary>
    private static void Sweep(GameConnection c, CGMobileCopySweepReq req)
    {
        Castle bc = DevilSquareHandlers.Of(s_castles, c);
        if (bc == null)
        {
            return;
        }
        GCMobileCopySweepRst rst = new GCMobileCopySweepRst { levelTypeID = req.levelTypeID, sweepRst = 1 };
        GCBloodyCastleRewardRst reward = new GCBloodyCastleRewardRst();
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            lock (s_castles)
            {
                if (bc.Left > 0 && bc.MaxScore > 0)
                {
                    bc.Left--;
                    reward.credits = bc.MaxScore;
                    rst.sweepRst = 0;
                }
                rst.leftSweepTimes = bc.Left;
            }
            if (rst.sweepRst == 0)
            {
                List<KeyValuePair<uint, uint>> won = Chests(reward, true);
                List<KeyValuePair<uint, uint>> items = new List<KeyValuePair<uint, uint>>();
                foreach (KeyValuePair<uint, uint> it in won)
                {
                    if (it.Key == RewardHandlers.ExpItem)
                    {
                        rst.sweepExpVal += it.Value;
                    }
                    else if (it.Key == RewardHandlers.GoldItem)
                    {
                        rst.sweepMoneyNum += it.Value;
                    }
                    else
                    {
                        items.Add(it);
                    }
                }
                items.Insert(0, new KeyValuePair<uint, uint>(RewardHandlers.GoldItem, rst.sweepMoneyNum));
                items.Insert(0, new KeyValuePair<uint, uint>(RewardHandlers.ExpItem, rst.sweepExpVal));
                for (int i = 0; i < items.Count && i < rst.sweepPrizeItems.Length; i++)
                {
                    rst.sweepPrizeItems[i].itemType = (ushort)items[i].Key;
                    rst.sweepPrizeItems[i].itemDurableOrNum = items[i].Value;
                }
                sent.AddRange(RewardHandlers.Grant(c, won, popup: false));
                sent.AddRange(TaskHandlers.Count(c.Role, RoutineBloodCastle));
            }
        }
        c.Send(rst);
        CityHandlers.SendInCity(c, sent);
        c.Send(Info(bc));
    }
}
