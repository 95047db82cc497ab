/// <summary>
/// The fight power shown for a role, pet or item: a weighted sum of its final properties plus
/// the power of its skills.
/// </summary>
public static class PowerCalculator
{
    private static readonly E_PROPERTY[] ms_Props =
    {
        E_PROPERTY.ATK_FINAL, E_PROPERTY.DEF_FINAL, E_PROPERTY.MAX_HP, E_PROPERTY.MAX_MP,
        E_PROPERTY.HIT, E_PROPERTY.DODGE, E_PROPERTY.BLOCK, E_PROPERTY.TOUGH,
        E_PROPERTY.CRI, E_PROPERTY.CRI_ADD, E_PROPERTY.DMG_REDUCE,
    };

    // The weight of each of ms_Props; rates (crit, block, reduction) count per 1%.
    private static readonly float[] ms_Weights =
    {
        1.0f, 1.0f, 0.1f, 0.05f,
        0.5f, 0.5f, 100.0f, 0.5f,
        100.0f, 50.0f, 100.0f,
    };

    private static float _Sum(System.Func<E_PROPERTY, float> getter)
    {
        float fPower = 0f;
        for (int i = 0; i < ms_Props.Length; ++i)
        {
            fPower += getter(ms_Props[i]) * ms_Weights[i];
        }
        return fPower;
    }

    public static float CalculatePower(EActorType eType, ActorProperty property, uint[] skills)
    {
        if (property == null)
        {
            return 0f;
        }
        float fPower = _Sum(property.getFinalProperty);
        if (eType == EActorType.Pet)
        {
            fPower *= 0.5f;
        }
        if (skills != null)
        {
            foreach (uint uiSkill in skills)
            {
                fPower += CalculateSkillPower(uiSkill);
            }
        }
        return fPower;
    }

    /// <summary>The power the skill config gives the skill; 0 for an unknown one.</summary>
    public static float CalculateSkillPower(uint uiSkillID)
    {
        ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig(uiSkillID);
        return cfg != null ? cfg.SkillPower : 0f;
    }

    public static float CalculateEvaluationPower(ActorPropertyItemForEvaluation item)
    {
        return item != null ? _Sum(item.getProperty) : 0f;
    }
}
