// Stand-in for NGUI: UICamera, where touches come from. There is no screen to touch: the Player
// taps, holds and drags objects by name (SimulateClick, SimulatePress, SimulateDragDrop), and the touched objects get the
// messages the game's widgets take (OnPress, OnClick, OnDragStart, OnDrag, OnDragEnd, OnDrop, and
// OnSelect on a change of the selected object), with currentTouch describing the touch meanwhile.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>Whether a release still counts as a click (a drag slot asks for "unless it moved").</summary>
    public enum ClickNotification
    {
        Always,
        BasedOnDelta,
    }

    /// <summary>The touch being delivered: how far it moved and whether its release clicks.</summary>
    public class MouseOrTouch
    {
        public Vector2 totalDelta;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    static GameObject s_selected;
    static GameObject s_held;

    /// <summary>The camera of the UI root (the last UICamera enabled).</summary>
    public static Camera currentCamera;
    /// <summary>The touch whose messages are being sent; null between touches.</summary>
    public static MouseOrTouch currentTouch;
    /// <summary>This project's addition: input comes from a gamepad.</summary>
    public static bool useGamepad;

    void OnEnable()
    {
        currentCamera = GetComponent<Camera>();
    }

    /// <summary>The object that takes typed text; the old one hears OnSelect(false), the new one OnSelect(true).</summary>
    public static GameObject selectedObject
    {
        get { return s_selected; }
        set
        {
            if (s_selected == value)
                return;
            GameObject before = s_selected;
            s_selected = value;
            Send(before, "OnSelect", false);
            Send(value, "OnSelect", true);
        }
    }

    /// <summary>
    /// A tap on go: pressed, selected, released, clicked. An inactive object, one whose collider
    /// is off or a button turned off (NGUI takes its collider away) takes no touch: false.
    /// </summary>
    public static bool SimulateClick(GameObject go)
    {
        return SimulatePress(go) && SimulateRelease();
    }

    /// <summary>A finger put down on go and held there until SimulateRelease; false where go takes no touch.</summary>
    public static bool SimulatePress(GameObject go)
    {
        if (!Touchable(go))
            return false;
        s_held = go;
        currentTouch = new MouseOrTouch();
        Send(go, "OnPress", true);
        selectedObject = go;
        currentTouch = null;
        return true;
    }

    /// <summary>The held finger lifted without moving: released and clicked; false where nothing is held.</summary>
    public static bool SimulateRelease()
    {
        GameObject go = s_held;
        s_held = null;
        if (go == null)
            return false;
        currentTouch = new MouseOrTouch();
        Send(go, "OnPress", false);
        Send(go, "OnClick", null);
        currentTouch = null;
        return true;
    }

    /// <summary>
    /// A drag from one object dropped on another: from is pressed, starts a drag and is dragged by
    /// the distance between the two (in the UI root's pixels); then released, its drag ends, and to
    /// gets OnDrop(from). A drag slot's item goes back to its slot on the release, so the drop
    /// finds it there. False where from takes no touch or to is not active.
    /// </summary>
    public static bool SimulateDragDrop(GameObject from, GameObject to)
    {
        if (!Touchable(from) || to == null || !to.activeInHierarchy)
            return false;
        Transform root = from.transform.root;
        Vector3 moved = root.InverseTransformPoint(to.transform.position) - root.InverseTransformPoint(from.transform.position);
        currentTouch = new MouseOrTouch { totalDelta = new Vector2(moved.x, moved.y) };
        Send(from, "OnPress", true);
        Send(from, "OnDragStart", null);
        Send(from, "OnDrag", currentTouch.totalDelta);
        Send(from, "OnPress", false);
        Send(from, "OnDragEnd", null);
        Send(to, "OnDrop", from);
        currentTouch = null;
        return true;
    }

    static bool Touchable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
            return false;
        Collider collider = NGUITools.Peek<Collider>(go);
        UIButton button = NGUITools.Peek<UIButton>(go);
        return (collider == null || collider.enabled) && (button == null || button.touchable);
    }

    static void Send(GameObject go, string message, object arg)
    {
        // A handler may have turned the object off or cleared the touch meanwhile.
        MouseOrTouch touch = currentTouch;
        if (go != null && go.activeInHierarchy)
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        currentTouch = touch;
    }
}
