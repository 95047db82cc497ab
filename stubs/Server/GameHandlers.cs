// Stands in for the game server's logic: what it keeps (GameWorld: accounts, roles, bags, gold) and
// the table of request -> reply, each reply built from the request with the game's message classes
// and read by the handler MsgHandlers dispatches it to. Here: login, roles, entering the city;
// Register calls the other handler classes' Register, which add their rows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

public class GameRole
{
    public ulong ID;
    public string Name;
    public int Job;
    public int Level = 1;
    /// <summary>Experience toward the next level (RewardHandlers).</summary>
    public uint Exp;
    /// <summary>Action points when ApSince was last counted (RewardHandlers.ActionPoints).</summary>
    public uint ActionPoints;
    public DateTime ApSince = DateTime.UtcNow;
    public long Gold = 1000;
    /// <summary>Crystals (the client's blue crystals).</summary>
    public uint Crystal;
    /// <summary>Honor (the qualifying's currency; QualifyingHandlers).</summary>
    public uint Honor;
    /// <summary>When the role was made, in seconds since the epoch (the qualifying's reward day).</summary>
    public uint Created = (uint)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    /// <summary>Red crystals (bought with blue ones; CrystalConvertHandlers).</summary>
    public uint RedCrystal;
    /// <summary>Knowledge (Maya training's currency; MayaHandlers).</summary>
    public uint Knowledge;
    /// <summary>Unlocked cells of the normal bag.</summary>
    public uint UnlockedGrids = 40;
    /// <summary>Bag type (BagType) -> its grid; a null cell is empty.</summary>
    public Dictionary<int, List<ItemInMsg_CSharp>> Bags = new Dictionary<int, List<ItemInMsg_CSharp>>();
    /// <summary>The map the role is in; 0 for none (CityHandlers).</summary>
    public uint MapID;
}

public class GameAccount
{
    public string Name;
    public uint PlayerID;
    public List<GameRole> Roles = new List<GameRole>();
}

public class GameWorld
{
    public readonly object Lock = new object();
    public readonly Dictionary<string, GameAccount> Accounts = new Dictionary<string, GameAccount>();
    public uint CityMapID = 1000;
    public PosInMsg_CSharp CityEntry = new PosInMsg_CSharp();
    private uint m_nextPlayerID = 1;
    private ulong m_nextRoleID = 10001;

    public GameAccount Login(string name)
    {
        lock (Lock)
        {
            GameAccount a;
            if (!Accounts.TryGetValue(name, out a))
            {
                a = new GameAccount { Name = name, PlayerID = m_nextPlayerID++ };
                Accounts[name] = a;
            }
            return a;
        }
    }

    /// <summary>A new role, or the ERoleCreateRst code that refuses it.</summary>
    public GameRole CreateRole(GameAccount a, string name, int job, out int rst)
    {
        lock (Lock)
        {
            rst = NameRst(name);
            if (rst != (int)ERoleCreateRst.INVALID_ROLENAME && a.Roles.Count >= GCRoleList.MAX_ROLE_NUM)
            {
                rst = (int)ERoleCreateRst.MAX_ROLENUM;
            }
            if (rst != (int)ERoleCreateRst.CREATE_SUC)
            {
                return null;
            }
            GameRole role = new GameRole { ID = m_nextRoleID++, Name = name, Job = job, ActionPoints = RewardHandlers.MaxActionPoints() };
            a.Roles.Add(role);
            return role;
        }
    }

    /// <summary>Whether a role may take the name (under Lock): CREATE_SUC, or the ERoleCreateRst
    /// code that refuses it (none, longer than 14 with a non-ASCII character counting 2, as the
    /// client's ForbidenWordsConfigManager.SetLimitLength counts, or a role's already).</summary>
    public int NameRst(string name)
    {
        if (string.IsNullOrWhiteSpace(name) || name.Sum(ch => Encoding.UTF8.GetByteCount(ch.ToString()) > 1 ? 2 : 1) > 14)
        {
            return (int)ERoleCreateRst.INVALID_ROLENAME;
        }
        foreach (GameAccount other in Accounts.Values)
        {
            if (other.Roles.Exists(r => r.Name == name))
            {
                return (int)ERoleCreateRst.NICK_DUPLICATE;
            }
        }
        return (int)ERoleCreateRst.CREATE_SUC;
    }

