// Stand-in for NGUI: UIEventListener, the delegates of one object that the touch messages
// (OnClick, OnPress, OnDrag, sent by UICamera) reach. Only what the game sets is here.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    /// <summary>The click sound this button asks for (this project's addition; no sound here).</summary>
    public E_SfxType sfxType;

    public VoidDelegate onClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    void OnClick()
    {
        if (onClick != null)
            onClick(gameObject);
    }

    void OnPress(bool pressed)
    {
        if (onPress != null)
            onPress(gameObject, pressed);
    }

    void OnDrag(Vector2 delta)
    {
        if (onDrag != null)
            onDrag(gameObject, delta);
    }

    /// <summary>The object's listener; one is added to an object that has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener found = NGUITools.Peek<UIEventListener>(go);
        return found != null ? found : go.AddComponent<UIEventListener>();
    }
}
