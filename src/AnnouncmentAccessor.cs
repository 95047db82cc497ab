/*
 * Holds the scene references for the announcement: the moving root, its label and the panel.
 */
using UnityEngine;

public class AnnouncmentAccessor : UIAccessorBase {

    public Transform m_moveRoot;
    public UILabel m_label;
    public UIPanel m_panel;
}
