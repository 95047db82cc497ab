using UnityEngine;

/// <summary>The camera of the role selection scene; DeleteCamera removes it when the scene is left.</summary>
public class LoginCameraCtrl : MonoBehaviour
{
    private static LoginCameraCtrl ms_Instance;

    void Awake()
    {
        ms_Instance = this;
    }

    public static void DeleteCamera()
    {
        if (ms_Instance != null)
        {
            Destroy(ms_Instance.gameObject);
            ms_Instance = null;
        }
    }
}
