/*
 * Holds scene references for the pay screen: the month card entry, the pay bag entries, the VIP
 * progress widgets and the MOL pay node.
 */
using UnityEngine;

public class GamePayAccessor : UIAccessorBase
{
	public UIVisitor m_yuekaVisitor;
	public GameObject m_UIGridNode;
	public UIVisitor[] m_PayBaglist;

	public UILabel currVipLevel;
	public UILabel VipUplevelcount;
	public UILabel nextVipLevel;
	public UISlider vipSlider;
    public UILabel progressLabel;
	public UILabel UpgradeDesLabel;

    public Transform MOLPay;

}
