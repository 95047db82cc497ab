using UnityEngine;

/// <summary>The label over a dropped item (coloured by quality) or a chat bubble over an actor;
/// it follows its target into the UI camera.</summary>
public class DropHintElement : MonoBehaviour
{
    public UILabel m_lblText;

    private Camera m_GameCamera;
    private Camera m_UICamera;
    private Transform m_Target;

    public bool IsEquipment { get; private set; }
    public E_UI_ITEMS_QUALITY Quality { get; private set; }

    public void SetCameras(Camera gameCamera, Camera uiCamera, Transform target, bool isEquipment, E_UI_ITEMS_QUALITY quality, string strMsg)
    {
        m_GameCamera = gameCamera;
        m_UICamera = uiCamera;
        m_Target = target;
        IsEquipment = isEquipment;
        Quality = quality;
        if (m_lblText != null)
            m_lblText.text = strMsg;
    }

    void LateUpdate()
    {
        if (m_Target == null || m_GameCamera == null || m_UICamera == null)
            return;
        Vector3 ui = m_UICamera.ScreenToWorldPoint(m_GameCamera.WorldToScreenPoint(m_Target.position));
        ui.z = 0f;
        transform.position = ui;
    }
}
