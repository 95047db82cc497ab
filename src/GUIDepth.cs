/// <summary>
/// Two fixed depth values: Gamepad at 12 and GUIAlert at 16.
/// </summary>
public enum GUIDepth
{
    Gamepad = 12,
    GUIAlert = 16,
}
