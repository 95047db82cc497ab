using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The popup of items just got (GUIGlobalEvent.GetItemPopupDatas: the server's gain notice, a
/// world map chapter's star award, a cast's returns), a row each, under the title handed to it
/// (SetGetItemPopupTitle). The close button closes it.
/// </summary>
public class ItemPopupUI : UILogicBase<ItemPopupUI>
{
    public ItemPopupAccessor m_accessor;

    private List<GameObject> m_rows = new List<GameObject>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuItemPopup; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<ItemPopupAccessor>();
        }
        GUIHelper.ShowActive(m_accessor.m_itemPrefab.transform, false);
        GUIGlobalEvent.Instance().OnGetItemPopupDatas += SetItems;
        GUIGlobalEvent.Instance().OnSetGetItemPopupTitle += SetTitle;
    }

    protected override void DestroyMenuProc()
    {
        GUIGlobalEvent.Instance().OnGetItemPopupDatas -= SetItems;
        GUIGlobalEvent.Instance().OnSetGetItemPopupTitle -= SetTitle;
        m_rows.Clear();
        base.DestroyMenuProc();
    }

    // Entries without an item (left null by the caller) get no row.
    private void SetItems(UIItem[] arrItem)
    {
        foreach (GameObject row in m_rows)
        {
            NGUITools.Destroy(row);
        }
        m_rows.Clear();
        foreach (UIItem item in arrItem)
        {
            if (item == null || item.Cfg == null)
            {
                continue;
            }
            GameObject go = NGUITools.AddChild(m_accessor.m_grid.gameObject, m_accessor.m_itemPrefab.gameObject);
            GUIHelper.ShowActive(go.transform, true);
            UIVisitor row = go.GetComponent<UIVisitor>();
            row.indexStr = "Item";
            row.Index = m_rows.Count;
            GUIHelper.FormatEquipView(row.sprites[0], item.Cfg, row.sprites[1], true);
            row.labels[0].text = item.GetItemName();
            row.labels[1].text = "x" + item.Count;
            m_rows.Add(go);
        }
        m_accessor.m_grid.Reposition();
    }

    private void SetTitle(string title)
    {
        m_accessor.m_titleLabel.text = title;
    }

    private void CloseBtnOnClick()
    {
        Hide(true);
    }
}
