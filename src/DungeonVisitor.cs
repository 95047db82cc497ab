/*
 * Holds the widget references for one boss card. Setting Index renames the card's GameObject from
 * m_namePrefix and that index.
 */
using UnityEngine;

public class DungeonVisitor : MonoBehaviour
{
    public string m_namePrefix;
    private int m_index;

    public Transform m_basicTs;
    public Transform m_killedTs;
    public Transform m_fightingTs;
    public UISprite m_basic_icon;
    public UILabel m_killed_name;
    public UISprite  m_killed_cross;
    public UISprite m_killed_lock;
    public UISprite m_killed_boss_bg;
    public UILabel m_killed_lbl;
    public UISlider m_fighting_slider;
    public UILabel m_fighting_name;
    public UIButton m_fighting_btn;
    public UILabel m_fighting_label_gold;
    
    public int Index
    {
        get { return m_index; }
        set
        {
            m_index = value;
            // With prefix "Boss" and index 3 the name becomes "Boss03"; a null or empty prefix
            // gives just "3".
            transform.name =    string.IsNullOrEmpty(m_namePrefix)
                                ? m_index.ToString()
                                : string.Format(m_namePrefix + "{0:D2}", m_index);
        }
    }
}
