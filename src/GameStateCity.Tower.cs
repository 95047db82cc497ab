/// <summary>
/// The tower screen's data: the server's answers to the tower request (the player's own climbing
/// and tower-master state, then who holds which floor) are kept in TowerInfo and handed to the
/// open TowerUI floor by floor.
/// </summary>
public partial class GameStateCity
{
    void HandleOnLocalTowerInfoRes(ref LocalTowerInfo info)
    {
        TowerInfo.Instance().LocalTowerInfo = info;
        if (!ComponentSingleton<TowerUI>.Ins.IsShow)
        {
            return;
        }
        GUIGlobalEvent.Instance().InitTowerLayers();
        // The day's coin is the last floor climbed's base reward; once taken, none until the
        // reward's update time (as the main screen's tower tip reads it).
        TowerFloorConfig last = TowerConfig.Instance().GetFloorConfig((int)info.uiLastPVEFloor);
        bool taken = Helper.EndTimeToTimeSpanSeconds(info.uiPVERewardUpdateTime) > 0;
        GUIGlobalEvent.Instance().RefreshTowerOwnPVEData((int)info.uiPVEFloor, (int)info.uiLastPVEFloor, last != null && !taken ? (int)last.DailyRewardCoinBase : 0, 0);
        GUIGlobalEvent.Instance().RefreshTowerOvenPVPData((int)info.uiPVPOccupyFloor, info.uiPVPOccupantRemainTime, (uint)info.iAvaiableChallengeTimes, (uint)info.uiPVPProtectedTime, 0, 0);
    }

    // Every floor's monsters (TowerUI keeps the floors it has built); the last wave's first
    // monster leads the floor (a floor's empty wave slots are skipped).
    void HandleOnTowerInfoRes(OccupantInfoInTower[] arrOccupantInfo, int result)
    {
        TowerInfo.Instance().UpdateOccupantInfo(arrOccupantInfo);
        if (!ComponentSingleton<TowerUI>.Ins.IsShow || TowerInfo.Instance().LocalTowerInfo == null)
        {
            return;
        }
        for (int floor = 1; floor <= Helper.TOWER_MAX_LAYER; floor++)
        {
            UITowerData data = new UITowerData();
            data.type = E_UI_TOWER_TYPE.Monster;
            data.layer = floor;
            data.name = string.Empty;
            TowerFloorConfig cfg = TowerConfig.Instance().GetFloorConfig(floor);
            MonsterWaveConfig wave = null;
            for (int i = 0; cfg != null && i < cfg.MonsterWaves.Length; i++)
            {
                if (cfg.MonsterWaves[i].IsValid())
                {
                    wave = cfg.MonsterWaves[i];
                }
            }
            if (wave != null)
            {
                data.mainMonsterId = wave.arrMonsterID[0];
                MonsterConfig monster = MonsterConfigManager.Instance().GetMonsterConfigFromCSV(data.mainMonsterId);
                if (monster != null)
                {
                    data.name = monster.Name;
                }
            }
            GUIGlobalEvent.Instance().RefreshTowerDatas(data);
        }
    }

    // The tower screen's back button: the main screen comes back.
    void HandleOnExitTowerMenu()
    {
        GUIHelper.CheckDailyTaskBeforeOpenMainUI(delegate
        {
            ComponentSingleton<TowerUI>.Ins.Hide(true);
        });
    }
    // The start button: the next floor's monsters are loaded, then the server is asked for the
    // climb's next floor (the request carries the floors climbed so far, as the cheat's does).
    void HandleOnTowerStart(int layer)
    {
        GamePlayLoadingManager.Instance().OnEnter(GAME_PLAY_LOADING_TYPE.OnlyTower, delegate
        {
            NetworkProxy.SendReqTowerBattlePVE(TowerInfo.Instance().LocalTowerInfo.uiPVEFloor);
        });
    }

    // The server's floor to fight: its level is entered as an abyss floor's is, and the tower
    // opens again on the way back.
    void HandleOnChallengeTowerRes(int iResult, uint uiFloor, RemotePlayerInfo opponent, float fOpponentEnergy, ulong ulWinnerID)
    {
        TowerFloorConfig cfg = TowerConfig.Instance().GetFloorConfig((int)uiFloor);
        if (iResult != 0 || cfg == null || TowerInfo.Instance().LocalTowerInfo == null)
        {
            return;
        }
        TowerInfo.Instance().LocalTowerInfo.uiPVEBattleFloor = uiFloor;
        GameInfo.Instance().BeforeBattlePage = GUIMenuConfig.E_UINameType.MenuTower;
        NetworkProxy.SendEnterCopyRequest((uint)cfg.LevelID);
    }

    // The reward button: the day's reward of the last floor climbed, times the multiple chosen
    // (the screen marks it taken itself).
    void HandleOnGetTowerPVEReward(int times)
    {
        CGOneButtonGetTowerReward req = new CGOneButtonGetTowerReward();
        req.Multiple = (uint)times;
        NetworkProxy.SendMsg(req);
    }

    // The add-energy button: the server fills the tower energy for crystals; its refusal (energy
    // already full, too few crystals) comes back as the reply's result.
    void HandleOnAddEnergyPoint()
    {
        NetworkProxy.SendMsg(new CGMobileAddFullTowerEnergyReq());
    }
}
