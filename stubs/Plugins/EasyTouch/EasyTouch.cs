// Stands in for the EasyTouch input plug-in: the EasyTouch component (its instance and enable
// switch), EasyButton and EasyJoystick. Without a touch screen they raise no gestures.
using UnityEngine;

public class EasyTouch : MonoBehaviour
{
    private static EasyTouch s_Instance;

    /// <summary>The scene's EasyTouch; made on first use when the scene has none.</summary>
    public static EasyTouch instance
    {
        get
        {
            if (s_Instance == null)
            {
                GameObject go = new GameObject("EasyTouch");
                Object.DontDestroyOnLoad(go);
                s_Instance = go.AddComponent<EasyTouch>();
            }
            return s_Instance;
        }
    }

    public bool enable = true;

    private void Awake()
    {
        s_Instance = this;
    }
}

public class EasyButton : MonoBehaviour
{
}

/// <summary>The on-screen joystick; its axis stays at rest until something moves it.</summary>
public class EasyJoystick : MonoBehaviour
{
    public Vector2 JoystickAxis = Vector2.zero;

    /// <summary>Places the joystick for the current screen size; the stand-in has no on-screen placement.</summary>
    public void ReComputePos()
    {
    }

    public void ResetJoystick()
    {
        JoystickAxis = Vector2.zero;
    }
}
