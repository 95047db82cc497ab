/*
 * Turns a mostly vertical drag into a swipe: OnDragStart drops drags wider than they are tall,
 * OnDrag sums y, and OnDragEnd reports a move over 50 units.
 */
using System;
using UnityEngine;

public class RoleUISlider : MonoBehaviour
{
    public Action<bool> callBack;

    protected float mPressTime;
    protected bool state;
    protected float deltaY;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            mPressTime = RealTime.time;
        }
    }

    void OnDragStart()
    {
        state = false;
        deltaY = 0f;

        Vector2 totalDelta = UICamera.currentTouch.totalDelta;

        if (Mathf.Abs(totalDelta.x) > Mathf.Abs(totalDelta.y))
            return;

        deltaY += totalDelta.y;
        state = true;
    }

    void OnDrag(Vector2 delta)
    {
        deltaY += delta.y;
    }
    void OnDragEnd()
    {
        // callBack gets true for a positive sum; e.g. +30 then +25 gives 55 and true.
        if (state && Mathf.Abs(deltaY) > 50f && callBack != null)
        {
            callBack(deltaY > 0);
        }
    }
}
