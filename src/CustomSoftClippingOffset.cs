/*
 * Records the panel's offset, taken from GUIHelper plus its local position, for
 * CustomSoftClipping. The value is accepted only once both parts lie within the screen size; until
 * then LateUpdate retries every frame.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class CustomSoftClippingOffset : MonoBehaviour
{
    public float offsetX = 0f;
    public float offsetY = 0f;
    public UIPanel mPanel;
    private bool init = false;
    void Start()
    {
        mPanel = GetComponent<UIPanel>();
        SetOffset();
    }

    void LateUpdate()
    {
        if (!init)
            SetOffset();
    }
    public void SetOffset()
    {
        if (mPanel)
        {
            Vector3 posOffset = GUIHelper.GetOffset(transform) + transform.localPosition;
            if (Mathf.Abs(posOffset.x) < Screen.width && Mathf.Abs(posOffset.y) < Screen.height)
            {
                init = true;
                offsetX = posOffset.x;
                offsetY = posOffset.y;
            }
        }
    }
}
