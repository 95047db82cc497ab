using UnityEngine;

/// <summary>The hurt marker that points from the screen edge to a hit target off screen.</summary>
public class BattleHUDUIHurt : MonoBehaviour
{
    private Camera m_UICamera;
    private Camera m_GameCamera;
    // What the hit did (miss, ...), as BattleHUDUI.ShowDS hands it on.
    private EBattleRoleDB m_eType;

    public Transform Target { get; private set; }

    public EBattleRoleDB Type
    {
        get { return m_eType; }
    }

    public void SetInfo(Camera uiCamera, Camera gameCamera, Transform target, EBattleRoleDB eType)
    {
        m_UICamera = uiCamera;
        m_GameCamera = gameCamera;
        Target = target;
        m_eType = eType;
    }

    void LateUpdate()
    {
        if (Target == null || m_GameCamera == null || m_UICamera == null)
            return;
        Vector3 screen = m_GameCamera.WorldToScreenPoint(Target.position);
        Vector3 ui = m_UICamera.ScreenToWorldPoint(screen);
        ui.z = 0f;
        transform.position = ui;
    }
}
