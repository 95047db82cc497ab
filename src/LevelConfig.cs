using UnityEngine;

/// <summary>
/// One row of the level table (Level_mobile), keyed by ID: scene, kind and entry points of a level. Entry holds points "x;y;z" separated by '|'.
/// </summary>
public class LevelConfig
{
    public int ID;
    public string Name;
    public ELevelType Type;
    public string Scene;
    public string BGMusic;
    public string DesignWorks;
    public string Reactable;
    public string GroupAIReactable;
    public string[] ProloadPrefabs;
    public Vector3[] Entry;
    public float[] EntryYaw;
    public int RequestPlayerNum;
    public float Star02;
    public float Star03;
    public int SweepExp;
    public int SweepMoney;
    public bool UnderWater;
}
