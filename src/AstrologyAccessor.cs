/*
 * Holds the scene references for the astrology screen (bag and tower roots, probability display,
 * cost and VIP labels, slot and star info widgets, scroll view and pager) so other UI code can
 * reach them, and on enable fades the panel in when the player's UI animation setting is on.
 */
using UnityEngine;
using System.Linq;
public class AstrologyAccessor : UIAccessorBase {
	#region Unity Object
	public Transform m_AstrologyBagRoot;
	
	public Transform m_AstrologyTowerRoot;
	public Transform ownAstrologyChipVFXTarget;
	
	public Transform m_probabilityRoot;
	public Transform m_probabilityArrow;
	
	public UILabel m_probabilityLayerLabel;
	public UILabel m_probabilityLabel;
	public UILabel m_towerCostLabel;
	public UILabel m_towerSuccessPropability;
	public UITableEX m_towerStarEX;
	public UILabel m_vipCostLabel;
	public UILabel m_vipAstrologyTitle;
	public Transform m_vipAstrologyBtn;
	
	public Transform m_MyBagTrans;
	
	public Transform m_starCacheRoot;
	
	public SliderPage m_sliderPager;
	public GameObject m_sliderDragGo;
	
	public UITableEX m_autoLabelEx;
	
	public UISprite[] m_TowerLights;
	
	public UIVisitor m_astrologyVisitor;
	public UILabel m_towerOwnChirtCount;
	public Transform m_chirt;
	public UITableEX m_chirtBagEX;
	
	public UIScrollView m_bagScrollView;
	
	public AstrologyEquipSlot m_BGSlot;
	public Transform m_AddSlotbtn;
	
	public Transform m_starInfotRoot;
	public Transform m_starNoneRoot;
	
	public UILabel m_info_name;
	public UILabel m_info_decompose;
	public UILabel m_info_upgradeNeed;
	
	public Transform m_info_upgradeRoot;
	public Transform m_info_upgradeBtn;
	public Transform m_info_decompse;
	
	public UILabel m_ownChipCount;
	public GameObject m_pressBtn;
	public UIVisitor m_pressVisitor;
	
	public Transform m_autoLabel;
	
	public Transform m_vfxRoot;
	
	public Transform scollPanel;

    public Transform m_helpButtonRoot;

    public UIToggle vipAutoToggle;

    public UILabel vipAutoLabel;
	#endregion
	void OnEnable()
	{
		// With the animation setting off the panel is left at whatever alpha it already has.
		bool UIIsOpen = MyPlayerInfo.Instance ().GetUIAnimationIsOpen();
		if (UIIsOpen == false)
				return;
				// The tween is started first and the panel alpha is then forced to 0, so the panel
				// shows nothing until the tween raises it from 0 to 1 over 0.35 seconds.
				TweenAlpha.Begin (gameObject, 0.35f, 1f).from = 0f;
				UIPanel panel = GetComponent<UIPanel> ();
				if (panel != null) {
						panel.alpha = 0f;
				}
	}
}
