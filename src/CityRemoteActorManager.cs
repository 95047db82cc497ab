/*
 * Holds the other players in the city in a dictionary keyed by actor id, behind a lazily created
 * single instance. Adding a player with an existing id replaces the old entry, and null players
 * are ignored. Billboard refreshes and Clear act on whatever the dictionary holds at that moment.
 */
using System.Collections.Generic;

/// <summary>The other players walking in the city, by actor id.</summary>
public class CityRemoteActorManager
{
    private static CityRemoteActorManager ms_Instance;

    private Dictionary<uint, CityRemotePlayer> m_dictPlayers = new Dictionary<uint, CityRemotePlayer>();

    public static CityRemoteActorManager Instance()
    {
        if (ms_Instance == null)
            ms_Instance = new CityRemoteActorManager();
        return ms_Instance;
    }

    public Dictionary<uint, CityRemotePlayer> RemotePlayers
    {
        // Exposes the live dictionary; changes made by callers affect the manager directly.
        get { return m_dictPlayers; }
    }

    public LocalPlayer LocalPlayer
    {
        // Not stored here; every read goes to ActorManager.
        get { return ActorManager.Instance().LocalPlayer; }
    }

    public void AddRemotePlayer(CityRemotePlayer player)
    {
        if (player != null)
            m_dictPlayers[player.ID] = player;
    }

    /// <summary>Names, unions, VIP and titles changed: every city player's billboard is rebuilt.</summary>
    public void updateCityRemotePlayerBillboard()
    {
        foreach (CityRemotePlayer player in m_dictPlayers.Values)
        {
            // Null values stored through RemotePlayers are skipped.
            if (player != null)
                player.updatePlayerBillboard();
        }
    }

    public void Clear()
    {
        // Drops only this manager's references; nothing is done to the players themselves.
        m_dictPlayers.Clear();
    }
}
