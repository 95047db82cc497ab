using UnityEngine;

/// <summary>Present in a level scene run on its own (a level test, no server): the local
/// player then fights with its config's skills.</summary>
public class LevelTester : MonoBehaviour
{
    public static LevelTester ms_Instance = null;

    void Awake()
    {
        ms_Instance = this;
    }

    void OnDestroy()
    {
        if (ms_Instance == this)
            ms_Instance = null;
    }
}
