// Stand-in for NGUI: UIPopupList, written from the game's calls: its items and the chosen one;
// choosing another runs onChange with UIPopupList.current set. No list is drawn.
using System.Collections.Generic;

public class UIPopupList : UIWidgetContainer
{
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    string m_Chosen;

    public string value
    {
        get { return m_Chosen; }
        set
        {
            if (value == m_Chosen)
                return;
            m_Chosen = value;
            if (value == null || current != null)
                return;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }
}
