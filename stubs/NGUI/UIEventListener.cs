// Stand-in for NGUI: UIEventListener (per-object event delegates that UICamera's messages reach).
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public object parameter;
    /// <summary>The click sound this button asks for (this project's addition; no sound here).</summary>
    public E_SfxType sfxType;

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public VoidDelegate onSubmit;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;

    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    public void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    public void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    public void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    public void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    public void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }

    /// <summary>The listener of this object, added when it has none.</summary>
    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = NGUITools.Peek<UIEventListener>(go);
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}
