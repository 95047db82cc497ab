// Stands in for the game server's arena and ranking logic: the in-group PvP leaders, the
// power, level and union boards (and a board row's details) and the wing, pet, artifact and gold
// boards are built from the roles and unions the world keeps, a board in pages of a reply's rows;
// each request is answered with the game's own reply message. Local PvP: each role's
// challenges left, wins and claimed win-count chests are kept in memory; a challenge is matched at
// once against the highest-ranked other role (who stays offline: the client runs the duel and
// reports its end), and the server's clock (sent on entering the world) sets the arena's opening
// hours. Team match: each role's team copy fights of the day, and those it added, are counted and
// sent with the copies' states; an invitation keeps the team waiting and goes out as world chat.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class ArenaHandlers
{
    /// <summary>A role's local PvP: challenges left, wins, the chest threshold claimed, the duel it is in.</summary>
    private class LocalPvp
    {
        public int Left = ChallengesADay;
        public int Wins;
        public int Prize;
        public bool InDuel;
        /// <summary>Team copy fights today, by world map entry.</summary>
        public Dictionary<uint, int> TeamFights = new Dictionary<uint, int>();
        /// <summary>Team copy fights added today, by world map entry.</summary>
        public Dictionary<uint, int> TeamFightsAdded = new Dictionary<uint, int>();
    }

    private const int ChallengesADay = 10;
    // The rival stays offline: in the duel he is an object of his own, apart from the players'
    // IDs (a rival of the challenger's own account would otherwise share the challenger's).
    private const uint RivalObjectBase = 0x10000000;
    // The copy the local PvP screen asks for (GameStateCity.StartLocalPvpMatchHandler).
    private const uint LocalPvpLevel = 6016;
    // The routine task types of a local PvP duel fought and a team copy fought (DailyTask_mobile).
    private const int RoutineArena = 10, RoutineTeamCopy = 14;
    // Win counts of the three chests (LocalPvpUI.m_awardNeedCount).
    private static readonly int[] s_chestWins = { 3, 7, 10 };
    private static readonly ConditionalWeakTable<GameRole, LocalPvp> s_pvp = new ConditionalWeakTable<GameRole, LocalPvp>();

    /// <summary>How far the stand-in server's clock runs ahead of this machine's.</summary>
    public static TimeSpan ClockOffset = TimeSpan.Zero;

    public static void Register(GameServerStub s)
    {
        Chain(s, CGSelectRole.wCmd, (c, m) =>
        {
            if (c.Role == null)
            {
                return false;
            }
            // Entering the world: the server's clock, then the role's local PvP challenges left.
            uint tick = (uint)Environment.TickCount;
            c.Send(new GCTimeAdjust { srvTick = tick });
            c.Send(new GCTimeBiasInfo { srvTime = (uint)(DateTimeOffset.UtcNow + ClockOffset).ToUnixTimeSeconds(), srvTick = tick });
            c.Send(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_GROUPPVPTIMES, originVal = (uint)Pvp(c.Role).Left });
            return false;
        }, true);
        // The copy requests of the local PvP duel go in front of the level handlers registered
        // before this (other copies pass on to them), so Register runs after those.
        Chain(s, CGMobileCopyTeamReq.wCmd, OnCopyTeam, false);
        // A team copy entered with others (the match screen's, not the world map's solo entry nor
        // an abyss floor's) uses one of the day's fights of its world map entry.
        Chain(s, CGMobileCopyTeamReq.wCmd, (c, m) =>
        {
            CGMobileCopyTeamReq req = Read(new CGMobileCopyTeamReq(), m);
            uint entry;
            if (c.Role != null && req.reqType == NetworkProxy.COPY_TEAM_REQ_ENTER && !req.isSolo && !TowerHandlers.FightsAbyss(c.Role) && TeamCopies().TryGetValue(req.copyTypeID, out entry))
            {
                lock (c.World.Lock)
                {
                    Dictionary<uint, int> fights = Pvp(c.Role).TeamFights;
                    int n;
                    fights.TryGetValue(entry, out n);
                    fights[entry] = n + 1;
                    TaskHandlers.Count(c.Role, RoutineTeamCopy).ForEach(c.Send);
                }
            }
            return false;
        }, false);
        // An invitation to a team copy (the team match screen's world or union invite): the team
        // waits, and the invitation goes out as world chat with the team and the world map entry
        // (the request doesn't say which channel); no one else joins here, so the client's wait
        // runs out. Accepting an invitation enters as before.
        Chain(s, CGMobileCopyTeamReq.wCmd, (c, m) =>
        {
            CGMobileCopyTeamReq req = Read(new CGMobileCopyTeamReq(), m);
            uint entry;
            if (c.Role == null || req.reqType != NetworkProxy.COPY_TEAM_REQ_ENTER || !req.isInviteMode || req.isAcceptInvite || !TeamCopies().TryGetValue(req.copyTypeID, out entry))
            {
                return false;
            }
            c.Send(new GCMobileCopyTeamRst { rstType = (int)ECopyTeamRstType.ECopyTeamTeamQueuing, copyTypeID = req.copyTypeID, copyTeamID = c.Account.PlayerID, isInviteMode = true });
            CGChat chat = new CGChat { chatType = (int)EChatTypeMobile.E_WORLD_CHAT, chatAdditionType = (int)EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY };
            chat.cliChatInfo.additionInfo1.bigMapID = entry;
            chat.cliChatInfo.additionInfo1.teamID = c.Account.PlayerID;
            s.Handlers[CGChat.wCmd](c, chat.GetBytes());
            return true;
        }, false);
        // The team copies' states: each world map entry with team fights and the role's fights today.
        s.Handlers[CGCopyLevelStatusReq.wCmd] = (c, m) => Answer(c, w =>
        {
            GCCopyLevelStatusRes rst = new GCCopyLevelStatusRes();
            int i = 0;
            foreach (uint entry in TeamCopies().Values)
            {
                int n, added;
                Pvp(c.Role).TeamFights.TryGetValue(entry, out n);
                Pvp(c.Role).TeamFightsAdded.TryGetValue(entry, out added);
                if (i < rst.playerCopyLevelID.Length)
                {
                    rst.playerCopyLevelID[i] = entry;
                    rst.playerLevelState[i].levelID = entry;
                    rst.playerLevelState[i].todayFightedCount = (byte)n;
                    rst.playerLevelState[i].addFightCount = (byte)added;
                    i++;
                }
            }
            return rst;
        });
        // The match screen's add button: one more fight today on a team copy, within the VIP
        // table's buys a day, the row TeamMatchUI.RefreshAddFightCountVip names (EquipLevelBuyTimes).
        s.Handlers[CGAddCopyChallnegeNumReq.wCmd] = (c, m) => Answer(c, w =>
        {
            uint entry = Read(new CGAddCopyChallnegeNumReq(), m).playerCopyLevelIDInLevelList;
            int added;
            Pvp(c.Role).TeamFightsAdded.TryGetValue(entry, out added);
            GCAddCopyChallnegeNumRes rst = new GCAddCopyChallnegeNumRes();
            rst.isSuccess = TeamCopies().ContainsValue(entry) && added < ShopHandlers.Vip0(VipPlusConfig.Type.EquipLevelBuyTimes);
            if (rst.isSuccess)
            {
                Pvp(c.Role).TeamFightsAdded[entry] = added + 1;
            }
            return rst;
        });
        Chain(s, CGMobileCopyLoadingComplete.wCmd, (c, m) =>
        {
            if (c.Role == null || !Pvp(c.Role).InDuel)
            {
                return false;
            }
            c.Send(new GCPlayerSceneLoadedAck());
            return true;
        }, false);
        Chain(s, CGMobileLeaveCopyReq.wCmd, (c, m) =>
        {
            if (c.Role == null || !Pvp(c.Role).InDuel)
            {
                return false;
            }
            Pvp(c.Role).InDuel = false;
            c.Send(new GCMobileSwitchMap { switchRst = (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED, tgtMapID = c.World.CityMapID });
            return true;
        }, false);
        s.Handlers[CGPvpSoloFightRst.wCmd] = (c, m) =>
        {
            CGPvpSoloFightRst req = Read(new CGPvpSoloFightRst(), m);
            if (c.Role == null || !Pvp(c.Role).InDuel)
            {
                return;
            }
            lock (c.World.Lock)
            {
                Pvp(c.Role).Wins += req.isWin ? 1 : 0;
                TaskHandlers.Count(c.Role, RoutineArena).ForEach(c.Send);
            }
            c.Send(new GCMobilePvpFightEnd { winOrLost = req.isWin });
        };
        s.Handlers[CGMobilePvpGetPrizeReq.wCmd] = (c, m) => Answer(c, w => OnGetChest(c, Read(new CGMobilePvpGetPrizeReq(), m)));
        s.Handlers[CGIngroupPvpCurStatusReq.wCmd] = (c, m) => Answer(c, OnIngroupPvpStatus);
        s.Handlers[CGMobileFightingRankListReq.wCmd] = (c, m) => SendPages(c, OnFightingRankList, i => new GCMobileFightingRankListRst { pageIndex = i }, p => p.items, p => p.isEnd = true);
        s.Handlers[CGMobileFightingSelfRankReq.wCmd] = (c, m) => Answer(c, w => new GCMobileFightingSelfRankRst { selfRank = Ranked(w).IndexOf(c.Role) + 1 });
        s.Handlers[CGMobileLevelRankListReq.wCmd] = (c, m) => SendPages(c, OnLevelRankList, i => new GCMobileLevelRankListRst { pageIndex = i }, p => p.items, p => p.isEnd = true);
        // A board row's details, asked by its rank: the role's info; no signets (the info carries
        // no artifact, so the client shows none).
        s.Handlers[CGMobileFightingTargetInfoReq.wCmd] = (c, m) =>
        {
            uint rank = Read(new CGMobileFightingTargetInfoReq(), m).roleRank;
            Answer(c, w => At(w, rank, r => new GCMobileFightingTargetInfoRst { roleRank = rank, remoteInfo = QualifyingHandlers.InfoOf(r) }));
        };
        s.Handlers[CGMobileLevelRankListTargetInfoReq.wCmd] = (c, m) =>
        {
            uint rank = Read(new CGMobileLevelRankListTargetInfoReq(), m).roleRank;
            Answer(c, w => At(w, rank, r => new GCMobileLevelRankListTargetInfoRst { roleRank = rank, remoteInfo = QualifyingHandlers.InfoOf(r) }));
        };
        s.Handlers[CGMobileUnionRankListReq.wCmd] = (c, m) => SendPages(c, OnUnionRankList, i => new GCMobileUnionRankListRst { pageIndex = i }, p => p.items, p => p.isEnd = true);
        s.Handlers[CGMobileNewRankListReq.wCmd] = (c, m) =>
        {
            int type = Read(new CGMobileNewRankListReq(), m).rankListType;
            SendPages(c, w => OnNewRankList(w, (NewRankListType)type), i => new GCMobileNewRankListRst { rankListType = type, pageIndex = i }, p => p.items, p => p.isEnd = true);
        };
    }

    /// <summary>The team copies: level -> world map entry of each worldMap_mobile row with team fights.</summary>
    private static Dictionary<uint, uint> TeamCopies()
    {
        Dictionary<uint, uint> copies = new Dictionary<uint, uint>();
        string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "worldMap_mobile.csv"));
        List<string> head = new List<string>(lines[0].Split(','));
        foreach (string line in lines)
        {
            string[] cells = line.Split(',');
            uint entry, level;
            int fights;
            if (uint.TryParse(cells[0], out entry) && uint.TryParse(cells[head.IndexOf("LevelID")], out level)
                && int.TryParse(cells[head.IndexOf("ChallengeNumForMulCopy")], out fights) && fights > 0)
            {
                copies[level] = entry;
            }
        }
        return copies;
    }

    private static LocalPvp Pvp(GameRole r)
    {
        return s_pvp.GetValue(r, x => new LocalPvp());
    }

    /// <summary>Puts handle in front of (or, after: behind) the request's handler so far; handle
    /// returns true when it answered the request itself.</summary>
    internal static void Chain(GameServerStub s, ushort cmd, Func<GameConnection, byte[], bool> handle, bool after)
    {
        Action<GameConnection, byte[]> prev;
        s.Handlers.TryGetValue(cmd, out prev);
        s.Handlers[cmd] = (c, m) =>
        {
            if (after && prev != null)
            {
                prev(c, m);
            }
            if (!handle(c, m) && !after && prev != null)
            {
                prev(c, m);
            }
        };
    }

    /// <summary>A local PvP challenge: the opponent is found at once; he appears, joins the team,
    /// a challenge is used and the player is sent to the duel's map.</summary>
    private static bool OnCopyTeam(GameConnection c, byte[] m)
    {
        CGMobileCopyTeamReq req = Read(new CGMobileCopyTeamReq(), m);
        if (c.Role == null || req.copyTypeID != LocalPvpLevel)
        {
            return false;
        }
        GCMobileCopyTeamRst rst = new GCMobileCopyTeamRst { copyTypeID = req.copyTypeID, copyTeamID = c.Account.PlayerID };
        if (req.reqType != NetworkProxy.COPY_TEAM_REQ_ENTER)
        {
            rst.rstType = (int)ECopyTeamRstType.ECopyTeamTeamQuitSuc;
            c.Send(rst);
            return true;
        }
        GCPlayerAppear appear = null;
        GCMobileCopyTeamInfoChg join = null;
        GCObjEventMobile used = null;
        lock (c.World.Lock)
        {
            LocalPvp me = Pvp(c.Role);
            GameRole rival = Ranked(c.World).Find(r => r != c.Role);
            if (me.Left > 0 && rival != null)
            {
                appear = new GCPlayerAppear();
                RemotePlayerInfo p = appear.playerInfo;
                p.playerID = RivalObjectBase + (uint)rival.ID;
                p.roleUID = rival.ID;
                p.playerRoleName = rival.Name;
                p.playerRoleJob = (uint)rival.Job;
                p.playerRoleLevel = rival.Level;
                p.playerTeamNum = 2;
                p.playerCurHp = p.playerMaxHp = 100;
                p.playerCurMp = p.playerMaxMp = 100;
                join = new GCMobileCopyTeamInfoChg { copyTypeID = req.copyTypeID, copyTeamID = c.Account.PlayerID };
                CopyTeamInfoChg info = join.copyTeamInfoChg;
                info.infoType = (byte)CopyTeamInfoType.COPYTEAM_INFO_TYPE_ENTER_TEAM;
                info.roleUID = rival.ID;
                info.roleName = rival.Name;
                info.roleLevel = (ushort)rival.Level;
                info.roleJob = (uint)rival.Job;
                info.scoreMatchInfoOfRole.winNum = (ushort)Pvp(rival).Wins;
                used = new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_GROUPPVPTIMES, originVal = (uint)me.Left, chgVal = -1 };
                me.Left--;
                me.InDuel = true;
            }
        }
        // Queuing: with no one to fight (or no challenge left) the client gives up after its wait.
        rst.rstType = (int)ECopyTeamRstType.ECopyTeamTeamQueuing;
        c.Send(rst);
        if (appear != null)
        {
            c.Send(appear);
            c.Send(join);
            c.Send(used);
            c.Send(new GCMobileSwitchMap { switchRst = (int)EMobileSwitchMapRst.E_SWITCHMAP_SUCCEED, tgtMapID = req.copyTypeID });
        }
        return true;
    }

    /// <summary>The lowest chest reached and not yet claimed: its items (LocalPvpAward_mobile, by
    /// the role's level and job), granted before the reply, and the claimed threshold moves up to it.</summary>
    private static MsgBase OnGetChest(GameConnection c, CGMobilePvpGetPrizeReq req)
    {
        GameRole role = c.Role;
        GCMobilePvpGetPrizeRst rst = new GCMobilePvpGetPrizeRst { rankSection = req.rankSection };
        LocalPvp me = Pvp(role);
        int chest = Array.FindIndex(s_chestWins, n => n > me.Prize);
        if (req.crossGroupOrInGroup != 1 || chest < 0 || s_chestWins[chest] > me.Wins)
        {
            return rst;
        }
        me.Prize = s_chestWins[chest];
        rst.isSucceed = true;
        rst.prizeType = chest + 1;
        string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "LocalPvpAward_mobile.csv"));
        foreach (string line in lines)
        {
            // AwardType,LevelMin,LevelMax,Job,Items,Nums
            string[] cells = line.Split(',');
            int type, min, max, job;
            if (cells.Length < 6 || !int.TryParse(cells[0], out type) || type != chest + 1 || !int.TryParse(cells[1], out min) || !int.TryParse(cells[2], out max)
                || !int.TryParse(cells[3], out job) || role.Level < min || role.Level > max || (job >= 0 && job != role.Job))
            {
                continue;
            }
            string[] items = cells[4].Split(';'), nums = cells[5].Split(';');
            for (int i = 0; i < items.Length && i < rst.prizeItems.Length; i++)
            {
                rst.prizeItems[i].itemType = ushort.Parse(items[i]);
                rst.prizeItems[i].itemDurableOrNum = i < nums.Length ? uint.Parse(nums[i]) : 1;
            }
            RewardHandlers.Grant(c, rst.prizeItems.Select(x => new KeyValuePair<uint, uint>(x.itemType, x.itemDurableOrNum))).ForEach(c.Send);
            break;
        }
        return rst;
    }

    private static void Answer(GameConnection c, Func<GameWorld, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(c.World);
        }
        if (msg != null)
        {
            c.Send(msg);
        }
    }

    /// <summary>Every role of the world, highest level first (the server keeps no power).</summary>
    private static List<GameRole> Ranked(GameWorld w)
    {
        List<GameRole> roles = new List<GameRole>();
        foreach (GameAccount a in w.Accounts.Values)
        {
            roles.AddRange(a.Roles);
        }
        roles.Sort((x, y) => x.Level != y.Level ? y.Level.CompareTo(x.Level) : x.ID.CompareTo(y.ID));
        return roles;
    }

    /// <summary>The reply about the role at a rank of the board; none past its end (the client
    /// finds no row there either).</summary>
    private static MsgBase At(GameWorld w, uint rank, Func<GameRole, MsgBase> reply)
    {
        List<GameRole> roles = Ranked(w);
        return rank >= 1 && rank <= roles.Count ? reply(roles[(int)rank - 1]) : null;
    }

    /// <summary>One leader a job (slot = job): the highest-ranked role of that job.</summary>
    private static MsgBase OnIngroupPvpStatus(GameWorld w)
    {
        GCIngroupPvpCurStatusRst rst = new GCIngroupPvpCurStatusRst { curSeasonID = 1 };
        foreach (GameRole r in Ranked(w))
        {
            if (r.Job >= 0 && r.Job < rst.firstPlayers.Length && rst.firstPlayers[r.Job].playerInfo.roleUID == 0)
            {
                IngroupPvpRankPlayerInfo p = rst.firstPlayers[r.Job].playerInfo;
                p.roleUID = r.ID;
                p.playerRoleName = r.Name;
                p.playerRoleJob = (uint)r.Job;
                rst.firstPlayers[r.Job].winTimes = Pvp(r).Wins;
            }
        }
        return rst;
    }

    /// <summary>Sends a board's rows to the connection's role in pages of as many rows as a reply
    /// holds, numbered from 0, the last one (for no rows, the one empty page) marked by end.</summary>
    private static void SendPages<T, TItem>(GameConnection c, Func<GameWorld, List<TItem>> rows, Func<byte, T> page, Func<T, TItem[]> items, Action<T> end) where T : MsgBase
    {
        if (c.Role == null)
        {
            return;
        }
        List<T> pages = new List<T>();
        lock (c.World.Lock)
        {
            List<TItem> all = rows(c.World);
            int at = 0;
            do
            {
                T rst = page((byte)pages.Count);
                TItem[] cells = items(rst);
                for (int i = 0; i < cells.Length && at < all.Count; i++)
                {
                    cells[i] = all[at++];
                }
                pages.Add(rst);
            }
            while (at < all.Count);
        }
        end(pages[pages.Count - 1]);
        pages.ForEach(c.Send);
    }

    private static List<FightingRankListItem> OnFightingRankList(GameWorld w)
    {
        return Ranked(w).Select((r, i) => new FightingRankListItem { roleId = r.ID, roleName = r.Name, roleLevel = (ushort)r.Level, roleClass = r.Job, roleRank = (uint)(i + 1) }).ToList();
    }

    private static List<LevelRankListItem> OnLevelRankList(GameWorld w)
    {
        return Ranked(w).Select((r, i) => new LevelRankListItem { roleId = r.ID, roleName = r.Name, roleLevel = (ushort)r.Level, roleClass = r.Job, roleRank = (uint)(i + 1) }).ToList();
    }

    /// <summary>The unions, most members first, then the first founded (the server keeps no power).</summary>
    private static List<UnionRankListItem> OnUnionRankList(GameWorld w)
    {
        return GuildHandlers.Guilds(w).OrderByDescending(g => g.Roles.Count)
            .Select((g, i) => new UnionRankListItem { unionID = g.Info.simpleInfo.unionID, unionName = g.Info.simpleInfo.unionName, memberNum = (uint)g.Roles.Count, unionRank = (uint)(i + 1) }).ToList();
    }

    /// <summary>A wing, pet, artifact or gold board, highest first: each role with an active wing by
    /// its rank and level (the value rank * 100 + level, as the client reads it); each active pet by
    /// its level, then its evolution (the pet and its evolution in id2 and otherValue); each role
    /// with an artifact by its id, then its rank; each role by its gold (the value). The pet and
    /// artifact boards' value is power, which the server doesn't keep.</summary>
    private static List<NewRankListItemStruct> OnNewRankList(GameWorld w, NewRankListType type)
    {
        List<KeyValuePair<long, NewRankListItemStruct>> rows = new List<KeyValuePair<long, NewRankListItemStruct>>();
        foreach (GameRole r in Ranked(w))
        {
            NewRankListItemStruct row = new NewRankListItemStruct { id = r.ID, name = r.Name, level = (uint)r.Level };
            if (type == NewRankListType.NewRankListType_Wing)
            {
                row.rankValue = WingHandlers.Grade(r);
                if (row.rankValue > 0)
                {
                    rows.Add(new KeyValuePair<long, NewRankListItemStruct>(row.rankValue, row));
                }
            }
            else if (type == NewRankListType.NewRankListType_PetFight)
            {
                foreach (PetData p in PetHandlers.Active(r))
                {
                    NewRankListItemStruct pet = new NewRankListItemStruct { id = r.ID, name = r.Name, level = (uint)r.Level, id2 = p.petType, otherValue = p.evolutionLevel };
                    rows.Add(new KeyValuePair<long, NewRankListItemStruct>((long)PetHandlers.LevelOf(p.petType) << 32 | p.evolutionLevel, pet));
                }
            }
            else if (type == NewRankListType.NewRankListType_Artifact)
            {
                RoleArtifactStruct a = ArtifactHandlers.Of(r);
                if (a != null && a.artifactID != 0)
                {
                    rows.Add(new KeyValuePair<long, NewRankListItemStruct>((long)a.artifactID << 16 | a.artifactRank, row));
                }
            }
            else if (type == NewRankListType.NewRankListType_Gold)
            {
                row.rankValue = (uint)r.Gold;
                rows.Add(new KeyValuePair<long, NewRankListItemStruct>(r.Gold, row));
            }
        }
        List<NewRankListItemStruct> ranked = rows.OrderByDescending(x => x.Key).Select(x => x.Value).ToList();
        for (int i = 0; i < ranked.Count; i++)
        {
            ranked[i].rank = (uint)(i + 1);
        }
        return ranked;
    }
}
