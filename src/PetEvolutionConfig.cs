using UnityEngine;

/// <summary>
/// One row of the pet evolution table (PetEvolution_mobile): a pet group at one evolution level.
/// </summary>
public class PetEvolutionConfig
{
    public uint group_id;
    public uint evolution_level;
    public float hp_base;
    public float hp_factor;
    public float damage_base;
    public float damage_factor;
    public float hit_base;
    public float hit_factor;
    public float dodge_base;
    public float dodge_factor;
    public float crit_rate_base;
    public float crit_rate_factor;
    public float crit_power_base;
    public float crit_power_factor;
    public float damage_reduction_rate_base;
    public float damage_reduction_rate_factor;
    public float attr_add_owner;
    public string FlowTexture;
    public Vector4 BaseColor;
    public Vector4 FlowColor;
    public Vector4 RimColor;
    public Vector4 Param;
}
