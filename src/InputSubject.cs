using UnityEngine;

/// <summary>
/// Owns the scene's input controllers: the phone touch input the city cameras listen to, made
/// once the local player is in the city.
/// </summary>
public class InputSubject
{
    private static InputSubject ms_Instance;

    private MUPhoneInput m_PhoneInput;

    public static InputSubject Instance()
    {
        if (ms_Instance == null)
            ms_Instance = new InputSubject();
        return ms_Instance;
    }

    public MUPhoneInput PhoneInput
    {
        get { return m_PhoneInput; }
    }

    public void CreateInputControllers()
    {
        if (m_PhoneInput != null)
            return;
        GameObject go = new GameObject("InputControllers");
        Object.DontDestroyOnLoad(go);
        m_PhoneInput = go.AddComponent<MUPhoneInput>();
    }
}
