using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One pet of the role's pet list as the pet screens show it: config, evolution, exp, lock and
/// battle state, its properties and their fight power.
/// </summary>
public class DragonData
{
    // The shown properties, in the order of the detail panel.
    private static readonly E_PROPERTY[] ms_ShowProps =
    {
        E_PROPERTY.ATK_FINAL, E_PROPERTY.MAX_HP, E_PROPERTY.HIT, E_PROPERTY.DODGE,
        E_PROPERTY.CRI, E_PROPERTY.CRI_ADD, E_PROPERTY.DMG_REDUCE,
    };

    // Evolution level colours: white, green, blue, purple, orange, red.
    private static readonly Color[] ms_RankColors =
    {
        Color.white, new Color(0.2f, 0.85f, 0.2f), new Color(0.2f, 0.55f, 1f),
        new Color(0.75f, 0.3f, 1f), new Color(1f, 0.6f, 0.1f), new Color(1f, 0.2f, 0.2f),
    };

    public static readonly Color ColorNoRank = Color.gray;

    // The drag items of the battle slots, one for each pet (by uiIndex).
    public static Dictionary<int, PetEquipItem> s_PetEquipItems = new Dictionary<int, PetEquipItem>();

    public PetConfig cfg;
    public PetEvolutionConfig evolutionCfg;
    public PetProperty property;
    public ReactSkillConfig[] skillCfgList;
    public DragonSkill[] skillList;
    public int uiIndex;
    public uint EvolutionLevel;
    public uint curExp;
    public uint curBless;
    public bool isLock;
    public bool battleActive;
    public int force;
    public string[] propertyTitles = new string[0];
    public string[] propertyValues = new string[0];

    // This pet's eggs the role holds (what activating and evolving it takes).
    public int OwnPetDanNum;

    public UIAtlas iconBodyAtlas
    {
        get { return iconHeadAtlas; }
    }

    public string iconBodyName
    {
        get { return cfg != null ? cfg.iconHeadName : string.Empty; }
    }

    public UIAtlas iconHeadAtlas
    {
        get { return cfg != null ? UIAtlasManager.Ins.GetAtlas(cfg.iconHeadAtlas) : null; }
    }

    public string iconHeadName
    {
        get { return cfg != null ? cfg.iconHeadName : string.Empty; }
    }

    public PetEquipItem PetEquipItem
    {
        get
        {
            PetEquipItem item;
            if (!s_PetEquipItems.TryGetValue(uiIndex, out item))
            {
                item = new PetEquipItem();
                s_PetEquipItems[uiIndex] = item;
            }
            // The item carries the pet as it is now, for a drag from its card.
            item.cfg = cfg;
            item.uiIndex = uiIndex;
            item.evolutionLevel = EvolutionLevel;
            return item;
        }
    }

    /// <summary>A locked pet can be activated once one of its eggs is held.</summary>
    public bool CanActive
    {
        get { return isLock && OwnPetDanNum > 0; }
    }

    /// <summary>An active pet can evolve while it has a next evolution and an egg to pay.</summary>
    public bool CanEvolution
    {
        get
        {
            return !isLock && OwnPetDanNum > 0 && cfg != null
                && PetConfigManager.Instance().getEvolutionConfig(cfg.group_id, EvolutionLevel + 1) != null;
        }
    }

    public Color GetEvolotionColor
    {
        get { return GetRankColor(EvolutionLevel); }
    }

    public static Color GetRankColor(uint evoLevel)
    {
        int i = Mathf.Clamp((int)evoLevel, 0, ms_RankColors.Length - 1);
        return ms_RankColors[i];
    }

    public string GetEvolutionStr()
    {
        return EvolutionLevel > 0 ? "+" + EvolutionLevel : string.Empty;
    }

    public static string ParseLevelStr(PetConfig petCfg)
    {
        return petCfg != null ? "Lv." + petCfg.level : string.Empty;
    }

    public string GetLevelStr()
    {
        return ParseLevelStr(cfg);
    }

    public string GetPetName()
    {
        return cfg != null ? cfg.name : string.Empty;
    }

    /// <summary>The type icon: one sprite per pet rank.</summary>
    public string GetPetTypeSpriteName()
    {
        return cfg != null ? "pet_type_" + cfg.rank : string.Empty;
    }

    /// <summary>Recomputes the fight power and the shown property lines from the property.</summary>
    public void UpdateForce()
    {
        if (property == null)
        {
            force = 0;
            return;
        }
        uint[] skills = new uint[2];
        if (cfg != null)
        {
            skills[0] = cfg.attack_id;
            skills[1] = skillCfgList != null && skillCfgList.Length > 0 && skillCfgList[0] != null ? skillCfgList[0].ID : cfg.attack_id;
        }
        force = (int)PowerCalculator.CalculatePower(EActorType.Pet, property, skills);

        propertyTitles = new string[ms_ShowProps.Length];
        propertyValues = new string[ms_ShowProps.Length];
        for (int i = 0; i < ms_ShowProps.Length; ++i)
        {
            propertyTitles[i] = GUIHelper.ConvertProperty(ms_ShowProps[i]);
            propertyValues[i] = GUIHelper.ConvertRealShowValue(ms_ShowProps[i], property.getFinalProperty(ms_ShowProps[i]));
        }
    }
}
