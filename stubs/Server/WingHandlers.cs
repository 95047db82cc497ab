// Stands in for the game server's wing logic: each role's wing (WingData) is kept in
// memory; activating takes the first wing's feathers from the normal bag, feeding adds feathers to
// the level's bless until its cost is paid, and the next press rolls the level-up by the wing
// table's odds. Every reply is the game's own message, built from the request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

public static class WingHandlers
{
    private const int OK = (int)OperationFeedback.OF_WING_SUCCESS;
    // WingDevilManager.itemWingSoulId: the wing feather.
    private const ushort Feather = 12008;
    // UIItem.IsAttach: a worn fashion item.
    private const int Worn = 2;

    // Wing table rows by id: next_id, cost_wing_soul, active_wing_soul, success_prab, base_success_prab, rank, level.
    private static Dictionary<int, int[]> s_wings;
    private static readonly Random s_random = new Random();
    private static readonly ConditionalWeakTable<GameRole, WingData> s_wingsOf = new ConditionalWeakTable<GameRole, WingData>();

    public static void Register(GameServerStub s)
    {
        // The server sends the role's wing as the role enters the world (the bag screen reads it);
        // the stand-in sends it with the normal bag's mark, asked for at that moment.
        Action<GameConnection, byte[]> mark = s.Handlers[CGReceiveBagMark.wCmd];
        s.Handlers[CGReceiveBagMark.wCmd] = (c, m) =>
        {
            mark(c, m);
            CGReceiveBagMark req = new CGReceiveBagMark();
            req.FromByteArray(m, 0, m.Length);
            if (c.Role != null && req.bagType == (int)BagType.Bag_Normal)
            {
                Answer(c, w => new GCMobileWingInfo { wingInfo = w });
            }
        };
        s.Handlers[CGGetWingInfoReq.wCmd] = (c, m) => Answer(c, w => new GCMobileWingInfo { wingInfo = w });
        s.Handlers[CGMobileWingActivateReq.wCmd] = (c, m) => Answer(c, w => OnActivate(c, w));
        // The main screen's wing button starts the wing's countdown: for a role of the wing's open
        // level whose wing is not active yet.
        s.Handlers[CGStartWingCountDownReq.wCmd] = (c, m) =>
            Answer(c, w => new GCStartWingCountDownRes { isSuccess = !w.isActivate && c.Role.Level >= ShopHandlers.WorldPar(E_WORLD_PAR.OPEN_WING_LEVER) });
        s.Handlers[CGMobileWingShowOnOffReq.wCmd] = (c, m) =>
        {
            CGMobileWingShowOnOffReq req = new CGMobileWingShowOnOffReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, w =>
            {
                w.isShow = w.isActivate ? req.isOn : w.isShow;
                return new GCMobileWingShowOnOffRst { rst = w.isActivate ? OK : (int)OperationFeedback.OF_WING_SOUL_NOT_ENOUGH, isOn = w.isShow };
            });
        };
        s.Handlers[CGMobileDressOnoffReq.wCmd] = (c, m) =>
        {
            CGMobileDressOnoffReq req = new CGMobileDressOnoffReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, w => OnDress(c, req));
        };
        s.Handlers[CGMobileWingLevelUpReq.wCmd] = (c, m) =>
        {
            CGMobileWingLevelUpReq req = new CGMobileWingLevelUpReq();
            req.FromByteArray(m, 0, m.Length);
            Answer(c, w => OnLevelUp(c, w, req));
        };
    }

    private static void Answer(GameConnection c, Func<WingData, MsgBase> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        MsgBase msg;
        lock (c.World.Lock)
        {
            msg = reply(s_wingsOf.GetValue(c.Role, r => new WingData()));
        }
        c.Send(msg);
    }

    /// <summary>The role's active wing as the wing board ranks it: its row's rank * 100 + level; 0 for none.</summary>
    internal static uint Grade(GameRole role)
    {
        WingData w;
        int[] row = s_wingsOf.TryGetValue(role, out w) && w.isActivate ? Wing(w.wingType) : null;
        return row == null ? 0 : (uint)(row[5] * 100 + row[6]);
    }

    /// <summary>The item type of the super wing the role wears (the normal bag's item marked worn), or 0.</summary>
    internal static uint Dress(GameRole role)
    {
        List<ItemInMsg_CSharp> bag;
        ItemInMsg_CSharp worn = role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag) ? bag.Find(i => i != null && (i.itemFlags & Worn) != 0) : null;
        return worn == null ? 0u : worn.itemType;
    }

    /// <summary>The first wing of the table, for its activation feathers.</summary>
    private static MsgBase OnActivate(GameConnection c, WingData w)
    {
        GCMobileWingActivateRst rst = new GCMobileWingActivateRst { wingData = w };
        if (w.isActivate)
        {
            rst.rst = (int)OperationFeedback.OF_WING_ACTIVATED;
        }
        else if (!TakeFeathers(c, Wing(1)[2]))
        {
            rst.rst = (int)OperationFeedback.OF_WING_SOUL_NOT_ENOUGH;
        }
        else
        {
            w.wingType = 1;
            w.isActivate = w.isShow = true;
            rst.rst = OK;
        }
        return rst;
    }

    /// <summary>
    /// A first step feeds feathers to the level's bless (up to its cost); the next roll succeeds at
    /// base + rate a failure before percent: the wing goes to the next row, or the bless is lost
    /// but for half of it, kept for the next try.
    /// </summary>
    private static MsgBase OnLevelUp(GameConnection c, WingData w, CGMobileWingLevelUpReq req)
    {
        GCMobileWingLevelUpRst rst = new GCMobileWingLevelUpRst { rst = OK };
        int[] row = w.isActivate ? Wing(w.wingType) : null;
        if (row == null || row[0] == 0)
        {
            rst.rst = (int)OperationFeedback.OF_WING_ALREADY_HIGHEST_LEVEL;
        }
        else if (req.isFirstStep)
        {
            uint num = Math.Min(req.costWingSoulNum, (uint)Math.Max(0, row[1] - w.costSoul - w.currentLevelFailReturnSoul));
            if (num == 0 || !TakeFeathers(c, (int)num))
            {
                rst.rst = (int)OperationFeedback.OF_WING_SOUL_NOT_ENOUGH;
            }
            else
            {
                w.costSoul += num;
            }
        }
        else if (s_random.Next(100) < row[4] + row[3] * w.currentLevelFailCount)
        {
            w.wingType = (ushort)row[0];
            w.costSoul = 0;
            w.currentLevelFailCount = 0;
            w.currentLevelFailReturnSoul = 0;
        }
        else
        {
            w.currentLevelFailCount++;
            w.currentLevelFailReturnSoul = (ushort)((w.costSoul + w.currentLevelFailReturnSoul) / 2);
            w.costSoul = 0;
        }
        rst.wingType = w.wingType;
        rst.costSoul = w.costSoul;
        rst.currentLevelFailReturnSoul = w.currentLevelFailReturnSoul;
        rst.currentLevelFailCount = w.currentLevelFailCount;
        return rst;
    }

    /// <summary>
    /// A super wing (a fashion item in the normal bag) is worn or taken off: its item's worn flag
    /// (itemFlags bit 1) changes; wearing one takes off the one worn before.
    /// </summary>
    private static MsgBase OnDress(GameConnection c, CGMobileDressOnoffReq req)
    {
        GCMobileDressOnoffRst rst = new GCMobileDressOnoffRst { region = req.region, slot = req.slot, isOn = req.isOn, rst = 1 };
        List<ItemInMsg_CSharp> bag;
        if (!c.Role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag) || req.slot >= bag.Count || bag[req.slot] == null)
        {
            return rst;
        }
        if (req.isOn)
        {
            foreach (ItemInMsg_CSharp other in bag)
            {
                if (other != null && other != bag[req.slot] && (other.itemFlags & Worn) != 0)
                {
                    other.itemFlags &= ~Worn;
                }
            }
            bag[req.slot].itemFlags |= Worn;
        }
        else
        {
            bag[req.slot].itemFlags &= ~Worn;
        }
        rst.item = bag[req.slot];
        rst.rst = 0;
        return rst;
    }

    /// <summary>Takes that many feathers from the normal bag's cells, telling the client each cell's new count.</summary>
    private static bool TakeFeathers(GameConnection c, int num)
    {
        List<ItemInMsg_CSharp> bag;
        if (!c.Role.Bags.TryGetValue((int)BagType.Bag_Normal, out bag) || num > bag.Where(i => i != null && i.itemType == Feather).Sum(i => (long)i.itemDurableOrNum))
        {
            return false;
        }
        for (int slot = 0; slot < bag.Count && num > 0; slot++)
        {
            ItemInMsg_CSharp item = bag[slot];
            if (item == null || item.itemType != Feather)
            {
                continue;
            }
            uint take = Math.Min((uint)num, item.itemDurableOrNum);
            item.itemDurableOrNum -= take;
            num -= (int)take;
            if (item.itemDurableOrNum == 0)
            {
                bag[slot] = null;
            }
            c.Send(new GCBagRemoveItemRes { bagType = (int)BagType.Bag_Normal, gridNum = (uint)slot, nErrorCode = (int)RunItemErrorCode_CSharp.TYPE_SUCCESS, equipItem = item });
        }
        return true;
    }

    /// <summary>A row of the wing table, or null.</summary>
    private static int[] Wing(int id)
    {
        if (s_wings == null)
        {
            Dictionary<int, int[]> wings = new Dictionary<int, int[]>();
            string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "Wing_mobile.csv"));
            List<string> head = new List<string>(lines[0].Split(','));
            string[] cols = { "next_id", "cost_wing_soul", "active_wing_soul", "success_prab", "base_success_prab", "rank", "level" };
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                wings[int.Parse(cells[0])] = Array.ConvertAll(cols, col => int.Parse(cells[head.IndexOf(col)]));
            }
            s_wings = wings;
        }
        int[] row;
        return s_wings.TryGetValue(id, out row) ? row : null;
    }
}
