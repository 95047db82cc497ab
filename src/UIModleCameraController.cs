using UnityEngine;

/// <summary>
/// One off-screen camera and the model in front of it, filmed into a render texture that a
/// UIModleView shows in a menu.
/// </summary>
public class UIModleCameraController : MonoBehaviour
{
    private const float MODEL_DISTANCE = 5f;

    private Camera m_Camera;
    private Transform m_ModleRoot;

    public Transform MModleTrans { get; private set; }
    public RenderTexture MRenderTexture { get; private set; }

    public static UIModleCameraController GetUIModleCameraCtr(int index)
    {
        return UIModleRoot.Ins.GetCameraCtr(index);
    }

    public static void DestroyUIModleCamera(int index)
    {
        UIModleRoot.Ins.DestroyCemeraCtr(index);
    }

    public static void DestroyAllUIModleCamera()
    {
        UIModleRoot.Ins.DestroyAllCameraCtrs();
    }

    void Awake()
    {
        m_Camera = gameObject.AddComponent<Camera>();
        m_ModleRoot = new GameObject("ModleRoot").transform;
        m_ModleRoot.parent = transform;
        m_ModleRoot.localPosition = new Vector3(0f, 0f, MODEL_DISTANCE);
    }

    public void CreateRenderTex(int width, int height, int depth)
    {
        MRenderTexture = new RenderTexture(width, height, depth);
        m_Camera.targetTexture = MRenderTexture;
    }

    public void SetCameraBGColor(Color color)
    {
        m_Camera.backgroundColor = color;
    }

    public void SetCameraField(float fieldOfView)
    {
        m_Camera.fieldOfView = fieldOfView;
    }

    /// <summary>
    /// Puts the model before the camera; a model shown before is let go, not destroyed (its owner
    /// destroys it).
    /// </summary>
    public void AttachModle(GameObject modle, Vector3 pos, Vector3 rot, Vector3 scale)
    {
        if (modle == null)
        {
            MModleTrans = null;
            return;
        }
        MModleTrans = modle.transform;
        MModleTrans.parent = m_ModleRoot;
        MModleTrans.localPosition = pos;
        MModleTrans.localEulerAngles = rot;
        MModleTrans.localScale = scale;
    }
}
