using System.Collections.Generic;

/// <summary>
/// Raisers of the world boss screen's event (WorldBossUI listens): its rows from the server's list;
/// and of the main screen's world boss entry (MainUI listens): the boss's state from the server.
/// </summary>
public partial class GUIGlobalEvent
{
    public void BroadcastWorldBossStatus(uint bossID, int status, ulong time)
    {
        if (OnBroadcastWorldBossStatus != null)
        {
            OnBroadcastWorldBossStatus(bossID, status, time);
        }
    }

    public void InitWorldBossData(List<WorldBossLevelData> lstLevelData)
    {
        if (OnInitWorldBossData != null)
        {
            OnInitWorldBossData(lstLevelData);
        }
    }
}
