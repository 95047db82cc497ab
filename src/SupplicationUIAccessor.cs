/*
 * Holds the references SupplicationUI reads: the main and end panels it swaps by position, three
 * action buttons, price and discount labels, the attribute grid with its row prefab, and the
 * stones indexed by grade.
 */
using UnityEngine;

public class SupplicationUIAccessor : UIAccessorBase
{
	public UIModleView m_ModleView;

	public GameObject m_SupplicationEndpanel;

	public GameObject m_Supplicationpanel;

	public UIButton m_StartSupplicationBtn;

	public UIButton m_GoldSupplicationBtn;

	public UIButton m_CrystalSupplicationBtn;

	public UILabel m_youhuilaber;

	public UILabel m_NeedGoldLaber;

	public UILabel m_NeedCrystalLaber;

	public UILabel[] m_DisLaber;

	public UILabel m_resetSupplicationUpdatetimeL;

	public UILabel m_inspectorRewardL;

	public UIGrid m_AttrDatalistGrid;

	public GameObject m_AttrItemPrefabs;

	public Transform m_StonesNode;

	public GameObject[] m_Stones;

	public UILabel m_supplicationCount;
}
