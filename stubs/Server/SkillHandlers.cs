// Stands in for the game server's skill system: each role has two skill pages (the
// second opened with CGActiveSkillPageReq), each with its own points, skill levels and three
// equip slots. Points: one a role level. Every reply is built from the request with the game's
// message classes; what later replies need stays in memory per role.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class SkillHandlers
{
    const int PAGES = 2;
    const int SLOTS = 3;
    const int OK = (int)PlayerSkillControlResult.PLAYER_SKILL_CONTROL_SUCCESS;
    const int FAIL = (int)PlayerSkillControlResult.PLAYER_SKILL_CONTROL_FAIL;
    const ushort ResetScroll = 135;

    /// <summary>Each job's active skills (base ids of the skill table).</summary>
    static readonly Dictionary<int, uint[]> JobSkills = new Dictionary<int, uint[]>
    {
        { (int)E_JOB_TYPE.WARRIOR, new uint[] { 40001, 40002 } },
        { (int)E_JOB_TYPE.MAGICIAN, new uint[] { 40243, 40244 } },
        { (int)E_JOB_TYPE.ARCHER, new uint[] { 40122, 40123 } },
        { (int)E_JOB_TYPE.CIKE, new uint[] { 31001, 31002 } },
    };

    /// <summary>Each job's passive skills (skilltype 1 in the skill table): the warrior's one.</summary>
    static readonly Dictionary<int, uint[]> JobPassives = new Dictionary<int, uint[]>
    {
        { (int)E_JOB_TYPE.WARRIOR, new uint[] { 40050 } },
    };

    class Page
    {
        /// <summary>Base skill id -> points spent on it.</summary>
        public Dictionary<uint, uint> Levels = new Dictionary<uint, uint>();
        public uint[] Equip = new uint[SLOTS];
        public uint Spent;
    }

    class Skills
    {
        public Page[] Pages = { new Page(), new Page() };
        public int Cur;
        public bool Page2Open;
    }

    /// <summary>Kept by the role object, not its id: each server stand-in numbers its roles from the
    /// same first id, and two can run in one process.</summary>
    static readonly ConditionalWeakTable<GameRole, Skills> Roles = new ConditionalWeakTable<GameRole, Skills>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetPlayerAllSkillInfo.wCmd] = OnAll;
        s.Handlers[CGSkillUpgrade.wCmd] = OnUpgrade;
        s.Handlers[CGEquipSkill.wCmd] = OnEquip;
        s.Handlers[CGUnequipSkillReq.wCmd] = OnUnequip;
        s.Handlers[CGSwapSkillReq.wCmd] = OnSwap;
        s.Handlers[CGClearSkillPoint.wCmd] = OnClear;
        s.Handlers[CGSwitchSkillPageReq.wCmd] = OnSwitch;
        s.Handlers[CGActiveSkillPageReq.wCmd] = OnActivePage;
        s.Handlers[CGUnlockSkill.wCmd] = OnUnlock;
    }

    /// <summary>Unlocking a skill before its learning level, for crystals as the skill screen
    /// prices it: the levels missing (the skill table's Learn) times WorldPar
    /// UNLOCK_SKILL_NEED_CRYSTAL; the crystals paid before the result.</summary>
    static void OnUnlock(GameConnection c, byte[] m)
    {
        CGUnlockSkill req = Read(new CGUnlockSkill(), m);
        if (c.Role == null)
        {
            return;
        }
        Dictionary<string, string> row = ShopHandlers.Table("Skill_mobile").Find(r => r["ID"] == req.skillID.ToString());
        string learn;
        int missing = row != null && row.TryGetValue("Learn", out learn) && learn != string.Empty ? int.Parse(learn) - c.Role.Level : 0;
        GCObjEventMobile paid = null;
        int result = row == null ? FAIL : OK;
        lock (c.World.Lock)
        {
            if (row != null && missing > 0 && (paid = ShopHandlers.Pay(c.Role, false, (uint)missing * ShopHandlers.WorldPar(E_WORLD_PAR.UNLOCK_SKILL_NEED_CRYSTAL))) == null)
            {
                result = (int)PlayerSkillControlResult.PLAYER_CRYSTAL_NOTENOUGH;
            }
        }
        if (paid != null)
        {
            c.Send(paid);
        }
        c.Send(new GCUnlockSkill { result = result });
    }

    static Skills Of(GameConnection c)
    {
        return Roles.GetValue(c.Role, r => new Skills());
    }

    static uint[] Known(GameConnection c)
    {
        uint[] ids;
        return JobSkills.TryGetValue(c.Role.Job, out ids) ? ids : new uint[0];
    }

    /// <summary>The base id of a skill table row (its clearskill): the client names an upgraded
    /// skill by its level's row.</summary>
    static uint Base(uint id)
    {
        Dictionary<string, string> row = ShopHandlers.Table("Skill_mobile").Find(r => r["ID"] == id.ToString());
        string clear;
        return row != null && row.TryGetValue("clearskill", out clear) && clear != string.Empty ? uint.Parse(clear) : id;
    }

    static uint[] Passives(GameConnection c)
    {
        uint[] ids;
        return JobPassives.TryGetValue(c.Role.Job, out ids) ? ids : new uint[0];
    }

    /// <summary>Every page's skills, the current page last, then the page state.</summary>
    static void OnAll(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> replies = new List<MsgBase>();
        lock (c.World.Lock)
        {
            Skills k = Of(c);
            for (int n = 0; n < PAGES; n++)
            {
                int p = (k.Cur + 1 + n) % PAGES;
                Page page = k.Pages[p];
                GCGetPlayerAllSkillInfo rst = new GCGetPlayerAllSkillInfo { skillPage = (byte)p, result = OK, remainPoint = (uint)c.Role.Level - page.Spent };
                uint[] ids = Known(c);
                for (int i = 0; i < ids.Length && i < rst.initiativeSkills.Length; i++)
                {
                    uint lv;
                    page.Levels.TryGetValue(ids[i], out lv);
                    rst.initiativeSkills[i].skillID = ids[i];
                    rst.initiativeSkills[i].skillLevel = lv;
                }
                ids = Passives(c);
                for (int i = 0; i < ids.Length && i < rst.passiveSkills.Length; i++)
                {
                    uint lv;
                    page.Levels.TryGetValue(ids[i], out lv);
                    rst.passiveSkills[i].skillID = ids[i];
                    rst.passiveSkills[i].skillLevel = lv;
                }
                Array.Copy(page.Equip, rst.curEquipSkills, SLOTS);
                replies.Add(rst);
            }
            replies.Add(new GCPlayerCurSkillPageInfo { curSkillPage = (byte)k.Cur, isSkillPage2Open = k.Page2Open });
        }
        foreach (MsgBase r in replies)
        {
            c.Send(r);
        }
    }

    /// <summary>One point into a skill of the job, while the page has points left.</summary>
    static void OnUpgrade(GameConnection c, byte[] m)
    {
        CGSkillUpgrade req = Read(new CGSkillUpgrade(), m);
        req.skillID = Base(req.skillID);
        int rst = FAIL;
        lock (c.World.Lock)
        {
            if (c.Role != null && req.skillPage < PAGES && (Array.IndexOf(Known(c), req.skillID) >= 0 || Array.IndexOf(Passives(c), req.skillID) >= 0))
            {
                Page page = Of(c).Pages[req.skillPage];
                if (page.Spent < c.Role.Level)
                {
                    uint lv;
                    page.Levels.TryGetValue(req.skillID, out lv);
                    page.Levels[req.skillID] = lv + 1;
                    page.Spent++;
                    rst = OK;
                }
            }
        }
        c.Send(new GCSkillUpgrade { result = rst });
    }

    static void OnEquip(GameConnection c, byte[] m)
    {
        CGEquipSkill req = Read(new CGEquipSkill(), m);
        uint id = req.skillID;
        req.skillID = Base(id);
        int rst = FAIL;
        lock (c.World.Lock)
        {
            if (c.Role != null && req.skillPage < PAGES && req.position < SLOTS && Array.IndexOf(Known(c), req.skillID) >= 0)
            {
                uint[] equip = Of(c).Pages[req.skillPage].Equip;
                int old = Array.IndexOf(equip, req.skillID);
                if (old >= 0)
                {
                    equip[old] = 0;
                }
                equip[req.position] = req.skillID;
                rst = OK;
            }
        }
        c.Send(new GCEquipSkill { result = rst, equipSkillID = id, equipSkillPos = req.position, skillPage = req.skillPage });
    }

    static void OnUnequip(GameConnection c, byte[] m)
    {
        CGUnequipSkillReq req = Read(new CGUnequipSkillReq(), m);
        int rst = FAIL;
        lock (c.World.Lock)
        {
            if (c.Role != null && req.skillPage < PAGES && req.position < SLOTS && Of(c).Pages[req.skillPage].Equip[req.position] == Base(req.skillID))
            {
                Of(c).Pages[req.skillPage].Equip[req.position] = 0;
                rst = OK;
            }
        }
        c.Send(new GCUnequipSkillRes { result = rst });
    }

    static void OnSwap(GameConnection c, byte[] m)
    {
        CGSwapSkillReq req = Read(new CGSwapSkillReq(), m);
        int rst = FAIL;
        lock (c.World.Lock)
        {
            if (c.Role != null && req.skillPage < PAGES && req.position_from < SLOTS && req.position_to < SLOTS)
            {
                uint[] equip = Of(c).Pages[req.skillPage].Equip;
                if (equip[req.position_from] == Base(req.skillID_from) && equip[req.position_to] == Base(req.skillID_to))
                {
                    equip[req.position_from] = Base(req.skillID_to);
                    equip[req.position_to] = Base(req.skillID_from);
                    rst = OK;
                }
            }
        }
        c.Send(new GCSwapSkillRes { result = rst, position_from = req.position_from, skillID_from = req.skillID_from, position_to = req.position_to, skillID_to = req.skillID_to, skillPage = req.skillPage });
    }

    /// <summary>Gives back the page's points and takes its skills off, for one Reset Scroll (item
    /// 135): the scroll's cell before the result.</summary>
    static void OnClear(GameConnection c, byte[] m)
    {
        CGClearSkillPoint req = Read(new CGClearSkillPoint(), m);
        GCClearSkillPoint rst = new GCClearSkillPoint { result = FAIL, skillPage = req.skillPage };
        GCBagRemoveItemRes used = null;
        lock (c.World.Lock)
        {
            if (c.Role != null && req.skillPage < PAGES)
            {
                int cell = BagHandlers.Cell(c.Role, ResetScroll);
                rst.result = (int)PlayerSkillControlResult.PLAYER_MISC_SKILL_CLEAR_POINT_BOOK_NOTENOUGH;
                if (cell >= 0)
                {
                    used = BagHandlers.Take(c, (int)BagType.Bag_Normal, (uint)cell, 1);
                    Of(c).Pages[req.skillPage] = new Page();
                    rst.result = OK;
                    rst.remainPoint = (uint)c.Role.Level;
                }
            }
        }
        if (used != null)
        {
            c.Send(used);
        }
        c.Send(rst);
    }

    static void OnSwitch(GameConnection c, byte[] m)
    {
        CGSwitchSkillPageReq req = Read(new CGSwitchSkillPageReq(), m);
        int rst = (int)PlayerSkillControlResult.PLAYER_SKILL_PAGE_NO_ACTIVE;
        lock (c.World.Lock)
        {
            if (c.Role != null && (req.skillPage == 0 || (req.skillPage == 1 && Of(c).Page2Open)))
            {
                Of(c).Cur = req.skillPage;
                rst = OK;
            }
        }
        c.Send(new GCSwitchSkillPageRst { result = rst });
    }

    /// <summary>Opens the second page for WorldPar UNLOCK_SKILL_PAGE_COST blue crystals, as the skill
    /// screen prices it; the crystals paid and the page state (which the screen reads) before the
    /// result.</summary>
    static void OnActivePage(GameConnection c, byte[] m)
    {
        CGActiveSkillPageReq req = Read(new CGActiveSkillPageReq(), m);
        int rst = FAIL;
        GCObjEventMobile paid = null;
        GCPlayerCurSkillPageInfo info = null;
        lock (c.World.Lock)
        {
            if (c.Role != null && req.skillPage == 1)
            {
                rst = Of(c).Page2Open ? (int)PlayerSkillControlResult.PLAYER_SKILL_PAGE_ALREADY_ACTIVE
                    : (paid = ShopHandlers.Pay(c.Role, false, ShopHandlers.WorldPar(E_WORLD_PAR.UNLOCK_SKILL_PAGE_COST))) == null ? (int)PlayerSkillControlResult.PLAYER_SKILL_PAGE_ACTIVE_NOTENOUGH_MONEY : OK;
                Of(c).Page2Open |= paid != null;
                info = new GCPlayerCurSkillPageInfo { curSkillPage = (byte)Of(c).Cur, isSkillPage2Open = Of(c).Page2Open };
            }
        }
        if (paid != null)
        {
            c.Send(paid);
            c.Send(info);
        }
        c.Send(new GCActiveSkillPageRst { result = rst });
    }
}
