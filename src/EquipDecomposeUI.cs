/*
 * Shows the items returned by an equipment decomposition in a modal menu. InitMenuProc caches the
 * accessor from the menu's control object and subscribes to the decompose-result event, and
 * DestroyMenuProc removes that subscription again. Each result batch goes to InitUI, which fills
 * the accessor's table with one cell per item plus blank padding cells. The confirm button clears
 * GetItemUI's skip-queue flag before hiding the menu.
 */
using System;
using UnityEngine;

public class EquipDecomposeUI : UILogicBase<EquipDecomposeUI>
{

    public EquipDecomposeUIAcessor m_accessor;

    protected override void InitMenuProc()
    {
        base.InitMenuProc();        

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<EquipDecomposeUIAcessor>();
        }

        // Subscribed after m_accessor is cached, because the handler writes into
        // m_accessor.m_TableEx.
        GUIGlobalEvent.Instance().OnEquipDecomposeRst += HandlerEquipDecomposeRst;
    }

    protected override void DestroyMenuProc()
    {
        base.DestroyMenuProc();
        GUIGlobalEvent.Instance().OnEquipDecomposeRst -= HandlerEquipDecomposeRst;
    }


    void HandlerEquipDecomposeRst(UIItem[] items)
    {
        InitUI(items);
    }

    void InitUI(UIItem[] items)
    {
        if (items == null)
        {
            return;
        }
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i] == null)
            {
                continue;
            }
            // Each non-null item gets a new table cell. The Index set below is the position in the
            // incoming array, so skipped null entries leave gaps in the numbering.
            var item = m_accessor.m_TableEx.Add(string.Empty);
            var visitor = item.GetComponent<UIVisitor>();
            if (visitor == null)
            {
                continue;
            }

            GUIHelper.FormatEquipView(visitor.sprites[1], items[i], visitor.sprites[0]);
            visitor.Index = i;
            visitor.labels[0].text = items[i].Count.ToString();
            visitor.labels[1].text = "Lv" + items[i].Level;
            // The level label is hidden for items whose config type GUIHelper.IsEquip rejects.
            visitor.labels[1].enabled = GUIHelper.IsEquip(items[i].Cfg.type);
        }

        // Blank cells pad the rows to a multiple of four, based on items.Length with null entries
        // counted. For example, 6 items gives 4 - 6 % 4 = 2 extra cells.
        int nIdleItemCount = (4 - (items.Length % 4));
        for (int i = 0; i < nIdleItemCount; i++)
        {
            UIVisitor itemVisitor = m_accessor.m_TableEx.Add(string.Empty).GetComponent<UIVisitor>();
            if (itemVisitor != null)
            {
                // Padding cells hide sprite 2 and enlarge sprite 1 to 1.2 times its size.
                itemVisitor.sprites[2].enabled = false;
                itemVisitor.sprites[1].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
        }
    }

    void BtnConfirmOnClick(GameObject go)
    {
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;
        Hide(true);
    }


    #region UILogicBase callback
    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuEquipDecompose;
        }
    }

    protected override bool NeedModal
    {
        get { return true; }
    }
    #endregion
}
