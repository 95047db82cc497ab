/*
 * Computes a player's combat properties from a job config and a level, keeping per-source slots in
 * m_propertyList and summed totals in m_static and m_final. relcaculateAll derives STR, INT, AGI
 * and CON from the level, resums every property, and lets recalcuSingleBase turn each primary stat
 * into secondary ones such as attack, crit, HP and defence. setProperty updates one slot and
 * refreshes only its dependants. A parallel set of scale slots is summed into m_scaleFinal by
 * recalcuScaleProperties using simpler formulas; values written through setScalePropery show only
 * after that recompute. Pet bonus lists are passed in through write-only properties and read by
 * recalcuPetAddon.
 */
using UnityEngine;

public class PlayerProperty : ActorProperty
{
	/// <summary>
	/// Flat base attack that calcuAtkBase writes for every job before the stat-driven ATK_ADD is
	/// applied.
	/// </summary>
	private const float INIT_ATK_VAL = 20.0f;

	private JobConfig			m_jobConfig         = null;
	private int					m_level		        = 0;
	
	/// <summary>
	/// These are parallel arrays set from outside. recalcuPetAddon reads element i of each value
	/// list for element i of this list, so both value lists must be at least as long.
	/// </summary>
	private E_PROPERTY[]	m_petAddPropList	= null;
	public E_PROPERTY[]	PetAddPropList
	{
		set
		{
			m_petAddPropList	= value;
		}
	}
	private float[]			m_petAddOriValList	= null;
	public float[]	PetAddOriValList
	{
		set
		{
			m_petAddOriValList	= value;
		}
	}
	private float[]			m_petAddScaleValList= null;
	public float[]	PetAddScaleValList
	{
		set
		{
			m_petAddScaleValList	= value;
		}
	}
	
	/// <summary>
	/// Thirteen scale slots are summed into m_scaleFinal. m_scaleRefined is the slot whose ATK, DEF
	/// and percent-scaled values bypass the percentage bonuses in the scale formulas.
	/// </summary>
	private ActorPropertyItem[]	m_scaleList		= null;
	private ActorPropertyItem	m_scaleFinal	= null;
	private ActorPropertyItem	m_scaleRefined	= null;

	/// <summary>
	/// A null job config is replaced by job config 1 from the CSV, after a warning if logging is
	/// enabled, so every later formula can dereference m_jobConfig.
	/// </summary>
	public PlayerProperty(JobConfig jobConfig)
	{
		if(jobConfig == null)
		{
			if ( Logger.ms_bEnabled )
            {
				Logger.LogWarning("JobConfig is null.");
            }
			jobConfig	= JobConfigManager.Instance().GetJobConfigFromCSV(1);
		}
		
		m_jobConfig = jobConfig;
		
        if(m_scaleList==null)
        {            
            initScaleList();

        }

	}




	public override void ReleasePluginProp()
	{
		
	}
	
