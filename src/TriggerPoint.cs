/*
 * Trigger volumes that raise enter and leave events for the local player and can report them to
 * the server. A trigger that is not repeatable turns itself off after its first event.
 * SyncTriggerEvent lets the server turn it off in the same way.
 */
using System.Collections.Generic;
using UnityEngine;

public class TriggerPoint : MonoBehaviour
{
    public int m_TriggerID = 0;
    public bool m_Repeat = false;

    public AudioClip m_BGMusic = null;

    public bool m_IsEnabled = true;
    public bool m_EnterEvent = true;
    public bool m_LeaveEvent = true;

    static List<TriggerPoint> ms_TriggerList = new List<TriggerPoint>();
    public static List<TriggerPoint> TriggerPointList
    {
        get { return ms_TriggerList; }
    }

    void Start()
    {
        ms_TriggerList.Add(this);
    }

    void OnDestroy()
    {
        ms_TriggerList.Remove(this);
    }

    /// <summary>
    /// Enter events only count for the local player. The report includes whether this event has
    /// just turned the trigger off.
    /// </summary>
    public void OnTriggerEnter(Collider other)
    {
        if (!m_IsEnabled || !m_EnterEvent)
            return;

        Actor player = other.gameObject.GetComponent<Actor>();
        if (player != null && player.ActorType == EActorType.Player && player.PlayerType == EPlayerType.Local)
        {
            GamePlayEvent.Instance().ActorEnterTrigger(player, m_TriggerID);
         
            if (m_Repeat == false)
            {
                m_IsEnabled = false;
            }
            if (GameInfo.Instance().IsServerControl && GameInfo.Instance().AIController)
            {
                NetworkProxy.SendSyncTriggerEvent(m_TriggerID, true, !m_IsEnabled);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!m_IsEnabled || !m_LeaveEvent)
            return;

        Actor player = other.gameObject.GetComponent<Actor>();
        // Leave events check LocalControl rather than PlayerType, unlike enter events.
        if (player != null && player.ActorType == EActorType.Player && player.LocalControl)
        {
            GamePlayEvent.Instance().ActorLeaveTrigger(player, m_TriggerID);

            if (m_Repeat == false)
            {
                m_IsEnabled = false;
            }
            if (GameInfo.Instance().IsServerControl && GameInfo.Instance().AIController)
            {
                NetworkProxy.SendSyncTriggerEvent(m_TriggerID, false, !m_IsEnabled);
            }
        }
    }


    /// <summary>
    /// Types 2 and 4 turn the trigger off. Types 3 and 5, and all other types, change nothing. A
    /// trigger that is already off ignores every call.
    /// </summary>
    public void SyncTriggerEvent(uint uiEventType)
    {
        if (!m_IsEnabled)
            return;

        if (uiEventType == 2 || uiEventType == 3)
        {
            if (uiEventType == 2)
                m_IsEnabled = false;
        }
        else if (uiEventType == 4 || uiEventType == 5)
        {
            if (uiEventType == 4)
                m_IsEnabled = false;
        }
    }
}
