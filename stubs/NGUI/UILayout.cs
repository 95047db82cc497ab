// Stand-in for NGUI: UIRoot, UIAnchor, UIStretch (layout settings kept as state; nothing is
// moved or resized).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;

    /// <summary>The virtual screen height that UI units are measured in.</summary>
    public int activeHeight { get { return manualHeight; } }
}

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
}

public class UIStretch : MonoBehaviour
{
    public enum Style
    {
        None,
        Horizontal,
        Vertical,
        Both,
        BasedOnHeight,
        FillKeepingRatio,
        FitInternalKeepingRatio,
    }

    public Camera uiCamera;
    public Style style = Style.None;
    public Vector2 relativeSize = Vector2.one;
}
