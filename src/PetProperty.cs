/*
 * Builds a pet's combat properties from its own config and an evolution config, then adds bonuses
 * taken from its master player's final properties. initBase writes the per-stat base values, takes
 * speed from the actor config, pulls in the master bonuses and ends with recalcuAll. upgrade and
 * evolution each swap one config and rerun initBase. setProperty stores one value in one item slot
 * and recomputes only the totals that depend on it. Summed results are kept in m_static, from item
 * types before ARTIFACT, and in m_final, which also adds the types after ARTIFACT.
 */
using UnityEngine;

public class PetProperty : ActorProperty
{
	private PetConfig	m_cfg			= null;
	private PetEvolutionConfig	m_evoCfg= null;
    private PlayerProperty m_master = null;
	/// <summary>
	/// master is read inside initBase, so it must be non-null whenever both configs are non-null;
	/// if either config is null, initBase returns before touching anything.
	/// </summary>
	public PetProperty(PetConfig cfg, PetEvolutionConfig evoCfg, PlayerProperty master)
	{
        m_master = master;
		m_cfg	= cfg;
		m_evoCfg = evoCfg;
		
		initBase();
	}
	
	public PetConfig 	Cfg
	{
		get
		{
			return m_cfg;
		}
	}
			
	private void	initBase()
	{
		if(m_cfg == null)
		{
			return;
		}
			
		if(m_evoCfg == null)
		{
			return;
		}

        m_base.clearExtend();

		// ATK
		float 	fVal		= PropertyForShow.tuneProperty(m_evoCfg.damage_base, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.ATK, 0, 0);
		float 	fFinalVal	= PropertyForShow.tuneProperty((float)m_cfg.damage * m_evoCfg.damage_factor, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.ATK, 0, 0);
		setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.ATK, fVal + fFinalVal, true);
		