    /// <summary>The city: the first level of type City in the level table, and its first entry point.</summary>
    public void ReadCity(string tablesDir)
    {
        string file = Path.Combine(tablesDir, "Level_mobile.csv");
        if (!File.Exists(file))
        {
            return;
        }
        string[] lines = File.ReadAllLines(file);
        List<string> head = new List<string>(lines[0].Split(','));
        int id = head.IndexOf("ID"), type = head.IndexOf("Type"), entry = head.IndexOf("Entry");
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            if (cells.Length > Math.Max(type, entry) && cells[type] == "City")
            {
                CityMapID = uint.Parse(cells[id]);
                string[] xyz = cells[entry].Split('|')[0].Split(';');
                if (xyz.Length == 3)
                {
                    CityEntry.intX = (int)(float.Parse(xyz[0]) * 100);
                    CityEntry.intY = (int)(float.Parse(xyz[1]) * 100);
                    CityEntry.intZ = (int)(float.Parse(xyz[2]) * 100);
                }
                return;
            }
        }
    }
}

public static class GameHandlers
{
    public static void Register(GameServerStub s)
    {
        s.Handlers[CGKeepAlive.wCmd] = (c, m) =>
        {
            CGKeepAlive req = Read(new CGKeepAlive(), m);
            c.Send(new GCKeepAliveEcho { keepAliveInfo = req.keepAliveInfo });
        };
        s.Handlers[CGAccount.wCmd] = OnAccount;
        s.Handlers[CGChkStr.wCmd] = OnChkStr;
        s.Handlers[CGCreateRole.wCmd] = OnCreateRole;
        s.Handlers[CGDelRole.wCmd] = OnDelRole;
        s.Handlers[CGSelectRole.wCmd] = OnSelectRole;
        s.Handlers[CGReturnToRoleSelect.wCmd] = (c, m) => SendRoleList(c);
        s.Handlers[CGReceiveBagMark.wCmd] = OnBagMark;
        s.Handlers[CGReceiveBagItemList.wCmd] = OnBagItemList;
        // Payment (PayHandlers): a payment order or receipt (CGPIPGoogle*) is never confirmed.
        // Reports that want no answer.
        s.Handlers[CGPIPGoogleOrderInfo.wCmd] = s.Handlers[CGPIPGoogleSignature.wCmd] = (c, m) => { };
        foreach (ushort cmd in new ushort[] { CGMobileCopyLoadingComplete.wCmd, CGClientPlayerInitComplete.wCmd, CGTssClientReportReq.wCmd, CGTssClientReportEndReq.wCmd })
        {
            s.Handlers[cmd] = (c, m) => { };
        }
        RewardHandlers.Register(s);
        SkillHandlers.Register(s);
        MailHandlers.Register(s);
        BagHandlers.Register(s);
        SignHandlers.Register(s);
        PayHandlers.Register(s);
        SettingsHandlers.Register(s);
        TaskHandlers.Register(s);
        AchievementHandlers.Register(s);
        DailyBoardHandlers.Register(s);
        MineEscortHandlers.Register(s);
        GuildHandlers.Register(s);
        UnionTerritoryHandlers.Register(s);
        ChatHandlers.Register(s);
        FriendHandlers.Register(s);
        ArtifactHandlers.Register(s);
        GuardianHandlers.Register(s);
        TitleHandlers.Register(s);
        CarnivalHandlers.Register(s);
        PetHandlers.Register(s);
        WingHandlers.Register(s);
        AstrologyHandlers.Register(s);
        MayaHandlers.Register(s);
        EquipHandlers.Register(s);
        BattleHandlers.Register(s);
        ArenaHandlers.Register(s); // wraps the level entry BattleHandlers answers
        TowerHandlers.Register(s); // wraps the level clearing BattleHandlers answers
        SaleHandlers.Register(s);
        ShopHandlers.Register(s);
        LuckyDrawHandlers.Register(s);
        CityHandlers.Register(s);
        TimedHandlers.Register(s); // wraps the level entry BattleHandlers and ArenaHandlers answer
        GuildBossHandlers.Register(s); // wraps the boss fight entry BattleHandlers answers
        ManorHandlers.Register(s); // wraps the scene-loaded handshake BattleHandlers answers
        WorldBossHandlers.Register(s); // wraps the copy loading and leave BattleHandlers answer
        DevilSquareHandlers.Register(s); // wraps the level entry BattleHandlers answers
        SacredRuinsHandlers.Register(s); // wraps the level entry, clearing and leave BattleHandlers answer
        CrystalLandHandlers.Register(s); // wraps the level entry, copy loading and leave BattleHandlers answer
        BloodCastleHandlers.Register(s); // wraps the level entry, loading, report, leave and sweep BattleHandlers answer
        CrystalConvertHandlers.Register(s);
        RenameHandlers.Register(s);
        QualifyingHandlers.Register(s); // wraps the duel's loading, end and leave ArenaHandlers answers
    }

