/*
 * Splits touches on one object into clicks and long presses. A hold longer than 0.3 s raises
 * onPressingEvent with true, and a release or drag after that raises it with false. The click that
 * follows a long press is swallowed instead of reaching onClick. NGUI press, drag and click events
 * set shared flags that a per-press coroutine polls each frame.
 */
using UnityEngine;
using System.Collections;

public class ClickAndPressingButton : MonoBehaviour
{
    public UIEventListener.VoidDelegate onClick;
    public UIEventListener.BoolDelegate onPressingEvent;

    bool pressing;
    bool pressingSuccess;
    bool clickSendBlock;

    void Start()
    {
        UIEventListener self = UIEventListener.Get(gameObject);
        self.onClick += new UIEventListener.VoidDelegate(CPB_OnClick);
        self.onDrag += new UIEventListener.VectorDelegate(CPB_OnDrag);
        self.onPress += new UIEventListener.BoolDelegate(CPB_OnPress);
    }

    void CPB_OnClick(GameObject go)
    {
        // After a long press this takes up the one blocked click and clears the flag.
        if (clickSendBlock == false)
        {
            if (onClick != null)
                onClick(go);
        }
        else
            clickSendBlock = false;
    }

    void CPB_OnDrag(GameObject go, Vector2 delta)
    {
        if (pressing)
        {
            // Dragging ends the hold: the wait coroutine exits on its next frame, and a long press
            // that already started is closed.
            pressing = false;
            if (pressingSuccess)
            {
                //结束
                SendPreingEvent(false);
            }
        }
    }

    IEnumerator PressWait()
    {
        float time = 0;
        while (pressing)
        {
            // Fires on the first frame after the summed time passes 0.3 s; clearing pressing ends
            // the loop, so it fires once per press.
            if (time > 0.3f)
            {
                pressing = false;
                if (!pressingSuccess)
                {
                    //开始
                    SendPreingEvent(true);
                }
            }
            else
                time += Time.deltaTime;
            yield return null;
        }
        yield return null;
    }

    void CPB_OnPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            //开始
            pressing = true;
            clickSendBlock = false;
            StartCoroutine(PressWait());
        }
        if (!isPress)
        {
            //结束
            pressing = false;
            if (pressingSuccess)
            {
                SendPreingEvent(false);       
            }
        }
    }

    void SendPreingEvent(bool pressing)
    {

        if (Logger.ms_bEnabled)
            Logger.Log("SendPreingEvent : " + pressing);
    
        // The parameter hides the field of the same name, so only pressingSuccess and
        // clickSendBlock change here.
        pressingSuccess = pressing;
        if (pressing)
            clickSendBlock = true;
        if (onPressingEvent != null)
        {
            onPressingEvent(gameObject, pressing);
        }
    }
}
