/*
 * Holds the scene references CommonUI reads: the button table, currency and force labels, two
 * panels and the help-button anchor.
 */
using UnityEngine;

public class CommonUIAccessor : UIAccessorBase
{
	public UITableEX m_ButtonEx;
	public Transform m_normalRoot;
	public UILabel m_coinLabel;
	public UILabel m_redCrystalLabel;
	public UILabel m_blueCrystalLabel;
	public UILabel m_forceLabel;

	public UIPanel m_buttonsPanel;
	public UIPanel m_underPanel;

	public Transform m_helperRoot;
}