    /// <summary>The request m read into msg (every handler file reads its requests so).</summary>
    internal static T Read<T>(T msg, byte[] m) where T : MsgBase
    {
        msg.FromByteArray(m, 0, m.Length);
        return msg;
    }

    /// <summary>Account name -> the GCRandStr challenge. Accounts are made on first login; the
    /// stand-in keeps no passwords, so any answer to the challenge is taken.</summary>
    private static void OnAccount(GameConnection c, byte[] m)
    {
        CGAccount req = Read(new CGAccount(), m);
        string name = !string.IsNullOrEmpty(req.playerAccount) ? req.playerAccount : !string.IsNullOrEmpty(req.token) ? req.token : "guest" + req.platformId;
        c.Account = c.World.Login(name);
        GCRandStr rst = new GCRandStr { playerID = c.Account.PlayerID };
        RandomNumberGenerator.Fill(rst.randStr1);
        RandomNumberGenerator.Fill(rst.randStr2);
        c.Send(rst);
    }

    private static void OnChkStr(GameConnection c, byte[] m)
    {
        if (c.Account == null)
        {
            return;
        }
        c.Send(new GCOnlineRst { onlineRst = (int)OnlineRst.OnlineSuc, timeZone = (int)TimeZoneInfo.Local.BaseUtcOffset.TotalHours });
        SendRoleList(c);
    }

    /// <summary>GCRoleList with every slot (empty ones with roleID 0), then one GCRoleSelectEquips a
    /// slot: the client counts roleNum equip messages before it leaves the login screen.</summary>
    private static void SendRoleList(GameConnection c)
    {
        GCRoleList list = new GCRoleList { roleNum = GCRoleList.MAX_ROLE_NUM };
        List<GCRoleSelectEquips> equips = new List<GCRoleSelectEquips>();
        lock (c.World.Lock)
        {
            for (int i = 0; i < GCRoleList.MAX_ROLE_NUM; i++)
            {
                GameRole r = i < c.Account.Roles.Count ? c.Account.Roles[i] : null;
                GCRoleSelectEquips e = new GCRoleSelectEquips();
                if (r != null)
                {
                    BasicRoleInfo_CSharp b = list.roleList[i];
                    b.roleID = r.ID;
                    b.roleName = r.Name;
                    b.roleClass = r.Job;
                    b.roleLevel = r.Level;
                    b.wingDressID = WingHandlers.Dress(r);
                    e.roleUID = r.ID;
                    FillCells(e.playerEquips, r, (int)BagType.EquipBlob, 0);
                }
                equips.Add(e);
            }
        }
        c.Send(list);
        foreach (GCRoleSelectEquips e in equips)
        {
            c.Send(e);
        }
    }

    private static void OnCreateRole(GameConnection c, byte[] m)
    {
        CGCreateRole req = Read(new CGCreateRole(), m);
        if (c.Account == null)
        {
            return;
        }
        int rst;
        GameRole role = c.World.CreateRole(c.Account, req.createRoleName, req.createJob, out rst);
        c.Send(new GCCreateRoleRst { createJob = req.createJob, createRoleName = req.createRoleName, roleID = role != null ? role.ID : 0, createRst = rst });
    }

    private static void OnDelRole(GameConnection c, byte[] m)
    {
        CGDelRole req = Read(new CGDelRole(), m);
        if (c.Account == null)
        {
            return;
        }
        lock (c.World.Lock)
        {
            c.Account.Roles.RemoveAll(r => r.ID == req.roleDBID);
        }
        c.Send(new GCDelRoleRst { delRst = (int)ERoleDelRst.DEL_SUC, roleID = req.roleDBID });
    }

