using UnityEngine;

/// <summary>
/// A gamepad on the director (when the joystick setting is on): with the simulated cursor on,
/// the left stick moves the on-screen cursor of the gamepad screen.
/// </summary>
public class GlobalJoystickHandler : MonoBehaviour
{
    private const float CURSOR_SPEED = 600f;
    private const float DEAD_ZONE = 0.2f;

    public static bool EnableSimCursor = false;

    public void SetJoystickSimCursorEnabled(bool bEnabled)
    {
        EnableSimCursor = bEnabled;
    }

    void Update()
    {
        if (!EnableSimCursor)
            return;
        float fX = Input.GetAxis("Horizontal");
        float fY = Input.GetAxis("Vertical");
        if (Mathf.Abs(fX) < DEAD_ZONE && Mathf.Abs(fY) < DEAD_ZONE)
            return;
        GUIGlobalEvent.SimulateCursorMoveDelegate move = GUIGlobalEvent.Instance().OnSimulateCursorMove;
        if (move != null)
            move(fX * CURSOR_SPEED * Time.deltaTime, fY * CURSOR_SPEED * Time.deltaTime);
    }
}
