// Stands in for the FingerGestures input plug-in: the finger down/up/motion detectors and their
// events. The stand-in has no touch screen, so the detectors raise nothing on their own; Raise
// hands an event to the listeners.
using UnityEngine;

public class FingerEvent
{
    public Vector2 Position;
    public GameObject Selection;
}

public class FingerDownEvent : FingerEvent
{
}

public class FingerUpEvent : FingerEvent
{
}

public class FingerMotionEvent : FingerEvent
{
}

public abstract class FingerEventDetector<T> : MonoBehaviour where T : FingerEvent
{
    public delegate void FingerEventHandler(T eventData);

    public abstract void Raise(T eventData);
}

public class FingerDownDetector : FingerEventDetector<FingerDownEvent>
{
    public event FingerEventHandler OnFingerDown;

    public override void Raise(FingerDownEvent eventData)
    {
        if (OnFingerDown != null) OnFingerDown(eventData);
    }
}

public class FingerUpDetector : FingerEventDetector<FingerUpEvent>
{
    public event FingerEventHandler OnFingerUp;

    public override void Raise(FingerUpEvent eventData)
    {
        if (OnFingerUp != null) OnFingerUp(eventData);
    }
}

public class FingerMotionDetector : FingerEventDetector<FingerMotionEvent>
{
    public event FingerEventHandler OnFingerMove;

    public override void Raise(FingerMotionEvent eventData)
    {
        if (OnFingerMove != null) OnFingerMove(eventData);
    }
}
