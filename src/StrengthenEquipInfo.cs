using UnityEngine;

/// <summary>
/// An equipment card of the forging page: icon, name, enhancement level, base and refining
/// attributes, and (when asked) the enchanted skill.
/// </summary>
public class StrengthenEquipInfo : MonoBehaviour
{
    public UISprite m_icon;
    public UISprite m_iconBG;
    public UILabel m_name;
    public UILabel m_level;
    public UILabel m_attribute;
    public UILabel m_attach;
    public UILabel m_skill;

    /// <summary>
    /// A null item empties the card.
    /// </summary>
    public void RefreshInfos(UIItem item, bool showSkill)
    {
        bool has = item != null && item.Cfg != null;
        m_icon.enabled = has;
        if (!has)
        {
            m_name.text = string.Empty;
            m_level.text = string.Empty;
            m_attribute.text = string.Empty;
            m_attach.text = string.Empty;
            m_skill.text = string.Empty;
            return;
        }
        GUIHelper.FormatEquipView(m_icon, item.Cfg, m_iconBG, true);
        m_name.text = item.GetItemName();
        m_level.text = item.GetLevelString();
        m_attribute.text = item.GetAllBasicAttributeInfo();
        m_attach.text = item.GetDetailAttachProperty();
        m_skill.text = showSkill && item.Cfg.effectedSkillID != 0 ? item.Cfg.effectedSkillID + " +" + item.Cfg.effectedSkillVal : string.Empty;
    }

    public void RefreshInfoAndNotShowSkillInfo(UIItem item)
    {
        RefreshInfos(item, false);
    }
}
