using System.Collections.Generic;

/// <summary>
/// Raiser of the world boss screen's event (WorldBossUI listens): its rows from the server's list.
/// </summary>
public partial class GUIGlobalEvent
{
    public void InitWorldBossData(List<WorldBossLevelData> lstLevelData)
    {
        if (OnInitWorldBossData != null)
        {
            OnInitWorldBossData(lstLevelData);
        }
    }
}
