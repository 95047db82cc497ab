/*
 * Scene references for the wings screen: the title, the two tab toggles and their content roots,
 * the exit button, the shop prototype, the bag table, the info panel, the model view, the spin
 * control, the selection highlight and the equip tip.
 */
using UnityEngine;
public class SuperWingUIAccessor : UIAccessorBase
{

    public UILabel m_TitleLabel;
	public UIToggle m_mallTogglebtn;
    public UIToggle m_wingBagToggleBtn;
    public Transform m_MallTf;
    public Transform m_WingBagTf;
    public GameObject ExitButton;
    public GameObject m_itemMallPrototype;
    public UITableEX m_BagTableEx;
    public UIVisitor m_WingInfoVisitor;
    public UIModleView m_wing_modleView;
    public SpinWithMouse m_spinWithMouse;
    public UnityEngine.Transform m_SelectHeightlightRoot; 
    public UILabel m_lbEquipTip;
}
