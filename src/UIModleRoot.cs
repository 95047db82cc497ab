/*
 * Creates, finds and destroys model camera controllers by index. Each controller gets a new child
 * object placed far below the scene and offset along x.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps the off-screen cameras that film 3D models for the menus, one per index; each stands
/// apart from the others so their models never share a view.
/// </summary>
public class UIModleRoot : ComponentSingleton<UIModleRoot>
{
    private const float CAMERA_SPACING = 100f;
    private static readonly Vector3 ROOT_POSITION = new Vector3(0f, -5000f, 0f);

    private Dictionary<int, UIModleCameraController> m_Controllers = new Dictionary<int, UIModleCameraController>();

    public UIModleCameraController GetCameraCtr(int index)
    {
        UIModleCameraController ctrl;
        // A controller whose object was destroyed compares equal to null in Unity, so its stale
        // entry reads as missing.
        if (m_Controllers.TryGetValue(index, out ctrl) && ctrl != null)
        {
            return ctrl;
        }
        return null;
    }

    public UIModleCameraController CreateModlecameraController(int index)
    {
        UIModleCameraController ctrl = GetCameraCtr(index);
        if (ctrl != null)
        {
            return ctrl;
        }
        GameObject go = new GameObject("UIModleCamera_" + index);
        go.transform.parent = transform;
        // The offset comes from how many entries the dictionary already holds: with two present,
        // the new camera sits at (200, -5000, 0).
        go.transform.position = ROOT_POSITION + new Vector3(CAMERA_SPACING * m_Controllers.Count, 0f, 0f);
        ctrl = go.AddComponent<UIModleCameraController>();
        m_Controllers[index] = ctrl;
        return ctrl;
    }

    public void DestroyCemeraCtr(int index)
    {
        UIModleCameraController ctrl = GetCameraCtr(index);
        // The entry is removed even when its object is already gone.
        m_Controllers.Remove(index);
        if (ctrl != null)
        {
            Destroy(ctrl.gameObject);
        }
    }

    public void DestroyAllCameraCtrs()
    {
        foreach (UIModleCameraController ctrl in m_Controllers.Values)
        {
            if (ctrl != null)
            {
                Destroy(ctrl.gameObject);
            }
        }
        // Cleared only after the loop, because a Dictionary cannot change while it is being
        // enumerated.
        m_Controllers.Clear();
    }
}
