// Stands in for the game server's role titles: each role's earned titles and worn title
// are kept in memory. When the role levels up or the list is asked for, a title whose condition the
// role now meets (Activation_type 1: the role's level reaches param1) is earned and announced; the list goes
// out as begin, pages of the title table's rows (owned or not) and end with the worn title. A title
// can be worn when owned, and taken off.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

public static class TitleHandlers
{
    private const int Refused = 1;

    private class TitleState
    {
        public HashSet<int> Owned = new HashSet<int>();
        public int Worn;
    }

    private static List<string[]> s_titles;

    private static readonly ConditionalWeakTable<GameRole, TitleState> s_states = new ConditionalWeakTable<GameRole, TitleState>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileRoleTitleListReq.wCmd] = OnList;
        s.Handlers[CGMobileRoleActiveTitleReq.wCmd] = OnActive;
    }

    private static void OnList(GameConnection c, byte[] m)
    {
        if (c.Role == null)
        {
            return;
        }
        List<MsgBase> msgs = new List<MsgBase>();
        lock (c.World.Lock)
        {
            TitleState st = s_states.GetOrCreateValue(c.Role);
            msgs.AddRange(Earned(c.Role));
            msgs.Add(new GCMobileRoleTitleListRstBegin());
            GCMobileRoleTitleListRst page = null;
            foreach (string[] row in Titles())
            {
                if (page == null || page.validNum == page.titleList.Length)
                {
                    msgs.Add(page = new GCMobileRoleTitleListRst());
                }
                TitleInMsg t = page.titleList[page.validNum++];
                t.titleID = int.Parse(row[0]);
                t.isHave = st.Owned.Contains(t.titleID) ? 1 : 0;
            }
            msgs.Add(new GCMobileRoleTitleListRstEnd { curTitleID = (byte)st.Worn });
        }
        msgs.ForEach(c.Send);
    }

    /// <summary>The titles whose condition the role now meets, earned (under the world's lock): their
    /// announcements. The list and each level-up (RewardHandlers) ask.</summary>
    internal static List<MsgBase> Earned(GameRole role)
    {
        List<MsgBase> msgs = new List<MsgBase>();
        TitleState st = s_states.GetOrCreateValue(role);
        foreach (string[] row in Titles())
        {
            int id = int.Parse(row[0]);
            if (row[6] == "1" && role.Level >= int.Parse(row[7]) && st.Owned.Add(id))
            {
                msgs.Add(new GCMobileRoleNewTitleNoti { titleID = (byte)id });
            }
        }
        return msgs;
    }

    private static void OnActive(GameConnection c, byte[] m)
    {
        CGMobileRoleActiveTitleReq req = new CGMobileRoleActiveTitleReq();
        req.FromByteArray(m, 0, m.Length);
        if (c.Role == null)
        {
            return;
        }
        GCMobileRoleActiveTitleRst rst = new GCMobileRoleActiveTitleRst();
        lock (c.World.Lock)
        {
            TitleState st = s_states.GetOrCreateValue(c.Role);
            if (!st.Owned.Contains(req.titleID))
            {
                rst.errorCode = Refused;
            }
            else if (req.isActive != 0)
            {
                st.Worn = req.titleID;
            }
            else if (st.Worn == req.titleID)
            {
                st.Worn = 0;
            }
            rst.curTitleID = (byte)st.Worn;
        }
        c.Send(rst);
    }

    /// <summary>The rows of src/Resources/Title_mobile.csv, split on commas.</summary>
    private static List<string[]> Titles()
    {
        if (s_titles == null)
        {
            List<string[]> rows = new List<string[]>();
            string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "src", "Resources", "Title_mobile.csv"));
            for (int i = 1; i < lines.Length; i++)
            {
                rows.Add(lines[i].Split(','));
            }
            s_titles = rows;
        }
        return s_titles;
    }
}
