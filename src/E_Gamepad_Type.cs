/// <summary>
/// Gamepad types: None is 0, Joystick is 1 and City is 2.
/// </summary>
public enum E_Gamepad_Type
{
    None = 0,
    Joystick = 1,
    City = 2,
}
