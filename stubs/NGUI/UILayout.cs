// Stand-in for NGUI: UIRoot, UIAnchor, UIStretch, written from the game's calls: layout settings
// kept as state; nothing is moved or resized.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    /// <summary>The height of the screen in UI units: nothing is scaled here, so the screen's own.</summary>
    public int activeHeight { get { return Screen.height; } }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        BottomRight,
    }

    public Side side = Side.BottomLeft;
}

public class UIStretch : MonoBehaviour
{
    public enum Style
    {
        None,
        Both,
    }

    public Camera uiCamera;
    public Style style = Style.None;
    public Vector2 relativeSize = Vector2.one;
}
