/// <summary>
/// Whether the game takes a gamepad: off on this platform.
/// </summary>
public class JoystickConfigManager
{
    public static bool ms_JoystickEnabled = false;
}
