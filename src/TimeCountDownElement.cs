/*
 * Keeps a label above a tracked transform showing the whole seconds left. It ticks down each frame
 * and hides itself when time runs out or the target is gone.
 */
using UnityEngine;

/// <summary>
/// A count down shown over an actor (a buff's time left), following it on screen; it hides at 0.
/// </summary>
public class TimeCountDownElement : MonoBehaviour
{
    public UILabel m_label;

    public Transform _target;
    private Camera m_gameCamera;
    private Camera m_uiCamera;
    private float m_leftTime;

    public void SetCameras(Camera gameCamera, Camera uiCamera, int targetID, Transform target, uint leftTime)
    {
        m_gameCamera = gameCamera;
        m_uiCamera = uiCamera;
        _target = target;
        m_leftTime = leftTime;
        Refresh();
    }

    void Update()
    {
        // Clamped at 0 so the label never shows a negative number. Once the object is hidden,
        // Unity stops calling Update.
        m_leftTime = Mathf.Max(0f, m_leftTime - Time.deltaTime);
        Refresh();
    }

    void Refresh()
    {
        if (m_label != null)
        {
            // Rounds up: 2.3 seconds shows 3, and 0.2 shows 1.
            m_label.text = Mathf.CeilToInt(m_leftTime).ToString();
        }
        if (m_leftTime <= 0f || _target == null)
        {
            gameObject.SetActive(false);
            return;
        }
        if (m_gameCamera != null && m_uiCamera != null)
        {
            // Projects the target through the game camera to the screen, then back through the UI
            // camera, with z set to 0 so the label sits on the UI plane.
            Vector3 screen = m_gameCamera.WorldToScreenPoint(_target.position);
            Vector3 ui = m_uiCamera.ScreenToWorldPoint(screen);
            transform.position = new Vector3(ui.x, ui.y, 0f);
        }
    }
}
