using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A relic (HALIDOM) or an altar to place it on (PLACE_ITEM) in the sacred ruins. The level
/// policy registers it by its server id; the local player's trigger shows its gather button.
/// </summary>
public class SacredRuinsGatherableItem : MonoBehaviour
{
    public enum ESacredRuinsGatherableItemType
    {
        HALIDOM,
        PLACE_ITEM,
    }

    public static Dictionary<uint, SacredRuinsGatherableItem> ms_dictGatherableItems = new Dictionary<uint, SacredRuinsGatherableItem>();

    public uint ID;
    public ItemConfig m_Config;
    /// <summary>
    /// ECrossBattleHalidomStatus of a relic.
    /// </summary>
    public int m_status;
    public ESacredRuinsGatherableItemType type;
    public ECrossBattleGroupType SacredRuinsGroupType;

    /// <summary>
    /// Effect prefab and sound played when the relic is placed here (set on the prefab).
    /// </summary>
    public string m_placeEffect = string.Empty;
    public string m_placeSound = string.Empty;
    const float PLACE_EFFECT_TIME = 2f;

    public void ShowGatherButton(bool show)
    {
        if (show)
            GUIGlobalEvent.Instance().ShowCollectInCrystalLand(transform);
        else
            GUIGlobalEvent.Instance().HideCollectInCrystalLand(transform);
    }

    public void ShowGatherCountDown(float seconds)
    {
        GUIGlobalEvent.Instance().CrystalLandInBattleCount(transform, Mathf.CeilToInt(seconds));
    }

    public void PlayEffectAndSound()
    {
        if (!string.IsNullOrEmpty(m_placeEffect))
            BattleHelper.PlayVFX(m_placeEffect, PLACE_EFFECT_TIME, transform.position, Quaternion.identity);
        BattleHelper.PlaySFX(m_placeSound);
    }

    public void DestroyMe()
    {
        ShowGatherButton(false);
        SacredRuinsGatherableItem registered;
        if (ms_dictGatherableItems.TryGetValue(ID, out registered) && registered == this)
            ms_dictGatherableItems.Remove(ID);
        Destroy(gameObject);
    }
}
