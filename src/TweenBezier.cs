using UnityEngine;

/// <summary>
/// Moves its object along a cubic Bezier curve from "from" to "to", bent by the control points
/// v2 and v3 (local positions).
/// </summary>
public class TweenBezier : UITweener
{
    public Vector3 from;
    public Vector3 v2;
    public Vector3 v3;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        float u = 1f - factor;
        transform.localPosition = from * (u * u * u) + v2 * (3f * u * u * factor) + v3 * (3f * u * factor * factor) + to * (factor * factor * factor);
    }
}
