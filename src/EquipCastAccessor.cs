/*
 * Holds the scene references for an equipment panel: a "from" and a "to" equipment display, two
 * material rows with required and owned amounts, a cost row, an upgrade button, toggles, a
 * template item, three category panels and an animation mask. Start resets the panel to its
 * opening state. The fields are public so that references can be set on the object in the scene,
 * and other code reads them through this component.
 */
using UnityEngine;

public class EquipCastAccessor : UIAccessorBase
{
    public UIEventListener           fromClickListener;
    public UISprite                  fromBgSprite;
    public UISprite                  fromIconSprite;
    public UISprite                  fromAddSprite;
    public UISprite                  fromQualitySprite;
    public UILabel                   fromLevelLabel;
    public UISprite                  fromLightSprite;
    public GameObject                LookLeft;
    
    public UISprite                  toBgSprite;
    public UISprite                  toIconSprite;
    public BoxCollider               toIconBoxCollider;
    public UISprite                  toQualitySprite;
    public UILabel                   toLevelLabel;
    public UISprite                  toLightSprite;
    public GameObject                LookRight;
    
    public UISprite                  upMaterialSprite;
    public UILabel                   upNumLabel;
    public UISprite                  upOwnSprite;
    public UILabel                   upOwnLabel;
    public UISprite                  downMaterialSprite;
    public UILabel                   downNumLabel;
    public UISprite                  downOwnSprite;
    public UILabel                   downOwnLabel;

    public UIButton                  upgradeButton;

    public UISprite                  costSprite;
    public UILabel                   costLabel;
    public UISprite                  costOwnSprite;
    public UILabel                   costOwnLabel;
    public UILabel                   guideLabel;
    
    public EquipCastToggle[]         toggles;
    public GameObject                SecondView;
    /// <summary>
    /// The template stays inactive; Start hides it when it is assigned.
    /// </summary>
    public EquipCastItem             template;

    public GameObject                weaponPanel;
    public GameObject                defensePanel;
    public GameObject                ringPanel;
    public GameObject                tipRoot;
    
    public GameObject               noEquipUpgrade;
    public UILabel                  noEquipUpgradeLabel;

    public BoxCollider              maskFroAni;
    public Transform                animationParent;
    public UISprite                 m_getchipIcon;

    /// <summary>
    /// Hides the second view, the template and the "no equipment" notice, and turns off the
    /// animation mask collider and both light sprites, so the panel first appears without
    /// highlights and does not block input. Each reference is null-checked, so any field left
    /// unassigned is skipped.
    /// </summary>
    void Start()
    {
        if (SecondView != null)
        {
            SecondView.SetActive(false);
        }
        
        if (template != null)
        {
            template.gameObject.SetActive(false);
        }

        if (noEquipUpgrade != null)
        {
            noEquipUpgrade.SetActive(false);
        }

        if (maskFroAni != null)
        {
            maskFroAni.enabled = false;
        }

        if (fromLightSprite != null)
        {
            fromLightSprite.enabled = false;
        }

        if (toLightSprite != null)
        {
            toLightSprite.enabled = false;
        }
    }
}
