/*
 * Drives a tabbed notice popup. InitMenuProc finds the accessor, hides the tab template and
 * subscribes SetPopupData to GUIGlobalEvent. DestroyMenuProc undoes that and clears the stored
 * pages. Each SetPopupData call destroys the old tabs, clones one tab per page from the template
 * with its index, re-lays the grid and shows page 0. A tab click reads the index back from its
 * UIVisitor and shows that page's title and its paragraphs joined by newlines.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The notice popup: the pages handed to it (GUIGlobalEvent.PopupDataToUI, the resource server's
/// notices or activities) are its tabs; a tab shows its page's title and paragraphs, the first
/// at once. The close button closes it.
/// </summary>
public class PopupUI : UILogicBase<PopupUI>
{
    public PopupAccessor m_accessor;

    private PopupData[] m_datas = new PopupData[0];
    private List<UIVisitor> m_tabs = new List<UIVisitor>();

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuPopup; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<PopupAccessor>();
        }
        // The template stays hidden so it never appears as a tab itself. Each clone is switched
        // back on when it is added.
        GUIHelper.ShowActive(m_accessor.m_tabPrefab.transform, false);
        GUIGlobalEvent.Instance().OnPopupDataToUIReq += SetPopupData;
    }

    protected override void DestroyMenuProc()
    {
        // Unsubscribing first stops pushed data from reaching a torn-down menu.
        GUIGlobalEvent.Instance().OnPopupDataToUIReq -= SetPopupData;
        m_tabs.Clear();
        m_datas = new PopupData[0];
        base.DestroyMenuProc();
    }

    private void SetPopupData(PopupData[] datas, PopupDataTexture[] texts, bool isServer)
    {
        // Null data counts as no pages. ShowPage(0) then returns early, and the previous title and
        // text stay on screen.
        m_datas = datas ?? new PopupData[0];
        foreach (UIVisitor tab in m_tabs)
        {
            // The old tabs are destroyed first so that repeated calls do not stack tabs in the
            // grid.
            NGUITools.Destroy(tab.gameObject);
        }
        m_tabs.Clear();
        for (int i = 0; i < m_datas.Length; i++)
        {
            GameObject go = NGUITools.AddChild(m_accessor.m_tabGrid.gameObject, m_accessor.m_tabPrefab.gameObject);
            GUIHelper.ShowActive(go.transform, true);
            UIVisitor tab = go.GetComponent<UIVisitor>();
            tab.indexStr = "Tab";
            // TabOnClick reads this index back to pick the page.
            tab.Index = i;
            tab.labels[0].text = m_datas[i].m_btnTitle;
            UIEventListener.Get(go).onClick = TabOnClick;
            m_tabs.Add(tab);
        }
        m_accessor.m_tabGrid.Reposition();
        // The first page is shown at once, without waiting for a tap.
        ShowPage(0);
    }

    private void TabOnClick(GameObject go)
    {
        ShowPage(go.GetComponent<UIVisitor>().Index);
    }

    private void ShowPage(int index)
    {
        // Guards an empty page list, and a stale index from a tab created before the data was
        // replaced.
        if (index >= m_datas.Length)
        {
            return;
        }
        m_accessor.m_titleLabel.text = m_datas[index].m_contentTitle;
        m_accessor.m_contentLabel.text = string.Join("\n", m_datas[index].m_contentList);
    }

    private void CloseBtnOnClick()
    {
        Hide(true);
    }
}
