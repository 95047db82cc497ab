using UnityEngine;

/// <summary>Tweens the local Euler angles as numbers (so a turn past 180 degrees goes the long
/// way round, unlike TweenRotation).</summary>
public class TweenRotationPlus : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localEulerAngles = from + (to - from) * factor;
    }

    public static TweenRotationPlus Begin(GameObject go, float duration, Vector3 euler)
    {
        TweenRotationPlus comp = UITweener.Begin<TweenRotationPlus>(go, duration);
        comp.from = go.transform.localEulerAngles;
        comp.to = euler;
        if (duration <= 0f)
        {
            comp.Sample(1f, true);
            comp.enabled = false;
        }
        return comp;
    }
}
