using System.Collections.Generic;

/// <summary>
/// The world boss screen's server side in the city: the server's boss list fills WorldBossUI's
/// rows from the world boss table, a row's (or the main screen's) enter button asks to join the
/// boss's fight, and the join's answer keeps the boss for the level the server then sends to.
/// </summary>
public partial class GameStateCity
{
    void HandleOnWorldBossListRst(uint uiToFightBossID, EWorldBossActiveState state, int iEnterCountDown, uint[] arrWorldBoss)
    {
        List<WorldBossLevelData> lstLevelData = new List<WorldBossLevelData>();
        foreach (uint uiBossID in arrWorldBoss)
        {
            WorldBossConfig cfg = TSingleton<WorldBossConfigManager>.Instance(true, false).GetWorldBossConfig((int)uiBossID);
            if (cfg == null)
            {
                continue;
            }
            WorldBossLevelData data = new WorldBossLevelData();
            data.bossId = cfg.ID;
            data.levelId = cfg.LevelID;
            data.bossName = cfg.Name;
            data.needLevel = cfg.LimitLevel;
            // OpenTime is the minute of the day the boss opens; the fight lasts FightLastTime seconds.
            data.startTime = System.TimeSpan.FromMinutes(cfg.OpenTime).ToString(@"hh\:mm");
            data.endTime = System.TimeSpan.FromMinutes(cfg.OpenTime).Add(System.TimeSpan.FromSeconds(cfg.FightLastTime)).ToString(@"hh\:mm");
            data.leftEnterSeconds = iEnterCountDown;
            data.eBattle = E_WorldBossBattle.Closed;
            if (uiBossID == uiToFightBossID && state == EWorldBossActiveState.E_WBAT_Fighting)
            {
                data.eBattle = E_WorldBossBattle.Fighting;
            }
            else if (uiBossID == uiToFightBossID && state == EWorldBossActiveState.E_WBAT_Preparing)
            {
                data.eBattle = E_WorldBossBattle.Preparing;
            }
            lstLevelData.Add(data);
        }
        GUIGlobalEvent.Instance().InitWorldBossData(lstLevelData);
    }

    void HandleOnEnterWorldBossLevelReq(int id)
    {
        CG_Mobile_JoinWorldBossFightReq req = new CG_Mobile_JoinWorldBossFightReq();
        req.worldBossId = id;
        NetworkProxy.SendMsg(req);
    }

    void HandleOnJoinWorldBossFightRst(EJoinWorldBossFightResponseCode eRst, uint uiBossID)
    {
        if (eRst == EJoinWorldBossFightResponseCode.E_JWBFRC_SUCCESS)
        {
            GameInfo.Instance().WorldBossID = (int)uiBossID;
            ComponentSingleton<WorldBossUI>.Ins.Hide(true);
        }
    }
}
