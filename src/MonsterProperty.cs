/// <summary>
/// A monster's properties: the BASE layer from its MonsterConfig; STATIC and FINAL are the sums
/// of the layers, with the final attack and defence scaled by their bonuses.
/// </summary>
public class MonsterProperty : ActorProperty
{
    /// <summary>
    /// Only the constructor reads the config.
    /// </summary>
    private MonsterConfig m_cfg;

    public MonsterProperty(MonsterConfig cfg)
    {
        m_cfg = cfg;
        // A null config leaves the base layer unset, and recalcuAll still runs.
        if (cfg != null)
        {
            m_base.setProperty(E_PROPERTY.ATK, cfg.Attack);
            m_base.setProperty(E_PROPERTY.DEF, cfg.Defence);
            m_base.setProperty(E_PROPERTY.HIT, cfg.HitRate);
            m_base.setProperty(E_PROPERTY.DODGE, cfg.Dodge);
            m_base.setProperty(E_PROPERTY.CRI, cfg.Critical);
            m_base.setProperty(E_PROPERTY.CRI_ADD, cfg.CriticalMutiply);
            m_base.setProperty(E_PROPERTY.TOUGH, cfg.Tough);
            m_base.setProperty(E_PROPERTY.MAX_HP, cfg.HP);
            m_base.setProperty(E_PROPERTY.MAX_MP, cfg.MP);
            // Speed comes from the actor config named by ActorCfgID, not from the monster config.
            // If that actor config is missing, speed stays unset.
            ActorConfig actorCfg = ActorConfigManager.Instance().GetActorConfig(cfg.ActorCfgID);
            if (actorCfg != null)
            {
                m_base.setProperty(E_PROPERTY.SPEED, actorCfg.Speed);
            }
        }
        recalcuAll();
    }

    public override void setProperty(E_PROPERTY_ITEM_TYPE type, E_PROPERTY prop, float value, bool isNeedRecalcu = true)
    {
        m_propertyList[(int)type].setProperty(prop, value);
        // Layers at or past CAPACITY are stored but left out of the sums. Passing false lets
        // callers make several changes and then call recalcuAll once.
        if (isNeedRecalcu && type < E_PROPERTY_ITEM_TYPE.CAPACITY)
        {
            _RecalcuSingle(prop);
            _CalcuFinal();
        }
    }

    private void _RecalcuSingle(E_PROPERTY prop)
    {
        float fSum = 0f;
        // Sums the property over the counted layers and writes the same total to both static and
        // final. For example, base ATK 100 plus another layer's ATK 20 gives 120 in both.
        for (int i = 0; i < (int)E_PROPERTY_ITEM_TYPE.CAPACITY; ++i)
        {
            fSum += m_propertyList[i].getProperty(prop);
        }
        m_static.setProperty(prop, fSum);
        m_final.setProperty(prop, fSum);
    }

    /// <summary>Final attack/defence: (ATK or DEF) x (1 + bonus), plus any flat final values.</summary>
    private void _CalcuFinal()
    {
        float fAtkFinal = 0f, fDefFinal = 0f;
        for (int i = 0; i < (int)E_PROPERTY_ITEM_TYPE.CAPACITY; ++i)
        {
            fAtkFinal += m_propertyList[i].getProperty(E_PROPERTY.ATK_FINAL);
            fDefFinal += m_propertyList[i].getProperty(E_PROPERTY.DEF_FINAL);
        }
        // For example, ATK 120 with ATK_ADD 0.5 gives 180. If the summed ATK_FINAL layers come to
        // 200, then 200 is kept, because the larger of the two wins.
        float fAtk = m_final.getProperty(E_PROPERTY.ATK) * (1.0f + m_final.getProperty(E_PROPERTY.ATK_ADD));
        float fDef = m_final.getProperty(E_PROPERTY.DEF) * (1.0f + m_final.getProperty(E_PROPERTY.DEF_ADD));
        m_static.setProperty(E_PROPERTY.ATK_FINAL, fAtkFinal > fAtk ? fAtkFinal : fAtk);
        m_final.setProperty(E_PROPERTY.ATK_FINAL, fAtkFinal > fAtk ? fAtkFinal : fAtk);
        m_static.setProperty(E_PROPERTY.DEF_FINAL, fDefFinal > fDef ? fDefFinal : fDef);
        m_final.setProperty(E_PROPERTY.DEF_FINAL, fDefFinal > fDef ? fDefFinal : fDef);
    }

    public void recalcuAll()
    {
        _InitValue();
        // Starts at 1, so property index 0 is never summed here. _InitValue runs first.
        for (int i = 1; i < (int)E_PROPERTY.CAPACITY; ++i)
        {
            _RecalcuSingle((E_PROPERTY)i);
        }
        // Runs last, because it reads the ATK, DEF and bonus sums the loop just wrote.
        _CalcuFinal();
    }
}
