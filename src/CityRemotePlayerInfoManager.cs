/*
 * Holds one shared table of the other players seen in the city, keyed by actor id.
 * AddRemotePlayerInfo builds an entry from a player-list record once, and returns the existing
 * entry when the same role id comes again. filterRemotePlayers then orders all held entries and
 * keeps the first ten for display.
 */
using System.Collections.Generic;

/// <summary>
/// The other players walking in the main city, as the city's player list hands them. Each actor
/// goes by the player's id, the one the server's moves for it carry (GCMobileMoveInfo.playerID).
/// </summary>
public class CityRemotePlayerInfoManager
{
    // Shown at most, friends first, then the rich.
    private const int MAX_SHOWN = 10;

    private static CityRemotePlayerInfoManager m_instance;

    public static CityRemotePlayerInfoManager Instance()
    {
        // The instance is created on the first call, and every later call returns that same
        // instance.
        if (m_instance == null)
        {
            m_instance = new CityRemotePlayerInfoManager();
        }
        return m_instance;
    }

    // actor id -> player
    private Dictionary<uint, CityRemotePlayerInfo> m_dict = new Dictionary<uint, CityRemotePlayerInfo>();

    /// <summary>
    /// Returns the live dictionary rather than a copy, so a caller's additions or removals show up
    /// in filterRemotePlayers.
    /// </summary>
    public Dictionary<uint, CityRemotePlayerInfo> Dict
    {
        get { return m_dict; }
    }

    public CityRemotePlayerInfo GetPlayerInfo(uint actorID)
    {
        CityRemotePlayerInfo info;
        return m_dict.TryGetValue(actorID, out info) ? info : null;
    }

    // relationship: 1 for a friend.
    public CityRemotePlayerInfo AddRemotePlayerInfo(RemotePlayerInfoForMC player, int relationship)
    {
        // Entries are matched by RoleID, not by dictionary key. A repeat record returns the held
        // entry unchanged, so a newer level, newer equips or a changed friend flag are not
        // applied.
        foreach (CityRemotePlayerInfo known in m_dict.Values)
        {
            if (known.RoleID == player.playerID)
            {
                return known;
            }
        }
        CityRemotePlayerInfo info = new CityRemotePlayerInfo();
        info.SetID(player.playerID);
        info.RoleID = player.playerID;
        info.Name = player.playerRoleName;
        info.Level = player.playerRoleLevel;
        info.JobID = JobConfigManager.Instance().GetJobIDByJobType((E_JOB_TYPE)(int)player.playerRoleJob);
        info.JobType = (int)player.playerRoleJob;
        info.UnionID = player.unionID;
        info.Equips = RemotePlayerEquipInfoForMC.ToItems(player.playerEquip);
        info.Skills = player.playerEquipSkill;
        info.MaxHP = player.playerMaxHp;
        info.MaxMP = player.playerMaxMp;
        // Current HP and MP start full, copied from the maxima.
        info.CurrHP = player.playerMaxHp;
        info.CurrMP = player.playerMaxMp;
        info.Fighting = (int)player.playerFightNum;
        info.TitleId = player.titleID;
        info.SuperWingID = player.wingDressID;
        info.vipLv = player.vipLevel;
        info.isRich = player.isRich;
        info.isFriend = relationship == 1;
        info.UpdateActorProperty();
        m_dict[info.ID] = info;
        return info;
    }

    public CityRemotePlayerInfo[] filterRemotePlayers()
    {
        List<CityRemotePlayerInfo> list = new List<CityRemotePlayerInfo>(m_dict.Values);
        // Friends come first, then rich players, then ascending ID. For example, a friend with ID
        // 9 precedes a rich stranger with ID 5, who precedes a plain stranger with ID 2.
        list.Sort((a, b) =>
        {
            if (a.isFriend != b.isFriend)
            {
                return a.isFriend ? -1 : 1;
            }
            if (a.isRich != b.isRich)
            {
                return a.isRich ? -1 : 1;
            }
            return a.ID.CompareTo(b.ID);
        });
        if (list.Count > MAX_SHOWN)
        {
            // With 14 entries, this removes 4 entries starting at index 10.
            list.RemoveRange(MAX_SHOWN, list.Count - MAX_SHOWN);
        }
        return list.ToArray();
    }
}