    /// <summary>Select result, the role's details and level states, then the city map: the client loads the city.</summary>
    private static void OnSelectRole(GameConnection c, byte[] m)
    {
        CGSelectRole req = Read(new CGSelectRole(), m);
        GameRole role = c.Account == null ? null : c.Account.Roles.Find(r => r.ID == req.roleID);
        c.Send(new GCSelectRoleRst { selectRst = role != null, roleID = req.roleID });
        if (role == null)
        {
            return;
        }
        c.Role = role;
        GCRoleDetailInfo detail = new GCRoleDetailInfo { roleID = role.ID };
        DetailRoleInfo_CSharp d = detail.detailRoleInfo;
        d.basicInfo.roleID = role.ID;
        d.basicInfo.roleName = role.Name;
        d.basicInfo.roleClass = role.Job;
        d.basicInfo.roleLevel = role.Level;
        d.curMoney = role.Gold;
        d.blueCrystal = role.Crystal;
        d.honorVal = role.Honor;
        d.crystalGatherLeftTimes = CrystalLandHandlers.DailyGathers;
        d.redCrystal = role.RedCrystal;
        d.knowledgeVal = role.Knowledge;
        d.curExp = role.Exp;
        lock (c.World.Lock)
        {
            d.actionPoint.curActionPoint = RewardHandlers.ActionPoints(role);
            d.actionPoint.nextAddOnePointTime = (uint)(DateTime.UtcNow - role.ApSince).TotalSeconds;
        }
        d.curHp = d.maxHp = MaxOf(role, "Con", "BaseHpFactor");
        d.curMp = d.maxMp = MaxOf(role, "Int", "BaseMpFactor");
        d.bagNum = 92; // BagManager.BAG_NUM
        c.Send(detail);
        BattleHandlers.SendLevelStates(c);
        c.Send(new GCEnterMap { mapID = c.World.CityMapID, playerPos = c.World.CityEntry });
    }

    /// <summary>The role's maximum HP (attribute Con) or MP (Int) at its level, as the client's
    /// PlayerProperty derives it from the job table: (base + per-level * (level - 1)) * factor, cut
    /// to a whole number.</summary>
    private static uint MaxOf(GameRole role, string attribute, string factor)
    {
        Dictionary<string, string> job = ShopHandlers.Table("Job_mobile").Find(r => r["JobType"] == ((E_JOB_TYPE)role.Job).ToString());
        float value = float.Parse(job["Base" + attribute], CultureInfo.InvariantCulture) + float.Parse(job["Level" + attribute], CultureInfo.InvariantCulture) * (role.Level - 1);
        return (uint)(value * float.Parse(job[factor], CultureInfo.InvariantCulture));
    }

    /// <summary>How many GCReceiveBagItemList pages the bag takes; the list request follows.</summary>
    private static void OnBagMark(GameConnection c, byte[] m)
    {
        CGReceiveBagMark req = Read(new CGReceiveBagMark(), m);
        if (c.Role == null)
        {
            return;
        }
        c.Send(new GCReceiveBagMark { bagType = req.bagType, listLen = (uint)Pages(c.Role, req.bagType), mark = 1, unlockEndGrid_Normal = c.Role.UnlockedGrids });
    }

    private static void OnBagItemList(GameConnection c, byte[] m)
    {
        CGReceiveBagItemList req = Read(new CGReceiveBagItemList(), m);
        if (c.Role == null)
        {
            return;
        }
        int pages = Pages(c.Role, req.bagType);
        for (int p = 0; p < pages; p++)
        {
            GCReceiveBagItemList page = new GCReceiveBagItemList { bagType = req.bagType, ListNumber = (uint)p, mark = req.mark };
            lock (c.World.Lock)
            {
                FillCells(page.itemList, c.Role, req.bagType, p * page.itemList.Length);
            }
            c.Send(page);
        }
    }

    private static int Pages(GameRole r, int bagType)
    {
        List<ItemInMsg_CSharp> bag;
        int n = r.Bags.TryGetValue(bagType, out bag) ? bag.Count : 0;
        return Math.Max(1, (n + MsgType.ARRAY_SIZE_RECEIVE_BAG_INFO - 1) / MsgType.ARRAY_SIZE_RECEIVE_BAG_INFO);
    }

    private static void FillCells(ItemInMsg_CSharp[] cells, GameRole r, int bagType, int from)
    {
        List<ItemInMsg_CSharp> bag;
        if (!r.Bags.TryGetValue(bagType, out bag))
        {
            return;
        }
        for (int i = 0; i < cells.Length && from + i < bag.Count; i++)
        {
            if (bag[from + i] != null)
            {
                cells[i] = bag[from + i];
            }
        }
    }
}
