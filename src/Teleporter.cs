/*
 * Trigger volumes that move the local player to a target point and tell the server about it.
 * Teleporters register in a static list for lookup by mark. The collider can be turned off
 * permanently by team in SacredRuins levels, or for a while through a countdown that FixedUpdate
 * runs down.
 */
using System.Collections.Generic;
using UnityEngine;

public class Teleporter : MonoBehaviour
{
    public Vector3 m_Target = Vector3.zero;
    public int m_Mark = 0;

    private float m_fCountDown = 0f;

    private static List<Teleporter> ms_Teleporters = new List<Teleporter>();

    private void Start()
    {
        ms_Teleporters.Add(this);

        hideCollider();
    }

    
    /// <summary>
    /// In SacredRuins, blue players lose teleporters with mark 2 or above and red players lose
    /// those with mark below 2. Other levels, and a missing player info, leave the collider on.
    /// </summary>
    void hideCollider() 
    {
        if(GameInfo.Instance().LevelType == ELevelType.SacredRuins)
        {
            MyPlayerInfo info = MyPlayerInfo.Instance();
            if (info == null)
                return;

            if (info.SacredRuinsGroupType == ECrossBattleGroupType.ECrossBattleGroupType_Blue &&
                m_Mark >= 2)
            {
                collider.enabled = false;
                return;
            }

            if(info.SacredRuinsGroupType == ECrossBattleGroupType.ECrossBattleGroupType_Red && m_Mark < 2)
            {
                collider.enabled = false;
                return;
            }
        }
    }

    void OnDestroy()
    {
        ms_Teleporters.Remove(this);
    }

    

    public static List<Teleporter> GetAllTeleporters()
    {
        return ms_Teleporters;
    }

    /// <summary>
    /// Returns the first registered teleporter with this mark, or null.
    /// </summary>
    public static Teleporter FindTeleporter(int iMark)
    {
        for (int i = 0; i < ms_Teleporters.Count; ++i)
        {
            if (ms_Teleporters[i].m_Mark == iMark)
                return ms_Teleporters[i];
        }
        return null;
    }

    /// <summary>
    /// Fires on every physics step the local player stays inside, so the teleport only happens once
    /// if it carries the player out of the volume.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (GameStatePlay.Instance() == null)
        {
            return;
        }
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        if (player.gameObject == other.gameObject)
        {
            player.OnTeleport(m_Target);
            NetworkProxy.SendSyncTeleport(player.ID, m_Target);
            GUISFXHelper.PlaySFX(E_SfxType.chuansongmen);
        }
    }

    /// <summary>
    /// Turns the trigger off until FixedUpdate has counted the time down. A value of zero or less
    /// leaves it off, because the countdown only runs while it is above zero.
    /// </summary>
    public void SetTriggerEnableCountDown(float fCountDown)
    {
        this.collider.enabled = false;
        m_fCountDown = fCountDown;
    }

    private void FixedUpdate()
    {
        if (m_fCountDown > 0)
        {
            m_fCountDown -= Time.fixedDeltaTime;
            if (m_fCountDown <= 0)
            {
                // Turns the trigger back on only when the countdown crosses zero, and then stops
                // counting.
                this.collider.enabled = true;
            }
        }
    }
}
