using UnityEngine;

/// <summary>The outcome of one hit: whether it landed, the damage, and crit/block.</summary>
public struct DamageResult
{
    public bool bHit;
    public uint uiDamage;
    public ECriticalType eCritical;
    public bool bBlock;
}

/// <summary>
/// Works out a hit from the attacker's and the defender's final properties and the skill:
/// hit against dodge, attack against defence and damage reduction, crit (lowered by the
/// defender's toughness), excellent crit and block.
/// </summary>
public static class DamageCalculator
{
    // Toughness points per unit of crit-rate and of crit-damage taken off the attacker.
    public const float TOUGH_RATE_FACTOR = 2000.0f;
    public const float TOUGH_MULTIPLE_FACTOR = 1000.0f;

    private const float BASE_CRIT_MULTIPLY = 1.5f;
    private const float EX_CRIT_MULTIPLY = 2.0f;
    private const float BLOCK_FACTOR = 0.5f;

    /// <summary>A normal attack: the attacker's and defender's properties through the skill.</summary>
    public static DamageResult CalculateAttackDamage(Actor attacker, Actor defender, ReactSkillConfig skill)
    {
        return _Calculate(attacker.Property, defender.Property, skill, true);
    }

    public static DamageResult CalculateSkillDamage(ActorProperty attacker, ActorProperty defender, ReactSkillConfig skill)
    {
        return _Calculate(attacker, defender, skill, false);
    }

    private static DamageResult _Calculate(ActorProperty atk, ActorProperty def, ReactSkillConfig skill, bool bNormal)
    {
        DamageResult result = new DamageResult();
        result.eCritical = ECriticalType.Normal;
        if (atk == null || def == null)
        {
            return result;
        }

        // Hit: the skill's accuracy, moved by the gap between hit and dodge.
        float fAccuracy = (skill != null && skill.Accuracy > 0f) ? skill.Accuracy : 1.0f;
        float fHit = atk.getFinalProperty(E_PROPERTY.HIT);
        float fDodge = def.getFinalProperty(E_PROPERTY.DODGE);
        float fHitRate = Mathf.Clamp(fAccuracy + (fHit - fDodge) / (fHit + fDodge + 100.0f), 0.05f, 1.0f);
        if (Random.value > fHitRate)
        {
            return result;
        }
        result.bHit = true;

        float fAtk = atk.getFinalProperty(E_PROPERTY.ATK_FINAL);
        float fDamage = fAtk;
        if (skill != null)
        {
            float fFactor = skill.DamageFactor > 0f ? skill.DamageFactor : 1.0f;
            fDamage = skill.BaseDamage + fAtk * fFactor;
        }
        if (!bNormal)
        {
            fDamage *= 1.0f + atk.getFinalProperty(E_PROPERTY.SKILL_DAMAGE_FACTOR);
        }

        float fDef = def.getFinalProperty(E_PROPERTY.DEF_FINAL);
        fDamage -= fDef * 0.5f;
        fDamage *= 1.0f - Mathf.Clamp(def.getFinalProperty(E_PROPERTY.DMG_REDUCE), 0f, 0.9f);

        // Crit: attacker's rate and damage, less what the defender's toughness takes off.
        float fTough = def.getFinalProperty(E_PROPERTY.TOUGH);
        float fCritRate = atk.getFinalProperty(E_PROPERTY.CRI) + (skill != null ? skill.CritRate : 0f)
            - (fTough / TOUGH_RATE_FACTOR + def.getFinalProperty(E_PROPERTY.CRI_PER_REDUCE));
        if (Random.value < fCritRate)
        {
            float fMultiply = BASE_CRIT_MULTIPLY + atk.getFinalProperty(E_PROPERTY.CRI_ADD) + (skill != null ? skill.CritMultiply : 0f)
                - (fTough / TOUGH_MULTIPLE_FACTOR + def.getFinalProperty(E_PROPERTY.CRI_DMG_REDUCE));
            fDamage *= Mathf.Max(1.0f, fMultiply);
            result.eCritical = ECriticalType.Critical;
        }
        else if (Random.value < atk.getFinalProperty(E_PROPERTY.EX_HIT_RATE))
        {
            fDamage *= EX_CRIT_MULTIPLY;
            result.eCritical = ECriticalType.ExCritical;
        }

        if (Random.value < def.getFinalProperty(E_PROPERTY.BLOCK))
        {
            fDamage *= BLOCK_FACTOR;
            result.bBlock = true;
        }

        result.uiDamage = (uint)Mathf.Max(1.0f, fDamage);
        return result;
    }
}
