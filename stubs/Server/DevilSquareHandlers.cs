// Stands in for the game server's devil square: a role's tries of the day, the fight (a
// try is spent and the role is sent into the square's level, the copy entry BattleHandlers
// answers), and the fight's end when the square's time (its waves' times in DevilSquare_mobile) is
// up: the waves beaten, counted from the monsters the client reported spawned against the waves'
// monster counts, and a prize of gold by wave (granted, heard in the city); or at once, all waves
// beaten, when the square's level reports its fight (its last wave cleared).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

public static class DevilSquareHandlers
{
    /// <summary>The square's level (its row in Level_mobile).</summary>
    private const uint SquareLevel = 6050;
    /// <summary>A role's tries of the day (the real server's setting).</summary>
    private const uint DailyTries = 3;
    private const uint GoldItem = 65535;
    private const uint GoldByWave = 100;
    // The routine task type of a square held (DailyTask_mobile).
    private const int RoutineDevilSquare = 12;
    /// <summary>The square's time in seconds; 0: its waves' times from the table (a test may shorten it).</summary>
    public static uint FightSeconds = 0;

    private class Square
    {
        public uint Left = DailyTries;
        public uint MaxWave;
        public bool InFight;
        /// <summary>Monsters the client reported spawned in the square.</summary>
        public int Spawned;
        public Timer Clock;
    }

    private static readonly Dictionary<GameRole, Square> s_squares = new Dictionary<GameRole, Square>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileGetDevilSquareInfoReq.wCmd] = (c, m) =>
        {
            Square sq = Of(s_squares, c);
            if (sq != null)
            {
                c.Send(new GCMobileGetDevilSquareInfoRst { leftTimes = sq.Left, leftExtraBuyTimes = 0, maxWave = sq.MaxWave, timestamp = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds() });
            }
        };
        s.Handlers[CGMobileDevilSquareFightReq.wCmd] = (c, m) =>
        {
            Square sq = Of(s_squares, c);
            if (sq == null)
            {
                return;
            }
            lock (s_squares)
            {
                if (sq.Left == 0)
                {
                    c.Send(new GCMobileDevilSquareFightRst { errCode = 1040025 });
                    return;
                }
                sq.Left--;
                sq.InFight = true;
                sq.Spawned = 0;
            }
            c.Send(new GCMobileDevilSquareFightRst { errCode = (uint)E_StringTable_OperationFeedback.success_challenge_devilsquare });
            s.Handlers[CGMobileCopyTeamReq.wCmd](c, new CGMobileCopyTeamReq { reqType = NetworkProxy.COPY_TEAM_REQ_ENTER, copyTypeID = SquareLevel, isSolo = true }.GetBytes());
        };
        CityHandlers.After(s, CGMobileCopyLoadingComplete.wCmd, OnLoaded);
        CityHandlers.After(s, CGMobileIncopyCustomMsg.wCmd, (c, m) =>
        {
            CGMobileIncopyCustomMsg req = new CGMobileIncopyCustomMsg();
            req.FromByteArray(m, 0, m.Length);
            Square sq = Of(s_squares, c);
            lock (s_squares)
            {
                if (sq != null && sq.InFight && req.cliMsgType == (uint)ECliCustomMsgType.SYNC_SPAWN_MONSTER)
                {
                    sq.Spawned++;
                }
            }
        });
        // The square's level reports its last wave beaten: the fight ends with every wave counted.
        Action<GameConnection, byte[]> report = s.Handlers[CGSoloCopyFightReport.wCmd];
        s.Handlers[CGSoloCopyFightReport.wCmd] = (c, m) =>
        {
            Square sq = Of(s_squares, c);
            bool inSquare;
            lock (s_squares)
            {
                inSquare = sq != null && sq.InFight;
            }
            if (inSquare)
            {
                End(c, sq, Waves(), true);
            }
            else
            {
                report(c, m);
            }
        };
        CityHandlers.After(s, CGMobileLeaveCopyReq.wCmd, (c, m) =>
        {
            Square sq = Of(s_squares, c);
            lock (s_squares)
            {
                if (sq != null)
                {
                    sq.InFight = false;
                    sq.Clock?.Dispose();
                    sq.Clock = null;
                }
            }
        });
    }

    /// <summary>The role's entry of states (made on its first ask); null without a role.</summary>
    internal static T Of<T>(Dictionary<GameRole, T> states, GameConnection c) where T : class, new()
    {
        if (c.Role == null)
        {
            return null;
        }
        lock (states)
        {
            T st;
            if (!states.TryGetValue(c.Role, out st))
            {
                states[c.Role] = st = new T();
            }
            return st;
        }
    }

    /// <summary>The square's level has loaded: its clock runs for the waves' time, then the fight ends.</summary>
    private static void OnLoaded(GameConnection c, byte[] m)
    {
        Square sq = Of(s_squares, c);
        List<int[]> waves = Waves();
        uint seconds = FightSeconds;
        if (seconds == 0)
        {
            foreach (int[] w in waves)
            {
                seconds += (uint)w[0];
            }
        }
        lock (s_squares)
        {
            if (sq == null || !sq.InFight || sq.Clock != null)
            {
                return;
            }
            sq.Clock = new Timer(o => End(c, sq, waves, false), null, seconds * 1000L, Timeout.Infinite);
        }
    }

    /// <summary>The fight ends (once): the waves beaten (all when the level was cleared) and their prize.</summary>
    private static void End(GameConnection c, Square sq, List<int[]> waves, bool cleared)
    {
        GCMobileDevilSquareFightRewardRst rst = new GCMobileDevilSquareFightRewardRst();
        lock (s_squares)
        {
            if (!sq.InFight || sq.Clock == null)
            {
                return;
            }
            // A wave is beaten when the next wave's monsters have all appeared (the level
            // summons a wave when the one before it is dead).
            int need = waves.Count > 0 ? waves[0][1] : 0;
            for (int i = 1; i < waves.Count; i++)
            {
                need += waves[i][1];
                if (sq.Spawned < need)
                {
                    break;
                }
                rst.defeatWaves++;
            }
            if (cleared)
            {
                rst.defeatWaves = (uint)waves.Count;
            }
            sq.MaxWave = Math.Max(sq.MaxWave, rst.defeatWaves);
            sq.Clock.Dispose();
            sq.Clock = null;
        }
        if (rst.defeatWaves > 0)
        {
            rst.rewards[0].reward = GoldItem;
            rst.rewards[0].rewardNum = GoldByWave * rst.defeatWaves;
        }
        lock (c.World.Lock)
        {
            TaskHandlers.Count(c.Role, RoutineDevilSquare).ForEach(c.Send);
            CityHandlers.SendInCity(c, RewardHandlers.Grant(c, GoldItem, rst.rewards[0].rewardNum));
        }
        c.Send(rst);
    }

    /// <summary>The square's waves (level 1 of DevilSquare_mobile): their time and their monsters' count.</summary>
    private static List<int[]> Waves()
    {
        List<int[]> waves = new List<int[]>();
        string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "DevilSquare_mobile.csv"));
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            if (cells.Length < 5 || cells[0] != "1")
            {
                continue;
            }
            int count = 0;
            foreach (string n in cells[4].Split(';'))
            {
                count += int.Parse(n);
            }
            waves.Add(new[] { int.Parse(cells[2]), count });
        }
        return waves;
    }
}
