/*
 * Loads monster assets before a game mode starts, then runs the caller's callback. For the tower
 * type it collects asset bundle paths for monsters of the next tower floor whose prefabs are not
 * yet loaded. If any are found it shows the loading UI, extracts them and runs the callback from
 * _AssetsExtracted; otherwise it hides the loading UI and runs the callback at once. Only one
 * callback is held, so a second OnEnter before extraction ends replaces the first.
 */
using System.Collections.Generic;

using UnityEngine;

public class GamePlayLoadingManager
{
    #region 成员

    private System.Action m_callBack = null;
    private static GamePlayLoadingManager m_instance;

    #endregion


    #region 方法

    private GamePlayLoadingManager()
    {
    }


    public static GamePlayLoadingManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GamePlayLoadingManager();
        }
        return m_instance;
    }


    /// <summary>
    /// Only GAME_PLAY_LOADING_TYPE.OnlyTower collects anything; any other type reaches the else
    /// branch and calls back immediately.
    /// </summary>
    public void OnEnter(GAME_PLAY_LOADING_TYPE type, System.Action callback)
    {
        m_callBack = callback;
        List<string> matAndMesh = null;
        switch (type)
        {
            case GAME_PLAY_LOADING_TYPE.OnlyTower:
                matAndMesh = CheckTowerSpawns();
                break;
        }

        if (matAndMesh != null && matAndMesh.Count > 0)
        {
            ComponentSingleton<LoadingUI>.Ins.Show();
            string[] needLoads = matAndMesh.ToArray();
            AssetBundleHelper.addAssetListToLog(needLoads);
            AssetBundleHelper.extractLevelAssets(needLoads, _AssetsExtracted);
        }
        else
        {
            this.OnExit();
            if (m_callBack != null)
            {
                m_callBack();
            }
        }
    }
    public void OnExit()
    {
        ComponentSingleton<LoadingUI>.Ins.Hide(true);
    }

    /// <summary>
    /// Checks the floor after the one stored in uiPVEFloor, so a stored 4 checks floor 5. Waves are
    /// scanned from last to first, each bundle path is added once, and monsters with no config are
    /// skipped.
    /// </summary>
    private List<string> CheckTowerSpawns()
    {
        List<string> needLoads = new List<string>();
        int checkFloor = (int)TowerInfo.Instance().LocalTowerInfo.uiPVEFloor + 1;
        if (checkFloor >= 0)
        {
            TowerFloorConfig floorCfg = TowerConfig.Instance().GetFloorConfig(checkFloor);
            MonsterWaveConfig monsterWave = null;
            ActorConfig actorCfg = null;
            MonsterConfig monStarInfo = null;
            if (floorCfg != null && floorCfg.MonsterWaves != null)
            {
                for (int i = floorCfg.MonsterWaves.Length - 1; i >= 0; i--)
                {
                    monsterWave = floorCfg.MonsterWaves[i];
                    if (monsterWave.IsValid())
                    {
                        for (int j = 0; j < monsterWave.arrMonsterID.Length; ++j)
                        {
                            int curID = monsterWave.arrMonsterID[j];
                            monStarInfo = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(curID);

                            if (monStarInfo == null)
                            {
                                continue;
                            }

                            actorCfg = ActorConfigManager.Instance().GetActorConfigFromCSV(monStarInfo.ActorCfgID);
                            string rawPrefabName = AssetBundleHelper.getMonsterPrefabRawName(actorCfg.Prefab);
                            UnityEngine.Object obj = AssetBundleHelper.getAsset(rawPrefabName, E_LOADASSET_TYPE.MONSTER) as UnityEngine.Object;
                            // A prefab that is already loaded skips the rest of this step,
                            // including the summon call below.
                            if (obj != null)
                            {
                                continue;
                            }
                            else
                            {
                                string path = AssetBundleHelper.getMonsterAssetbundlePath(actorCfg.Prefab);
                                if (!needLoads.Contains(path))
                                {
                                    needLoads.Add(path);
                                }
                            }

                            // Passes the monster id and the same list to
                            // SummonMonsterConfigManager, which may add further paths.
                            SummonMonsterConfigManager.Instance().appendPrefab(curID.ToString(), needLoads);
                        }
                    }
                }

            }
        }

        return needLoads;
    }
    #endregion


    #region 回调

    /// <summary>
    /// Extraction callback: hides the loading UI, then runs the stored callback.
    /// </summary>
    private void _AssetsExtracted(object param)
    {
        this.OnExit();
        if (m_callBack != null)
        {
            m_callBack();
        }
    }
    #endregion
}
