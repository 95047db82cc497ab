// Stands in for the game server's achievements: each achievement of the achievement table
// is reached once the role's value of its condition (1: level, 2: gold) comes to its param1; its
// reward (reward x rewardNum into the bag) is taken once. The list and the condition values go out
// in the game's pages (begin, data pages, end); the rewards taken are kept per role in memory. When
// the role's level or gold changes (as the level-up or the gold data event tells the client), the
// condition's new value follows as a param change and each achievement it reaches as a change.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

public static class AchievementHandlers
{
    internal const int Level = 1, Gold = 2;
    // GCMobileAchievementGetRewardRst.result
    private const int Taken = 1, NotTaken = 0;

    private static readonly ConditionalWeakTable<GameRole, HashSet<int>> s_rewarded = new ConditionalWeakTable<GameRole, HashSet<int>>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileAchievementListReq.wCmd] = (c, m) => Answer(c, OnList);
        s.Handlers[CGMobileAchievementParamListReq.wCmd] = (c, m) => Answer(c, OnParamList);
        s.Handlers[CGMobileAchievementGetRewardReq.wCmd] = (c, m) =>
        {
            CGMobileAchievementGetRewardReq req = GameHandlers.Read(new CGMobileAchievementGetRewardReq(), m);
            Answer(c, role => OnReward(role, req.id));
        };
    }

    private static void Answer(GameConnection c, System.Func<GameRole, List<MsgBase>> reply)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> msgs;
        lock (c.World.Lock)
        {
            msgs = reply(c.Role);
        }
        foreach (MsgBase msg in msgs)
        {
            c.Send(msg);
        }
    }

    /// <summary>The notices that follow msg when it tells the client of new gold (Changes; a new
    /// level's follow its level-up in RewardHandlers.AddExp).</summary>
    internal static void Follow(GameConnection c, MsgBase msg)
    {
        GCObjEventMobile evt = msg as GCObjEventMobile;
        if (evt == null || evt.eventType != (int)EDataEvent.DataEvent_GOLD || evt.chgVal == 0)
        {
            return;
        }
        List<MsgBase> msgs;
        lock (c.World.Lock)
        {
            msgs = Changes(c.Role, Gold, (int)evt.originVal, (int)evt.originVal + evt.chgVal);
        }
        msgs.ForEach(c.Send);
    }

    /// <summary>The condition's new value to, then each achievement of it reached between from and
    /// to (under the world's lock).</summary>
    internal static List<MsgBase> Changes(GameRole role, int condition, int from, int to)
    {
        List<MsgBase> msgs = new List<MsgBase> { new GCMobileAchievementParamChangeRst { condition = condition, param = to } };
        HashSet<int> rewarded = role == null ? new HashSet<int>() : s_rewarded.GetOrCreateValue(role);
        foreach (Dictionary<string, string> row in ShopHandlers.Table("achievement_mobile"))
        {
            int id = int.Parse(row["id"]), need = int.Parse(row["param1"]);
            if (int.Parse(row["condition"]) == condition && from < need && to >= need)
            {
                msgs.Add(new GCMobileAchievementChangeRst { id = id, isEstablished = 1, isRewarded = rewarded.Contains(id) ? 1 : 0 });
            }
        }
        return msgs;
    }

    private static int Value(GameRole role, int condition)
    {
        return condition == Level ? role.Level : condition == Gold ? (int)role.Gold : 0;
    }

    private static bool Reached(GameRole role, Dictionary<string, string> row)
    {
        return Value(role, int.Parse(row["condition"])) >= int.Parse(row["param1"]);
    }

    private static List<MsgBase> OnList(GameRole role)
    {
        HashSet<int> rewarded = s_rewarded.GetOrCreateValue(role);
        List<MsgBase> msgs = new List<MsgBase> { new GCMobileAchievementListPageBeginRst() };
        GCMobileAchievementListPageDataRst page = null;
        foreach (Dictionary<string, string> row in ShopHandlers.Table("achievement_mobile"))
        {
            if (page == null || page.page.count == AchievementListPage.PAGE_SIZE)
            {
                msgs.Add(page = new GCMobileAchievementListPageDataRst());
            }
            AchievementItem item = page.page.items[page.page.count++];
            item.id = uint.Parse(row["id"]);
            item.isEstablished = Reached(role, row) ? 1 : 0;
            item.isRewarded = rewarded.Contains((int)item.id) ? 1 : 0;
        }
        msgs.Add(new GCMobileAchievementListPageEndRst());
        return msgs;
    }

    private static List<MsgBase> OnParamList(GameRole role)
    {
        GCMobileAchievementParamListPageDataRst page = new GCMobileAchievementParamListPageDataRst();
        foreach (int condition in new[] { Level, Gold })
        {
            page.page.conditions[page.page.count] = condition;
            page.page.values[page.page.count++] = Value(role, condition);
        }
        return new List<MsgBase> { new GCMobileAchievementParamListPageBeginRst(), page, new GCMobileAchievementParamListPageEndRst() };
    }

    /// <summary>A reached achievement's reward, once: into the bag, then the result.</summary>
    private static List<MsgBase> OnReward(GameRole role, int id)
    {
        HashSet<int> rewarded = s_rewarded.GetOrCreateValue(role);
        GCMobileAchievementGetRewardRst rst = new GCMobileAchievementGetRewardRst { result = NotTaken, id = id };
        List<MsgBase> msgs = new List<MsgBase>();
        Dictionary<string, string> row = ShopHandlers.Table("achievement_mobile").Find(r => r["id"] == id.ToString());
        if (row != null && Reached(role, row) && !rewarded.Contains(id))
        {
            rst.reward = int.Parse(row["reward"]);
            rst.rewardNum = int.Parse(row["rewardNum"]);
            GCMoveItemResponse given = ShopHandlers.Give(role, (ushort)rst.reward, (uint)rst.rewardNum);
            if (given != null)
            {
                rewarded.Add(id);
                rst.result = Taken;
                msgs.Add(given);
            }
        }
        msgs.Add(rst);
        return msgs;
    }
}
