using UnityEngine;

/// <summary>
/// The union boss result screen: win or loss, and a button that closes it.
/// Its widgets are the window's visitor: label 0 the result, button 0 the quit button.
/// </summary>
public class UnionBossVectoryUI : UILogicBase<UnionBossVectoryUI>
{
    private UIVisitor m_visitor;
    private E_UnionBoossVectoryType m_type;

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get { return GUIMenuConfig.E_UINameType.MenuUnionBossVectory; }
    }

    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        m_visitor = uiCtrlObj.GetComponent<UIVisitor>();
        GUIHelper.RegistButtonEvent(m_visitor.buttons[0].gameObject, QuitOnClick);
        Refresh();
    }

    public void SetUnionBoossVectoryType(E_UnionBoossVectoryType type)
    {
        m_type = type;
        Refresh();
    }

    private void Refresh()
    {
        if (IsShow && m_visitor != null)
        {
            m_visitor.labels[0].text = m_type.ToString();
        }
    }

    private void QuitOnClick(GameObject go)
    {
        Hide(true);
    }
}
