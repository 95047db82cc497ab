using UnityEngine;

/// <summary>
/// MonoBehaviour singleton: Ins finds the live component or puts a new one on its own persistent
/// GameObject named after the type. A destroyed instance counts as missing and is made again.
/// </summary>
public class ComponentSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T ms_Ins;

    public static T Ins
    {
        get
        {
            if (ms_Ins == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                ms_Ins = go.AddComponent<T>();
            }
            return ms_Ins;
        }
    }
}
