/// <summary>
/// 角色界面访问器
/// </summary>
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Public fields are scene references set on the prefab and read by RoleUI, which fetches this
/// component from its control object.
/// </summary>
public class RoleUIAccessor : UIAccessorBase
{
    public Transform m_createRoleUI;
    public Transform m_RoleSelectUI;
    public UISprite m_archerSprite;
    public UISprite m_warriorSprite;
    public UISprite m_magicianSprite;
    public UISprite m_cikeSprite;

    public UISprite m_archerIconSprite;
    public UISprite m_warriorIconSprite;
    public UISprite m_magicianIconSprite;
    public UISprite m_cikeIconSprite;

    public UIInput m_NameInput;

    public UIScrollView m_scrollView;

    public GameObject JobDesRoot;
    public UILabel m_explain_job;
    public UILabel m_explain_content;
    public UISprite m_explain_Icon;

    public Transform m_deleteRoleTf;
    public UILabel m_warnLabel;
    public Transform m_modleRoot;
    public Transform m_selectedModleRoot;
    public Transform m_editors;

    public Transform arrowTransform;

    public UIEventListener LeftRotate;
    public UIEventListener RightRotate;

    /// <summary>
    /// Template that RoleUI.CreatRole clones for each slot; Start hides it so only the clones are
    /// seen.
    /// </summary>
    public RoleSelectItem RoleSelectItem;
    public Transform RoleSelectItemParent;

    public UIPanel RoltRootPanel;

    public GameObject showView;
    public GameObject linkCreateView;

    public UILabel m_version;

    public GameObject backButton;

    /// <summary>
    /// Public list of objects exposed with the other scene references.
    /// </summary>
    public List<GameObject> HideGos;

    public GameObject m_cikeBtn;

    /// <summary>
    /// Indexed by E_JOB_TYPE value in RoleUI.GetCreateJobTransform.
    /// </summary>
    public Transform[] m_createRoleTrans;


    void Start()
    {
        this.RoleSelectItem.gameObject.SetActive(false);
    }

}
