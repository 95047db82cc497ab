using UnityEngine;

/// <summary>
/// The place in a menu where a filmed model shows: a texture plane made on demand that shows a
/// UIModleCameraController's render texture.
/// </summary>
public class UIModleView : MonoBehaviour
{
    public UITexture m_uiTexture { get; private set; }

    public bool IsHasUITex()
    {
        return m_uiTexture != null;
    }

    public void CreateViewPlane(Vector3 pos)
    {
        if (m_uiTexture == null)
        {
            m_uiTexture = NGUITools.AddWidget<UITexture>(gameObject);
            m_uiTexture.name = "ViewPlane";
        }
        m_uiTexture.transform.localPosition = pos;
    }

    /// <summary>
    /// useRTT false shows the plane without the texture (the model is drawn straight to screen).
    /// </summary>
    public void SetRenderTex(RenderTexture tex, int depth, Vector2 size, bool useRTT)
    {
        if (m_uiTexture == null)
        {
            return;
        }
        m_uiTexture.mainTexture = useRTT ? tex : null;
        m_uiTexture.depth = depth;
        m_uiTexture.width = (int)size.x;
        m_uiTexture.height = (int)size.y;
    }
}
