using UnityEngine;

/// <summary>
/// The equipment column of the strengthen screen: cells made from a prototype under a grid, each
/// named after its index, holding one item, and the highlight that marks the chosen one.
/// </summary>
public class StrengthenEquipmentController : MonoBehaviour
{
    public Transform m_hightLight;
    public GameObject m_cellPrototype;
    public UIGrid m_grid;
    // The equipment list's table (its parent holds the list's scroll view) and the gem bag's.
    public UITableEX m_BagTableEX;
    public UITableEX m_GemBagTableEX;

    public StrengthenEquipmentItem AddEquipCell(int index, UIEventListener.VoidDelegate onClick)
    {
        GameObject go = m_cellPrototype != null ? NGUITools.AddChild(gameObject, m_cellPrototype) : NGUITools.AddChild(gameObject);
        go.name = index.ToString();
        go.SetActive(true);
        UIVisitor visitor = go.GetComponent<UIVisitor>();
        if (visitor == null)
        {
            visitor = go.AddComponent<UIVisitor>();
        }
        visitor.Index = index;
        UIEventListener.Get(go).onClick = onClick;
        if (m_grid != null)
        {
            m_grid.Reposition();
        }
        return new StrengthenEquipmentItem(visitor);
    }

    public class StrengthenEquipmentItem
    {
        public UIVisitor visitor;
        public UIItem mItem;

        public StrengthenEquipmentItem(UIVisitor visitor)
        {
            this.visitor = visitor;
        }

        // 0 for an empty cell
        public ulong itemUID
        {
            get { return mItem != null && mItem.itemMsgRef != null ? mItem.itemMsgRef.itemUID : 0; }
        }

        public void AddItemToCell(UIItem item, Transform showRoot)
        {
            mItem = item;
            UISprite icon = Sprite(0);
            if (icon != null && item != null)
            {
                icon.atlas = item.IconAtlas;
                icon.spriteName = item.IconName;
                icon.enabled = true;
            }
        }

        public void ClearItem()
        {
            mItem = null;
            UISprite icon = Sprite(0);
            if (icon != null)
            {
                icon.spriteName = string.Empty;
                icon.enabled = false;
            }
            RefreshStrengthenLv(0);
        }

        public void RefreshStrengthenLv(long level)
        {
            if (visitor.labels != null && visitor.labels.Length > 0 && visitor.labels[0] != null)
            {
                visitor.labels[0].text = level > 0 ? "+" + level : string.Empty;
            }
        }

        // The highlight moves onto the chosen cell.
        public void SetHighlight(bool on, Transform highlight)
        {
            if (highlight == null)
            {
                return;
            }
            if (on)
            {
                highlight.parent = visitor.transform;
                highlight.localPosition = Vector3.zero;
                highlight.localScale = Vector3.one;
            }
            GUIHelper.ShowActive(highlight, on);
        }

        // Items that can't be strengthened now are greyed.
        public void SetCanOperation(bool can)
        {
            UISprite icon = Sprite(0);
            if (icon != null)
            {
                icon.color = can ? Color.white : Color.gray;
            }
        }

        UISprite Sprite(int i)
        {
            return visitor.sprites != null && visitor.sprites.Length > i ? visitor.sprites[i] : null;
        }
    }
}
