using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The named objects of the loaded level scene (camera node, art, switches) that scripts look
/// up by name, and the scene's day and night light settings. The level's root carries it; its
/// children register on Awake. The camera node every level holds is made on first use when the
/// scene has none.
/// </summary>
public class LevelObjectManager : MonoBehaviour
{
    private const string CAMERA_NODE = "TargetFollowCameraNode";

    private static LevelObjectManager ms_Instance;
    private static Dictionary<string, GameObject> ms_Objects = new Dictionary<string, GameObject>();

    public GameObject m_ArtWorks;
    public Color m_DayFogColor = Color.gray;
    public Color m_NightFogColor = Color.black;
    public Object m_DayLightMaps;
    public Object m_NightLightMaps;
    public Object m_DayLightProbes;
    public Object m_NightLightProbes;

    void Awake()
    {
        ms_Instance = this;
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            ms_Objects[child.name] = child.gameObject;
        }
    }

    void OnDestroy()
    {
        if (ms_Instance == this)
        {
            ms_Instance = null;
            ms_Objects.Clear();
        }
    }

    /// <summary>The level's art root; null while no level scene is up.</summary>
    public static GameObject ArtWorks
    {
        get { return ms_Instance != null ? ms_Instance.m_ArtWorks : null; }
    }

    public static GameObject Find(string strName)
    {
        GameObject go;
        if (ms_Objects.TryGetValue(strName, out go) && go != null)
        {
            return go;
        }
        go = GameObject.Find(strName);
        if (go == null && strName == CAMERA_NODE)
        {
            go = new GameObject(CAMERA_NODE);
            go.AddComponent<TargetFollowCamera>();
        }
        if (go != null)
        {
            ms_Objects[strName] = go;
        }
        return go;
    }

    public static void Remove(GameObject go)
    {
        if (go == null)
            return;
        ms_Objects.Remove(go.name);
        Destroy(go);
    }

    public static object GetDayLightMaps() { return ms_Instance != null ? ms_Instance.m_DayLightMaps : null; }
    public static object GetNightLightMaps() { return ms_Instance != null ? ms_Instance.m_NightLightMaps : null; }
    public static object GetDayLightProbes() { return ms_Instance != null ? ms_Instance.m_DayLightProbes : null; }
    public static object GetNightLightProbes() { return ms_Instance != null ? ms_Instance.m_NightLightProbes : null; }
    public static Color GetDayFogColor() { return ms_Instance != null ? ms_Instance.m_DayFogColor : RenderSettings.fogColor; }
    public static Color GetNightFogColor() { return ms_Instance != null ? ms_Instance.m_NightFogColor : RenderSettings.fogColor; }
}
