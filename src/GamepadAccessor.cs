/*
 * Holds the transform of the simulated gamepad cursor.
 */
using UnityEngine;

public class GamepadAccessor : UIAccessorBase
{
    public Transform m_simCursor;
}
