using UnityEngine;

/// <summary>
/// The equipment part of the item info panel: level, strengthen level, power and the suit line,
/// which the bag fills in (RequestRefreshSuitInfo).
/// </summary>
public class EquipmentInfos : MonoBehaviour
{
    public UILabel m_levelLabel;
    public UILabel m_strengthenLabel;
    public UILabel m_powerLabel;
    public UILabel m_suitLabel;
    public Transform m_underElement;

    // With level data shown, the element lines move below it.
    public void SetUnderElementPos()
    {
        if (m_underElement != null && m_powerLabel != null)
        {
            Vector3 pos = m_underElement.localPosition;
            m_underElement.localPosition = new Vector3(pos.x, m_powerLabel.transform.localPosition.y - 30f, pos.z);
        }
    }

    public void RefreshInfos(UIItem item, bool enabledLevel)
    {
        if (item == null || item.Cfg == null)
        {
            return;
        }
        if (m_levelLabel != null)
        {
            m_levelLabel.text = item.Cfg.level_limit.ToString();
            m_levelLabel.enabled = enabledLevel;
        }
        if (m_strengthenLabel != null)
        {
            m_strengthenLabel.text = item.GetLevelString();
        }
        if (m_powerLabel != null)
        {
            m_powerLabel.text = BagManager.Instance().getEquipEvaluation(item).ToString();
        }
        GUIGlobalEventHandler.Instance().RequestRefreshSuitInfo(item, this);
    }

    // hasSuit: the item belongs to a suit; haveNum of total parts are worn, and the suit's bonus
    // (attribute attrType, value) counts when completed.
    public void RefreshSuitInfo(bool hasSuit, bool completed, string suitName, int haveNum, int total, int attrType, int value)
    {
        if (m_suitLabel == null)
        {
            return;
        }
        m_suitLabel.enabled = hasSuit;
        if (hasSuit)
        {
            string line = suitName + " (" + haveNum + "/" + total + ") " + GUIHelper.ConvertProperty(attrType) + " +" + value;
            m_suitLabel.text = completed ? "[00FF00]" + line + "[-]" : "[808080]" + line + "[-]";
        }
    }
}
