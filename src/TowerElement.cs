using UnityEngine;

/// <summary>
/// One floor of the tower screen: a monster floor (its boss and rewards) or a player floor (the
/// occupant, his power, and the protection time left before he can be challenged).
/// </summary>
public class TowerElement : MonoBehaviour
{
    public int Index;
    public Transform mTrans;
    public Transform m_candle1;
    public Transform m_candle2;
    public Transform m_VipParent;
    public UILabel pve_name;
    public UILabel pvp_playerName;
    public UILabel pvp_force;
    public UILabel pvp_energyPoint;
    public TimeCoolDown m_protectTCD;

    public bool IsPvp { get; private set; }
    public ulong playerId { get; private set; }
    public bool IsPassed { get; private set; }

    void Awake()
    {
        if (mTrans == null)
            mTrans = transform;
    }

    /// <summary>A monster floor; it is passed once the role's best floor reaches it.</summary>
    public void RefreshPVEData(UITowerData data, uint uiPVEFloor)
    {
        IsPvp = false;
        playerId = 0;
        IsPassed = data.layer <= uiPVEFloor;
        if (pve_name != null)
            pve_name.text = data.name;
    }

    /// <summary>A player floor; while he is protected the countdown runs, and onProtectEnd is
    /// called when it ends.</summary>
    public void RefreshPVPData(UITowerData data, System.Action onProtectEnd)
    {
        IsPvp = true;
        playerId = data.roleId;
        if (pvp_playerName != null)
            pvp_playerName.text = data.name;
        if (pvp_force != null)
            pvp_force.text = data.force.ToString();
        if (data.protectTime > 0 && m_protectTCD != null)
        {
            m_protectTCD = TimeCoolDown.Begin(m_protectTCD.gameObject, data.protectTime);
            m_protectTCD.enabled = true;
            m_protectTCD.OnFinish = () =>
            {
                m_protectTCD.enabled = false;
                if (onProtectEnd != null)
                    onProtectEnd();
            };
        }
        else if (m_protectTCD != null)
        {
            m_protectTCD.enabled = false;
        }
    }
}