		// DmgReduce
		fVal		= PropertyForShow.tuneProperty(m_evoCfg.damage_reduction_rate_base, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.DMG_REDUCE, 0, 0);
		fFinalVal	= PropertyForShow.tuneProperty(m_cfg.damage_reduction * m_evoCfg.damage_reduction_rate_factor, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.DMG_REDUCE, 0, 0);
		setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.DMG_REDUCE, fVal + fFinalVal, true);
		
		// HIT
		fVal		= PropertyForShow.tuneProperty(m_evoCfg.hit_base, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.HIT, 0, 0);
		fFinalVal	= PropertyForShow.tuneProperty(m_cfg.hit * m_evoCfg.hit_factor, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.HIT, 0, 0);
		setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.HIT, fVal + fFinalVal, true);
		
		// DODGE
		fVal		= PropertyForShow.tuneProperty(m_evoCfg.dodge_base, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.DODGE, 0, 0);
		fFinalVal	= PropertyForShow.tuneProperty(m_cfg.dodge * m_evoCfg.dodge_factor, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.DODGE, 0, 0);
		setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.DODGE, fVal + fFinalVal, true);
		
		// CRI
		fVal		= PropertyForShow.tuneProperty(m_evoCfg.crit_rate_base, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.CRI, 0, 0);
		fFinalVal	= PropertyForShow.tuneProperty(m_cfg.crit_rate * m_evoCfg.crit_rate_factor, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.CRI, 0, 0);
		setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.CRI, fVal + fFinalVal, true);
		
		// CRI_ADD
		fVal		= PropertyForShow.tuneProperty(m_evoCfg.crit_power_base, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.CRI_ADD, 0, 0);
		fFinalVal	= PropertyForShow.tuneProperty(m_cfg.crit_power * m_evoCfg.crit_power_factor, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.CRI_ADD, 0, 0);
		setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.CRI_ADD, fVal + fFinalVal, true);
		
		// MAX_HP
		fVal		= PropertyForShow.tuneProperty(m_evoCfg.hp_base, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.MAX_HP, 0, 0);
		fFinalVal	= PropertyForShow.tuneProperty(m_cfg.hp * m_evoCfg.hp_factor, E_PropertyScaleType.PET, (uint)ACTOR_PROP_INDEX.MAX_HP, 0, 0);
		setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.MAX_HP, fVal + fFinalVal, true);
		
        _InitValue();
		
		recalcuSingleProperty(E_PROPERTY.MP_SHIELD_FACTOR);
		recalcuSingleProperty(E_PROPERTY.MP_CONSUME);
		recalcuSingleProperty(E_PROPERTY.SKILL_DAMAGE_FACTOR);
		// SPEED
		ActorConfig	actorCfg1	= ActorConfigManager.Instance().GetActorConfig(m_cfg.actorCfgId);
		// If no actor config is found, SPEED keeps whatever value it already had.
		if(actorCfg1 != null)
		{
			setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.SPEED, actorCfg1.Speed, true);
		}
		updateFromMasterProperty();
		
		// Rebuilds every summed property and then all derived totals, so the result does not
		// depend on the order of the setProperty calls above.
		recalcuAll();
	}
	
    /// <summary>
    /// Copies the master's pet-bonus finals into this pet, with flat bonuses in the EQUIP slot and
    /// percentage bonuses in the ARTIFACT slot. The values are copied, not linked, so this must be
    /// called again whenever the master's values change. Each call recalculates, so dependent
    /// totals update at once.
    /// </summary>
    public void updateFromMasterProperty()
    {
        setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.ATK, m_master.getFinalProperty(E_PROPERTY.PET_ATK), true);
		setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.ATK_FINAL, m_master.getFinalProperty(E_PROPERTY.PET_ATK), true);
        setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.MAX_HP, m_master.getFinalProperty(E_PROPERTY.PET_HP), true);
        setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.CRI, m_master.getFinalProperty(E_PROPERTY.PET_CRI), true);
        setProperty(E_PROPERTY_ITEM_TYPE.EQUIP, E_PROPERTY.DMG_REDUCE, m_master.getFinalProperty(E_PROPERTY.PET_DMG_REDUCE), true);

        // artifact
        setProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, E_PROPERTY.PET_HP_PER, m_master.getFinalProperty(E_PROPERTY.PET_HP_PER), true);
        setProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, E_PROPERTY.PET_ATK_PER, m_master.getFinalProperty(E_PROPERTY.PET_ATK_PER), true);
        setProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, E_PROPERTY.PET_CRI_PER, m_master.getFinalProperty(E_PROPERTY.PET_CRI_PER), true);
        setProperty(E_PROPERTY_ITEM_TYPE.ARTIFACT, E_PROPERTY.PET_DMG_REDUCE_PER, m_master.getFinalProperty(E_PROPERTY.PET_DMG_REDUCE_PER), true);
   }
   	public override void ReleasePluginProp()
    {

    }
	/// <summary>
	/// Replaces the pet config and rebuilds all properties, keeping the current evolution config.
	/// </summary>
	public void	upgrade(PetConfig cfg)
	{
		m_cfg	= cfg;
		initBase();
	}
	
	/// <summary>
	/// Replaces the evolution config and rebuilds all properties, keeping the current pet config.
	/// </summary>
	public void	evolution(PetEvolutionConfig evoCfg)
	{
		m_evoCfg = evoCfg;
		initBase();
	}
	
	/// <summary>
	/// Stores the value in the slot for type, resums that property, then refreshes the derived
	/// total it feeds. With isNeedRecalcu false only the slot changes, and totals stay stale until
	/// recalcuAll.
	/// </summary>
	public override void	setProperty(E_PROPERTY_ITEM_TYPE type, E_PROPERTY prop, float value, bool isNeedRecalcu = true)
	{
		m_propertyList[(int)type].setProperty(prop, value);
		if(isNeedRecalcu == true)
		{
			recalcuSingleProperty(prop);
			if(prop == E_PROPERTY.ATK || prop == E_PROPERTY.ATK_FINAL || prop == E_PROPERTY.PET_ATK_PER)
            {
                calcuAtkFinal();
            }
            else if(prop == E_PROPERTY.DEF || prop == E_PROPERTY.DEF_FINAL)
            {
                calcuDefFinal();
            }
            else if(prop == E_PROPERTY.DMG_REDUCE)
            {
                calcuDmgFinal();
            }
            else if(prop == E_PROPERTY.MAX_HP || prop == E_PROPERTY.HP_PERCENT || prop == E_PROPERTY.PET_HP_PER)
            {
                calcuHpFinal();
            }
            else if(prop == E_PROPERTY.CRI || prop == E_PROPERTY.PET_CRI_PER)
            {
                // CRI is resummed even when only PET_CRI_PER changed, because calcuPercentFinal
                // scales the current final CRI in place and would otherwise compound on an already
                // scaled value.
                recalcuSingleProperty(E_PROPERTY.CRI);
                calcuPercentFinal(E_PROPERTY.CRI, E_PROPERTY.PET_CRI_PER);
            }
            else if(prop == E_PROPERTY.DMG_REDUCE || prop == E_PROPERTY.PET_DMG_REDUCE_PER)
            {
                // DMG_REDUCE is caught by the earlier branch, so this branch runs only for
                // PET_DMG_REDUCE_PER.
                calcuPercentFinal(E_PROPERTY.DMG_REDUCE, E_PROPERTY.PET_DMG_REDUCE_PER);
		}
	}
	}
	
	public override void	upgradeLevel(int level, float fEnergy)
	{
		// do nothing
		
	}
	
	/// <summary>
	/// Static ATK_FINAL is simply static ATK. Final ATK_FINAL is final ATK scaled by final
	/// PET_ATK_PER, so ATK 100 with PET_ATK_PER 0.2 gives 120.
	/// </summary>
	private void	calcuAtkFinal()
	{
		float	valRef	= m_static.getProperty(E_PROPERTY.ATK);
		m_static.setProperty(E_PROPERTY.ATK_FINAL, valRef);
		
		valRef	= m_final.getProperty(E_PROPERTY.ATK);
		float	percentVal	= m_final.getProperty(E_PROPERTY.PET_ATK_PER);
		valRef	*= 1.0f + percentVal;
		m_final.setProperty(E_PROPERTY.ATK_FINAL, valRef);
	}
	
	private void	calcuDefFinal()
	{
		float	valRef	= m_static.getProperty(E_PROPERTY.DEF);
		m_static.setProperty(E_PROPERTY.DEF_FINAL, valRef);
		
		valRef	= m_final.getProperty(E_PROPERTY.DEF);
		m_final.setProperty(E_PROPERTY.DEF_FINAL, valRef);
	}
	
	/// <summary>
	/// Damage reduction stacks multiplicatively, not by adding: total = 1 - product of (1 - r) over
	/// the slots. Slots of 0.2 and 0.5 give 1 - 0.8 * 0.5 = 0.6, so the total stays below 1 while
	/// every r is below 1. Slots before ARTIFACT feed both results, ARTIFACT feeds neither, and
	/// later slots feed only m_final.
	/// </summary>
	private void	calcuDmgFinal()
	{
		float	valRef1	= 1.0f;
		float	valRef2	= 1.0f;
		int		maxLen	= (int)E_PROPERTY_ITEM_TYPE.CAPACITY;
		ActorPropertyItem	item	= null;
		m_final.setProperty(E_PROPERTY.DMG_REDUCE, 0.0f);
		m_static.setProperty(E_PROPERTY.DMG_REDUCE, 0.0f);
		for(int i = 0; i < maxLen; i++)
		{
			item	= m_propertyList[i];
			if(i < (int)E_PROPERTY_ITEM_TYPE.ARTIFACT)
			{
				valRef1	*= 1.0f - item.getProperty(E_PROPERTY.DMG_REDUCE);
			}
			else if(i == (int)E_PROPERTY_ITEM_TYPE.ARTIFACT)
			{
				continue;
			}
			
			valRef2	*= 1.0f - item.getProperty(E_PROPERTY.DMG_REDUCE);
		}
		
		m_static.setProperty(E_PROPERTY.DMG_REDUCE, 1.0f - valRef1);
		m_final.setProperty(E_PROPERTY.DMG_REDUCE, 1.0f - valRef2);
	}
	
	/// <summary>
	/// Starts from the static MAX_HP sum, so slots after ARTIFACT never reach the final value. For
	/// example, static 1000 with PET_HP_PER 0.1 gives 1100.
	/// </summary>
	private void	calcuHpFinal()
	{
		float	valRef		= m_static.getProperty(E_PROPERTY.MAX_HP);
		float	percentVal	= m_final.getProperty(E_PROPERTY.PET_HP_PER);
		float	finalVal	= 0.0f;
		finalVal			= (1.0f + percentVal) * valRef;
		m_final.setProperty(E_PROPERTY.MAX_HP, finalVal);
	}
	
	/// <summary>
	/// Scales the current final value of prop in place by (1 + final percent), so prop must have
	/// just been resummed or rebuilt; a second call without that step compounds the bonus.
	/// </summary>
	private void	calcuPercentFinal(E_PROPERTY prop, E_PROPERTY propPercent)
	{
		float	valRef		= m_static.getProperty(prop);
		float	percentVal	= m_final.getProperty(propPercent);
		float	finalVal	= m_final.getProperty(prop);
		finalVal			= (1.0f + percentVal) * finalVal;
		m_final.setProperty(prop, finalVal);
	}
	
	/// <summary>
	/// Resets prop in both totals, then sums the slots: those before ARTIFACT go into m_static and
	/// m_final, ARTIFACT into neither, and those after it into m_final only.
	/// </summary>
	private void	recalcuSingleProperty(E_PROPERTY prop)
	{
		int	maxLen	= (int)E_PROPERTY_ITEM_TYPE.CAPACITY;
		ActorPropertyItem	item	= null;
		m_final.setProperty(prop, 0.0f);
		m_static.setProperty(prop, 0.0f);
		for(int i = 0; i < maxLen; i++)
		{
			item	= m_propertyList[i];
			if(i < (int)E_PROPERTY_ITEM_TYPE.ARTIFACT)
			{
				m_static.setProperty(prop, m_static.getProperty(prop) + item.getProperty(prop));
			}
			else if(i == (int)E_PROPERTY_ITEM_TYPE.ARTIFACT)
			{
				continue;
			}
			m_final.setProperty(prop, m_final.getProperty(prop) + item.getProperty(prop));
		}
	}

	public void	recalcuAll()
	{
		// Properties before ATK in the enum are not resummed by this loop.
		int		maxLen	= (int)E_PROPERTY.CAPACITY;
        int     beginLen= (int)E_PROPERTY.ATK;
		
		// refresh all single property
		for(int i = beginLen; i < maxLen; i++)
		{
			recalcuSingleProperty((E_PROPERTY)i);
		}
		
		// refresh ATK_FINAL
		calcuAtkFinal();
		
		// refresh DEF_FINAL
		calcuDefFinal();
		
		// refresh DMG_REDUCE
		calcuDmgFinal();
		
		// refresh HP_FINAL
		calcuHpFinal();
		
		// refresh CRI_FINAL
		calcuPercentFinal(E_PROPERTY.CRI, E_PROPERTY.PET_CRI_PER);
		
		// refresh DMG_REDUCE_FINAL
		calcuPercentFinal(E_PROPERTY.DMG_REDUCE, E_PROPERTY.PET_DMG_REDUCE_PER);
	}
}
