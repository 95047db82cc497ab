/*
 * Collects the union buff types that apply to the current level, keeps those with an effect text,
 * lists those texts one per line on the label and hides the object when none apply. Create must be
 * called again for the list to follow a change of level or of the union's buffs; ActiveBuffs
 * returns the same list object, cleared and refilled on each call.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The union blessings that count in this battle, shown on the battle screen: the level type
/// picks the buff types (single or team copy, world boss, devil square, blood castle) and the
/// active ones are listed.
/// </summary>
public class UnionBuffBattle : MonoBehaviour
{
    public UILabel m_lblBuffs;

    private List<EBuffTypeInUnion> m_listActive = new List<EBuffTypeInUnion>();

    public List<EBuffTypeInUnion> ActiveBuffs
    {
        get { return m_listActive; }
    }

    public void Create()
    {
        m_listActive.Clear();
        string strText = string.Empty;
        foreach (EBuffTypeInUnion eType in _TypesOfLevel())
        {
            string strEffect = UnionManager.Instance().GetUnionBuffEffectFullStr(eType);
            // A null or empty effect string counts as inactive, so the type is skipped.
            if (string.IsNullOrEmpty(strEffect))
                continue;
            m_listActive.Add(eType);
            // A newline goes only between entries: two effects give "A\nB", with no trailing
            // break.
            strText += (strText.Length > 0 ? "\n" : string.Empty) + strEffect;
        }
        if (m_lblBuffs != null)
            m_lblBuffs.text = strText;
        gameObject.SetActive(m_listActive.Count > 0);
    }

    private static EBuffTypeInUnion[] _TypesOfLevel()
    {
        switch (GameInfo.Instance().LevelType)
        {
            case ELevelType.BloodCastle:
                return new EBuffTypeInUnion[] { EBuffTypeInUnion.EBuffType_BloodyCastle_EXP };
            case ELevelType.WorldBoss:
                return new EBuffTypeInUnion[] { EBuffTypeInUnion.EBuffType_WorldBossCopy_COIN, EBuffTypeInUnion.EBuffType_WorldBossCopy_EXP };
            case ELevelType.DevilSquare:
                return new EBuffTypeInUnion[] { EBuffTypeInUnion.EBuffType_DevilSquare_Coin };
            case ELevelType.PVE:
                // In a PVE level, solo play picks the single copy pair and anything else picks the
                // team copy pair.
                if (GameInfo.Instance().IsSolo)
                    return new EBuffTypeInUnion[] { EBuffTypeInUnion.EBuffType_SingleCopy_COIN, EBuffTypeInUnion.EBuffType_SingleCopy_EXP };
                return new EBuffTypeInUnion[] { EBuffTypeInUnion.EBuffType_TeamCopy_COIN, EBuffTypeInUnion.EBuffType_TeamCopy_EXP };
        }
        // Any other level type gives an empty array, so Create clears the list and hides the
        // object.
        return new EBuffTypeInUnion[0];
    }
}
