// Stands in for the game server's union (guild) service: the unions of a world, kept in
// memory. A role creates a union and owns it, or joins one from the union list (every union takes
// newcomers at once); its own union's details go out with the member list in pages of ten; a
// donation of gold (the donation table's row) raises the union's money and the member's
// contribution once a day; the union's shop sells its stock for contribution, into the buyer's bag
// (the client is told of the gold paid and the item got); quitting leaves the union, and the last
// member's leaving ends it; the owner removes a member, hands the union over to one, writes the
// announcement or disbands it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using static GameHandlers;

public static class GuildHandlers
{
    public class Guild
    {
        public MobileUnionDetailInfo Info = new MobileUnionDetailInfo();
        public List<GameRole> Roles = new List<GameRole>();
        public Dictionary<GameRole, MobileUnionMemberDetailInfo> Members = new Dictionary<GameRole, MobileUnionMemberDetailInfo>();
        public MobileUnionShopInfo Shop = new MobileUnionShopInfo();
    }

    // The client's text for a union operation refused ("You are not allowed to do this.").
    private const int Refused = 1002005;
    private const int JoinPage = 5;
    private static readonly ConditionalWeakTable<GameWorld, List<Guild>> ms_guilds = new ConditionalWeakTable<GameWorld, List<Guild>>();
    private static uint ms_nextUnionID = 1;
    private static Dictionary<string, string[]> ms_donations;
    // A new union's shop: item type, stock, contribution each.
    private static readonly uint[,] ShopStock = { { 1001, 20, 5 }, { 1002, 20, 5 }, { 1, 5, 10 } };

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileSelfUnionInfoReq.wCmd] = (c, m) => SendSelf(c);
        s.Handlers[CGMobileCreateUnionReq.wCmd] = OnCreate;
        s.Handlers[CGMobileUnionGetUnionListReq.wCmd] = OnList;
        s.Handlers[CGMobileUnionApplyReq.wCmd] = OnApply;
        s.Handlers[CGMobileUnionSearchReq.wCmd] = OnSearch;
        s.Handlers[CGMobileUnionDonateReq.wCmd] = OnDonate;
        s.Handlers[CGMobileUnionOpReq.wCmd] = OnOp;
        s.Handlers[CGMobileUnionShopInfoReq.wCmd] = OnShop;
        s.Handlers[CGMobileUnionShopBuyReq.wCmd] = OnShopBuy;
    }

    public static List<Guild> Guilds(GameWorld w)
    {
        return ms_guilds.GetValue(w, x => new List<Guild>());
    }

    /// <summary>A new union owned by the role (the caller holds the world's lock).</summary>
    public static Guild Found(GameWorld w, GameRole owner, string name)
    {
        Guild g = new Guild();
        g.Info.simpleInfo.unionID = ms_nextUnionID++;
        g.Info.simpleInfo.unionName = name;
        g.Info.ownerRoleUID = owner.ID;
        for (int i = 0; i < ShopStock.GetLength(0); i++)
        {
            g.Shop.unionShopItems[i] = new MobileUnionShopItemInfo { itemTypeID = ShopStock[i, 0], itemNum = ShopStock[i, 1], needContribution = ShopStock[i, 2] };
        }
        Guilds(w).Add(g);
        Enter(g, owner);
        return g;
    }

    private static void Enter(Guild g, GameRole r)
    {
        g.Roles.Add(r);
        g.Members[r] = new MobileUnionMemberDetailInfo();
        g.Info.simpleInfo.displayMemberNum = g.Roles.Count;
    }

    private static Guild GuildOf(GameConnection c)
    {
        return c.Role == null ? null : Guilds(c.World).Find(g => g.Members.ContainsKey(c.Role));
    }

    /// <summary>A member as the lists show it: flag bit 0 online.</summary>
    private static MobileUnionMemberSimpleInfo Simple(Guild g, GameRole r)
    {
        MobileUnionMemberSimpleInfo info = g.Members[r].simpleInfo;
        info.roleUID = r.ID;
        info.roleName = r.Name;
        info.roleLevel = (ushort)r.Level;
        info.roleJob = (byte)r.Job;
        info.infoFlag |= 1;
        return info;
    }

    /// <summary>The role's union and membership, then the members in pages of ten; the page that
    /// is not full ends the list.</summary>
    private static void SendSelf(GameConnection c)
    {
        List<MsgBase> replies = new List<MsgBase>();
        lock (c.World.Lock)
        {
            Guild g = GuildOf(c);
            if (g == null)
            {
                replies.Add(new GCMobileSelfUnionInfoRst { selfUnionQryRst = (int)EMobileUnionRst.EMobileUnionQryNotInUnion });
            }
            else
            {
                Simple(g, c.Role);
                replies.Add(new GCMobileSelfUnionInfoRst { selfUnionQryRst = (int)EMobileUnionRst.EMobileUnionQrySucceed, selfUnionInfo = g.Info, selfMemberInfo = g.Members[c.Role] });
                for (int at = 0; ; at += 10)
                {
                    GCMobileUnionMemberList page = new GCMobileUnionMemberList { startIndex = (uint)at };
                    for (int i = 0; i < page.unionMemberList.Length && at + i < g.Roles.Count; i++)
                    {
                        page.unionMemberList[i] = Simple(g, g.Roles[at + i]);
                        page.validEleNum++;
                    }
                    replies.Add(page);
                    if (page.validEleNum < page.unionMemberList.Length)
                    {
                        break;
                    }
                }
            }
        }
        foreach (MsgBase msg in replies)
        {
            c.Send(msg);
        }
    }

    private static void OnCreate(GameConnection c, byte[] m)
    {
        CGMobileCreateUnionReq req = Read(new CGMobileCreateUnionReq(), m);
        GCMobileCreateUnionRst rst = new GCMobileCreateUnionRst { unionCreateInfo = req.unionCreateInfo, unionCreateRst = (int)EMobileUnionRst.EMobileUnionCreateSucceed };
        lock (c.World.Lock)
        {
            if (GuildOf(c) != null)
            {
                rst.unionCreateRst = (int)EMobileUnionRst.EMobileUnionOpAlreadyInOtherUnion;
            }
            else if (string.IsNullOrWhiteSpace(req.unionCreateInfo.unionName) || Guilds(c.World).Exists(g => g.Info.simpleInfo.unionName == req.unionCreateInfo.unionName))
            {
                rst.unionCreateRst = Refused;
            }
            else
            {
                Found(c.World, c.Role, req.unionCreateInfo.unionName);
            }
        }
        c.Send(rst);
    }

    /// <summary>A page of JoinPage unions from startIndex, in messages of three.</summary>
    private static void OnList(GameConnection c, byte[] m)
    {
        CGMobileUnionGetUnionListReq req = Read(new CGMobileUnionGetUnionListReq(), m);
        List<GCMobileUnionGetUnionListRst> replies = new List<GCMobileUnionGetUnionListRst>();
        lock (c.World.Lock)
        {
            List<Guild> all = Guilds(c.World);
            int end = Math.Min(all.Count, (int)req.startIndex + JoinPage);
            if (req.startIndex >= all.Count)
            {
                replies.Add(new GCMobileUnionGetUnionListRst { unionListGetRst = (int)EMobileUnionRst.EMobileUnionGetUnionListNoProperUnion });
            }
            for (int at = (int)req.startIndex; at < end; )
            {
                GCMobileUnionGetUnionListRst part = new GCMobileUnionGetUnionListRst { unionListGetRst = (int)EMobileUnionRst.EMobileUnionGetUnionListSucceed, isListStart = at == req.startIndex };
                for (int i = 0; i < part.unionList.Length && at < end; i++, at++)
                {
                    part.unionList[i] = all[at].Info.simpleInfo;
                    part.validEleNum++;
                }
                part.isListEnd = at == end;
                replies.Add(part);
            }
        }
        foreach (GCMobileUnionGetUnionListRst part in replies)
        {
            c.Send(part);
        }
    }

    /// <summary>The union of the searched number, or a refusal when there is none.</summary>
    private static void OnSearch(GameConnection c, byte[] m)
    {
        CGMobileUnionSearchReq req = Read(new CGMobileUnionSearchReq(), m);
        GCMobileUnionSearchRst rst = new GCMobileUnionSearchRst { unionSearchRst = Refused, unionOwnerName = string.Empty };
        lock (c.World.Lock)
        {
            Guild g = Guilds(c.World).Find(x => x.Info.simpleInfo.unionID == req.unionID);
            if (g != null)
            {
                rst.unionSearchRst = (int)EMobileUnionRst.EMobileUnionSearchSucceed;
                rst.unionSearched = g.Info.simpleInfo;
                rst.memberNum = (uint)g.Roles.Count;
            }
        }
        c.Send(rst);
    }

    private static void OnApply(GameConnection c, byte[] m)
    {
        CGMobileUnionApplyReq req = Read(new CGMobileUnionApplyReq(), m);
        GCMobileUnionApplyRst rst = new GCMobileUnionApplyRst { unionApplyRst = (int)EMobileUnionRst.EMobileUnionEnterSucceed };
        lock (c.World.Lock)
        {
            Guild g = Guilds(c.World).Find(x => x.Info.simpleInfo.unionID == req.unionToApply.unionID);
            if (GuildOf(c) != null)
            {
                rst.unionApplyRst = (int)EMobileUnionRst.EMobileUnionOpAlreadyInOtherUnion;
            }
            else if (g == null)
            {
                rst.unionApplyRst = Refused;
            }
            else
            {
                Enter(g, c.Role);
                rst.unionToApply = g.Info.simpleInfo;
            }
        }
        c.Send(rst);
    }

    /// <summary>Gold (donate_type 1) or crystal (2) donations of the table's row for
    /// unionDonateType + 1, once a day.</summary>
    private static void OnDonate(GameConnection c, byte[] m)
    {
        CGMobileUnionDonateReq req = Read(new CGMobileUnionDonateReq(), m);
        GCMobileUnionDonateRst rst = new GCMobileUnionDonateRst { unionID = req.unionID, unionOpRst = Refused };
        GCObjEventMobile paid = null;
        lock (c.World.Lock)
        {
            Guild g = GuildOf(c);
            string[] row;
            if (g != null && g.Info.simpleInfo.unionID == req.unionID && Donations().TryGetValue((req.unionDonateType + 1).ToString(), out row))
            {
                MobileUnionMemberDetailInfo me = g.Members[c.Role];
                bool gold = row[1] == "1";
                if ((gold || row[1] == "2") && me.donateTimeOfToday < 1 && (paid = ShopHandlers.Pay(c.Role, gold, uint.Parse(row[2]))) != null)
                {
                    g.Info.unionMoney += uint.Parse(row[3]);
                    me.roleContribution += uint.Parse(row[4]);
                    me.donateTimeOfToday++;
                    me.simpleInfo.roleDonateTimes++;
                    rst.unionOpRst = (int)EMobileUnionRst.EMobileUnionDonateSucceed;
                }
                rst.selfMemberInfo = me;
            }
        }
        if (paid != null)
        {
            c.Send(paid);
        }
        c.Send(rst);
    }

    /// <summary>Quitting (the owner hands the union to the next member; the last one ends it),
    /// the owner's removing of another member or handing the union over to one, the owner's
    /// announcement and disbanding by the owner.</summary>
    private static void OnOp(GameConnection c, byte[] m)
    {
        CGMobileUnionOpReq req = Read(new CGMobileUnionOpReq(), m);
        GCMobileUnionOpRst rst = new GCMobileUnionOpRst { unionOpType = req.unionOpType, unionID = req.unionID, unionDesc = string.Empty, unionOpRst = Refused };
        lock (c.World.Lock)
        {
            Guild g = GuildOf(c);
            bool owner = g != null && g.Info.ownerRoleUID == c.Role.ID;
            if (g == null || g.Info.simpleInfo.unionID != req.unionID)
            {
            }
            else if (req.unionOpType == (int)EMobileUnionOpType.EUnionOpQuit)
            {
                rst.tgtRoleInfo = Simple(g, c.Role);
                g.Roles.Remove(c.Role);
                g.Members.Remove(c.Role);
                g.Info.simpleInfo.displayMemberNum = g.Roles.Count;
                if (g.Roles.Count == 0)
                {
                    Guilds(c.World).Remove(g);
                }
                else if (owner)
                {
                    g.Info.ownerRoleUID = g.Roles[0].ID;
                }
                rst.unionOpRst = (int)EMobileUnionRst.EMobileUnionOpSucceed;
            }
            else if (req.unionOpType == (int)EMobileUnionOpType.EUnionOpKickMember && owner && req.tgtRoleUID != c.Role.ID && g.Roles.Exists(r => r.ID == req.tgtRoleUID))
            {
                GameRole kicked = g.Roles.Find(r => r.ID == req.tgtRoleUID);
                rst.tgtRoleInfo = Simple(g, kicked);
                g.Roles.Remove(kicked);
                g.Members.Remove(kicked);
                g.Info.simpleInfo.displayMemberNum = g.Roles.Count;
                rst.unionOpRst = (int)EMobileUnionRst.EMobileUnionOpSucceed;
            }
            else if (req.unionOpType == (int)EMobileUnionOpType.EUnionOpTransferOwnership && owner && req.tgtRoleUID != c.Role.ID && g.Roles.Exists(r => r.ID == req.tgtRoleUID))
            {
                g.Info.ownerRoleUID = req.tgtRoleUID;
                rst.tgtRoleInfo = Simple(g, g.Roles.Find(r => r.ID == req.tgtRoleUID));
                rst.unionOpRst = (int)EMobileUnionRst.EMobileUnionOpSucceed;
            }
            else if (req.unionOpType == (int)EMobileUnionOpType.EUnionOpModifyUnionDesc && owner)
            {
                g.Info.simpleInfo.unionDesc = rst.unionDesc = req.unionDesc;
                rst.unionOpRst = (int)EMobileUnionRst.EMobileUnionOpSucceed;
            }
            else if (req.unionOpType == (int)EMobileUnionOpType.EUnionOpDisbandUnion && owner)
            {
                Guilds(c.World).Remove(g);
                rst.unionOpRst = (int)EMobileUnionRst.EMobileUnionOpSucceed;
            }
        }
        c.Send(rst);
    }

    private static void OnShop(GameConnection c, byte[] m)
    {
        CGMobileUnionShopInfoReq req = Read(new CGMobileUnionShopInfoReq(), m);
        GCMobileUnionShopInfoRst rst = new GCMobileUnionShopInfoRst { unionID = req.unionID, shopQryRst = Refused };
        lock (c.World.Lock)
        {
            Guild g = GuildOf(c);
            if (g != null && g.Info.simpleInfo.unionID == req.unionID)
            {
                rst.unionShopInfo = g.Shop;
                rst.shopQryRst = (int)EMobileUnionRst.EMobileUnionShopQrySucceed;
            }
        }
        c.Send(rst);
    }

    /// <summary>Some of an item in stock, paid with contribution, into the buyer's normal bag.</summary>
    private static void OnShopBuy(GameConnection c, byte[] m)
    {
        CGMobileUnionShopBuyReq req = Read(new CGMobileUnionShopBuyReq(), m);
        GCMobileUnionShopBuyRst rst = new GCMobileUnionShopBuyRst { unionBuyRst = Refused, unionBuyItemInfo = req.unionBuyItemInfo };
        GCMoveItemResponse given = null;
        lock (c.World.Lock)
        {
            Guild g = GuildOf(c);
            uint num = req.unionBuyItemInfo.itemNum;
            MobileUnionShopItemInfo item = g == null || g.Info.simpleInfo.unionID != req.unionID ? null
                : Array.Find(g.Shop.unionShopItems, x => x.itemTypeID != 0 && x.itemTypeID == req.unionBuyItemInfo.itemTypeID);
            if (item != null && num > 0 && num <= item.itemNum && g.Members[c.Role].roleContribution >= item.needContribution * num
                && (given = ShopHandlers.Give(c.Role, (ushort)item.itemTypeID, num)) != null)
            {
                item.itemNum -= num;
                g.Members[c.Role].roleContribution -= item.needContribution * num;
                rst.unionBuyItemInfo = new MobileUnionShopItemInfo { itemTypeID = item.itemTypeID, itemNum = num, needContribution = item.needContribution };
                rst.unionBuyRst = (int)EMobileUnionRst.EMobileUnionShopBuySucceed;
            }
        }
        if (given != null)
        {
            c.Send(given);
        }
        c.Send(rst);
    }

    /// <summary>The donation table of src/Resources by donate_id, rows split on commas.</summary>
    private static Dictionary<string, string[]> Donations()
    {
        if (ms_donations == null)
        {
            ms_donations = new Dictionary<string, string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "union_donation_mobile.csv")))
            {
                string[] cells = line.Split(',');
                ms_donations[cells[0]] = cells;
            }
        }
        return ms_donations;
    }
}
