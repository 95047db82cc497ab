using System;

/// <summary>
/// The client's own storage area that the server keeps for a role (MsgType.CLISPACE_SIZE bytes):
/// each EClientSpacePos is an 8-byte slot; GuideAchieved holds the last finished guide id,
/// BranchGuideAchieved a bit for each finished branch guide. Also keeps whether other players
/// are shown.
/// </summary>
public class ClientSpaceInfo
{
    const int SLOT_SIZE = 8;

    byte[] m_space = new byte[MsgType.CLISPACE_SIZE];
    bool m_showRemotePlayer = true;

    public static ClientSpaceInfo Instance()
    {
        return TSingleton<ClientSpaceInfo>.Instance();
    }

    public void Reset()
    {
        Array.Clear(m_space, 0, m_space.Length);
        m_showRemotePlayer = true;
    }

    public void Set(short value, EClientSpacePos pos)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(value), 0, m_space, (int)pos * SLOT_SIZE, sizeof(short));
    }

    public void Set(ulong value, EClientSpacePos pos)
    {
        Buffer.BlockCopy(BitConverter.GetBytes(value), 0, m_space, (int)pos * SLOT_SIZE, sizeof(ulong));
    }

    public bool IsBranchGuideAchieved(int guideID)
    {
        if (guideID < 0 || guideID >= 64)
            return false;
        ulong achieved = BitConverter.ToUInt64(m_space, (int)EClientSpacePos.BranchGuideAchieved * SLOT_SIZE);
        return 0 != (achieved & (1UL << guideID));
    }

    public bool IsShowRemotePlayer()
    {
        return m_showRemotePlayer;
    }

    /// <summary>
    /// Shows or hides the other players now and keeps the choice.
    /// </summary>
    public static void ApplyOtherPlayerVisible(bool show)
    {
        Instance().m_showRemotePlayer = show;
        foreach (RemotePlayer player in ActorManager.Instance().RemotePlayers.Values)
        {
            if (null != player)
                player.HideMeshes(!show);
        }
    }

    /// <summary>
    /// Applies the kept settings to the level that has just started.
    /// </summary>
    public void ApplyAllSetting()
    {
        ApplyOtherPlayerVisible(m_showRemotePlayer);
    }
}
