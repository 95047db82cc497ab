// Stand-in for NGUI: UICamera (the event source: current touch, camera, hovered and selected
// objects) with SimulateClick/SimulatePress/SimulateDrag, which deliver input the way NGUI's
// UICamera does, by messages sent to the touched GameObject.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 lastPos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject last;
        public GameObject current;
        public GameObject pressed;
        public GameObject dragged;
        public float pressTime;
        public float clickTime;
        public ClickNotification clickNotification = ClickNotification.Always;
        public bool touchBegan = true;
        public bool pressStarted;
        public bool dragStarted;
    }

    static List<UICamera> mList = new List<UICamera>();
    static GameObject mSelected;

    public static UICamera current;
    public static Camera currentCamera;
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -100;
    public static GameObject hoveredObject;
    public static Vector2 lastTouchPosition = Vector2.zero;
    /// <summary>This project's addition: input comes from a gamepad.</summary>
    public static bool useGamepad = false;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    void OnEnable()
    {
        if (!mList.Contains(this)) mList.Add(this);
        if (currentCamera == null) currentCamera = cachedCamera;
    }
    void OnDisable() { mList.Remove(this); }

    /// <summary>The selected object; changing it sends OnSelect(false) to the old one and OnSelect(true) to the new.</summary>
    public static GameObject selectedObject
    {
        get { return mSelected; }
        set
        {
            if (mSelected == value) return;
            GameObject old = mSelected;
            mSelected = value;
            if (old != null) Notify(old, "OnSelect", false);
            if (value != null) Notify(value, "OnSelect", true);
        }
    }

    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy)
        {
            go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// A tap on go as UICamera delivers it: OnHover(true), OnPress(true), selection, OnPress(false),
    /// then OnClick (unless the press handlers turned click notification off). Nothing happens to an
    /// inactive object, one whose collider is off, or a button set disabled (NGUI turns its collider off).
    /// Returns whether the click was delivered.
    /// </summary>
    public static bool SimulateClick(GameObject go)
    {
        MouseOrTouch touch = BeginTouch(go);
        if (touch == null) return false;
        Notify(go, "OnPress", true);
        selectedObject = go;
        currentTouch = touch;
        Notify(go, "OnPress", false);
        currentTouch = touch;
        bool clicked = touch.clickNotification != ClickNotification.None && go.activeInHierarchy;
        if (clicked)
        {
            touch.clickTime = RealTime.time;
            Notify(go, "OnClick", null);
        }
        EndTouch(touch);
        return clicked;
    }

    /// <summary>A press (true) or release (false) on go, without a click.</summary>
    public static bool SimulatePress(GameObject go, bool pressed)
    {
        MouseOrTouch touch = BeginTouch(go);
        if (touch == null) return false;
        Notify(go, "OnPress", pressed);
        EndTouch(touch);
        return true;
    }

    /// <summary>A drag over go by delta (screen pixels) between a press and a release.</summary>
    public static bool SimulateDrag(GameObject go, Vector2 delta)
    {
        MouseOrTouch touch = BeginTouch(go);
        if (touch == null) return false;
        Notify(go, "OnPress", true);
        touch.dragged = go;
        touch.dragStarted = true;
        touch.delta = delta;
        touch.totalDelta = delta;
        currentTouch = touch;
        Notify(go, "OnDrag", delta);
        currentTouch = touch;
        Notify(go, "OnPress", false);
        EndTouch(touch);
        return true;
    }

    /// <summary>
    /// A drag from one object dropped on another: OnPress(true), OnDragStart and OnDrag (by the
    /// distance between the two, in the UI root's pixels) on from; OnHover(true) and OnDragOver on
    /// to; then the release, OnPress(false) and OnDragEnd on from and OnDrop(from) on to. Returns
    /// whether the touch began.
    /// </summary>
    public static bool SimulateDragDrop(GameObject from, GameObject to)
    {
        if (to == null || !to.activeInHierarchy) return false;
        MouseOrTouch touch = BeginTouch(from);
        if (touch == null) return false;
        Notify(from, "OnPress", true);
        Transform root = from.transform.root;
        Vector3 distance = root.InverseTransformPoint(to.transform.position) - root.InverseTransformPoint(from.transform.position);
        touch.delta = touch.totalDelta = new Vector2(distance.x, distance.y);
        touch.dragged = from;
        touch.dragStarted = true;
        currentTouch = touch;
        Notify(from, "OnDragStart", null);
        currentTouch = touch;
        Notify(from, "OnDrag", touch.delta);
        touch.current = to;
        hoveredObject = to;
        currentTouch = touch;
        Notify(to, "OnHover", true);
        currentTouch = touch;
        Notify(to, "OnDragOver", from);
        currentTouch = touch;
        Notify(from, "OnPress", false);
        currentTouch = touch;
        Notify(from, "OnDragEnd", null);
        currentTouch = touch;
        Notify(to, "OnDrop", from);
        EndTouch(touch);
        return true;
    }

    static MouseOrTouch BeginTouch(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return null;
        // A disabled collider, or a button set disabled (NGUI turns its collider off), takes no touch.
        Collider col = NGUITools.Peek<Collider>(go);
        if (col != null && !col.enabled) return null;
        UIButton button = NGUITools.Peek<UIButton>(go);
        if (button != null && !button.touchable) return null;
        current = mList.Count > 0 ? mList[0] : null;
        if (current != null) currentCamera = current.cachedCamera;
        MouseOrTouch touch = new MouseOrTouch();
        touch.current = go;
        touch.pressed = go;
        touch.pressStarted = true;
        touch.pressTime = RealTime.time;
        currentTouch = touch;
        currentTouchID = -1;
        if (hoveredObject != go)
        {
            GameObject old = hoveredObject;
            hoveredObject = go;
            if (old != null) Notify(old, "OnHover", false);
            currentTouch = touch;
            Notify(go, "OnHover", true);
            currentTouch = touch;
        }
        return touch;
    }

    static void EndTouch(MouseOrTouch touch)
    {
        touch.last = touch.current;
        touch.pressed = null;
        touch.dragged = null;
        currentTouch = null;
        currentTouchID = -100;
    }
}
