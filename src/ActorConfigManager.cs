/*
 * Reads the actor table once, on the first Instance call, and keeps every row in a dictionary
 * keyed by ID. Each row is parsed cell by cell, and blank cells leave the ActorConfig defaults in
 * place. Integer cells use int.Parse and decimal cells use the invariant culture, so malformed
 * text throws during loading. Lookups never touch the file again.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Loads the actor table once and serves its rows by id.
/// </summary>
public class ActorConfigManager
{
    private const string CSV_PATH = "Actor_mobile";

    private static ActorConfigManager ms_Instance;

    public static ActorConfigManager Instance()
    {
        // Lazy creation with no lock; the first caller pays the load cost.
        if (ms_Instance == null)
        {
            ms_Instance = new ActorConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<int, ActorConfig> m_ActorConfigs = new Dictionary<int, ActorConfig>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            ActorConfig cfg = AnalyzeActorConfig(sc);
            // The indexer replaces earlier rows, so for duplicate IDs the last row wins. A row
            // with a blank ID is stored under the default ID.
            m_ActorConfigs[cfg.ID] = cfg;
        }
    }

    private static ActorConfig AnalyzeActorConfig(SingleContent sc)
    {
        ActorConfig cfg = new ActorConfig();
        // Every field is copied only when its cell has text; a cell with spaces still goes to the
        // parser.
        if (!string.IsNullOrEmpty(sc["ID"])) cfg.ID = int.Parse(sc["ID"]);
        if (!string.IsNullOrEmpty(sc["Name"])) cfg.Name = sc["Name"];
        if (!string.IsNullOrEmpty(sc["Prefab"])) cfg.Prefab = sc["Prefab"];
        if (!string.IsNullOrEmpty(sc["IconAtlas"])) cfg.IconAtlas = sc["IconAtlas"];
        if (!string.IsNullOrEmpty(sc["quality"])) cfg.quality = int.Parse(sc["quality"]);
        if (!string.IsNullOrEmpty(sc["ReactableAI"])) cfg.ReactableAI = sc["ReactableAI"];
        // Values are split by CSVHelper, parsed to int and cast to uint unchecked, so -1 becomes
        // 4294967295.
        if (!string.IsNullOrEmpty(sc["SkillSlots"])) cfg.SkillSlots = Array.ConvertAll(CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["SkillSlots"])), v => (uint)v);
        // Using the invariant culture means "1.5" parses the same way on any device locale.
        if (!string.IsNullOrEmpty(sc["Speed"])) cfg.Speed = float.Parse(sc["Speed"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["Radius"])) cfg.Radius = float.Parse(sc["Radius"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["Height"])) cfg.Height = float.Parse(sc["Height"], System.Globalization.CultureInfo.InvariantCulture);
        // Any nonzero integer means true.
        if (!string.IsNullOrEmpty(sc["HaveShadow"])) cfg.HaveShadow = int.Parse(sc["HaveShadow"]) != 0;
        if (!string.IsNullOrEmpty(sc["IdleAnims"])) cfg.IdleAnims = CSVHelper.ConvertToArrayData(sc["IdleAnims"]);
        if (!string.IsNullOrEmpty(sc["CityIdleAnims"])) cfg.CityIdleAnims = CSVHelper.ConvertToArrayData(sc["CityIdleAnims"]);
        if (!string.IsNullOrEmpty(sc["MoveAnim"])) cfg.MoveAnim = sc["MoveAnim"];
        if (!string.IsNullOrEmpty(sc["CityMoveAnim"])) cfg.CityMoveAnim = sc["CityMoveAnim"];
        if (!string.IsNullOrEmpty(sc["MoveEndAnim"])) cfg.MoveEndAnim = sc["MoveEndAnim"];
        if (!string.IsNullOrEmpty(sc["MoveEndSpeed"])) cfg.MoveEndSpeed = float.Parse(sc["MoveEndSpeed"], System.Globalization.CultureInfo.InvariantCulture);
        if (!string.IsNullOrEmpty(sc["FlyIdleAnim"])) cfg.FlyIdleAnim = sc["FlyIdleAnim"];
        if (!string.IsNullOrEmpty(sc["FlyMoveAnim"])) cfg.FlyMoveAnim = sc["FlyMoveAnim"];
        if (!string.IsNullOrEmpty(sc["FlyMoveBeginAnim"])) cfg.FlyMoveBeginAnim = sc["FlyMoveBeginAnim"];
        if (!string.IsNullOrEmpty(sc["FlyMoveEndAnim"])) cfg.FlyMoveEndAnim = sc["FlyMoveEndAnim"];
        if (!string.IsNullOrEmpty(sc["SpawnAnim"])) cfg.SpawnAnim = sc["SpawnAnim"];
        if (!string.IsNullOrEmpty(sc["SpawnEffect"])) cfg.SpawnEffect = sc["SpawnEffect"];
        if (!string.IsNullOrEmpty(sc["SpawnSFX"])) cfg.SpawnSFX = sc["SpawnSFX"];
        return cfg;
    }

    /// <summary>
    /// Returns null for an unknown id.
    /// </summary>
    public ActorConfig GetActorConfig(int iID)
    {
        ActorConfig cfg;
        // Unknown ids leave cfg null.
        m_ActorConfigs.TryGetValue(iID, out cfg);
        return cfg;
    }

    public ActorConfig GetActorConfigFromCSV(int iID)
    {
        // Uses the same in-memory lookup; the CSV is not read again.
        return GetActorConfig(iID);
    }
}
