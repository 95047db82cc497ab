using UnityEngine;
using System;

/// <summary>
/// Asks before a treasure box is opened: shows the box and the key it needs (and how many the bag
/// holds) with the level the box asks for; OK closes and opens the box.
/// Widgets: the window's visitor; labels 0 box, 1 key count, 2 level; button 0 OK, 1 cancel.
/// </summary>
public class PropCheckUI : UILogicBase<PropCheckUI>
{
    private UIVisitor m_visitor;
    private Action m_onUse;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuPropCheck; }
    }

    protected override bool NeedModal
    {
        get { return true; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        GUIHelper.RegistButtonEvent(m_visitor.buttons[0].gameObject, OkOnClick);
        GUIHelper.RegistButtonEvent(m_visitor.buttons[1].gameObject, go => Hide(true));
    }

    protected override void DestroyMenuProc()
    {
        m_onUse = null;
        base.DestroyMenuProc();
    }

    public void RefreshData(OpenGolenBoxConfig box, uint levelLimit, Action onUse)
    {
        m_onUse = onUse;
        ItemConfig boxCfg = ItemConfigManager.Instance().GetItemConfigFromCSV(box.ItemID);
        ItemConfig keyCfg = ItemConfigManager.Instance().GetItemConfigFromCSV(box.KeyItemID);
        m_visitor.labels[0].text = boxCfg != null ? GUIHelper.GetItemName(boxCfg) : box.ItemID.ToString();
        m_visitor.labels[1].text = (keyCfg != null ? GUIHelper.GetItemName(keyCfg) : box.KeyItemID.ToString()) + " x" + box.KeyItemNum;
        m_visitor.labels[2].text = "Lv" + levelLimit;
    }

    private void OkOnClick(GameObject go)
    {
        Action onUse = m_onUse;
        Hide(true);
        if (onUse != null)
        {
            onUse();
        }
    }
}
