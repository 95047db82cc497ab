using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A crystal of the crystal land that players gather. Registered by its server instance id when
/// the id is set; the local player's trigger shows its gather button, a gather shows its count
/// down, and the server's notice that it is taken destroys it.
/// </summary>
public class GatherableItem : MonoBehaviour
{
    public enum EState
    {
        Idle,
        GatherAvailable,
        IsGathering,
    }

    public static Dictionary<uint, GatherableItem> ms_dictGatherableItems = new Dictionary<uint, GatherableItem>();

    public ItemConfig m_Config;
    public EState m_state = EState.Idle;

    uint m_id;
    bool m_bInTrigger;

    /// <summary>
    /// The server instance id; setting it registers the crystal and makes it gatherable.
    /// </summary>
    public uint ID
    {
        get { return m_id; }
        set
        {
            m_id = value;
            ms_dictGatherableItems[value] = this;
            m_state = EState.GatherAvailable;
        }
    }

    /// <summary>
    /// Whether the local player stands in the crystal's trigger.
    /// </summary>
    public void SetTriggerState(bool bInTrigger)
    {
        m_bInTrigger = bInTrigger;
    }

    public void ShowGatherButton(bool show)
    {
        if (show && m_state != EState.Idle)
            GUIGlobalEvent.Instance().ShowCollectInCrystalLand(transform);
        else
            GUIGlobalEvent.Instance().HideCollectInCrystalLand(transform);
    }

    /// <summary>
    /// The local player gathers it: the button counts the seconds down.
    /// </summary>
    public void ShowGatherCountDown(float seconds)
    {
        m_state = EState.IsGathering;
        GUIGlobalEvent.Instance().CrystalLandInBattleCount(transform, Mathf.CeilToInt(seconds));
    }

    public void DestroyMe()
    {
        m_state = EState.Idle;
        if (m_bInTrigger)
            ShowGatherButton(false);
        GatherableItem registered;
        if (ms_dictGatherableItems.TryGetValue(m_id, out registered) && registered == this)
            ms_dictGatherableItems.Remove(m_id);
        Destroy(gameObject);
    }
}
