using UnityEngine;

/// <summary>The touch input of the phone: one finger pressing, dragging and lifting, as screen
/// points (the Player feeds it; nothing else does).</summary>
public class MUPhoneInput : MonoBehaviour
{
    public bool IsPressed { get; private set; }
    public Vector2 Position { get; private set; }
    public Vector2 Delta { get; private set; }

    public void Touch(bool bPress, Vector2 position)
    {
        Delta = IsPressed && bPress ? position - Position : Vector2.zero;
        IsPressed = bPress;
        Position = position;
    }
}
