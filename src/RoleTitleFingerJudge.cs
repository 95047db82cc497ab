/*
 * Turns a press, drag and release into a left or right swipe. During the press it keeps the
 * horizontal drag step with the largest magnitude, and on release it fires OnSliderEnd if that
 * step exceeds 2 units.
 */
using UnityEngine;
using System;

public class RoleTitleFingerJudge : MonoBehaviour 
{
    public enum Direction
    {
        left,
        right,
    }

    float _deltax;

    public Action<Direction> OnSliderEnd;

    void OnDrag(Vector2 delta)
    {
        // Keeps the single largest step rather than a sum: steps of 1, -5 and 3 leave -5, which
        // fires left on release.
        if (Mathf.Abs(delta.x) > Mathf.Abs(_deltax))
        {
            _deltax = delta.x;
        }
    }

    void OnPress(bool isPress)
    {
        if (isPress)
        {
            _deltax = 0f;
        }
        else
        {
            if (Mathf.Abs(_deltax) > 2f && OnSliderEnd != null)
            {
                OnSliderEnd((_deltax < 0 ? Direction.left : Direction.right));
            }
        }
    } 
}
