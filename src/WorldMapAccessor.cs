/*
 * Holds inspector-assigned references for the world map screen through UIAccessorBase: map name
 * and action point labels, the map and map bar tables, a level prototype, the level dialog widgets
 * (name, force, awards, coin, experience, descriptions, star rewards and slider), arrows, raid
 * buttons and labels, the load mask, popup and experience controls, toggles and backgrounds. It
 * has no logic of its own, so every field here must be assigned on the prefab before other code
 * reads it.
 */
#pragma warning disable 0618
using UnityEngine;
public class WorldMapAccessor : UIAccessorBase
{
    public GameObject m_DragCollider;

    public UILabel m_mapName;
    public UILabel m_actionPointLabel;
    public UILabel m_DL_actionPointLabel;

    public UITableEX m_MapTableEx;
    public UITableEX m_MapbarTableEX;
    public Transform m_MapbarThumb;
    public Transform m_mapbarRoot;
     
    public UIGrid m_mapGird;
    public UIPanel m_AccessorPanel;
    public Transform m_LevelPrototype;
    public Transform m_levelDialog;
    public Transform m_normalBG;
    public UILabel m_LD_levelName;
    public UISprite m_LD_Force;
    public UILabel m_LD_Ap;
    public UITableEX m_LD_AwardsEX;
    public UILabel m_LD_CoinLabel;
    public UILabel m_LD_ExpLabel;
    public UILabel m_LD_DesLabel;
    public UILabel m_LD_StartDesLabel;
    public UISprite m_LD_ColorBgSprite;    
    public UISprite m_levelIconBg;
    public UILabel raidTimesLabel;
    public UILabel m_LD_HintLabel;
    public UITableEX m_starRewardEX;
    public UISlider m_starSlider;
    public UILabel m_curStarSliderLabel;
    public UISprite m_starSliderForceSprite;
    
    public Transform m_showRoot;
    public Transform m_dialogShowRoot;

    public GameObject under;
    /// <summary>
    /// An array, so the prefab can assign any number of top objects, including none.
    /// </summary>
    public GameObject[] tops;

    public Transform m_leftArrow;
    public Transform m_rightArrow;
    public Transform m_rewardTip;
    public UITableEX m_rewardItemEx;
    public Transform m_helpButtonRoot;

    public Transform raidTransform;
    public UIButton OnceRaidButton;
    public UIButton MultiRaidButton;    
    
    public GameObject raidNeedGo;
    public UILabel raidNeedLabel;
    public UILabel raideDesLabel;

    public UISprite raidBackGround;

    public GameObject m_mapLoadMask;
    /// <summary>
    /// Only stored here; this class does not evaluate the curve itself.
    /// </summary>
    public AnimationCurve m_openAnimCurve;
    public PopupUIAnim m_popupAnim;
    public RefreshExpCtrl m_refreshExpCtrl;
    public Transform m_DL_smallHint;
    public UIButton m_DL_ResetBtn;
    public UILabel m_DL_ResetLabel;
    public UIButton m_LD_QuickEnterBtn;
    public UILabel m_LD_QuickEnterBtnHint;
    /// <summary>
    /// An array of toggles whose length is set on the prefab.
    /// </summary>
    public CommonToggle[]  toggles;
    public UISprite hardestBg;

}
