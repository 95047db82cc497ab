using UnityEngine;

/// <summary>
/// The box that opens over the routine task screen and shows what came out of it: one cell per
/// item with its icon and count; it closes when clicked.
/// </summary>
public class OpenAwardBoxAnim : MonoBehaviour
{
    public UIVisitor[] m_cells;

    public void Play(QTELateUI.ItemData[] datas)
    {
        gameObject.SetActive(true);
        UIEventListener.Get(gameObject).onClick = go => gameObject.SetActive(false);
        if (m_cells == null)
        {
            return;
        }
        for (int i = 0; i < m_cells.Length; i++)
        {
            UIVisitor cell = m_cells[i];
            if (cell == null)
            {
                continue;
            }
            bool used = datas != null && i < datas.Length && datas[i] != null;
            cell.gameObject.SetActive(used);
            if (!used)
            {
                continue;
            }
            ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)datas[i].itemId);
            if (cfg != null && cell.sprites != null && cell.sprites.Length > 0)
            {
                cell.sprites[0].atlas = UIAtlasManager.Ins.GetAtlas(cfg.icon_atlas);
                cell.sprites[0].spriteName = cfg.icon;
            }
            if (cell.labels != null && cell.labels.Length > 0)
            {
                cell.labels[0].text = datas[i].count.ToString();
            }
        }
    }
}
