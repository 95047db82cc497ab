using System.Collections.Generic;

/// <summary>
/// Loads the summon table (SummonMonster_mobile: MonsterID, Summons) once: the monsters each
/// monster calls up in battle.
/// </summary>
public class SummonMonsterConfigManager
{
    private const string CSV_PATH = "SummonMonster_mobile";

    private static SummonMonsterConfigManager ms_Instance;

    public static SummonMonsterConfigManager Instance()
    {
        if (ms_Instance == null)
        {
            ms_Instance = new SummonMonsterConfigManager();
            ms_Instance.InitCSVConfig();
        }
        return ms_Instance;
    }

    private Dictionary<string, int[]> m_Summons = new Dictionary<string, int[]>();

    private void InitCSVConfig()
    {
        foreach (SingleContent sc in CSVHelper.ReadConfigFromCSV(CSV_PATH, true))
        {
            m_Summons[sc["MonsterID"]] = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["Summons"]));
        }
    }

    /// <summary>
    /// Adds the asset bundle path of each monster the monster summons to the list, once each.
    /// bSkipLoaded leaves out prefabs that are loaded already.
    /// </summary>
    public void appendPrefab(string strMonsterID, List<string> prefabs, bool bSkipLoaded = false)
    {
        int[] summons;
        if (!m_Summons.TryGetValue(strMonsterID, out summons))
        {
            return;
        }
        foreach (int iSummonID in summons)
        {
            MonsterConfig monsterCfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(iSummonID);
            ActorConfig actorCfg = monsterCfg != null ? ActorConfigManager.Instance().GetActorConfigFromCSV(monsterCfg.ActorCfgID) : null;
            if (actorCfg == null)
            {
                continue;
            }
            if (bSkipLoaded && AssetBundleHelper.getAsset(AssetBundleHelper.getMonsterPrefabRawName(actorCfg.Prefab), E_LOADASSET_TYPE.MONSTER, null) != null)
            {
                continue;
            }
            string strPath = AssetBundleHelper.getMonsterAssetbundlePath(actorCfg.Prefab);
            if (!prefabs.Contains(strPath))
            {
                prefabs.Add(strPath);
            }
        }
    }
}
