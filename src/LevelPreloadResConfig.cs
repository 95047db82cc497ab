using System.Collections.Generic;

/// <summary>
/// What a level needs loaded before it starts (PreloadLevel_mobile), keyed by level ID.
/// </summary>
public class LevelPreloadResConfig
{
    public int ID;
    public Dictionary<string, int> Prefabs; // prefab name and how many to load
    public Dictionary<string, int> Reactable; // reactable name and how many to load
}
