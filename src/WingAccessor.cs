using UnityEngine;

/// <summary>
/// Widgets of the Wing screen's prefab, as its screen logic reads them.
/// </summary>
public class WingAccessor : UIAccessorBase
{
    public UILabel m_wing_upgradeCostLabel;
    public UILabel m_wing_upgradeItemLabel;
    public UILabel m_wing_upgradeSoulLabel;
    public Transform m_wing_activeRoot;
    public UISprite m_rightBG;
    public UIModleView m_wing_modleView;
    public Transform m_wingsRoot;
    public UILabel m_wing_showLabel;
    public Transform m_updateVfxRoot;
    public UILabel m_wing_deltime;
    public Transform PressingTipRoot;
    public UILabel m_wing_upgrade_SliderLabel;
    public UILabel m_upgrade_explain;
    public UITexUpdate m_texUpdate;
    public Transform m_wing_xiaohao;
    public Transform m_UpBtnVFX;
    public Transform m_wing_preview;
    public Transform m_ShowWingBtn;
    public UILabel m_wing_ownlabel;
    public Transform m_wing_propertyRoot;
    public UILabel m_wing_propertyLabel;
    public UILabel m_wing_rightProperty;
    public UILabel m_wing_oddsProperty;
    public UILabel m_wing_name;
    public UILabel m_wing_rank;
    public Transform m_AddWingBtn;
    public SpinWithMouse m_spinWithMouse;
    public UIVisitor m_manualBtnVisitor;

    public GameObject m_wing_upgradeBtn;

    /// <summary>
    /// The upgrade button adds soul on a click and keeps adding while it is held.
    /// </summary>
    public void RegiestUpgrageEvent(UIEventListener.VoidDelegate onClick, UIEventListener.BoolDelegate onPressing)
    {
        ClickAndPressingButton button = m_wing_upgradeBtn.GetComponent<ClickAndPressingButton>();
        if (button == null)
        {
            button = m_wing_upgradeBtn.AddComponent<ClickAndPressingButton>();
        }
        button.onClick = onClick;
        button.onPressingEvent = onPressing;
    }

    /// <summary>
    /// The effect on the upgrade button draws with the NGUI particle shader so it sorts with the
    /// widgets.
    /// </summary>
    public void SetUpBtnNGUIShander()
    {
        MeshRenderer[] renderers = m_UpBtnVFX.GetComponentsInChildren<MeshRenderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].material.shader = Shader.Find("Particles/AdditiveNGUI_60");
        }
    }
}
