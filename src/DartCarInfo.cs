using UnityEngine;

/// <summary>
/// One row of the escort raid list: the escort cart another player runs, as the raid panel reads
/// it when the row is clicked.
/// </summary>
public class DartCarInfo : MonoBehaviour
{
    /// <summary>
    /// The row's clickable child.
    /// </summary>
    public GameObject m_eventclickGo;

    public string indexStr;
    public uint m_EscortID;
    public int m_Carquality;
    public uint m_currTime;
    public float m_fullTime;
    public ulong m_GuardianRoleID;
    public string m_GuardianName;
    public string m_GuardianUnion;
    public float m_currlife;
    public float m_fulllife;
    public int m_DartCarState;
    public int m_GuardianLevel;
    public uint m_GuardianFighting;
    public uint m_GuardianVip;

    public void setCarinfo(uint escortID, int quality, uint currTime, float fullTime, ulong roleID, string roleName, string unionName,
        int currLife, int fullLife, uint state, uint level, uint fighting, uint vip)
    {
        m_EscortID = escortID;
        m_Carquality = quality;
        m_currTime = currTime;
        m_fullTime = fullTime;
        m_GuardianRoleID = roleID;
        m_GuardianName = roleName;
        m_GuardianUnion = unionName;
        m_currlife = currLife;
        m_fulllife = fullLife;
        m_GuardianLevel = (int)level;
        m_GuardianFighting = fighting;
        m_GuardianVip = vip;
        setState((int)state);
    }

    /// <summary>
    /// The cart's escort state as the server gives it (0 running and open to a raid, 3 not open).
    /// </summary>
    public void setState(int state)
    {
        m_DartCarState = state;
    }
}
