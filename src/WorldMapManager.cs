using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map: chapters (big maps) of levels from the world map table, with what the server
/// says of each level (stars, fights and sweeps today) and of each chapter (stars, boxes taken).
/// It opens the map screen, answers its requests (level dialog, enter, sweep, chapter boxes) and
/// opens the copy team match on the team copy levels.
/// </summary>
public class WorldMapManager
{
    public enum ELevelNandu
    {
        normal,
        harder,
        hardest,
    }

    public enum ELevelType
    {
        NormalLevel,
        TeamLevel,
        DevilSquareLevel,
    }

    private const string LAST_BIG_MAP_KEY = "LastBigWorldMapID";

    private static WorldMapManager m_instance;

    public static WorldMapManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new WorldMapManager();
        }
        return m_instance;
    }

    // A new role starts from a fresh map.
    public static void ClearInstance()
    {
        if (m_instance != null)
        {
            m_instance.Unsubscribe();
            m_instance = null;
        }
    }

    // set by the daily task and routine task jumps: the chapter to open on
    public int dailyTaskBigID;
    public bool isRoutineTaskMark;
    public bool playWorldMapUIOpenAnim = true;
    // run just before the map screen shows
    public Action OnBeforeShowUIAction;

    // world map id -> server state of that level
    private Dictionary<uint, PlayerLevelStruct> m_levelStates = new Dictionary<uint, PlayerLevelStruct>();
    private ushort[] m_awardRecords = new ushort[0];
    private ushort[] m_chapterStars = new ushort[0];
    private int m_lastBigID;
    // sweeps asked and the results come so far
    private int m_sweepTimes;
    private LevelMap m_sweepLevel;
    private List<GCMobileCopySweepRst> m_sweepResults = new List<GCMobileCopySweepRst>();
    // the level whose sweeps a reset was asked for, and the difficulty its dialog shows
    private int m_resetLevelID;
    private ELevelNandu m_dialogNandu;
    // the level the match screen opens on when the world map's team-up button opened it
    private int m_matchLevelID;

    WorldMapManager()
    {
        m_lastBigID = PlayerPrefs.GetInt(LAST_BIG_MAP_KEY, 1);
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnInitLevelInfos += HandleInitLevelInfos;
        ge.OnRefreshCopyLevelRes += HandleRefreshCopyLevelRes;
        ge.OnGetPlayerLevelRewardRes += HandleGetPlayerLevelRewardRes;
        ge.OnGetWorldMapAward += HandleGetWorldMapAward;
        ge.OnRefreshWipeOutData += HandleRefreshWipeOutData;
        ge.OnResetRaidCount += HandleResetRaidCount;
        ge.OnAddCopyLevelRes += HandleAddCopyLevelRes;
        GUIGlobalEventHandler ih = GUIGlobalEventHandler.Instance();
        ih.OnEnterLevelFromWorldMap += HandleEnterLevelFromWorldMap;
        ih.OnWipeOutLevel += HandleWipeOutLevel;
        ih.OnRequesetRaidCount += HandleRequestResetRaidCount;
        ih.OnCloseWorldMapUI += HandleCloseWorldMapUI;
        ih.OnGetWorldMapAward += HandleRequestWorldMapAward;
        ih.OnRequestRefreshCopyFightCount += HandleRequestRefreshCopyFightCount;
        ih.OnAddCopyFightCount += HandleAddCopyFightCount;
        ih.OnSetLastBigWorldMapId += HandleSetLastBigWorldMapID;
        ih.OnRequestOpenLevelDialog += HandleRequestOpenLevelDialog;
        ih.OnRequestWorldMapUnderData += HandleRequestWorldMapUnderData;
        ih.OnEnterTeamMatchMenu += HandleEnterTeamMatchMenu;
    }

    void Unsubscribe()
    {
        GlobalEvent ge = GlobalEvent.Instance();
        ge.OnInitLevelInfos -= HandleInitLevelInfos;
        ge.OnRefreshCopyLevelRes -= HandleRefreshCopyLevelRes;
        ge.OnGetPlayerLevelRewardRes -= HandleGetPlayerLevelRewardRes;
        ge.OnGetWorldMapAward -= HandleGetWorldMapAward;
        ge.OnRefreshWipeOutData -= HandleRefreshWipeOutData;
        ge.OnResetRaidCount -= HandleResetRaidCount;
        ge.OnAddCopyLevelRes -= HandleAddCopyLevelRes;
        GUIGlobalEventHandler ih = GUIGlobalEventHandler.Instance();
        ih.OnEnterLevelFromWorldMap -= HandleEnterLevelFromWorldMap;
        ih.OnWipeOutLevel -= HandleWipeOutLevel;
        ih.OnRequesetRaidCount -= HandleRequestResetRaidCount;
        ih.OnCloseWorldMapUI -= HandleCloseWorldMapUI;
        ih.OnGetWorldMapAward -= HandleRequestWorldMapAward;
        ih.OnAddCopyFightCount -= HandleAddCopyFightCount;
        ih.OnSetLastBigWorldMapId -= HandleSetLastBigWorldMapID;
        ih.OnRequestOpenLevelDialog -= HandleRequestOpenLevelDialog;
        ih.OnRequestWorldMapUnderData -= HandleRequestWorldMapUnderData;
        ih.OnEnterTeamMatchMenu -= HandleEnterTeamMatchMenu;
    }

    // The chapter the map opens on.
    public int CurBigid
    {
        get { return m_lastBigID > 0 ? m_lastBigID : GetCurNewChapter(); }
    }

    #region server state

    // Pack 0 starts the list again.
    void HandleInitLevelInfos(PlayerLevelStruct[] infos, uint packNo)
    {
        if (packNo == 0)
        {
            m_levelStates.Clear();
        }
        StoreStates(infos);
    }

    void StoreStates(PlayerLevelStruct[] infos)
    {
        if (infos == null)
        {
            return;
        }
        foreach (PlayerLevelStruct state in infos)
        {
            if (state != null && state.levelID != 0)
            {
                m_levelStates[state.levelID] = state;
            }
        }
    }

    void HandleRefreshCopyLevelRes(GCCopyLevelStatusRes res)
    {
        StoreStates(res.playerLevelState);
        if (ComponentSingleton<TeamMatchUI>.Ins.IsShow)
        {
            RefreshMatchInfos();
        }
    }

    // Indexed by chapter - 1.
    void HandleGetPlayerLevelRewardRes(ushort[] rewardRecord, ushort[] levelStarNum)
    {
        m_awardRecords = rewardRecord ?? new ushort[0];
        m_chapterStars = levelStarNum ?? new ushort[0];
    }

    #endregion

    #region maps

    LevelMap BuildLevelMap(WorldMapConfig wmc)
    {
        LevelMap map = new LevelMap();
        map.ID = wmc.ID;
        map.wmc = wmc;
        PlayerLevelStruct state;
        if (m_levelStates.TryGetValue((uint)wmc.ID, out state))
        {
            map.SetlevelGetStarNumOrComTowerNum(state.levelGetStarNumOrComTowerNum);
            map.todayFightedCount = state.todayFightedCount;
            map.addFightCount = state.addFightCount;
            map.sweepNumToday = (int)state.sweepNumToday;
            map.sweepResetNum = (int)state.sweepResetNum;
        }
        map.Lock = !IsOpen(wmc);
        return map;
    }

    // Open when its level or power condition is met and the level before it is passed.
    bool IsOpen(WorldMapConfig wmc)
    {
        MyPlayerInfo me = MyPlayerInfo.Instance();
        if (wmc.OpenCondition == E_WorldMap_OpenCondition.RoleLevel && me.Level < wmc.ConditionValue)
        {
            return false;
        }
        if (wmc.OpenCondition == E_WorldMap_OpenCondition.Force && me.Power < wmc.ConditionValue)
        {
            return false;
        }
        if (wmc.PreID > 0)
        {
            PlayerLevelStruct pre;
            return m_levelStates.TryGetValue((uint)wmc.PreID, out pre) && (pre.levelGetStarNumOrComTowerNum & 3) > 0;
        }
        return true;
    }

    List<LevelMap> BuildLevelMaps()
    {
        List<LevelMap> maps = new List<LevelMap>();
        foreach (WorldMapConfig wmc in WorldMapConfigManager.Instance().GetWorldMapConfigs().Values)
        {
            maps.Add(BuildLevelMap(wmc));
        }
        maps.Sort((a, b) => a.ID.CompareTo(b.ID));
        return maps;
    }

    ShowBigMap BuildBigMap(int bigID, List<LevelMap> maps)
    {
        ShowBigMap bigMap = new ShowBigMap();
        bigMap.bigID = bigID;
        foreach (LevelMap map in maps)
        {
            if (map.wmc.BigWorldID != bigID)
            {
                continue;
            }
            bigMap.allStars += 3;
            bigMap.curStars += map.StarCount;
            if (!map.Lock)
            {
                bigMap.isLock = false;
            }
        }
        if (bigID - 1 < m_chapterStars.Length && m_chapterStars[bigID - 1] > bigMap.curStars)
        {
            bigMap.curStars = m_chapterStars[bigID - 1];
        }
        if (bigID - 1 < m_awardRecords.Length)
        {
            bigMap.awardRecord = m_awardRecords[bigID - 1];
        }
        bigMap.SetAwardDatas();
        return bigMap;
    }

    List<int> BigIDs(List<LevelMap> maps)
    {
        List<int> ids = new List<int>();
        foreach (LevelMap map in maps)
        {
            if (!ids.Contains(map.wmc.BigWorldID))
            {
                ids.Add(map.wmc.BigWorldID);
            }
        }
        ids.Sort();
        return ids;
    }

    // The newest chapter with an open level.
    public int GetCurNewChapter()
    {
        int chapter = 1;
        foreach (LevelMap map in BuildLevelMaps())
        {
            if (!map.Lock && map.wmc.BigWorldID > chapter)
            {
                chapter = map.wmc.BigWorldID;
            }
        }
        return chapter;
    }

    // The map entry of a copy level.
    public LevelMap GetCurNewLevel(int levelID)
    {
        return BuildLevelMaps().Find(x => x.wmc.LevelID == levelID);
    }

    public bool CheckLevelIsOpen(int levelID)
    {
        LevelMap map = BuildLevelMaps().Find(x => x.wmc.LevelID == levelID || x.ID == levelID);
        return map != null && !map.Lock;
    }

    // Team copy levels: those with a daily challenge count for the multi-player copy.
    List<LevelMap> CopyLevels()
    {
        return BuildLevelMaps().FindAll(x => x.wmc.ChallengeNumForMulCopy > 0);
    }

    // The newest open team copy level.
    public LevelMap GetCurCopyLevel()
    {
        LevelMap cur = null;
        foreach (LevelMap map in CopyLevels())
        {
            if (!map.Lock)
            {
                cur = map;
            }
        }
        return cur;
    }

    #endregion

    #region map screen

    public void OnEnter()
    {
        if (OnBeforeShowUIAction != null)
        {
            Action before = OnBeforeShowUIAction;
            OnBeforeShowUIAction = null;
            before();
        }
        ComponentSingleton<WorldMapUI>.Ins.Show();
        List<LevelMap> maps = BuildLevelMaps();
        List<ShowBigMap> bigMaps = new List<ShowBigMap>();
        foreach (int bigID in BigIDs(maps))
        {
            bigMaps.Add(BuildBigMap(bigID, maps));
        }
        GUIGlobalEvent.Instance().CreateBigWorld(bigMaps.ToArray());
        GUIGlobalEvent.Instance().InitLevelMap(maps.ToArray());
        int openBig = dailyTaskBigID > 0 ? dailyTaskBigID : CurBigid;
        dailyTaskBigID = 0;
        GUIGlobalEvent.Instance().OpenLastBigWorld(openBig);
        AssetProperty asset = MyPlayerInfo.Instance().MyAssetProperty;
        if (asset != null)
        {
            GUIGlobalEvent.Instance().RefreshActionPoint((int)asset.ap, AssetProperty.MAX_AP, 0);
        }
    }

    public void OnExit()
    {
        isRoutineTaskMark = false;
        if (ComponentSingleton<WorldMapUI>.Ins.IsShow)
        {
            ComponentSingleton<WorldMapUI>.Ins.Hide(true);
        }
    }

    // Back to the main screen (or the daily task board the map was left for).
    void HandleCloseWorldMapUI()
    {
        GUIHelper.CheckDailyTaskBeforeOpenMainUI(OnExit);
    }

    void HandleSetLastBigWorldMapID(int id, bool save)
    {
        m_lastBigID = id;
        if (save)
        {
            PlayerPrefs.SetInt(LAST_BIG_MAP_KEY, id);
        }
    }

    void HandleRequestWorldMapUnderData(int bigID)
    {
        GUIGlobalEvent.Instance().RefreshBigWorldUnderInfo(BuildBigMap(bigID, BuildLevelMaps()));
    }

    static EMobileCopyDiffcult ToDiffcult(ELevelNandu nandu)
    {
        switch (nandu)
        {
            case ELevelNandu.harder:
                return EMobileCopyDiffcult.ECopyDiffcultHarder;
            case ELevelNandu.hardest:
                return EMobileCopyDiffcult.ECopyDiffcultHardest;
            default:
                return EMobileCopyDiffcult.ECopyDiffcultNormal;
        }
    }

    void HandleRequestOpenLevelDialog(int levelID, ELevelNandu nandu)
    {
        m_dialogNandu = nandu;
        WorldMapConfig wmc = WorldMapConfigManager.Instance().GetWorldMapConfig(levelID);
        if (wmc == null)
        {
            return;
        }
        LevelConfig level = LevelConfigManager.Instance().GetLevelConfig(wmc.LevelID);
        if (level == null)
        {
            return;
        }
        List<SimpleUIItem> awards = new List<SimpleUIItem>();
        if (wmc.DropItems != null)
        {
            foreach (int itemID in wmc.DropItems)
            {
                ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)itemID);
                if (cfg != null)
                {
                    SimpleUIItem item = new SimpleUIItem();
                    item.Cfg = cfg;
                    item.Count = 1;
                    awards.Add(item);
                }
            }
        }
        GUIGlobalEvent.Instance().RefreshLevelDialog(nandu, wmc, wmc.RecommendForce, awards.ToArray(), BuildLevelMap(wmc), level);
    }

    void HandleEnterLevelFromWorldMap(int levelID, ELevelNandu nandu)
    {
        WorldMapConfig wmc = WorldMapConfigManager.Instance().GetWorldMapConfig(levelID);
        if (wmc == null)
        {
            return;
        }
        EMobileCopyDiffcult diffcult = ToDiffcult(nandu);
        GameInfo.Instance().IsSolo = true;
        GameInfo.Instance().m_eLevelDiffcult = diffcult;
        NetworkProxy.SendEnterCopyRequest((uint)wmc.LevelID, true, false, 0, false, false, false, 0, diffcult);
    }

    void HandleRequestWorldMapAward(uint worldMapId, uint awardLevel)
    {
        CGGetWorldMapAwardReq req = new CGGetWorldMapAwardReq();
        req.worldMapId = worldMapId;
        req.rewardLevel = awardLevel;
        NetworkProxy.SendMsg(req, true, false);
    }

    // The chapter's box awardLevel is taken.
    void HandleGetWorldMapAward(uint worldMapId, uint awardLevel, bool result)
    {
        if (!result)
        {
            return;
        }
        int index = (int)worldMapId - 1;
        if (index >= 0)
        {
            if (index >= m_awardRecords.Length)
            {
                Array.Resize(ref m_awardRecords, index + 1);
            }
            m_awardRecords[index] |= (ushort)(1 << (int)awardLevel);
        }
        GUIGlobalEvent.Instance().RefreshBigWorldStarAwards(BuildBigMap((int)worldMapId, BuildLevelMaps()), awardLevel);
    }

    #endregion

    #region sweep

    // Sweeps a level times times; the results are shown together once all have come.
    public void HandleWipeOutLevel(int levelID, int times, ELevelType type, EMobileCopyDiffcult diffcult)
    {
        WorldMapConfig wmc = WorldMapConfigManager.Instance().GetWorldMapConfig(levelID);
        uint copyLevel = type == ELevelType.DevilSquareLevel || wmc == null ? (uint)levelID : (uint)wmc.LevelID;
        m_sweepLevel = wmc != null ? BuildLevelMap(wmc) : null;
        m_sweepTimes = Mathf.Max(1, times);
        m_sweepResults.Clear();
        for (int i = 0; i < m_sweepTimes; i++)
        {
            CGMobileCopySweepReq req = new CGMobileCopySweepReq();
            req.levelTypeID = copyLevel;
            req.copyDiffcult = (int)diffcult;
            NetworkProxy.SendMsg(req, true, false);
        }
    }

    // Each reply's sweeps left give the level's sweeps today.
    void HandleRefreshWipeOutData(GCMobileCopySweepRst msg)
    {
        // Only the sweeps asked here (the blood castle's sweep is answered by the same reply).
        if (m_sweepResults.Count >= m_sweepTimes)
        {
            return;
        }
        PlayerLevelStruct state;
        if (m_sweepLevel != null && m_levelStates.TryGetValue((uint)m_sweepLevel.ID, out state))
        {
            state.sweepNumToday = (byte)(m_sweepLevel.wmc.SweepLimitToday - msg.leftSweepTimes);
        }
        m_sweepResults.Add(msg);
        if (m_sweepResults.Count < m_sweepTimes)
        {
            return;
        }
        List<GCMobileCopySweepRst> results = new List<GCMobileCopySweepRst>(m_sweepResults);
        m_sweepResults.Clear();
        m_sweepTimes = 0;
        LevelMap level = m_sweepLevel != null ? BuildLevelMap(m_sweepLevel.wmc) : null;
        GUIGlobalEvent.Instance().RefreshWipeOutDatas(results, level);
    }

    // The level dialog's reset button: the level's sweeps today start again.
    void HandleRequestResetRaidCount(int levelID)
    {
        m_resetLevelID = levelID;
        CGResetSweepNumReq req = new CGResetSweepNumReq();
        req.worldMapID = (uint)levelID;
        NetworkProxy.SendMsg(req, true, false);
    }

    // Done: the level has all its sweeps again and one reset fewer, and its dialog shows so; else
    // the server's reason.
    void HandleResetRaidCount(GCResetSweepNumRes res)
    {
        if (res.result != (int)ResetSweepNumResCode.ResetSweepNum_SUCCEED)
        {
            Helper.showOpMsg(res.result);
            return;
        }
        PlayerLevelStruct state;
        if (m_levelStates.TryGetValue((uint)m_resetLevelID, out state))
        {
            state.sweepNumToday = 0;
            state.sweepResetNum++;
        }
        HandleRequestOpenLevelDialog(m_resetLevelID, m_dialogNandu);
    }

    #endregion

    #region copy team match

    // show: open the match screen on the team copy levels; otherwise only their state is asked
    // for again.
    public void OpenCopyTeamMatchMenu(bool show, Action onOpen = null)
    {
        NetworkProxy.SendMsg(new CGCopyLevelStatusReq(), true, false);
        if (!show)
        {
            return;
        }
        if (OnBeforeShowUIAction != null)
        {
            Action before = OnBeforeShowUIAction;
            OnBeforeShowUIAction = null;
            before();
        }
        ComponentSingleton<TeamMatchUI>.Ins.Show();
        RefreshMatchInfos();
        if (onOpen != null)
        {
            onOpen();
        }
    }

    // The level dialog's team-up button: the match screen opens on that level.
    void HandleEnterTeamMatchMenu(int levelID)
    {
        m_matchLevelID = levelID;
        OpenCopyTeamMatchMenu(true);
    }

    void RefreshMatchInfos()
    {
        List<WorldMapConfig> levels = new List<WorldMapConfig>();
        List<WorldMapConfig> open = new List<WorldMapConfig>();
        foreach (LevelMap map in CopyLevels())
        {
            levels.Add(map.wmc);
            if (!map.Lock)
            {
                open.Add(map.wmc);
            }
        }
        LevelMap cur = m_matchLevelID != 0 ? CopyLevels().Find(x => x.ID == m_matchLevelID && !x.Lock) : null;
        m_matchLevelID = 0;
        if (cur == null)
        {
            cur = GetCurCopyLevel();
        }
        WorldParConfig waitCfg = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.TEAM_MATCH_TIME);
        MyPlayerInfo me = MyPlayerInfo.Instance();
        GUIGlobalEvent.Instance().RefreshMatchInfos(levels.ToArray(), open.ToArray(), me.Name, me.Level,
            waitCfg != null ? (int)waitCfg.parValue : 20, cur != null ? cur.ID : 0, cur != null ? cur.wmc.Name : string.Empty);
    }

    // The match screen's level (a world map entry): its fights left today and stars, from the
    // states the server last sent (opening the screen asks for them).
    void HandleRequestRefreshCopyFightCount(int copyLevelID)
    {
        WorldMapConfig wmc = WorldMapConfigManager.Instance().GetWorldMapConfig(copyLevelID);
        if (wmc != null)
        {
            LevelMap map = BuildLevelMap(wmc);
            GUIGlobalEvent.Instance().RefreshCopyLevelChallengeCount(map.GetRemainFightCount(), map.StarCount);
        }
    }

    // The match screen's add button: one more fight today on its level.
    void HandleAddCopyFightCount(int copyLevelID)
    {
        CGAddCopyChallnegeNumReq req = new CGAddCopyChallnegeNumReq();
        req.playerCopyLevelIDInLevelList = (ushort)copyLevelID;
        NetworkProxy.SendMsg(req, true, false);
    }

    // Added: the copy states are asked for again, and the match screen shows their fights left.
    void HandleAddCopyLevelRes(bool isSuccess)
    {
        if (isSuccess)
        {
            OpenCopyTeamMatchMenu(false);
        }
    }

    public void CloseBossTeamMatchMenu()
    {
        if (ComponentSingleton<TeamMatchUI>.Ins.IsShow)
        {
            ComponentSingleton<TeamMatchUI>.Ins.Hide(true);
        }
    }

    #endregion
}
