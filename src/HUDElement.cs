using UnityEngine;

/// <summary>
/// The bar over one actor's head: name, HP slider and the floating hits. It follows its target
/// from the game camera into the UI camera each frame (nothing is drawn here).
/// </summary>
public class HUDElement : MonoBehaviour
{
    public UILabel m_lblName;
    public UISlider m_hpSlider;
    public UISprite m_frame;
    public MUHUDHP m_hudText;

    public BattleHUDUI.E_HUDColor_Type m_ColorType;
    public BattleHUDUI.E_HUDFrame_Type m_HUDType;

    // Hidden while the target is sneaking (not shown to enemies).
    public bool isSneak;

    private Camera m_GameCamera;
    private Camera m_UICamera;
    private Transform m_Target;
    private uint m_uiTargetID;

    public Transform Target
    {
        get { return m_Target; }
    }

    public uint TargetID
    {
        get { return m_uiTargetID; }
    }

    public void SetCameras(Camera gameCamera, Camera uiCamera, Transform target, string strName, uint uiTargetID)
    {
        m_GameCamera = gameCamera;
        m_UICamera = uiCamera;
        m_Target = target;
        m_uiTargetID = uiTargetID;
        if (m_lblName != null)
            m_lblName.text = strName;
    }

    public void SetViewType(Color color)
    {
        if (m_lblName != null)
            m_lblName.color = color;
    }

    public void SetShowHitType(BattleHUDUI.E_HUDColor_Type eType)
    {
        m_ColorType = eType;
    }

    public void ActiveMe(bool bActive)
    {
        gameObject.SetActive(bActive && !isSneak);
    }

    public void ActiveHpSlider(bool bActive)
    {
        if (m_hpSlider != null)
            m_hpSlider.gameObject.SetActive(bActive);
    }

    public void RefreshHPSlider(float fValue)
    {
        if (m_hpSlider != null)
            m_hpSlider.value = fValue;
    }

    public void ShowHit(string strMsg, EActorType eAttackerType)
    {
        if (m_hudText != null)
            m_hudText.Add(strMsg);
    }

    /// <summary>Bars of non-boss actors in the boss fights show no HP: those limits hold for the
    /// world and union boss levels.</summary>
    public bool isBossBattleLimit()
    {
        ELevelType eType = GameInfo.Instance().LevelType;
        return (eType == ELevelType.WorldBoss || eType == ELevelType.UnionBoss) && m_HUDType != BattleHUDUI.E_HUDFrame_Type.Player;
    }

    /// <summary>Back to the pool: it lets go of its target.</summary>
    public void HandleRecycle()
    {
        m_Target = null;
        m_uiTargetID = 0;
        isSneak = false;
        RefreshHPSlider(1f);
    }

    void LateUpdate()
    {
        if (m_Target == null || m_GameCamera == null || m_UICamera == null)
            return;
        Vector3 screen = m_GameCamera.WorldToScreenPoint(m_Target.position);
        Vector3 ui = m_UICamera.ScreenToWorldPoint(screen);
        ui.z = 0f;
        transform.position = ui;
    }
}
