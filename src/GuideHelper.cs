using UnityEngine;

/// <summary>
/// Guide helpers: the guide progress is saved per role on the device (the same "{role}_guide"
/// key the role selection reads back), and MeetCondition forces the next guide's trigger
/// condition to count as met (a cheat for trying a guide).
/// </summary>
public static class GuideHelper
{
    public static bool MeetCondition = false;

    public static void SaveGuideInfo(int iAchievedID)
    {
        string key = string.Format("{0}_guide", MyPlayerInfo.Instance().RoleID);
        PlayerPrefs.SetInt(key, iAchievedID);
        PlayerPrefs.Save();
        TSingleton<ClientSpaceInfo>.Instance(true, false).Set((short)iAchievedID, EClientSpacePos.GuideAchieved);
    }
}
