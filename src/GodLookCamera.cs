using UnityEngine;

/// <summary>
/// The top-down camera of the daily-task board: in free mode the player drags the focus point
/// (x, ground y) within the limits, and presses on the board are handed to OnPressEvent with
/// what they hit.
/// </summary>
public class GodLookCamera : MonoBehaviour
{
    public delegate void PressEventHandler(bool bPress, RaycastHit hit, Vector2 screenPos);

    public PressEventHandler OnPressEvent;

    // The point looked at: x and the ground's y (world z).
    public Vector2 m_focus;

    private float m_fHeight;
    private bool m_bFreeMode;
    private GodLookParms m_Parms;

    public bool IsFreeMode
    {
        get { return m_bFreeMode; }
    }

    public void ToFreeMode(Vector2 focus, float fHeight)
    {
        m_bFreeMode = true;
        m_focus = focus;
        m_fHeight = fHeight;
        _Clamp();
    }

    public void OutFreeMode()
    {
        m_bFreeMode = false;
    }

    public void SetParms(GodLookParms parms)
    {
        m_Parms = parms;
        _Clamp();
    }

    /// <summary>Moves the focus by a drag (in world units) while in free mode.</summary>
    public void Drag(Vector2 delta)
    {
        if (!m_bFreeMode)
            return;
        m_focus += delta;
        _Clamp();
    }

    /// <summary>A press or release on the board at a screen point.</summary>
    public void Press(bool bPress, Vector2 screenPos)
    {
        if (!m_bFreeMode || OnPressEvent == null)
            return;
        RaycastHit hit = default(RaycastHit);
        Camera cam = Camera.main;
        if (cam != null)
            Physics.Raycast(cam.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y, 0f)), out hit, 1000f, -1);
        OnPressEvent(bPress, hit, screenPos);
    }

    private void _Clamp()
    {
        if (m_Parms == null)
            return;
        m_focus.x = Mathf.Clamp(m_focus.x, m_Parms.m_focusXLimitMin, m_Parms.m_focusXLimitMax);
        m_focus.y = Mathf.Clamp(m_focus.y, m_Parms.m_focusYLimitMin, m_Parms.m_focusYLimitMax);
    }

    void LateUpdate()
    {
        if (!m_bFreeMode)
            return;
        Vector3 target = new Vector3(m_focus.x, m_fHeight, m_focus.y);
        transform.position = target + new Vector3(0f, 20f, -10f);
        transform.rotation = Quaternion.LookRotation(target - transform.position);
    }
}
