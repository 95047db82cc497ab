/*
 * Swaps automatic rotation for drag rotation while the object is pressed.
 */
using UnityEngine;

public class TotalLoginPress : MonoBehaviour
{
    private SpinWithMouse _spinMouse;
    
	private void OnPress (bool isPress)
    {
        TweenRotationPlus _spinTween = null;
        if (_spinMouse == null)
        {
            _spinMouse = GetComponent<SpinWithMouse>();
        }
        if (_spinMouse != null 
            && _spinMouse.target != null 
            && _spinMouse.target.parent != null)
        {
            _spinTween = _spinMouse.target.parent.GetComponent<TweenRotationPlus>();
        }
        // Pressing stops the parent's TweenRotationPlus and enables mouse spinning, and releasing
        // does the reverse; nothing changes if either component is missing.
        if (_spinMouse != null && _spinTween != null)
        {
            _spinTween.enabled = !isPress;
            _spinMouse.enabled = isPress;
        }
    }
}
