// Stand-in for NGUI's HUDText add-on: HUDText (floating numbers; nothing is shown) and
// UIFollowTarget (keeps its target and runs this project's onLateUpdateEvent every frame).
using UnityEngine;

public class HUDText : MonoBehaviour
{
    /// <summary>Adds a floating entry (a number or text) that would fade after stayDuration.</summary>
    public void Add(object obj, Color c, float stayDuration)
    {
    }
}

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public Camera uiCamera;
    /// <summary>This project's addition: called at the end of every frame's follow step.</summary>
    public System.Action onLateUpdateEvent;

    void LateUpdate()
    {
        if (onLateUpdateEvent != null) onLateUpdateEvent();
    }
}