	/// <summary>
	/// Stores value in one slot. Enum values up to CON go through recalcuSingleBase, which derives
	/// secondary stats only for STR, INT, AGI and CON. Other values are resummed, and their derived
	/// totals are refreshed unless the change is to the BASE slot. BASE changes leave those totals
	/// as they are until something such as relcaculateAll refreshes them.
	/// </summary>
	public override void	setProperty(E_PROPERTY_ITEM_TYPE type, E_PROPERTY prop, float value, bool isNeedRecalcu = true)
	{
		m_propertyList[(int)type].setProperty(prop, value);

		if(isNeedRecalcu == true)
		{
			if((int)prop <= (int)E_PROPERTY.CON)
			{
				recalcuSingleBase(prop);
			}
			else
			{
				recalcuSingleProperty(prop);
				if(type != E_PROPERTY_ITEM_TYPE.BASE)
				{
					if(prop == E_PROPERTY.PET_AFFECT_RATE)
					{
						PetManager.Instance().refreshPetPropertyOutSide();
					}
					if(prop == E_PROPERTY.DEF || prop == E_PROPERTY.DEF_ADD || prop == E_PROPERTY.DMG_REDUCE || prop == E_PROPERTY.DEF_FINAL)
					{
						calcuDefFinal();
					}
					else if(prop == E_PROPERTY.ATK || prop == E_PROPERTY.ATK_ADD || prop == E_PROPERTY.ATK_FINAL || prop == E_PROPERTY.ATK_ADD_PERCENT)
					{
						calcuAtkFinal();
					}
					else if(prop == E_PROPERTY.SPEED || prop == E_PROPERTY.SPEED_PERCENT)
					{
						if(prop == E_PROPERTY.SPEED_PERCENT)
						{
							// SPEED is resummed first because calcuPercentFinal scales the current
							// SPEED totals in place; otherwise a percent change would stack on the
							// old scaled value.
							recalcuSingleProperty(E_PROPERTY.SPEED);
						}
						calcuPercentFinal(E_PROPERTY.SPEED, E_PROPERTY.SPEED_PERCENT);
					}
					else if(prop == E_PROPERTY.MAX_HP || prop == E_PROPERTY.HP_PERCENT)
					{
						refreshPropertyRef(E_PROPERTY.MAX_HP, E_PROPERTY.HP_PERCENT);
					}
					else if(prop == E_PROPERTY.MAX_MP || prop == E_PROPERTY.MP_PERCENT)
					{
						refreshPropertyRef(E_PROPERTY.MAX_MP, E_PROPERTY.MP_PERCENT);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Resums both the value and its percent before applying the percent, so the result never
	/// compounds on an earlier scaling.
	/// </summary>
	private void	refreshPropertyRef(E_PROPERTY prop, E_PROPERTY propPercent)
	{
		recalcuSingleProperty(prop);
		recalcuSingleProperty(propPercent);
		calcuPercentFinal(prop, propPercent);
	}
	
	public override void	upgradeLevel(int level, float fEnergy = 1.0f)
	{
		m_level	= level;
		relcaculateAll(fEnergy);
	}
	
	protected override void updateBaseProperty(E_PROPERTY prop, float val)
	{
		m_base.setProperty(prop, val);
		recalcuSingleProperty(prop);
	}
	
	/// <summary>
	/// Each primary stat is (Base + Level * (level - 1)) * fEnergy, so BaseStr 10 and LevelStr 2 at
	/// level 5 with fEnergy 1 give 18, and level 1 uses only the base. All properties are resummed
	/// before the primary stats are expanded, so recalcuSingleBase works on fresh totals.
	/// calcuAtkFinal runs last so ATK_FINAL is computed even for a job type that none of the attack
	/// checks matches.
	/// </summary>
	public void		relcaculateAll(float fEnergy = 1.0f)
	{
        float		valStr		= (m_jobConfig.BaseStr + m_jobConfig.LevelStr * (m_level - 1)) * fEnergy;
        float		valInt		= (m_jobConfig.BaseInt + m_jobConfig.LevelInt * (m_level - 1)) * fEnergy;
        float		valAgi		= (m_jobConfig.BaseAgi + m_jobConfig.LevelAgi * (m_level - 1)) * fEnergy;
        float		valCon		= (m_jobConfig.BaseCon + m_jobConfig.LevelCon * (m_level - 1)) * fEnergy;
		
		m_base.setProperty(E_PROPERTY.STR,	valStr);
		m_base.setProperty(E_PROPERTY.INT,	valInt);
		m_base.setProperty(E_PROPERTY.AGI,	valAgi);
		m_base.setProperty(E_PROPERTY.CON,	valCon);
		_InitValue();

		for(int i = (int)E_PROPERTY.ATK; i < (int)E_PROPERTY.CAPACITY; i++)
		{
			recalcuSingleProperty((E_PROPERTY)i);
		}
		
		recalcuSingleBase(E_PROPERTY.STR);
		recalcuSingleBase(E_PROPERTY.INT);
		recalcuSingleBase(E_PROPERTY.AGI);
		recalcuSingleBase(E_PROPERTY.CON);
		calcuAtkFinal();
	}
	
	/// <summary>
	/// Resums the primary stat, writes the secondary stats it drives into the BASE slot, and resums
	/// them. Attack comes from STR for WARRIOR, INT for MAGICIAN and AGI for ARCHER and CIKE; any
	/// other job type gets no calcuAtkBase call from here.
	/// </summary>
	private void	recalcuSingleBase(E_PROPERTY prop)
	{
		recalcuSingleProperty(prop);
		float	valRef	= m_final.getProperty(prop);
		switch(prop)
		{
		case E_PROPERTY.STR:
			if(m_jobConfig.JobType == E_JOB_TYPE.WARRIOR)
			{
				calcuAtkBase(valRef);
			}
			
			// The crit bonus grows with diminishing returns: s / (s + BaseCriAddFactor) is 0.5
			// when STR equals the factor and approaches 1 as STR grows, on top of BaseCriAdd.
			m_base.setProperty(E_PROPERTY.CRI_ADD, (m_jobConfig.BaseCriAdd + valRef / (valRef + m_jobConfig.BaseCriAddFactor)));
			m_base.setProperty(E_PROPERTY.BLOCK, valRef / m_jobConfig.BaseBlockFactor);
			recalcuSingleProperty(E_PROPERTY.BLOCK);
			recalcuSingleProperty(E_PROPERTY.CRI_ADD);
			break;
		case E_PROPERTY.INT:
			m_base.setProperty(E_PROPERTY.MAX_MP, valRef * m_jobConfig.BaseMpFactor);
			recalcuSingleProperty(E_PROPERTY.MAX_MP);
			if(m_jobConfig.JobType == E_JOB_TYPE.MAGICIAN)
			{
				calcuAtkBase(valRef);
			}
			// MAX_MP is rescaled by MP_PERCENT only after the resum above, because the percent
			// step works in place.
			calcuPercentFinal(E_PROPERTY.MAX_MP, E_PROPERTY.MP_PERCENT);
			break;
		case E_PROPERTY.AGI:
			// HIT and DODGE grow linearly with AGI from their job bases, while CRI is AGI divided
			// by BaseCriFactor; AGI 200 with a factor of 1000 gives 0.2.
			m_base.setProperty(E_PROPERTY.HIT, (m_jobConfig.BaseHit + valRef * m_jobConfig.BaseHitFactor));
			m_base.setProperty(E_PROPERTY.DODGE, (m_jobConfig.BaseDodge + valRef * m_jobConfig.BaseDodgeFactor));
			m_base.setProperty(E_PROPERTY.CRI, valRef / m_jobConfig.BaseCriFactor);
			recalcuSingleProperty(E_PROPERTY.HIT);
			recalcuSingleProperty(E_PROPERTY.DODGE);
			recalcuSingleProperty(E_PROPERTY.CRI);
			recalcuSingleProperty(E_PROPERTY.SPEED);
            calcuPercentFinal(E_PROPERTY.SPEED, E_PROPERTY.SPEED_PERCENT);
			if(m_jobConfig.JobType == E_JOB_TYPE.ARCHER || m_jobConfig.JobType == E_JOB_TYPE.CIKE)
			{
				calcuAtkBase(valRef);
			}
			break;
		case E_PROPERTY.CON:
			m_base.setProperty(E_PROPERTY.MAX_HP, valRef * m_jobConfig.BaseHpFactor);
			m_base.setProperty(E_PROPERTY.DEF_ADD, valRef * m_jobConfig.BaseDefFactor);
			recalcuSingleProperty(E_PROPERTY.MAX_HP);
			recalcuSingleProperty(E_PROPERTY.DEF_ADD);
			// DEF_ADD from CON is resummed before calcuDefFinal because that method reads its
			// static and final totals.
			calcuPercentFinal(E_PROPERTY.MAX_HP, E_PROPERTY.HP_PERCENT);
			calcuDefFinal();
			break;
		}
	}

	/// <summary>
	/// Only base plus equip DEF (valOri) is scaled by DEF_ADD; DEF from other slots is added
	/// unscaled. Static damage reduction is d / (d + BaseDmgDecreFactor), so DEF_FINAL 300 with a
	/// factor of 700 gives 0.3. The final reduction combines that static value with the buff slot
	/// multiplicatively: 0.3 and a buff of 0.2 give 1 - 0.7 * 0.8 = 0.44. It therefore rests on
	/// static defence, not on final DEF_FINAL.
	/// </summary>
	private void	calcuDefFinal()
	{
		float	valOri	= m_base.getProperty(E_PROPERTY.DEF) + m_equip.getProperty(E_PROPERTY.DEF);
		float	val		= m_final.getProperty(E_PROPERTY.DEF) - valOri;
		float	val2	= m_static.getProperty(E_PROPERTY.DEF) - valOri;
		float	static1	= valOri * (1.0f + m_static.getProperty(E_PROPERTY.DEF_ADD));
		valOri	*= 1.0f + m_final.getProperty(E_PROPERTY.DEF_ADD);
		
		val2	+= static1;
		m_static.setProperty(E_PROPERTY.DEF_FINAL, val2);
		m_static.setProperty(E_PROPERTY.DMG_REDUCE, val2 / (val2 + m_jobConfig.BaseDmgDecreFactor));
		val		+= valOri;

		val		+= m_buff.getProperty(E_PROPERTY.DEF_FINAL);
		m_final.setProperty(E_PROPERTY.DEF_FINAL, val);
		
		float	dmgStatic	= m_static.getProperty(E_PROPERTY.DMG_REDUCE);
		float	dmgBuff		= m_buff.getProperty(E_PROPERTY.DMG_REDUCE);
		float	dmgVal		= 1.0f - (1.0f - dmgBuff) * (1.0f - dmgStatic);
		m_final.setProperty(E_PROPERTY.DMG_REDUCE, dmgVal);
	}
	
	/// <summary>
	/// Writes the flat base attack and the stat-driven ATK_ADD. For example, stat 50 with
	/// BaseAtkFactor 0.02 gives ATK_ADD 1.0, which doubles base plus equip attack in calcuAtkFinal.
	/// </summary>
	private void	calcuAtkBase(float val)
	{
		m_base.setProperty(E_PROPERTY.ATK, INIT_ATK_VAL);
		recalcuSingleProperty(E_PROPERTY.ATK);
		m_base.setProperty(E_PROPERTY.ATK_ADD, val * m_jobConfig.BaseAtkFactor);
		recalcuSingleProperty(E_PROPERTY.ATK_ADD);
		calcuAtkFinal();
	}
	
	/// <summary>
	/// Trace for final: base 20 plus equip 80 gives valOri 100, and final ATK 150 leaves 50
	/// unscaled. ATK_ADD 0.5 turns 100 into 150, for a total of 200. Guardian ATK_ADD_PERCENT 0.1
	/// plus PVP_SCORE 0.1 gives 240, and buff ATK_FINAL 10 gives 250. The static value uses the
	/// guardian percent but neither the PVP_SCORE percent nor the buff.
	/// </summary>
	private void	calcuAtkFinal()
	{
		float	valOri	= m_base.getProperty(E_PROPERTY.ATK) + m_equip.getProperty(E_PROPERTY.ATK);
		float	val		= m_final.getProperty(E_PROPERTY.ATK) - valOri;
		float	val2	= m_static.getProperty(E_PROPERTY.ATK) - valOri;
		float	static1	= valOri * (1.0f + m_static.getProperty(E_PROPERTY.ATK_ADD));
		valOri	*= 1.0f + m_final.getProperty(E_PROPERTY.ATK_ADD);
		val2	+= static1;
		val2	*= 1.0f + m_guardian.getProperty(E_PROPERTY.ATK_ADD_PERCENT);
		m_static.setProperty(E_PROPERTY.ATK_FINAL, val2);
		val		+= valOri;

		float	pvpPercent	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.PVP_SCORE].getProperty(E_PROPERTY.ATK_ADD_PERCENT);
		val		*= 1.0f + m_guardian.getProperty(E_PROPERTY.ATK_ADD_PERCENT) + pvpPercent;
		val		+= m_buff.getProperty(E_PROPERTY.ATK_FINAL);
		m_final.setProperty(E_PROPERTY.ATK_FINAL, val);
	}
	
	/// <summary>
	/// The refined part of prop is kept out of the slot percentage. The guardian percent is removed
	/// from the summed percent and applied once over everything, so it is not counted twice. With
	/// static MAX_HP 1000, refined 200 and HP_PERCENT 0.3 including guardian 0.1: (800 * 1.2 + 200)
	/// * 1.1 = 1276. The method works in place, so prop must be freshly summed.
	/// </summary>
	private void	calcuPercentFinal(E_PROPERTY prop, E_PROPERTY percentProp)
	{
		float	valRef		= m_refined.getProperty(prop);
		float	percentVal	= m_static.getProperty(percentProp) - m_guardian.getProperty(percentProp);
		float	finalVal	= m_static.getProperty(prop);
		finalVal			-= valRef;
		finalVal			= finalVal * (1.0f + percentVal) + valRef;
		finalVal			*= 1.0f + m_guardian.getProperty(percentProp);
		m_static.setProperty(prop, finalVal);
		
		finalVal			= m_final.getProperty(prop);
		percentVal			= m_final.getProperty(percentProp) - m_guardian.getProperty(percentProp);
		finalVal			-= valRef;
		finalVal			= finalVal * (1.0f + percentVal) + valRef;
		finalVal			*= 1.0f + m_guardian.getProperty(percentProp);
		m_final.setProperty(prop, finalVal);
	}
	
	/// <summary>
	/// Uses the same slot rule as the other totals: slots before ARTIFACT feed m_static and
	/// m_final, ARTIFACT feeds neither, and later slots feed m_final only.
	/// </summary>
	private void	recalcuSingleProperty(E_PROPERTY prop)
	{
		int	maxLen	= (int)E_PROPERTY_ITEM_TYPE.CAPACITY;
		ActorPropertyItem	item	= null;
		m_static.setProperty(prop, 0.0f);
		m_final.setProperty(prop, 0.0f);
		
		float	val1			= 0.0f;
		for(int i = 0; i < maxLen; i++)
		{
			item	= m_propertyList[i];
			if(i < (int)E_PROPERTY_ITEM_TYPE.ARTIFACT)
			{
				val1 = item.getProperty(prop);
				m_static.setProperty(prop, m_static.getProperty(prop) + val1);
			}
			else if(i == (int)E_PROPERTY_ITEM_TYPE.ARTIFACT)
			{
				continue;
			}
			
			m_final.setProperty(prop, m_final.getProperty(prop) + item.getProperty(prop));
		}
	}
	
    /// <summary>
    /// Does nothing until the pet property list has been set. For each listed property other than
    /// NONE, it reruns the same derived steps that setProperty would, for both the main totals and
    /// m_scaleFinal; properties not in the list are left alone.
    /// </summary>
    public void     recalcuPetAddon()
    {
		if(m_petAddPropList == null)
		{
			return;
		}
		
		float			val			= 0.0f;
        float           valLeader   = 0.0f;
        float           valFinal    = 0.0f;
		float			valScale	= 0.0f;
		float			percentVal	= m_final.getProperty(E_PROPERTY.PET_AFFECT_RATE);
		
		ActorPropertyItem	scaleItem	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_REFINED];
		
		for(int i = 0; i < m_petAddPropList.Length; i++)
		{
			E_PROPERTY	prop	= m_petAddPropList[i];
			if(prop == E_PROPERTY.NONE)
			{
				continue;
			}

			val		= m_petAddOriValList[i];
			val		*= 1.0f + percentVal;
			valLeader	= m_petAdd.getProperty(prop);
            valFinal    = scaleItem.getProperty(prop);
			valScale	= m_petAddScaleValList[i];
			valScale	*= 1.0f + percentVal;
			// refresh
			switch(prop)
			{
			case E_PROPERTY.ATK:
			case E_PROPERTY.ATK_ADD:
				calcuAtkFinal();
				calcuScaleAtkFinal();
				break;
			case E_PROPERTY.DEF:
			case E_PROPERTY.DEF_ADD:
			case E_PROPERTY.DMG_REDUCE:
                calcuDefFinal();
                calcuScaleDefFinal();
				break;
			case E_PROPERTY.MAX_HP:
			case E_PROPERTY.HP_PERCENT:
                refreshPropertyRef(E_PROPERTY.MAX_HP, E_PROPERTY.HP_PERCENT);
                calcuScalePercentFinal(E_PROPERTY.MAX_HP, E_PROPERTY.HP_PERCENT);
				break;
            case E_PROPERTY.MAX_MP:
            case E_PROPERTY.MP_PERCENT:
                refreshPropertyRef(E_PROPERTY.MAX_MP, E_PROPERTY.MP_PERCENT);
                calcuScalePercentFinal(E_PROPERTY.MAX_MP, E_PROPERTY.MP_PERCENT);
                break;
			default:
				recalcuSingleProperty(prop);
                recalcuScaleSingleProperty(prop);
				break;
			}
		}
        
    }

    /// <summary>
    /// The order is fixed: m_scaleRefined is taken as entry 2, which is the SCALE_BASE slot, so
    /// inserting or reordering entries changes which slot bypasses the percentages.
    /// </summary>
    private void		initScaleList()
    {
        m_scaleList	= new ActorPropertyItem[13];
		int i = 0;
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.GUARDIAN];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_ARTIFACT_BASE];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_BASE];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_PET];

		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_FASHION];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_WEAPON];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_EQUIP];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_REFINED];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_GEM];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_PVP_SCORE];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_ANGRY];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_RUNE_ST];
		m_scaleList[i++]	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_OTHER];
		
		m_scaleFinal	= m_propertyList[(int)E_PROPERTY_ITEM_TYPE.SCALE_FINAL];
		m_scaleRefined	= m_scaleList[2];
    }
    
    /// <summary>
    /// Adds every property of every scale slot onto m_scaleFinal after clearExtend. It then derives
    /// ATK_FINAL, DEF_FINAL with DMG_REDUCE, and the HP, MP and SPEED percent results, each scaling
    /// the sums just written.
    /// </summary>
    public void     recalcuScaleProperties()
    {
		if(m_scaleList == null)
		{
			initScaleList();
		}
	
		int maxCnt	= m_scaleList.Length;
		int maxLen	= (int)E_PROPERTY.CAPACITY;
		ActorPropertyItem	item	= null;
		m_scaleFinal.clearExtend();
		// refresh all single property
		for(int i = 0; i < maxCnt; i++)
		{
			item	= m_scaleList[i];
			for(int j = 0; j < maxLen; j++)
			{
				E_PROPERTY	prop	= (E_PROPERTY)j;
				m_scaleFinal.setProperty(prop, m_scaleFinal.getProperty(prop) + item.getProperty(prop));
			}
		}
		
		// refresh ATK_FINAL
		calcuScaleAtkFinal();
		
		// refresh DEF_FINAL
		calcuScaleDefFinal();
		
		// refresh HP_FINAL
		calcuScalePercentFinal(E_PROPERTY.MAX_HP, E_PROPERTY.HP_PERCENT);
		
		// refresh MP_FINAL
		calcuScalePercentFinal(E_PROPERTY.MAX_MP, E_PROPERTY.MP_PERCENT);
		
		// refresh SPEED_FINAL
		calcuScalePercentFinal(E_PROPERTY.SPEED, E_PROPERTY.SPEED_PERCENT);
    }
	
	/// <summary>
	/// Rebuilds one sum from zero; recalcuPetAddon uses this instead of a full
	/// recalcuScaleProperties.
	/// </summary>
	private void	recalcuScaleSingleProperty(E_PROPERTY prop)
	{
		int	maxLen	= m_scaleList.Length;
		ActorPropertyItem	item	= null;
		m_scaleFinal.setProperty(prop, 0.0f);
		for(int i = 0; i < maxLen; i++)
		{
			item	= m_scaleList[i];
			m_scaleFinal.setProperty(prop, m_scaleFinal.getProperty(prop) + item.getProperty(prop));
		}
	}
	
	#region 技巧熟练
	/// <summary>
	/// Only scale slots, GUARDIAN and above, are written; lower types are ignored and negative
	/// values become 0. Nothing is recomputed here, so getScaleFinalProperty reflects the change
	/// only after recalcuScaleProperties.
	/// </summary>
	public void	setScalePropery(E_PROPERTY_ITEM_TYPE type, E_PROPERTY prop, float val)
	{
		if(type < E_PROPERTY_ITEM_TYPE.GUARDIAN)
		{
			return;
		}

		if(val < 0.0f)
		{
			val	= 0.0f;
		}
		
		m_propertyList[(int)type].setProperty(prop, val);
	}
	
	/// <summary>
	/// Returns 0 for types below GUARDIAN instead of reading a main slot.
	/// </summary>
	public float getScaleProperty(E_PROPERTY_ITEM_TYPE type, E_PROPERTY prop)
	{
		if(type < E_PROPERTY_ITEM_TYPE.GUARDIAN)
		{
			return 0.0f;
		}
		return m_propertyList[(int)type].getProperty(prop);
	}
	
	/// <summary>
	/// Returns the result of the last scale recompute; nothing is refreshed here.
	/// </summary>
	public float	getScaleFinalProperty(E_PROPERTY prop)
	{
		return m_scaleFinal.getProperty(prop);
	}
	
	/// <summary>
	/// Unlike calcuDefFinal, all scale DEF except the refined part gets DEF_ADD: DEF 500, refined
	/// 100 and DEF_ADD 0.5 give 400 * 1.5 + 100 = 700.
	/// </summary>
	private void	calcuScaleDefFinal()
	{
		float	valRef		= m_scaleRefined.getProperty(E_PROPERTY.DEF);
		float	val			= m_scaleFinal.getProperty(E_PROPERTY.DEF);
		val					-= valRef;
		m_scaleFinal.setProperty(E_PROPERTY.DEF_FINAL, val * (1.0f + m_scaleFinal.getProperty(E_PROPERTY.DEF_ADD)) + valRef);
		// Uses DEF_FINAL just above, like the main defence formula.
		val					= m_scaleFinal.getProperty(E_PROPERTY.DEF_FINAL);
		m_scaleFinal.setProperty(E_PROPERTY.DMG_REDUCE, val / (val + m_jobConfig.BaseDmgDecreFactor));
	}
	
	/// <summary>
	/// Applies the same refined split as DEF, then one multiply by ATK_ADD_PERCENT, which here is a
	/// plain sum across the scale slots, guardian included.
	/// </summary>
	private void	calcuScaleAtkFinal()
	{
		float	valRef		= m_scaleRefined.getProperty(E_PROPERTY.ATK);
		float	percentVal	= m_scaleFinal.getProperty(E_PROPERTY.ATK_ADD);
		float	val			= m_scaleFinal.getProperty(E_PROPERTY.ATK);
		val					-= valRef;
		val					= val * (1.0f + percentVal) + valRef;
		percentVal			= m_scaleFinal.getProperty(E_PROPERTY.ATK_ADD_PERCENT);
		val					*= 1.0f + percentVal;
		m_scaleFinal.setProperty(E_PROPERTY.ATK_FINAL, val);
	}
	
	/// <summary>
	/// Scales in place with no guardian split, because the guardian slot is just one of the summed
	/// scale slots.
	/// </summary>
	private void	calcuScalePercentFinal(E_PROPERTY prop, E_PROPERTY percentProp)
	{
		float	valRef		= m_scaleRefined.getProperty(prop);
		float	val			= m_scaleFinal.getProperty(prop);
		val					-= valRef;
		val					= val * (1.0f + m_scaleFinal.getProperty(percentProp)) + valRef;
		m_scaleFinal.setProperty(prop, val);
	}
	#endregion
}
