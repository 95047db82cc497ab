/// <summary>
/// Loads wave rows from a CSV into a list once, when the object is constructed, and then answers
/// queries against that list. The constructor creates the list and calls _Init, which parses each
/// row with _Parse. GetWaveCfg finds one row by level and wave. getLevelWaveMonsters walks every
/// row of a level and resolves each monster id through the monster and actor config managers. It
/// then appends the asset bundle paths that are not already loaded to a list the caller supplies.
/// </summary>
public class DevilSquareConfigManager : TSingleton<DevilSquareConfigManager>
{
    private const string CONFIG_PATH = "DevilSquare_mobile";

    /// <summary>
    /// Rows are kept in file order with no index, so every lookup scans the whole list.
    /// </summary>
    System.Collections.Generic.List<DevilSquareWaveConfig> m_List;

    public DevilSquareConfigManager()
    {
        m_List = new System.Collections.Generic.List<DevilSquareWaveConfig>();

        _Init();
    }

    void _Init()
    {
        // Clearing first lets _Init run again without duplicating rows.
        m_List.Clear();

        SingleContent[] asSC = CSVHelper.ReadConfigFromCSV(CONFIG_PATH);

        foreach (var sc in asSC)
        {
            m_List.Add(_Parse(sc));
        }
    }

    DevilSquareWaveConfig _Parse(SingleContent sc)
    {
        DevilSquareWaveConfig wcfg = new DevilSquareWaveConfig();
        // An empty cell leaves the int at 0, while non-numeric text makes int.Parse throw and
        // stops loading.
        if (!string.IsNullOrEmpty(sc["Level"]))
        {
            wcfg.Level = int.Parse(sc["Level"]);
        }
        if (!string.IsNullOrEmpty(sc["Wave"]))
        {
            wcfg.Wave = int.Parse(sc["Wave"]);
        }
        if (!string.IsNullOrEmpty(sc["Time"]))
        {
            wcfg.Time = int.Parse(sc["Time"]);
        }
        // The cell text is split into an array by CSVHelper and then converted to ints, one array
        // per column.
        wcfg.Monsters = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["Monsters"]));
        wcfg.MonsterNums = CSVHelper.ArrayDataConvertToInt(CSVHelper.ConvertToArrayData(sc["MonsterNums"]));

        return wcfg;
    }

    /// <summary>
    /// 获取WaveCfg
    /// </summary>
    public DevilSquareWaveConfig GetWaveCfg(int iLevel, int iWave)
    {
        // This is a linear scan, so the first row matching both level and wave wins and any later
        // duplicate is never returned; with no match the result is null.
        for (int i=0; i<m_List.Count; i++)
        {
            var wcfg = m_List[i];

            if (wcfg.Level == iLevel && wcfg.Wave == iWave)
            {
                return wcfg;
            }
        }

        return null;
    }


    /// <summary>
    /// Adds to prefabList the bundle paths for every monster in every wave of the given level, plus
    /// whatever appendPrefab adds for each monster; the list is extended, not cleared.
    /// </summary>
    public void getLevelWaveMonsters(int level, System.Collections.Generic.List<string> prefabList)
    {
        int size = m_List.Count;
        DevilSquareWaveConfig conifg = null;

        int monsterId = 0;
        MonsterConfig monsterConfig = null;
        ActorConfig actorConfig = null;
        for(int i = 0; i < size; ++i)
        {
            conifg = m_List[i];
            if(conifg.Level == level)
            {
                for(int j = 0; j < conifg.Monsters.Length; ++j)
                {
                    monsterId = conifg.Monsters[j];
                    monsterConfig = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(monsterId);
                    if(monsterConfig == null)
                    {
                        // Monster ids that the monster config manager does not know are skipped
                        // silently.
                        continue;
                    }
                    actorConfig = ActorConfigManager.Instance().GetActorConfigFromCSV(monsterConfig.ActorCfgID);
                    string ccbRawName = AssetBundleHelper.getMonsterPrefabRawName(actorConfig.Prefab);
                    if(AssetBundleHelper.getAsset(ccbRawName, E_LOADASSET_TYPE.MONSTER) != null)
                    {
                        // If the asset is already loaded, this monster is skipped entirely, so
                        // appendPrefab at the bottom of the loop is not called for it either.
                        continue;
                    }
                    string assetName = AssetBundleHelper.getMonsterAssetbundlePath(actorConfig.Prefab);
                    // The Contains check keeps one entry per path when the same monster appears in
                    // several waves.
                    if(!prefabList.Contains(assetName))
                    {
                        prefabList.Add(assetName);
                    }
                    SummonMonsterConfigManager.Instance().appendPrefab(monsterId.ToString(), prefabList, true);
                }
            }
        }
    }
}
