/*
 * Each list that arrives through the event replaces the screen's rows: old rows are destroyed and
 * a row is cloned from the hidden template for every element. Each row's Index ties it to the same
 * position in m_items, which a tap looks up. The signet type from the last list is kept, so both a
 * refresh and an equip go to that type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The elements a signet can take: the element bag's elements of the signet's type, as the
/// artifact manager hands them (GUIGlobalEvent.UpdateCurSignetInfo); when the element bag
/// changes it asks for them again. Tapping an element equips it in the signet
/// (GUIGlobalEventHandler.MobileArtifactSignetEquipElement). The close button closes it.
/// </summary>
public class ArtifactSignetsBagUI : UILogicBase<ArtifactSignetsBagUI>
{
    public ArtifactSignetsBagAccessor m_accessor;

    private int m_signetType;
    private List<UIItem> m_items = new List<UIItem>();
    private List<GameObject> m_rows = new List<GameObject>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuSignetsbagUI; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<ArtifactSignetsBagAccessor>();
        }
        // Hides the template itself, so only its clones show in the grid.
        GUIHelper.ShowActive(m_accessor.m_itemPrefab.transform, false);
        GUIGlobalEvent.Instance().OnUpdateCurSignetAndElementBagInfo += SetElements;
        GUIGlobalEvent.Instance().OnUpdateElementCells += HandleElementCellsUpdate;
    }

    protected override void DestroyMenuProc()
    {
        // The handlers added in InitMenuProc are removed here, so the global events keep no
        // reference to a destroyed menu.
        GUIGlobalEvent.Instance().OnUpdateCurSignetAndElementBagInfo -= SetElements;
        GUIGlobalEvent.Instance().OnUpdateElementCells -= HandleElementCellsUpdate;
        m_items.Clear();
        m_rows.Clear();
        base.DestroyMenuProc();
    }

    private void SetElements(int type, UIItem[] items)
    {
        m_signetType = type;
        foreach (GameObject row in m_rows)
        {
            NGUITools.Destroy(row);
        }
        m_rows.Clear();
        m_items.Clear();
        foreach (UIItem item in items)
        {
            GameObject go = NGUITools.AddChild(m_accessor.m_grid.gameObject, m_accessor.m_itemPrefab.gameObject);
            GUIHelper.ShowActive(go.transform, true);
            UIVisitor row = go.GetComponent<UIVisitor>();
            row.indexStr = "Element";
            // The count of m_rows before the add equals the position m_items is about to get, so
            // both lists stay in step. With three elements the rows get 0, 1 and 2, and tapping
            // the second row reads m_items[1].
            row.Index = m_rows.Count;
            GUIHelper.FormatEquipView(row.sprites[0], item.Cfg, row.sprites[1], true);
            row.labels[0].text = item.GetItemName();
            row.labels[1].text = "x" + item.Count;
            UIEventListener.Get(go).onClick = ElementOnClick;
            m_rows.Add(go);
            m_items.Add(item);
        }
        // Reposition runs once, after all rows are added, to lay them out in the grid.
        m_accessor.m_grid.Reposition();
    }

    private void HandleElementCellsUpdate()
    {
        GUIGlobalEventHandler.Instance().ChangeCurSignetType(m_signetType);
    }

    private void ElementOnClick(GameObject go)
    {
        UIItem item = m_items[go.GetComponent<UIVisitor>().Index];
        GUIGlobalEventHandler.Instance().MobileArtifactSignetEquipElement((uint)item.Index, item.Cfg.id, m_signetType);
    }

    private void CloseBtnOnClick()
    {
        Hide(true);
    }
}
