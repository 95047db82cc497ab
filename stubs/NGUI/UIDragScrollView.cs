// Stand-in for NGUI: UIDragScrollView (names the scroll view that drags on this object move;
// the stand-in does no dragging).
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
