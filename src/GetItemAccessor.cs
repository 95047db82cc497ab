/*
 * Holds scene references: a panel, two element transforms, two UIVisitor elements and an
 * IconFollowLabel.
 */
using UnityEngine;

public class GetItemAccessor : UIAccessorBase
{
	public UIPanel m_panel;
	public Transform m_element;
	public Transform m_iconElement;
	public UIVisitor m_forceElement;
	public UIVisitor m_textElement;
	public IconFollowLabel m_forceFollow;
}
