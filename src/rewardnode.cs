using UnityEngine;

/// <summary>
/// The reward panel of the lottery box: the items one draw (or ten) gave, one cell each.
/// </summary>
public class rewardnode : MonoBehaviour
{
    public UIVisitor[] m_cells;

    /// <summary>
    /// oneTime: a single draw, so only the first cell is used.
    /// </summary>
    public void Show(ItemInOpenValueableBoxReward[] items, bool oneTime)
    {
        gameObject.SetActive(true);
        int count = oneTime ? Mathf.Min(1, items.Length) : items.Length;
        for (int i = 0; i < m_cells.Length; i++)
        {
            bool used = i < count;
            m_cells[i].gameObject.SetActive(used);
            if (!used)
            {
                continue;
            }
            ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV(items[i].itemID);
            if (cfg != null)
            {
                GUIHelper.FormatEquipView(m_cells[i].sprites[0], cfg, m_cells[i].sprites[1], true);
                m_cells[i].labels[0].text = GUIHelper.GetItemName(cfg);
            }
            m_cells[i].labels[1].text = "x" + items[i].itemNum;
        }
    }

    public void close()
    {
        gameObject.SetActive(false);
    }
}
