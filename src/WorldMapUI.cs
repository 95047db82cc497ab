/*
 * Runs the world map screen: a paged strip of big maps, each with level icons, a star bar with
 * three chest rewards, and a level dialog with difficulty toggles, enter and sweep buttons.
 * InitMenuProc subscribes to GUIGlobalEvent, and data arrives through those events. CreateBigWorld
 * adds one page and one BigWorldDataCache per big map, and InitLevelMaps files level data into
 * those caches. Level icons are built only when a page or its neighbour is first activated through
 * CheckIsActiveBigWorld. Star counts and chest states are also saved in PlayerPrefs under role and
 * big map ID, so a rise in stars can be animated on the next visit. DestroyMenuProc resets state
 * and removes every event handler that InitMenuProc subscribed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldMapUI : UILogicBase<WorldMapUI>
{
    /// <summary>
    /// One record per big map, created in AddMap. InitLevelMaps appends level data to refLevelMaps.
    /// isCreate turns true once ActiveBigElment or CreateAllByDataCache has built the page's level
    /// icons, so later activations only show the page again.
    /// </summary>
    private class BigWorldDataCache
    {
        public int bigID;

        public ShowBigMap refShowBigMap;

        public List<LevelMap> refLevelMaps;

        public bool isCreate;
    }

    /// <summary>
    /// The integer codes 0, 1 and 2 kept in underAwardStates and in PlayerPrefs follow this order:
    /// 0 is not claimable, 1 is claimable and 2 is already claimed.
    /// </summary>
    private enum EUnderAwardsState
    {
        Close,
        CanGet,
        HasGet
    }

    /// <summary>
    /// InitGuideButtons stores guide targets in m_guideButtons keyed by these names through
    /// ToString; GetGuideTransform returns a transform only for Wipeout.
    /// </summary>
    public enum E_GuideButtons
    {
        Wipeout,
        Size
    }

    /// <summary>
    /// Sweep count for the single sweep button; OnceRaidOnClick passes the same count of 1.
    /// </summary>
    public const int PerTimes = 1;

    /// <summary>
    /// Sweep count for the multi sweep button; MutilRaidOnClick passes 5, and CheckRaidButtons
    /// enables that button only when at least 5 sweeps remain today.
    /// </summary>
    public const int MutilTimes = 5;

    /// <summary>
    /// Bag item counted for sweeps: HandleRaidEvent compares its total with the sweep count and
    /// auto-buys the shortfall, and raidNeedLabel shows the total.
    /// </summary>
    private const uint _raidItemId = 12013u;

    private const uint _expItemId = 65530u;

    private const uint _goldItemId = 65535u;

    /// <summary>
    /// Holds 10, the same figure RefreshLevelMap compares _index against and that LastLevelID
    /// reaches through slot 9.
    /// </summary>
    public const uint _levelCountPer = 10u;

    /// <summary>
    /// Seconds added to the current time in resetPreload to set the preload deadline that
    /// checkPreloadTimeout tests.
    /// </summary>
    private const int PreloadTimeout = 180;

    /// <summary>
    /// Star cap of a normal level. RefreshLevelMap, RefreshStar and the sweep checks use the
    /// literal 3 for the same cap.
    /// </summary>
    private const int MaxStar = 3;

    /// <summary>
    /// Length of the slide-in tween in HandlePalyAnim, and also how long that coroutine waits
    /// before it requests the star bar data.
    /// </summary>
    private const float openAnimDur = 0.5f;

    /// <summary>
    /// Indexed with curBigMapID - 1, so big map IDs must start at 1 and stay inside the array's
    /// length.
    /// </summary>
    private string[] mapNames = WorldMapConfigManager.Instance().GetMapNames();

    /// <summary>
    /// Page component for each big map ID. AddMap fills it and GetBigMap reads it, and it grows in
    /// step with bigWorldDataCaches.
    /// </summary>
    private Dictionary<int, BigMapElement> m_bigMapDict = new Dictionary<int, BigMapElement>();

    /// <summary>
    /// When true, CheckNearLevelElement returns at once and CheckRaidButtons keeps the small sweep
    /// hint hidden.
    /// </summary>
    public bool hasMission;

    /// <summary>
    /// Highest background load percent seen since the last resetPreload; updatePreloadStatus never
    /// lowers it.
    /// </summary>
    private int m_preloadPercent;

    /// <summary>
    /// Deadline in whole seconds since GameInfo.TIME_START; the preload counts as timed out once
    /// the clock reaches it.
    /// </summary>
    private int m_preloadEdTime;

    public WorldMapAccessor m_accessor;

    private LevelElement m_lastSelectedLevelElement;

    /// <summary>
    /// Every LevelMap passed to RefreshLevelMap, at most one per pair of big map ID and level ID.
    /// </summary>
    private List<LevelMap> m_levelMaps = new List<LevelMap>();

    /// <summary>
    /// Created on the first CreateBigWorld and re-initialised on later ones. Its curIndex is the
    /// 0-based page position, and curIndex + 1 is saved as the last big map when the screen is
    /// destroyed.
    /// </summary>
    private SliderPage m_mapSliderPage;

    /// <summary>
    /// True while the level dialog is open. BackButtonOnClick closes the dialog before it closes
    /// the screen, and the popup animation plays only when this is still false.
    /// </summary>
    private bool levelDialogShow;

    /// <summary>
    /// -1 means no level dialog has been requested; MorePlayerBtnOnClick and QuickEnterBtnOnClick
    /// do nothing in that case.
    /// </summary>
    private int curDialogLevelID = -1;

    private List<BigWorldDataCache> bigWorldDataCaches = new List<BigWorldDataCache>();

    /// <summary>
    /// ID of the big map on screen, parsed from the page transform's name; it starts at 1, as used
    /// by mapNames.
    /// </summary>
    private int curBigMapID;

    /// <summary>
    /// Level marked by MarkMissionLevel as a mission level; CheckRaidButtons keeps the single sweep
    /// disabled for this level.
    /// </summary>
    private int markLevelID;

    /// <summary>
    /// Big map and level last marked for sweeping (non-mission marks). Both are 0 when no mark is
    /// set, and then CheckNearLevelElement does nothing.
    /// </summary>
    private int curMarkWipeoutBigID;

    private int curMarkWipeoutLevelID;

    /// <summary>
    /// Last element GetNearLevelElement returned; its small tip is switched off when the marked
    /// level changes.
    /// </summary>
    private LevelElement lastLevelElement;

    /// <summary>
    /// VIP level needed to gain extra sweep resets, found by RefreshResetRaidVipNoEnoughHint;
    /// ResetRaidBtnOnClick compares the player's VIP level with it.
    /// </summary>
    private int resetRaidVipRequestLv;

    /// <summary>
    /// Level-up hint held back while a sweep is running; OnCloseRaidReward runs it once and clears
    /// it.
    /// </summary>
    private Action onlevelUpAction;
    /// <summary>
    /// Set by HandleRaidEvent before a sweep request. While it is true, HandleOnLevelUpCallBack
    /// defers the hint until the sweep reward window closes.
    /// </summary>
    public bool playWipeOutAnim = false;

    /// <summary>
    /// Page that was activated as the left neighbour; MoveLeftEvent hides it after the slider
    /// moves.
    /// </summary>
    private Transform lastLeftBigWorld;

    private Transform lastRightBigWorld;

    /// <summary>
    /// Resting local position of the current page, saved by HandleInitOriAnimPos as the target of
    /// the slide-in tween.
    /// </summary>
    private Vector3 animEndPos;

    private Transform curMapTrans;

    /// <summary>
    /// Per-chest flags written by MarkCanGetAward, which allocates the arrays for three chests on
    /// first use; the press and click handlers read them by chest index.
    /// </summary>
    private bool[] underCanGets;

    private bool[] underHasGets;

    /// <summary>
    /// Star count used to decide whether a chest's threshold is met. Until the cached slider
    /// animation finishes, this can be the older value saved in PlayerPrefs.
    /// </summary>
    private int tempCurUnderStarCount;

    /// <summary>
    /// Left (x) and right (z) edges of the star bar's fill sprite, read in RefreshUnderData and
    /// used by SetAwardPosition to place chests along the bar.
    /// </summary>
    private float StarSliderX;

    private float StarSliderZ;

    /// <summary>
    /// Slider animation stored by RefreshUnderData when the star count has risen. ShowTopDatasAnim
    /// runs it after the fade-in, and RefreshUnderRewards clears it.
    /// </summary>
    private Action m_CacheAction;

    /// <summary>
    /// Chest widgets, matched by UIVisitor.Index. RefreshUnderData also reads positions 0 to 2 of
    /// this list directly, so all three chests must exist by then.
    /// </summary>
    private List<UIVisitor> m_starRewards = new List<UIVisitor>();

    private float awardDur = 0.05f;

    /// <summary>
    /// Local x position of the reward preview tip for chests 0, 1 and 2.
    /// </summary>
    private float[] awardTipX = new float[]
	{
		90f,
		230f,
		390f
	};

    /// <summary>
    /// Star thresholds of the three chests of the current big map, copied from its name config in
    /// RefreshUnderData.
    /// </summary>
    private int[] tempCurUnderAwardStars = new int[3];

    private Transform[] underStarVFXs = new Transform[3];

    /// <summary>
    /// Current code (0, 1 or 2) of each chest, written by SetAwardStates and saved by
    /// SaveAwardsStates.
    /// </summary>
    private int[] underAwardStates = new int[3];

    /// <summary>
    /// Difficulty of the open dialog, stored by RefreshLevelDialog and read by SetDiff, ShowRaid,
    /// the sweep handlers and QuickEnterBtnOnClick.
    /// </summary>
    private WorldMapManager.ELevelNandu _cacheNandu;

    /// <summary>
    /// Set by CheckWipeoutOpenByLevel; while false, ShowRaid disables both sweep buttons.
    /// </summary>
    private bool markIsShowWipeout = false;

    private List<Transform> m_LDAwarsCache = new List<Transform>();

    private LevelMap dialogLevelCache;

    /// <summary>
    /// Duration of the fade and rotate tweens of the top and bottom panels, and of the coroutine
    /// waits that follow them.
    /// </summary>
    private float dur = 0.4f;

    /// <summary>
    /// 90 degrees about x is the hidden pose of the top and bottom panels: hiding tweens toward it,
    /// and showing tweens back to identity.
    /// </summary>
    private Vector3 titleOriRot = new Vector3(90f, 0f, 0f);

    private GameObject slidergo;

    private UIVisitor mapvisitor;

    /// <summary>
    /// ShowTopDatas sets this true and HideTopDatas sets it false. A show animation whose wait is
    /// overtaken by a hide does not run m_CacheAction.
    /// </summary>
    private bool isShowEnd = true;

    private LevelElement CurSelectedLevel
    {
        get
        {
            return m_lastSelectedLevelElement;
        }
        set
        {
            m_lastSelectedLevelElement = value;
        }
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuBigWorld;
        }
    }

    protected override bool GameCameraMark
    {
        get
        {
            return true;
        }
    }

    /// <summary>
    /// m_accessor must be fetched first, since every later step reads it. The level prototype is
    /// hidden because GetLevelClone copies it and activates each copy.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();
        if (uiCtrlObj != null)
        {
            this.m_accessor = this.uiCtrlObj.GetComponent<WorldMapAccessor>();
        }
        this.m_accessor.m_LevelPrototype.gameObject.SetActive(false);
        // Sets each grid cell to the real screen width so one big map fills one screen;
        // HandleInitOriAnimPos shifts the page by the same width.
        this.InitMapRootGird();
        playWipeOutAnim = false;
        this.CheckWipeoutOpenByLevel();
        // Data for this screen arrives only through these subscriptions; DestroyMenuProc removes
        // each one again with -=.
        GUIGlobalEvent.Instance().OnCreateBigWorld += new GUIGlobalEvent.CreateBigWorldDelegate(this.CreateBigWorld);
        GUIGlobalEvent.Instance().OnInitLevelMap += new GUIGlobalEvent.InitLevelMapDelegate(this.InitLevelMaps);
        GUIGlobalEvent.Instance().OnOpenLevelMap += new GUIGlobalEvent.OpenLevelMapDelegate(this.RefreshLevelMap);
        GUIGlobalEvent.Instance().OnRefreshLevelMapStar += new GUIGlobalEvent.RefreshLevelMapStarDelegate(this.RefreshStar);
        GUIGlobalEvent.Instance().OnRefreshActionPoint += new GUIGlobalEvent.RefreshActionPointDelegate(this.RefreshActionPoint);
        GUIGlobalEvent.Instance().OnMarkMissionLevelmap += new GUIGlobalEvent.MarkMissionLevelMapDelegate(this.MarkMissionLevel);
        GUIGlobalEvent.Instance().OnRefreshBigWorldStarAwards += new GUIGlobalEvent.RefreshBigWorldStarAwardsDelegate(this.RefreshAwardStates);
        GUIGlobalEvent.Instance().OnOpenLastBigWorld += new GUIGlobalEvent.OpenLastBigWorldDelegate(this.OpenLastBigWorld);
        GUIGlobalEvent.Instance().OnRefreshLevelDialog += new GUIGlobalEvent.RefreshLevelDialogDelegate(RefreshLevelDialog);
        GUIGlobalEvent.Instance().OnRefreshWorldMapDialogRaidData += new GUIGlobalEvent.RefreshWorldMapDialogRaidDataDelegate(HandleRefreshLevelRaidDialog);
        GUIGlobalEvent.Instance().OnRefreshBigWorldUnderInfo += new GUIGlobalEvent.RefreshBigWorldUnderInfoDelegate(RefreshUnderData);

        GUIHelper.RegisterHelpButton(m_accessor.m_helpButtonRoot, HelpUI.HelpMenuType.BigMap, 30, -20);
        GUIGlobalEvent.Instance().OnRefreshWipeOutDatas += new GUIGlobalEvent.RefreshWipeOutDatasDelegate(this.WorldMapUI_OnRefreshWipeOutDatas);
        GUIGlobalEvent.Instance().OnShowMapLoadMask += new GUIGlobalEvent.showMapLoadingMaskDelegate(showlMapLoadMask);
        GUIGlobalEvent.Instance().OnMapPreloadComplete += new GUIGlobalEvent.mapPreloadCompleteDelegate(HandleOnMapPreloadComplete);
        GUIGlobalEvent.Instance().OnPlayBigWorldmapOpenAnim += this.HidePlayAnim;
        GUIGlobalEvent.Instance().OnInitBigWorldMapOpenAnimPos += this.HandleInitOriAnimPos;
        GUIGlobalEvent.Instance().OnLevelUpCallBack += this.HandleOnLevelUpCallBack;
        GUIGlobalEvent.Instance().OnRefreshExp += this.RefreshExp;
        GUIGlobalEvent.Instance().OnHandleCloseUIWhenGotoCleanBag += this.CloseUIWhenGotoCleanBag;
        // Every difficulty toggle reports to ToggleClick, which maps its type to a difficulty and
        // asks for the dialog again.
        for (int i = 0; i < this.m_accessor.toggles.Length; i++)
        {
            CommonToggle commonToggle = this.m_accessor.toggles[i];
            if (commonToggle != null)
            {
                commonToggle.callback = new Action<CommonToggle.EType>(this.ToggleClick);
            }
        }
    }

    /// <summary>
    /// A level-up during a sweep is held in onlevelUpAction so its hint appears after the sweep
    /// reward window closes; otherwise the hint shows at once.
    /// </summary>
    private void HandleOnLevelUpCallBack()
    {
        if (this.playWipeOutAnim)
        {
            this.onlevelUpAction = new Action(this.ShowHintOnLevelUp);
            return;
        }
        this.ShowHintOnLevelUp();
    }

    private void ShowHintOnLevelUp()
    {
        // On OK, hides the sweep reward window and closes the world map.
        Helper.showOpMsgWithOK(1012022, delegate
        {
            ComponentSingleton<SweepRewardUI>.Ins.Hide(true);
            GUIGlobalEventHandler.Instance().CloseWorldMapUI();
        });
    }

    private void InitMapRootGird()
    {
        this.m_accessor.m_mapGird.cellWidth = GUIHelper.GetRealScreenSize().x;
    }

    /// <summary>
    /// Resets per-visit fields, saves the current page position as the last big map (flag true),
    /// removes every event handler and hides the load mask through showlMapLoadMask. That call also
    /// cancels preload polling if the mask was visible.
    /// </summary>
    protected override void DestroyMenuProc()
    {
        this.onlevelUpAction = null;
        this.hasMission = false;
        this.markLevelID = 0;
        this.m_bigMapDict.Clear();
        this.m_lastSelectedLevelElement = null;
        this.m_levelMaps.Clear();
        this.m_LDAwarsCache.Clear();
        this.m_starRewards.Clear();
        GUIGlobalEventHandler.Instance().SetLastBigWorldMapID(this.m_mapSliderPage.curIndex + 1, true);
        this.curDialogLevelID = -1;
        this.bigWorldDataCaches.Clear();
        GUIGlobalEvent.Instance().OnCreateBigWorld -= new GUIGlobalEvent.CreateBigWorldDelegate(this.CreateBigWorld);
        GUIGlobalEvent.Instance().OnInitLevelMap -= new GUIGlobalEvent.InitLevelMapDelegate(this.InitLevelMaps);
        GUIGlobalEvent.Instance().OnOpenLevelMap -= new GUIGlobalEvent.OpenLevelMapDelegate(this.RefreshLevelMap);
        GUIGlobalEvent.Instance().OnRefreshLevelMapStar -= new GUIGlobalEvent.RefreshLevelMapStarDelegate(this.RefreshStar);
        GUIGlobalEvent.Instance().OnRefreshActionPoint -= new GUIGlobalEvent.RefreshActionPointDelegate(this.RefreshActionPoint);
        GUIGlobalEvent.Instance().OnMarkMissionLevelmap -= new GUIGlobalEvent.MarkMissionLevelMapDelegate(this.MarkMissionLevel);
        GUIGlobalEvent.Instance().OnRefreshBigWorldStarAwards -= new GUIGlobalEvent.RefreshBigWorldStarAwardsDelegate(this.RefreshAwardStates);
        GUIGlobalEvent.Instance().OnOpenLastBigWorld -= new GUIGlobalEvent.OpenLastBigWorldDelegate(this.OpenLastBigWorld);
        GUIGlobalEvent.Instance().OnRefreshLevelDialog -= new GUIGlobalEvent.RefreshLevelDialogDelegate(RefreshLevelDialog);
        GUIGlobalEvent.Instance().OnRefreshWorldMapDialogRaidData -= new GUIGlobalEvent.RefreshWorldMapDialogRaidDataDelegate(HandleRefreshLevelRaidDialog);
        GUIGlobalEvent.Instance().OnRefreshBigWorldUnderInfo -= new GUIGlobalEvent.RefreshBigWorldUnderInfoDelegate(RefreshUnderData);
        GUIGlobalEvent.Instance().OnRefreshWipeOutDatas -= new GUIGlobalEvent.RefreshWipeOutDatasDelegate(this.WorldMapUI_OnRefreshWipeOutDatas);
        GUIGlobalEvent.Instance().OnShowMapLoadMask -= new GUIGlobalEvent.showMapLoadingMaskDelegate(showlMapLoadMask);
        GUIGlobalEvent.Instance().OnMapPreloadComplete -= new GUIGlobalEvent.mapPreloadCompleteDelegate(HandleOnMapPreloadComplete);
        GUIGlobalEvent.Instance().OnPlayBigWorldmapOpenAnim -= this.HidePlayAnim;
        GUIGlobalEvent.Instance().OnInitBigWorldMapOpenAnimPos -= this.HandleInitOriAnimPos;
        GUIGlobalEvent.Instance().OnLevelUpCallBack -= this.HandleOnLevelUpCallBack;
        GUIGlobalEvent.Instance().OnRefreshExp -= this.RefreshExp;
        GUIGlobalEvent.Instance().OnHandleCloseUIWhenGotoCleanBag -= this.CloseUIWhenGotoCleanBag;
        this.showlMapLoadMask(this.curBigMapID, false, 1, 1);
        this.lastLevelElement = null;
        this.curMarkWipeoutBigID = 0;
        this.curMarkWipeoutLevelID = 0;
        this.levelDialogShow = false;
        base.DestroyMenuProc();
    }

    /// <summary>
    /// Linear search over the caches; returns null if no cache exists for the ID.
    /// </summary>
    private BigWorldDataCache GetBigWorldDataCache(int bigID)
    {
        return this.bigWorldDataCaches.Find((BigWorldDataCache x) => x.bigID == bigID);
    }

    /// <summary>
    /// Returns null with a warning when the big map page does not exist; otherwise the page
    /// resolves the level.
    /// </summary>
    private LevelElement GetLevelElement(int bigID, int levelID)
    {
        BigMapElement bigMap = this.GetBigMap(bigID);
        if (bigMap == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("not found level element", null);
            }
            return null;
        }
        return bigMap.GetLevelElement(levelID);
    }

    /// <summary>
    /// Walks back from a level, skipping the start itself, to find the nearest earlier level with
    /// at least 3 stars whose LevelMap still has sweeps left, and stores it in lastLevelElement. A
    /// missing page, missing level or levelID -1 ends the search with null. Example: starting at
    /// CacheIndex 0 of big map 2, it restarts from the slot 9 level of big map 1, whose first
    /// candidate is slot 8.
    /// </summary>
    private LevelElement GetNearLevelElement(int bigID, int levelID)
    {
        if (levelID == -1)
        {
            return null;
        }
        BigMapElement bigMap = this.GetBigMap(bigID);
        if (bigMap == null)
        {
            return null;
        }
        LevelElement levelElement = bigMap.GetLevelElement(levelID);
        if (levelElement == null)
        {
            return null;
        }
        // Slot index of the previous level on the same page; a negative value means the start was
        // the first level, so the search moves to the previous big map.
        int num = levelElement.CacheIndex - 1;
        if (num < 0)
        {
            return this.GetNearLevelElement(bigID - 1, this.LastLevelID(bigID - 1));
        }
        LevelElement levelElementByIndex2 = bigMap.GetLevelElementByIndex(num);
        if (levelElementByIndex2 != null)
        {
            if (levelElementByIndex2.m_curStarCount >= 3)
            {
                LevelMap levelMap = this.GetLevelMap(bigID, levelElementByIndex2.LevelID);
                if ((levelMap != null) && levelMap.hasWipeoutNums())
                {
                    this.lastLevelElement = levelElementByIndex2;
                    return levelElementByIndex2;
                }
            }
            // The previous level failed the test, so the search continues backward from it.
            return this.GetNearLevelElement(bigID, levelElementByIndex2.LevelID);
        }
        return this.GetNearLevelElement(bigID - 1, this.LastLevelID(bigID - 1));
    }

    /// <summary>
    /// Level in slot 9 of a big map page, used as the restart point when the search crosses into an
    /// earlier big map. Returns -1 when the page or slot is missing, which ends
    /// GetNearLevelElement.
    /// </summary>
    private int LastLevelID(int beforeBigID)
    {
        BigMapElement bigMap = this.GetBigMap(beforeBigID);
        if (bigMap == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogWarning("not found level element", null);
            }
            return -1;
        }
        LevelElement levelElementByIndex = bigMap.GetLevelElementByIndex(9);
        if (levelElementByIndex == null)
        {
            return -1;
        }
        return levelElementByIndex.LevelID;
    }

    /// <summary>
    /// Runs only when a sweep mark is set and no mission is active. It switches off the small tip
    /// on the previously found level, on the marked level and on the nearest earlier sweepable
    /// level. The search is skipped when the marked level itself has 3 stars and sweeps left.
    /// </summary>
    private void CheckNearLevelElement()
    {
        if (this.hasMission || (this.curMarkWipeoutBigID == 0 && this.curMarkWipeoutLevelID == 0))
        {
            return;
        }
        LevelElement levelElement = this.GetLevelElement(this.curMarkWipeoutBigID, this.curMarkWipeoutLevelID);
        if (this.lastLevelElement != null && levelElement != this.lastLevelElement)
        {
            this.lastLevelElement.SetSmallTip(false);
        }
        if (levelElement != null)
        {
            levelElement.SetSmallTip(false);
            // The one-argument GetLevelMap matches the first LevelMap with this level ID, whatever
            // its big map.
            LevelMap levelMap = this.GetLevelMap(levelElement.LevelID);
            if (levelElement.m_curStarCount >= 3 && levelMap != null && levelMap.hasWipeoutNums())
            {
                return;
            }
            LevelElement nearLevelElement = this.GetNearLevelElement(this.curMarkWipeoutBigID, this.curMarkWipeoutLevelID);
            if (nearLevelElement != null)
            {
                nearLevelElement.SetSmallTip(false);
            }
        }
    }

    /// <summary>
    /// Copies the inactive prototype, activates the copy and resets its rotation and scale before
    /// RefreshLevelMap hands it to the page.
    /// </summary>
    private GameObject GetLevelClone()
    {
        Transform transform = UnityEngine.Object.Instantiate(this.m_accessor.m_LevelPrototype) as Transform;
        GameObject gameObject = transform.gameObject;
        gameObject.SetActive(true);
        gameObject.transform.localRotation = Quaternion.identity;
        gameObject.transform.localScale = Vector3.one;
        return gameObject;
    }

    private BigMapElement GetBigMap(int ID)
    {
        BigMapElement result;
        if (this.m_bigMapDict.TryGetValue(ID, out result))
        {
            return result;
        }
        return null;
    }

    /// <summary>
    /// Only stores the selection. ToggleClick reuses its LevelID, and RefreshLevelDialog copies its
    /// icon.
    /// </summary>
    private void HighLightLevelElement(int bigID, int levelID)
    {
        LevelElement levelElement = this.GetLevelElement(bigID, levelID);
        this.CurSelectedLevel = levelElement;
    }

    /// <summary>
    /// Stars only go up. If the element already shows starCount or more, nothing changes; for
    /// example, 1 shown and 3 reported becomes 3 of 3.
    /// </summary>
    private void RefreshStar(int bigID, int levelID, int starCount)
    {
        LevelElement levelElement = this.GetLevelElement(bigID, levelID);
        if (levelElement.m_curStarCount >= starCount)
        {
            return;
        }
        int num = starCount - levelElement.m_curStarCount;
        if (num > 0)
        {
            levelElement.RefreshStarCount(starCount, 3);
        }
    }

    public LevelMap GetLevelMap(int levelID)
    {
        return this.m_levelMaps.Find((LevelMap x) => x.ID == levelID);
    }

    /// <summary>
    /// Matches both the level ID and its big map, so equal level IDs on different big maps stay
    /// apart.
    /// </summary>
    private LevelMap GetLevelMap(int bigID, int levelID)
    {
        return this.m_levelMaps.Find((LevelMap x) => x.ID == levelID && x.wmc.BigWorldID == bigID);
    }

    /// <summary>
    /// Writes "current/max" to both the screen and dialog labels; for example, 35 and 120 give
    /// "35/120".
    /// </summary>
    private void RefreshActionPoint(int curPoint, int maxPoint, int count)
    {
        string text = curPoint.ToString() + "/" + maxPoint.ToString();
        this.m_accessor.m_actionPointLabel.text = text;
        this.m_accessor.m_DL_actionPointLabel.text = text;
    }

    /// <summary>
    /// AddMap ignores IDs already present, so repeated calls only add new pages. The slider then
    /// receives every page in ascending ID order and is created once and re-initialised afterwards.
    /// </summary>
    private void CreateBigWorld(ShowBigMap[] bigMaps)
    {
        if (bigMaps != null)
        {
            foreach (ShowBigMap bigMap in bigMaps)
            {
                this.AddMap(bigMap);
            }
            Transform[] bigMapTransforms = this.GetBigMapTransforms();
            if ((this.m_bigMapDict.Count > 0) && (bigMapTransforms != null))
            {
                if (this.m_mapSliderPage == null)
                {
                    this.m_mapSliderPage = SliderPage.InitSliderPage(this.m_accessor.m_MapTableEx.gameObject, bigMapTransforms, this.m_accessor.m_MapbarTableEX, this.m_accessor.m_MapbarThumb, this.m_accessor.m_mapbarRoot);
                }
                else
                {
                    this.m_mapSliderPage.Init(bigMapTransforms, this.m_accessor.m_MapbarTableEX, this.m_accessor.m_MapbarThumb, this.m_accessor.m_mapbarRoot);
                }
                this.m_mapSliderPage.m_leftArrow = this.m_accessor.m_leftArrow;
                this.m_mapSliderPage.m_rightArrow = this.m_accessor.m_rightArrow;
                this.m_mapSliderPage.arrowsGoActive = true;
                UIEventListener uIEventListener = UIEventListener.Get(this.m_accessor.m_DragCollider);
                // Drags on the shared collider are passed to the slider, which raises MoveLeft,
                // MoveRight and MoveEnd when a page change completes.
                uIEventListener.onDrag = new UIEventListener.VectorDelegate(this.m_mapSliderPage.OnSliderPageDragEvent);
                this.m_mapSliderPage.OnMoveLeft = new SliderPage.MoveEndDelegate(this.MoveLeftEvent);
                this.m_mapSliderPage.OnMoveRight = new SliderPage.MoveEndDelegate(this.MoveRightEvent);
                this.m_mapSliderPage.OnMoveEnd = new SliderPage.MoveEndDelegate(this.MoveEndEvent);
            }
        }
    }

    /// <summary>
    /// CheckMapName updates curBigMapID before CheckIsActiveBigWorld reads it. The old left
    /// neighbour is hidden first, then the current page is shown and the new neighbours one frame
    /// later.
    /// </summary>
    private void MoveLeftEvent()
    {
        this.CheckMapName();
        if (this.lastLeftBigWorld != null)
        {
            GUIHelper.ShowActive(this.lastLeftBigWorld, false);
        }
        this.CheckIsActiveBigWorld(this.curBigMapID);
        GUISFXHelper.PlaySFX(E_SfxType.huaye);
    }

    private void MoveRightEvent()
    {
        this.CheckMapName();
        if (this.lastRightBigWorld != null)
        {
            GUIHelper.ShowActive(this.lastRightBigWorld, false);
        }
        this.CheckIsActiveBigWorld(this.curBigMapID);
        GUISFXHelper.PlaySFX(E_SfxType.huaye);
    }

    private void MoveEndEvent()
    {
    }

    /// <summary>
    /// Shows the page for this ID at once, and shows its nearest existing left and right neighbours
    /// at the end of the frame through coroutines. A side with no neighbour clears its stored
    /// transform so the next move hides nothing on that side.
    /// </summary>
    private void CheckIsActiveBigWorld(int bigworldID)
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("CheckIsActiveBigWorld : " + bigworldID, null);
        }
        BigWorldDataCache bigWorldDataCache = this.GetBigWorldDataCache(bigworldID);
        BigWorldDataCache leftBigDataCache = this.GetLeftBigDataCache(bigworldID);
        BigWorldDataCache rightBigDataCache = this.GetRightBigDataCache(bigworldID);
        if (bigWorldDataCache != null)
        {
            this.ActiveBigElment(bigWorldDataCache);
        }
        if (leftBigDataCache != null)
        {
            base.StartCoroutine(this.LeftBigWorldActive(leftBigDataCache));
        }
        else
        {
            this.lastLeftBigWorld = null;
        }
        if (rightBigDataCache != null)
        {
            base.StartCoroutine(this.RightBigWorldActive(rightBigDataCache));
        }
        else
        {
            this.lastRightBigWorld = null;
        }
    }

    /// <summary>
    /// Waits until the end of the frame, then activates the left neighbour and records it as the
    /// page to hide on the next left move.
    /// </summary>
    private IEnumerator LeftBigWorldActive(BigWorldDataCache leftBigCache)
    {
        yield return new WaitForEndOfFrame();
        this.lastLeftBigWorld = this.ActiveBigElment(leftBigCache);
        yield break;
    }

    private IEnumerator RightBigWorldActive(BigWorldDataCache rightBigCache)
    {
        yield return new WaitForEndOfFrame();
        this.lastRightBigWorld = this.ActiveBigElment(rightBigCache);
        yield break;
    }

    /// <summary>
    /// Shows the page if it is inactive. On its first activation it also sets the background from
    /// the big map's name config and builds every stored level, giving each a 1-based _index from
    /// m_levelCount. Example: three levels become 1, 2 and 3. Returns the page transform, or null
    /// when the cache or page is missing.
    /// </summary>
    private Transform ActiveBigElment(BigWorldDataCache bwdc)
    {
        if (bwdc != null)
        {
            BigMapElement bigMap = this.GetBigMap(bwdc.bigID);
            if (bigMap != null)
            {
                if (!bigMap.gameObject.activeSelf)
                {
                    GUIHelper.ShowActive(bigMap.transform, true);
                }
                if (!bwdc.isCreate)
                {
                    WorldMapNameConfig worldMapNameConfig = WorldMapConfigManager.Instance().GetWorldMapNameConfig(bwdc.bigID);
                    if (worldMapNameConfig != null)
                    {
                        bigMap.RefreshMapBG(worldMapNameConfig.AtlasName, worldMapNameConfig.SpriteName);
                    }
                    if (bwdc.refLevelMaps != null)
                    {
                        for (int i = 0; i < bwdc.refLevelMaps.Count; i++)
                        {
                            BigMapElement bigMap2 = this.GetBigMap(bwdc.refLevelMaps[i].wmc.BigWorldID);
                            if (bigMap2 != null)
                            {
                                bigMap2.m_levelCount++;
                                bwdc.refLevelMaps[i]._index = bigMap2.m_levelCount;
                            }
                            this.RefreshLevelMap(bwdc.refLevelMaps[i]);
                        }
                    }
                    // Icons for this page now exist, so the sweep-mark search can reach levels on
                    // it.
                    this.CheckNearLevelElement();
                }
                bwdc.isCreate = true;
                return bigMap.transform;
            }
        }
        return null;
    }

    /// <summary>
    /// Walks down through IDs until a cache exists or ID 0 is reached. Example: from 3, with no
    /// cache for 2 but one for 1, it returns the cache for 1; from 1 it returns null.
    /// </summary>
    private BigWorldDataCache GetLeftBigDataCache(int curbigId)
    {
        int num = curbigId - 1;
        BigWorldDataCache bigWorldDataCache = this.GetBigWorldDataCache(num);
        if (num > 0)
        {
            if (bigWorldDataCache != null)
            {
                return bigWorldDataCache;
            }
            return this.GetLeftBigDataCache(num);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Walks up through IDs while the next ID does not exceed the number of caches. Example: with 5
    /// caches, from 5 the next ID is 6, so the result is null.
    /// </summary>
    private BigWorldDataCache GetRightBigDataCache(int curbigId)
    {
        int num = curbigId + 1;
        BigWorldDataCache bigWorldDataCache = this.GetBigWorldDataCache(num);
        if (num <= this.bigWorldDataCaches.Count)
        {
            if (bigWorldDataCache != null)
            {
                return bigWorldDataCache;
            }
            return this.GetRightBigDataCache(num);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// id is the 1-based page position; out-of-range IDs are ignored. The page transform's name is
    /// parsed as the big map ID, so a name that is not a number makes int.Parse throw.
    /// </summary>
    private void OpenLastBigWorld(int id)
    {
        if (this.m_mapSliderPage == null || this.m_mapSliderPage.m_members == null)
        {
            return;
        }
        if (id - 1 < 0 || id - 1 >= this.m_mapSliderPage.m_members.Length)
        {
            return;
        }
        this.curMapTrans = this.m_mapSliderPage.m_members[id - 1];
        this.curBigMapID = int.Parse(this.curMapTrans.name);
        this.ShowLastBigMapName();
        this.CheckIsActiveBigWorld(this.curBigMapID);
        this.m_mapSliderPage.SetCurIndex(id - 1);
    }

    /// <summary>
    /// Puts the bottom and top panels in their hidden pose (alpha 0, rotated 90 about x) so a later
    /// ShowTopDatas animates them in. Star bar data is requested here only when the open animation
    /// will not run; otherwise HandlePalyAnim requests it after the slide.
    /// </summary>
    private void ShowLastBigMapName()
    {
        this.m_accessor.under.GetComponent<UIPanel>().alpha = 0f;
        this.m_accessor.under.transform.localEulerAngles = this.titleOriRot;

        if (this.m_accessor.tops != null)
        {
            for (int i = 0; i < this.m_accessor.tops.Length; i++)
            {
                this.m_accessor.tops[i].GetComponent<UIPanel>().alpha = 0f;
                this.m_accessor.tops[i].transform.localEulerAngles = this.titleOriRot;
            }
        }

        this.m_accessor.m_mapName.text = this.mapNames[this.curBigMapID - 1];
        if (!MyPlayerInfo.Instance().GetUIAnimationIsOpen() || !WorldMapManager.Instance().playWorldMapUIOpenAnim)
        {
            GUIGlobalEventHandler.Instance().RequestWorldMapUnderData(this.curBigMapID);
        }
    }

    /// <summary>
    /// Starts the open animation coroutine; action runs after the slide, or at once if no page is
    /// current.
    /// </summary>
    private void HidePlayAnim(Action action)
    {
        base.StartCoroutine(this.HandlePalyAnim(action));
        return;
    }

    /// <summary>
    /// Saves the page's resting position, then moves the page left by one screen width so
    /// HandlePalyAnim can slide it back. Example: resting x 0 with width 1280 starts at -1280.
    /// curMapTrans must already be set by OpenLastBigWorld.
    /// </summary>
    void HandleInitOriAnimPos()
    {
        if (curMapTrans != null)
        {
            this.animEndPos = this.curMapTrans.localPosition;
            Vector3 pos = this.animEndPos;
            pos.x -= GUIHelper.GetRealScreenSize().x;
            this.curMapTrans.localPosition = pos;
        }
        return;
    }

    /// <summary>
    /// Tweens the current page to its resting position, waits for the tween and then requests the
    /// star bar data. After that it runs the caller's action, waits one frame and reports this menu
    /// as opened.
    /// </summary>
    private IEnumerator HandlePalyAnim(Action action)
    {
        if (this.curMapTrans != null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("HandlePalyAnim ********** WorldMap : animEndPos " + this.animEndPos, null);
            }

            var tp =  TweenPosition.Begin(this.curMapTrans.gameObject, openAnimDur, this.animEndPos);
            tp.animationCurve = this.m_accessor.m_openAnimCurve;

            yield return new WaitForSeconds(openAnimDur);

            GUIGlobalEventHandler.Instance().RequestWorldMapUnderData(this.curBigMapID);
        }
        if (action != null)
        {
            action();
        }
        yield return null;
        GUIGlobalEventHandler.Instance().RevieceOpenMenuEnum(MyMenuType);
        yield break;
    }

    /// <summary>
    /// Adds a page, its cache and its dictionary entry together so the three stay in step; an ID
    /// already present is ignored.
    /// </summary>
    private void AddMap(ShowBigMap bigMap)
    {
        if (!this.m_bigMapDict.ContainsKey(bigMap.bigID))
        {
            Transform transform = this.m_accessor.m_MapTableEx.Add(string.Empty, true, false);
            BigMapElement component = transform.GetComponent<BigMapElement>();
            component.MapID = bigMap.bigID;
            BigWorldDataCache bigWorldDataCache = new BigWorldDataCache();
            bigWorldDataCache.bigID = bigMap.bigID;
            bigWorldDataCache.refShowBigMap = bigMap;
            this.bigWorldDataCaches.Add(bigWorldDataCache);
            this.m_bigMapDict[bigMap.bigID] = component;
        }
    }

    private void GetAwardEvent(int bigID, int index)
    {
        GUIGlobalEventHandler.Instance().GetWorldMapAward((uint)bigID, (uint)index);
    }

    /// <summary>
    /// Sorts the entries by ID in descending order, then fills the array from its end, which gives
    /// ascending order. Example: keys 3, 1, 2 sort to 3, 2, 1 and land in slots 2, 1, 0.
    /// </summary>
    private Transform[] GetBigMapTransforms()
    {
        if (this.m_bigMapDict.Count > 0)
        {
            Transform[] array = new Transform[this.m_bigMapDict.Count];
            List<KeyValuePair<int, BigMapElement>> list = new List<KeyValuePair<int, BigMapElement>>();
            foreach (KeyValuePair<int, BigMapElement> current in this.m_bigMapDict)
            {
                list.Add(current);
            }
            list.Sort((KeyValuePair<int, BigMapElement> s1, KeyValuePair<int, BigMapElement> s2) => s2.Key.CompareTo(s1.Key));
            int num = this.m_bigMapDict.Count;
            foreach (KeyValuePair<int, BigMapElement> current2 in list)
            {
                num--;
                array[num] = this.GetBigMap(current2.Key).transform;
            }
            return array;
        }
        return null;
    }

    /// <summary>
    /// If the current page's name parses as an int, it becomes curBigMapID, the page position is
    /// saved (flag false) and the title changes. A name that does not parse changes nothing.
    /// </summary>
    private void CheckMapName()
    {
        int id;
        if (int.TryParse(this.m_mapSliderPage.m_members[this.m_mapSliderPage.curIndex].name, out id))
        {
            this.curBigMapID = id;
            GUIGlobalEventHandler.Instance().SetLastBigWorldMapID(this.m_mapSliderPage.curIndex + 1, false);
            this.ChangeName();
        }
    }

    /// <summary>
    /// Fades the title panels out first. When the fade ends, the name is replaced and the star bar
    /// data requested; RefreshUnderData then fades the panels back in.
    /// </summary>
    private void ChangeName()
    {
        this.HideTopDatas(() =>
        {
            this.m_accessor.m_mapName.text = this.mapNames[this.curBigMapID - 1];
            GUIGlobalEventHandler.Instance().RequestWorldMapUnderData(this.curBigMapID);
        }, true);
    }

    /// <summary>
    /// Files each level under its big map's cache and builds nothing yet. Levels whose big map has
    /// no cache are dropped, so CreateBigWorld must run first.
    /// </summary>
    private void InitLevelMaps(LevelMap[] _levelMaps)
    {
        if (_levelMaps.Length > 0)
        {
            for (int i = 0; i < _levelMaps.Length; i++)
            {
                BigWorldDataCache bigWorldDataCache = this.GetBigWorldDataCache(_levelMaps[i].wmc.BigWorldID);
                if (bigWorldDataCache != null)
                {
                    if (bigWorldDataCache.refLevelMaps == null)
                    {
                        bigWorldDataCache.refLevelMaps = new List<LevelMap>();
                    }
                    bigWorldDataCache.refLevelMaps.Add(_levelMaps[i]);
                }
            }
        }
    }

    /// <summary>
    /// Builds every stored level of one big map the same way ActiveBigElment does, but without the
    /// background or activation step; a built or empty cache is skipped.
    /// </summary>
    private void CreateAllByDataCache(BigWorldDataCache bwdc)
    {
        if (bwdc.refLevelMaps == null || bwdc.isCreate)
        {
            return;
        }
        List<LevelMap> refLevelMaps = bwdc.refLevelMaps;
        for (int i = 0; i < refLevelMaps.Count; i++)
        {
            BigMapElement bigMap = this.GetBigMap(bwdc.bigID);
            if (bigMap != null)
            {
                bigMap.m_levelCount++;
                refLevelMaps[i]._index = bigMap.m_levelCount;
            }
            this.RefreshLevelMap(refLevelMaps[i]);
        }
        bwdc.isCreate = true;
    }

    /// <summary>
    /// Registers the LevelMap if its pair of big map and level ID is new, and creates and wires the
    /// icon if it does not exist. It then sets stars and the lock look. Star counts below 0 are
    /// skipped, counts above 5 become 5 of 5, and others show out of 3: 7 shows 5/5, 2 shows 2/3.
    /// </summary>
    private void RefreshLevelMap(LevelMap _levelMap)
    {
        LevelMap levelMap = this.GetLevelMap(_levelMap.wmc.BigWorldID, _levelMap.ID);
        if (levelMap == null)
        {
            this.m_levelMaps.Add(_levelMap);
        }
        LevelElement levelElement = this.GetLevelElement(_levelMap.wmc.BigWorldID, _levelMap.ID);
        if (levelElement == null)
        {
            // GetBigMap is not null-checked here, so the big map page must already exist.
            levelElement = this.GetBigMap(_levelMap.wmc.BigWorldID).AddLevelElement(_levelMap.ID, this.GetLevelClone().GetComponent<LevelElement>(), _levelMap.wmc.IconPosition);
            GUIHelper.RegistButtonEvent(levelElement.gameObject, new UIEventListener.VoidDelegate(this.OnClickLevelBtn), false);
        }
        int num = _levelMap.StarCount;
        int totalStarCount = 3;
        if (num >= 0)
        {
            if (num > 5)
            {
                num = 5;
                totalStarCount = 5;
            }
            levelElement.RefreshStarCount(num, totalStarCount);
        }
        bool flag = true;
        // PlayerPrefs key built from role ID followed by big map ID. Its stored value is compared
        // with each level's _index below.
        string key = MyPlayerInfo.Instance().RoleID.ToString() + _levelMap.wmc.BigWorldID.ToString();

        // For the first 10 levels, a stored value below the level's _index forces the locked look.
        // Example: stored 4 locks index 5 and leaves index 3 to LevelMap.Lock. Without the key,
        // LevelMap.Lock decides.
        if (PlayerPrefs.HasKey(key) && _levelMap._index <= 10L)
        {
            if (PlayerPrefs.GetInt(key) < _levelMap._index)
            {
                flag = true;
            }
            else
            {
                flag = _levelMap.Lock;
            }
        }
        else
        {
            flag = _levelMap.Lock;
        }
        string iconName = flag ? _levelMap.wmc.LockIconName : _levelMap.wmc.IconName;
        levelElement.RefreshInfo(_levelMap.ID, _levelMap.wmc.Name, _levelMap.wmc.IconAtlas, iconName, _levelMap.wmc.OpenIconPos, GUIHelper.MakeColor((int)_levelMap.wmc.OpenColor.x, (int)_levelMap.wmc.OpenColor.y, (int)_levelMap.wmc.OpenColor.z), flag, _levelMap.wmc.flagID);
        // The first argument is true only for the level at index 10.
        levelElement.ShowLevel_Lv(_levelMap._index == 10L, _levelMap.wmc.Level_Lv, _levelMap.wmc.BigWorldID, flag);
        // The last argument uses the real LevelMap.Lock, not the possibly forced look in flag.
        levelElement.SetIndex(_levelMap._index, _levelMap.wmc.BigWorldID, _levelMap.ID, flag, _levelMap.wmc, !_levelMap.Lock);
        UIEventListener component2 = levelElement.GetComponent<UIEventListener>();
        if (component2 != null)
        {
            if (_levelMap.Lock)
            {
                component2.sfxType = E_SfxType.guanqia_suoding;
            }
            else
            {
                component2.sfxType = E_SfxType.guanqia_xuanzhong;
            }
        }
    }

    /// <summary>
    /// Sets up the path lines of a big map up to levelIndex; an unknown big map is ignored.
    /// </summary>
    public void InitLine(int bigworldId, int levelIndex)
    {
        BigMapElement bigMap = this.GetBigMap(bigworldId);
        if (bigMap != null)
        {
            bigMap.InitLines(levelIndex);
        }
    }

    /// <summary>
    /// Plays the new path line, then opens the level's icon when the line finishes; the element for
    /// levelID must exist on that page.
    /// </summary>
    public void PlayOpenLine(int bigworldID, int levelIndex, int levelID)
    {
        BigMapElement bigworld = this.GetBigMap(bigworldID);
        if (bigworld != null)
        {
            bigworld.OpenNewLine(levelIndex, delegate
            {
                bigworld.GetLevelElement(levelID).OpenLevelIcon();
            });
        }
    }

    /// <summary>
    /// A mission mark records markLevelID. A non-mission mark becomes the sweep marker and re-runs
    /// the nearest-level search, which clears small tips.
    /// </summary>
    private void MarkMissionLevel(int bigId, int levelId, bool mark, bool isMission)
    {
        if (mark && isMission)
        {
            this.markLevelID = levelId;
        }
        LevelElement levelElement = this.GetLevelElement(bigId, levelId);
        if (levelElement != null)
        {
            levelElement.MarkMission(mark, isMission);
            levelElement.SetSmallTip(false);
            if (!isMission)
            {
                this.curMarkWipeoutBigID = bigId;
                this.curMarkWipeoutLevelID = levelId;
                this.CheckNearLevelElement();
            }
        }
    }

    /// <summary>
    /// Clicking an icon always opens the normal difficulty and saves the level's star count under
    /// "CurrentStageStars".
    /// </summary>
    private void OnClickLevelBtn(GameObject go)
    {
        LevelElement component = go.GetComponent<LevelElement>();
        if (component != null)
        {
            this.HandleClickLevelBtn(component.LevelID, WorldMapManager.ELevelNandu.normal);
            PlayerPrefs.SetInt("CurrentStageStars", component.m_curStarCount);
        }
    }

    /// <summary>
    /// Finds the big map through the first LevelMap with this ID. Unknown or locked levels are
    /// ignored. Otherwise the level is selected and the dialog requested; its contents arrive later
    /// through RefreshLevelDialog.
    /// </summary>
    public void HandleClickLevelBtn(int levelID, WorldMapManager.ELevelNandu nandu)
    {
        int bigWordIDByLevelID = this.GetBigWordIDByLevelID(levelID);
        LevelMap levelMap = this.GetLevelMap(bigWordIDByLevelID, levelID);
        if (levelMap == null || levelMap.Lock)
        {
            return;
        }
        this.HighLightLevelElement(bigWordIDByLevelID, levelID);
        this.curDialogLevelID = levelID;
        GUIGlobalEventHandler.Instance().RequestOpenLevelDialog(levelID, nandu);
    }

    /// <summary>
    /// Needs a selected level. type000, type111 and type222 map to normal, harder and hardest, and
    /// any other type falls back to normal.
    /// </summary>
    private void ToggleClick(CommonToggle.EType type)
    {
        if (this.CurSelectedLevel == null)
        {
            return;
        }
        WorldMapManager.ELevelNandu nandu = WorldMapManager.ELevelNandu.normal;
        if (type == CommonToggle.EType.type000)
        {
            nandu = WorldMapManager.ELevelNandu.normal;
        }
        else if (type == CommonToggle.EType.type111)
        {
            nandu = WorldMapManager.ELevelNandu.harder;
        }
        else if (type == CommonToggle.EType.type222)
        {
            nandu = WorldMapManager.ELevelNandu.hardest;
        }
        this.HandleClickLevelBtn(this.CurSelectedLevel.LevelID, nandu);
    }

    /// <summary>
    /// Goes through the one-argument GetLevelMap, so the level must already be registered or this
    /// throws.
    /// </summary>
    private int GetBigWordIDByLevelID(int levelId)
    {
        return this.GetLevelMap(levelId).wmc.BigWorldID;
    }

    /// <summary>
    /// Creates the chest widget for id on first use. A count of 0 shows as "x1" and 3 as "x3";
    /// SetAwardPosition later writes over the same label with the star threshold.
    /// </summary>
    private void SetStarReward(int id, UIItem award)
    {
        UIVisitor starReward = this.GetStarReward(id);
        if (starReward == null)
        {
            Transform transform = this.m_accessor.m_starRewardEX.Add(string.Empty, false, false);
            starReward = transform.GetComponent<UIVisitor>();
            starReward.indexStr = "starAward_";
            starReward.Index = id;
            this.m_starRewards.Add(starReward);
        }
        this.m_accessor.m_starRewardEX.repositionNow = true;
        string text = (award.Count == 0) ? "1" : award.Count.ToString();
        starReward.labels[0].text = "x" + text;
    }

    /// <summary>
    /// Pressing a chest that is neither claimable nor claimed, while stars are still below its
    /// threshold, previews its four rewards. Example: 12 stars with a threshold of 15 shows the
    /// tip. Releasing fades the tip out.
    /// </summary>
    private void AwardBtnPress(GameObject go, bool state)
    {
        if (state)
        {
            WorldMapNameConfig worldMapNameConfig = WorldMapConfigManager.Instance().GetWorldMapNameConfig(this.curBigMapID);
            UIVisitor component = go.GetComponent<UIVisitor>();
            if (component)
            {
                int index = component.Index;
                if (this.underCanGets[index] || this.underHasGets[index])
                {
                    return;
                }
                if (this.tempCurUnderStarCount < this.tempCurUnderAwardStars[index])
                {
                    // Removes earlier preview rows and keeps the first child of the grid.
                    this.DeleteChildren(this.m_accessor.m_rewardItemEx.transform, 1);
                    UIItem[] awardInfo = this.GetAwardInfo(index, worldMapNameConfig);
                    for (int i = 0; i < awardInfo.Length; i++)
                    {
                        Transform transform = this.m_accessor.m_rewardItemEx.Add(string.Empty, false, false);
                        UIVisitor component2 = transform.GetComponent<UIVisitor>();
                        if (awardInfo[i].Cfg != null)
                        {
                            GUIHelper.FormatEquipView(component2.sprites[0], awardInfo[i].Cfg, component2.sprites[1], true);
                            component2.labels[0].text = awardInfo[i].Count.ToString();
                            component2.labels[1].text = awardInfo[i].GetItemName();
                        }
                    }
                    this.m_accessor.m_rewardItemEx.repositionNow = true;
                    // Moves the tip above the pressed chest with the x value for its index,
                    // keeping the current y.
                    this.m_accessor.m_rewardTip.transform.localPosition = new Vector3(this.awardTipX[index], this.m_accessor.m_rewardTip.transform.localPosition.y, 0f);
                    TweenAlpha.Begin(this.m_accessor.m_rewardTip.gameObject, 2f * this.awardDur, 1f);
                }
            }
        }
        else
        {
            TweenAlpha.Begin(this.m_accessor.m_rewardTip.gameObject, this.awardDur, 0f);
        }
    }

    /// <summary>
    /// Object.Destroy takes effect at the end of the frame, so childCount and the child indices
    /// stay stable during the loop.
    /// </summary>
    private void DeleteChildren(Transform root, int index)
    {
        int childCount = root.childCount;
        for (int i = index; i < childCount; i++)
        {
            UnityEngine.Object.Destroy(root.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// A claimable chest plays a sound and sends the claim request. An unclaimed chest whose
    /// threshold is met but which is not claimable shows hint 1012006. Below the threshold a click
    /// does nothing; the press preview covers that case.
    /// </summary>
    private void AwardBtnEvent(GameObject go)
    {
        UIVisitor component = go.GetComponent<UIVisitor>();
        if (component)
        {
            int index = component.Index;
            if (Logger.ms_bEnabled)
            {
                Logger.Log("AwardBtnEvent ： " + index, null);
            }
            if (this.underCanGets[index])
            {
                if (Logger.ms_bEnabled)
                {
                    Logger.Log(string.Concat(new object[]
					{
						"AwardBtnEvent canget： ",
						index,
						" curBigMapID : ",
						this.curBigMapID
					}), null);
                }
                GUISFXHelper.PlaySFX(E_SfxType.jiangli_lingqu);
                this.GetAwardEvent(this.curBigMapID, index);
            }
            else if (!this.underHasGets[index] && this.tempCurUnderStarCount >= this.tempCurUnderAwardStars[index])
            {
                Helper.ShowOpHint(1012006, new object[0]);
            }
        }
    }

    /// <summary>
    /// Claimed chests show the empty sprite and hide the ring effect. Otherwise the chest is open
    /// when claimable or when the threshold is met, and closed if not. The ring effect is created
    /// once per chest and afterwards only shown or hidden. The flags are stored for the press and
    /// click handlers.
    /// </summary>
    private void MarkCanGetAward(int id, bool markCanGetAward, bool hasGet)
    {
        UIVisitor starReward = this.GetStarReward(id);
        if (hasGet)
        {
            starReward.sprites[0].spriteName = "ChestsSilver_Null";
            starReward.sprites[0].MakePixelPerfect();
            if (this.underStarVFXs[id] != null)
            {
                GUIHelper.ShowActive(this.underStarVFXs[id], false);
            }
        }
        else
        {
            bool flag = this.tempCurUnderStarCount >= this.tempCurUnderAwardStars[id];
            starReward.sprites[0].spriteName = (markCanGetAward ? "ChestsSilver_Open" : ((!flag) ? "ChestsSilver_Close" : "ChestsSilver_Open"));
            starReward.sprites[0].MakePixelPerfect();
            if (flag || markCanGetAward)
            {
                if (this.underStarVFXs[id] != null)
                {
                    GUIHelper.ShowActive(this.underStarVFXs[id], true);
                }
                else
                {
                    GameObject gameObject = GUIHelper.PlayVFXByName("ui_star_ring", starReward.mTrans, new Vector3(70f, 70f, 70f), Vector3.zero, 0f);
                    gameObject.transform.localRotation = Quaternion.identity;
                    (gameObject.GetComponentInChildren<ParticleSystem>() as ParticleSystem).renderer.material.shader = Shader.Find("Particles/AdditiveNGUI_50");
                    if (gameObject != null)
                    {
                        this.underStarVFXs[id] = gameObject.transform;
                    }
                }
            }
            else if (this.underStarVFXs[id] != null)
            {
                GUIHelper.ShowActive(this.underStarVFXs[id], false);
            }
        }
        if (this.underCanGets == null)
        {
            this.underCanGets = new bool[3];
        }
        this.underCanGets[id] = markCanGetAward;
        if (this.underHasGets == null)
        {
            this.underHasGets = new bool[3];
        }
        this.underHasGets[id] = hasGet;
    }

    private UIVisitor GetStarReward(int id)
    {
        return this.m_starRewards.Find((UIVisitor x) => x.Index == id);
    }

    /// <summary>
    /// Fills the bar with curStar / maxStar and labels it; 18 of 30 gives 0.6 and "18/30". It also
    /// saves the star count and, when the config exists, the chapter name in PlayerPrefs.
    /// </summary>
    private void RefreshNextRewardNeed(int curStar, int nextStar, int maxStar)
    {
        PlayerPrefs.SetInt("CurrentChapterStars", curStar);
        WorldMapNameConfig worldMapNameConfig = WorldMapConfigManager.Instance().GetWorldMapNameConfig(this.curBigMapID);
        if (worldMapNameConfig != null)
        {
            PlayerPrefs.SetString("CurrentChapterName", worldMapNameConfig.Name);
            if (Logger.ms_bEnabled)
            {
                Logger.Log(string.Concat(new object[]
				{
					"curStar: ",
					curStar.ToString(),
					"/curBigMapID :",
					this.curBigMapID.ToString(),
					"/CurrentChapterName: ",
					worldMapNameConfig.Name
				}), null);
            }
        }
        else if (Logger.ms_bEnabled)
        {
            Logger.Log("curStar: " + curStar.ToString() + "/curBigMapID :" + this.curBigMapID.ToString(), null);
        }
        float value = (float)curStar / (float)maxStar;
        this.m_accessor.m_starSlider.value = value;
        this.m_accessor.m_curStarSliderLabel.text = curStar.ToString() + "/" + maxStar.ToString();
    }

    /// <summary>
    /// Places a chest at needStar / maxStar along the bar and labels it with needStar. When the
    /// item config exists, pressing the chest shows item info with m_showRoot placed by
    /// GetShowRootPos.
    /// </summary>
    private void SetAwardPosition(int index, int needStar, int maxStar, int rewardUID)
    {
        UIVisitor starReward = this.GetStarReward(index);
        Vector3 localPosition = starReward.mTrans.localPosition;
        float num = (float)needStar / (float)maxStar;
        localPosition.x = GUIHelper.GetSliderThumpPos(this.StarSliderX, this.StarSliderZ, num);
        starReward.mTrans.localPosition = localPosition;
        starReward.labels[0].text = needStar.ToString();
        ItemConfig itemConfigFromCSV = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)rewardUID);
        if (itemConfigFromCSV != null)
        {
            PressShowItemInfo pressShowItemInfo = PressShowItemInfo.Get(starReward.mTrans.gameObject, this.m_accessor.m_showRoot, itemConfigFromCSV, starReward.mTrans.GetComponent<Collider>(), 0);
            pressShowItemInfo.onPressEvent = delegate
            {
                this.m_accessor.m_showRoot.localPosition = this.GetShowRootPos(index);
            };
        }
    }

    /// <summary>
    /// Takes the threshold for chest 0, 1 or 2 from the config and places the chest at that
    /// fraction of the bar. Example: 15 of 30 sits halfway. Any other index keeps 0 and sits at the
    /// bar's left edge.
    /// </summary>
    private void SetAwardPosition(int index, WorldMapNameConfig config, int maxStar)
    {
        UIVisitor starReward = this.GetStarReward(index);
        Vector3 localPosition = starReward.mTrans.localPosition;
        float num = 0f;
        float num2 = 0f;
        int num3 = 0;
        switch (index)
        {
            case 0:
                num = config.firstRewardStar;
                num3 = config.firstRewardID;
                break;
            case 1:
                num = config.secondRewardStar;
                num3 = config.secondRewardID;
                break;
            case 2:
                num = config.threeRewardStar;
                num3 = config.threeRewardID;
                break;
        }
        num2 = num / (float)maxStar;
        localPosition.x = GUIHelper.GetSliderThumpPos(this.StarSliderX, this.StarSliderZ, num2);
        starReward.mTrans.localPosition = localPosition;
        starReward.labels[0].text = num.ToString();
    }

    /// <summary>
    /// Builds the four rewards of chest tier 0, 1 or 2 from the config amounts and looks up each
    /// item config by its ID; index must be 0, 1 or 2.
    /// </summary>
    private UIItem[] GetAwardInfo(int index, WorldMapNameConfig config)
    {
        UIItem[] array = new UIItem[4];
        int[] array2 = new int[4];
        switch (index)
        {
            case 0:
                array[0] = new UIItem
				{
					Count = config.firstblessingamount
				};
                array[1] = new UIItem
				{
					Count = config.firstsoulamount
				};
                array[2] = new UIItem
				{
					Count = config.firstpetdanamount
				};
                array[3] = new UIItem
				{
					Count = config.firstgemamount
				};
                array2[0] = config.firstRewardID;
                array2[1] = config.firstSoulID;
                array2[2] = config.firstPetdanID;
                array2[3] = config.firstGembagID;
                break;
            case 1:
                array[0] = new UIItem
				{
					Count = config.secondblessingamount
				};
                array[1] = new UIItem
				{
					Count = config.secondsoulamount
				};
                array[2] = new UIItem
				{
					Count = config.secondpetdanamount
				};
                array[3] = new UIItem
				{
					Count = config.secondgemamount
				};
                array2[0] = config.secondRewardID;
                array2[1] = config.secondSoulID;
                array2[2] = config.secondPetdanID;
                array2[3] = config.secondGembagID;
                break;
            case 2:
                array[0] = new UIItem
				{
					Count = config.threeblessingamount
				};
                array[1] = new UIItem
				{
					Count = config.threesoulamount
				};
                array[2] = new UIItem
				{
					Count = config.threepetdanamount
				};
                array[3] = new UIItem
				{
					Count = config.threegemamount
				};
                array2[0] = config.threeRewardID;
                array2[1] = config.threeSoulID;
                array2[2] = config.threePetdanID;
                array2[3] = config.threeGembagID;
                break;
        }
        for (int i = 0; i < array.Length; i++)
        {
            ItemConfig itemConfigFromCSV = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)array2[i]);
            array[i].Cfg = itemConfigFromCSV;
        }
        return array;
    }

    /// <summary>
    /// Chest position with y set to 138 and x moved 255 left; a chest at x 400 gives (145, 138).
    /// </summary>
    private Vector3 GetShowRootPos(int index)
    {
        Vector3 localPosition = this.GetStarReward(index).mTrans.localPosition;
        localPosition.y = 138f;
        localPosition.x -= 255f;
        return localPosition;
    }

    /// <summary>
    /// Updates the star bar and chests of a big map. With no saved count, the server state is shown
    /// and both count and chest states are saved. A saved count at or above the current one also
    /// shows the server state, without saving. A lower saved count shows the saved values and
    /// stores m_CacheAction to animate up.
    /// </summary>
    private void RefreshUnderData(ShowBigMap bigMap)
    {
        try
        {
            if (bigMap != null)
            {
                WorldMapNameConfig worldMapNameConfig = WorldMapConfigManager.Instance().GetWorldMapNameConfig(bigMap.bigID);
                if (worldMapNameConfig != null)
                {
                    this.tempCurUnderAwardStars[0] = worldMapNameConfig.firstRewardStar;
                    this.tempCurUnderAwardStars[1] = worldMapNameConfig.secondRewardStar;
                    this.tempCurUnderAwardStars[2] = worldMapNameConfig.threeRewardStar;
                    // The bar is filled first so the fill sprite's drawing edges span the whole
                    // bar before they are read into StarSliderX and StarSliderZ.
                    this.m_accessor.m_starSlider.value = 1f;
                    this.StarSliderX = this.m_accessor.m_starSliderForceSprite.drawingDimensions.x;
                    this.StarSliderZ = this.m_accessor.m_starSliderForceSprite.drawingDimensions.z;
                    string CurStarCountPresID = MyPlayerInfo.Instance().RoleID.ToString() + bigMap.bigID.ToString() + "StarCount";
                    bool hasPref = PlayerPrefs.HasKey(CurStarCountPresID);
                    if (hasPref)
                    {
                        int oCurStarCount = PlayerPrefs.GetInt(CurStarCountPresID);
                        if (oCurStarCount >= bigMap.curStars)
                        {
                            this.SetStarState(bigMap.awards, bigMap.awardRecord, bigMap.canGetAward, bigMap.curStars, bigMap.allStars);
                        }
                        else
                        {
                            // Stars have risen since the last visit: the bar and chests first show
                            // the saved count and the saved chest codes (1 claimable, 2 claimed).
                            // Example: saved 12, now 18 of 30 shows 0.4.
                            for (int i = 0; i < bigMap.awards.Length; i++)
                            {
                                UIItem award = bigMap.awards[i];
                                this.SetStarReward(i, award);
                            }
                            int oCurStarCount2 = PlayerPrefs.GetInt(CurStarCountPresID);
                            this.tempCurUnderStarCount = oCurStarCount2;
                            this.RefreshNextRewardNeed(oCurStarCount2, 0, bigMap.allStars);
                            string text = MyPlayerInfo.Instance().RoleID.ToString() + bigMap.bigID.ToString() + "AwardStates";
                            this.MarkCanGetAward(0, PlayerPrefs.GetInt(text + "0") == 1, PlayerPrefs.GetInt(text + "0") == 2);
                            this.MarkCanGetAward(1, PlayerPrefs.GetInt(text + "1") == 1, PlayerPrefs.GetInt(text + "1") == 2);
                            this.MarkCanGetAward(2, PlayerPrefs.GetInt(text + "2") == 1, PlayerPrefs.GetInt(text + "2") == 2);
                            // Runs after the panels fade in: it tweens the bar to the new
                            // fraction, for example 0.6, then applies the new chest states. If
                            // starting the tween throws, the states are applied at once.
                            this.m_CacheAction = delegate
                            {
                                try
                                {
                                    if (Logger.ms_bEnabled)
                                    {
                                        Logger.Log("m_CacheAction", null);
                                    }
                                    float from = (float)bigMap.curStars / (float)bigMap.allStars;
                                    TweenSlider tweenSlider = TweenSlider.Begin(this.m_accessor.m_starSlider.gameObject, 1f, from);
                                    EventDelegate.Add(tweenSlider.onFinished, delegate
                                    {
                                        this.RefreshUnderRewards(bigMap, CurStarCountPresID);
                                    }, true);
                                }
                                catch (Exception)
                                {
                                    this.RefreshUnderRewards(bigMap, CurStarCountPresID);
                                }
                            };
                        }
                    }
                    else
                    {
                        this.SetStarState(bigMap.awards, bigMap.awardRecord, bigMap.canGetAward, bigMap.curStars, bigMap.allStars);
                        PlayerPrefs.SetInt(CurStarCountPresID, bigMap.curStars);
                        this.SaveAwardsStates(bigMap.bigID, this.underAwardStates);
                    }
                    // Runs after the star state is set, so the chest labels end up showing
                    // thresholds instead of reward counts.
                    this.SetAwardPosition(0, worldMapNameConfig, bigMap.allStars);
                    this.SetAwardPosition(1, worldMapNameConfig, bigMap.allStars);
                    this.SetAwardPosition(2, worldMapNameConfig, bigMap.allStars);
                    // The press and click handlers are assigned, not added, so repeated refreshes
                    // do not stack them.
                    for (int j = 0; j < 3; j++)
                    {
                        UIEventListener.Get(this.m_starRewards[j].mTrans.gameObject).onClick = new UIEventListener.VoidDelegate(this.AwardBtnEvent);
                        UIEventListener.Get(this.m_starRewards[j].mTrans.gameObject).onPress = new UIEventListener.BoolDelegate(AwardBtnPress);
                    }
                }
            }
            // Panels are faded back in whether the refresh succeeded or threw, so the title never
            // stays hidden.
            this.ShowTopDatas(true);
        }
        catch (Exception e)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogException(e);
            }
            this.ShowTopDatas(true);
        }
    }

    /// <summary>
    /// Applies the server chest states only while this screen is still shown and active. It flashes
    /// the chest at awardRecord if that chest is now claimable, and destroys the effect after 5
    /// seconds. Finally it saves the new count and chest codes and drops the cached action.
    /// </summary>
    private void RefreshUnderRewards(ShowBigMap bigMap, string CurStarCountPresID)
    {
        for (int i = 0; i < 3; i++)
        {
            if (this.IsShowAndActive())
            {
                this.SetAwardStates(bigMap.awardRecord, bigMap.canGetAward, i);
            }
        }
        if (((int)bigMap.awardRecord) < this.underAwardStates.Length && this.underAwardStates[(int)bigMap.awardRecord] == 1)
        {
            GameObject gameObject = GUIHelper.LoadGUIVFX("ui_flash_05");
            UIVisitor starReward = this.GetStarReward((int)bigMap.awardRecord);
            if (gameObject != null && starReward != null)
            {
                Transform transform = gameObject.transform;
                transform.parent = starReward.transform;
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
                transform.localScale = new Vector3(100f, 100f, 100f);
                UnityEngine.Object.Destroy(gameObject, 5f);
            }
        }
        this.tempCurUnderStarCount = bigMap.curStars;
        this.RefreshNextRewardNeed(bigMap.curStars, 0, bigMap.allStars);
        PlayerPrefs.SetInt(CurStarCountPresID, bigMap.curStars);
        this.SaveAwardsStates(bigMap.bigID, this.underAwardStates);
        this.m_CacheAction = null;
    }

    /// <summary>
    /// Shows the given count and chest states at once, with no animation.
    /// </summary>
    private void SetStarState(UIItem[] awards, ushort awardRecord, bool[] canGetAward, int curStars, int allStars)
    {
        this.tempCurUnderStarCount = curStars;
        for (int i = 0; i < awards.Length; i++)
        {
            UIItem award = awards[i];
            this.SetStarReward(i, award);
            this.SetAwardStates(awardRecord, canGetAward, i);
        }
        this.RefreshNextRewardNeed(curStars, 0, allStars);
    }

    /// <summary>
    /// awardRecord is the tier index compared against i, and the tier's canGetAward flag must also
    /// be set. Equal gives 1, lower gives 2, otherwise 0. Example: record 1 with flags true, true,
    /// false gives 2, 1, 0.
    /// </summary>
    private void SetAwardStates(ushort awardRecord, bool[] canGetAward, int i)
    {
        bool flag = (int)awardRecord == i && canGetAward[i];
        bool flag2 = (int)awardRecord > i && canGetAward[i];
        this.MarkCanGetAward(i, flag, flag2);
        if (flag2)
        {
            this.underAwardStates[i] = 2;
        }
        else if (flag)
        {
            this.underAwardStates[i] = 1;
        }
        else
        {
            this.underAwardStates[i] = 0;
        }
    }

    /// <summary>
    /// Called after a claim: it updates and saves the chest codes, then shows a popup with the
    /// rewards of tier awardLevel from the current big map's config. Errors in the popup step are
    /// logged.
    /// </summary>
    private void RefreshAwardStates(ShowBigMap bigMap, uint awardLevel)
    {
        if (bigMap != null)
        {
            for (int i = 0; i < bigMap.awards.Length; i++)
            {
                this.SetAwardStates(bigMap.awardRecord, bigMap.canGetAward, i);
            }
            this.SaveAwardsStates(bigMap.bigID, this.underAwardStates);
        }
        try
        {
            WorldMapNameConfig worldMapNameConfig = WorldMapConfigManager.Instance().GetWorldMapNameConfig(this.curBigMapID);
            UIItem[] awardInfo = this.GetAwardInfo((int)awardLevel, worldMapNameConfig);

            ComponentSingleton<ItemPopupUI>.Ins.Show();
            GUIGlobalEvent.Instance().GetItemPopupDatas(awardInfo);
        }
        catch (Exception e)
        {
            Logger.LogError("WorldMapUI " + "RefreshAwardStates" + " Error:" + e.Message, null);
        }
    }

    /// <summary>
    /// Writes three keys, role ID + big map ID + "AwardStates" + chest index, which
    /// RefreshUnderData reads back when stars have risen.
    /// </summary>
    private void SaveAwardsStates(int bigMapID, int[] states)
    {
        string text = MyPlayerInfo.Instance().RoleID.ToString() + bigMapID.ToString() + "AwardStates";
        for (int i = 0; i < 3; i++)
        {
            string key = text + i.ToString();
            PlayerPrefs.SetInt(key, states[i]);
        }
    }

    /// <summary>
    /// Returns -1 when no state has been saved for this chest.
    /// </summary>
    private int GetAwardsState(int bigMapID, int stateIndex)
    {
        string key = MyPlayerInfo.Instance().RoleID.ToString() + bigMapID.ToString() + "AwardStates" + stateIndex.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return -1;
    }

    /// <summary>
    /// Starts from the level's base cost, gold and exp. For harder and hardest, the AP cost is
    /// replaced by a par value, and gold and exp are scaled by a percent. Example: 200 gold at 150
    /// gives 300. A selected level must exist, since its icon is copied.
    /// </summary>
    private void RefreshLevelDialog(WorldMapManager.ELevelNandu nandu, WorldMapConfig config, int force, SimpleUIItem[] awards, LevelMap info, LevelConfig level)
    {
        this._cacheNandu = nandu;
        string name = config.Name;
        int num = config.ActionPointCost;
        int num2 = level.SweepMoney;
        int num3 = level.SweepExp;
        this.m_accessor.m_LD_DesLabel.text = GUIHelper.ParseStringTable(1050867, new object[0]);
        this.m_accessor.m_LD_StartDesLabel.text = string.Empty;
        this.m_accessor.hardestBg.enabled = false;
        this.m_accessor.m_LD_ColorBgSprite.color = Color.white;
        WorldParConfigManager worldParConfigManager = WorldParConfigManager.Instance();
        if (nandu == WorldMapManager.ELevelNandu.harder)
        {
            num = (int)worldParConfigManager.getParConfig(E_WORLD_PAR.LEVEL_HARDER_AP_RATIO).parValue;
            num2 = (int)((float)num2 * (float)worldParConfigManager.getParConfig(E_WORLD_PAR.LEVEL_HARDER_GOLD_RATIO).parValue / 100f);
            num3 = (int)((float)num3 * (float)worldParConfigManager.getParConfig(E_WORLD_PAR.LEVEL_HARDER_EXP_RADIO).parValue / 100f);
            this.m_accessor.m_LD_HintLabel.text = GUIHelper.ParseStringTable(1012023, new object[0]);
            this.m_accessor.m_LD_StartDesLabel.text = (info.isPassedNormal && info.StarCount == 3) ? string.Empty : GUIHelper.ParseStringTable(1050868, new object[0]);
            this.m_accessor.m_LD_ColorBgSprite.color = new Color(0.41960785f, 0.9764706f, 0.08235294f, 1f);
        }
        else if (nandu == WorldMapManager.ELevelNandu.hardest)
        {
            num = (int)worldParConfigManager.getParConfig(E_WORLD_PAR.LEVEL_HARDEST_AP_RATIO).parValue;
            num2 = (int)((float)num2 * (float)worldParConfigManager.getParConfig(E_WORLD_PAR.LEVEL_HARDEST_GOLD_RATIO).parValue / 100f);
            num3 = (int)((float)num3 * (float)worldParConfigManager.getParConfig(E_WORLD_PAR.LEVEL_HARDEST_EXP_RADIO).parValue / 100f);
            this.m_accessor.m_LD_HintLabel.text = GUIHelper.ParseStringTable(1012024, new object[0]);
            this.m_accessor.m_LD_StartDesLabel.text = info.isPassedHard ? string.Empty : GUIHelper.ParseStringTable(1050869, new object[0]);
            this.m_accessor.hardestBg.enabled = true;
            this.m_accessor.m_LD_ColorBgSprite.color = new Color(1f, 0.039215688f, 0f, 1f);
        }
        else
        {
            this.m_accessor.m_LD_HintLabel.text = string.Empty;
        }
        // Set while the dialog is open and cleared again in BackButtonOnClick.
        ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = true;
        this.HideTopDatas(null, false);
        GUIHelper.ShowTransform(this.m_accessor.m_levelDialog);
        // The popup animation and default toggle are applied only when UI animation is on and the
        // dialog was closed; a dialog that is already open just refreshes.
        if (MyPlayerInfo.Instance().GetUIAnimationIsOpen() && !this.levelDialogShow)
        {
            this.m_accessor.m_popupAnim.ResetState();
            this.m_accessor.m_popupAnim.PlayAnim(0f);
            this.SetDefaultSelect(nandu);
        }
        this.levelDialogShow = true;
        this.m_accessor.m_LD_levelName.text = name.ToString();
        // SetDiff runs before the sweep section and may clear the star hint set above when force
        // is 3.
        this.SetDiff(nandu, force, info.wmc.Difficulty, info);
        this.m_accessor.m_LD_Ap.text = num.ToString();
        this.m_accessor.m_LD_CoinLabel.text = num2.ToString();
        this.m_accessor.m_LD_ExpLabel.text = num3.ToString();
        this.SetLDAwards(awards);
        this.m_accessor.m_levelIconBg.spriteName = this.CurSelectedLevel.m_LevelIcon.spriteName;
        this.m_accessor.m_levelIconBg.MakePixelPerfect();
        this.m_accessor.m_levelIconBg.transform.localScale = 5f * Vector3.one;
        this.HandleRefreshLevelRaidDialog(info);
        this.SetToggleState(config);
    }

    /// <summary>
    /// Needs exactly three toggles. Difficulty setting 0 hides all of them, 1 shows the first two
    /// and 2 shows all three; other values leave them as they are.
    /// </summary>
    private void SetToggleState(WorldMapConfig wmc)
    {
        if (this.m_accessor.toggles != null && this.m_accessor.toggles.Length == 3 && wmc != null)
        {
            WorldMapNameConfig worldMapNameConfig = WorldMapConfigManager.Instance().GetWorldMapNameConfig(wmc.BigWorldID);
            if (worldMapNameConfig != null)
            {
                if (worldMapNameConfig.diffculty == 0)
                {
                    this.m_accessor.toggles[0].gameObject.SetActive(false);
                    this.m_accessor.toggles[1].gameObject.SetActive(false);
                    this.m_accessor.toggles[2].gameObject.SetActive(false);
                }
                else if (worldMapNameConfig.diffculty == 1)
                {
                    this.m_accessor.toggles[0].gameObject.SetActive(true);
                    this.m_accessor.toggles[1].gameObject.SetActive(true);
                    this.m_accessor.toggles[2].gameObject.SetActive(false);
                }
                else if (worldMapNameConfig.diffculty == 2)
                {
                    this.m_accessor.toggles[0].gameObject.SetActive(true);
                    this.m_accessor.toggles[1].gameObject.SetActive(true);
                    this.m_accessor.toggles[2].gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Checks the toggle whose position equals the difficulty's integer value, so toggle order must
    /// follow the enum.
    /// </summary>
    private void SetDefaultSelect(WorldMapManager.ELevelNandu nandu)
    {
        for (int i = 0; i < this.m_accessor.toggles.Length; i++)
        {
            CommonToggle commonToggle = this.m_accessor.toggles[i];
            if (commonToggle != null)
            {
                UIToggle component = commonToggle.GetComponent<UIToggle>();
                if (component != null)
                {
                    component.value = (i == (int)nandu);
                }
            }
        }
    }

    private void HandleRefreshLevelRaidDialog(LevelMap info)
    {
        this.ShowRaid(info);
    }

    /// <summary>
    /// The gap is the level's difficulty level, plus 1 for harder and plus 2 for hardest, minus the
    /// player level. A gap of 0 or less shows "putong", 1 shows "kunnan" and 2 or more shows
    /// "emeng". Example: difficulty 30, player 29, harder gives 2, so "emeng".
    /// </summary>
    private void SetDiff(WorldMapManager.ELevelNandu nandu, int force, int diffcultyLv, LevelMap info)
    {
        int num = diffcultyLv - MyPlayerInfo.Instance().Level;
        int num2 = diffcultyLv + 1 - MyPlayerInfo.Instance().Level;
        int num3 = diffcultyLv + 2 - MyPlayerInfo.Instance().Level;
        if (nandu == WorldMapManager.ELevelNandu.normal)
        {
            int num4 = num;
            if (num4 <= 0)
            {
                this.m_accessor.m_LD_Force.spriteName = "putong";
            }
            else if (num4 == 1)
            {
                this.m_accessor.m_LD_Force.spriteName = "kunnan";
            }
            else if (num4 >= 2)
            {
                this.m_accessor.m_LD_Force.spriteName = "emeng";
            }
        }
        else if (nandu == WorldMapManager.ELevelNandu.harder)
        {
            int num5 = num2;
            if (num5 <= 0)
            {
                this.m_accessor.m_LD_Force.spriteName = "putong";
            }
            else if (num5 == 1)
            {
                this.m_accessor.m_LD_Force.spriteName = "kunnan";
            }
            else if (num5 >= 2)
            {
                this.m_accessor.m_LD_Force.spriteName = "emeng";
            }
        }
        else if (nandu == WorldMapManager.ELevelNandu.hardest)
        {
            int num6 = num3;
            if (num6 <= 0)
            {
                this.m_accessor.m_LD_Force.spriteName = "putong";
            }
            else if (num6 == 1)
            {
                this.m_accessor.m_LD_Force.spriteName = "kunnan";
            }
            else if (num6 >= 2)
            {
                this.m_accessor.m_LD_Force.spriteName = "emeng";
            }
        }
        // force 3 disables quick enter and shows a hint with the difficulty level. Otherwise
        // harder needs normal cleared with 3 stars, hardest needs isPassedHard, and normal is
        // always allowed.
        if (force == 3)
        {
            GUIHelper.SetButtonActive(false, this.m_accessor.m_LD_QuickEnterBtn);
            this.m_accessor.m_LD_QuickEnterBtnHint.text = GUIHelper.ParseStringTable(1012021, new object[]
			{
				diffcultyLv
			});
            this.m_accessor.m_LD_StartDesLabel.text = string.Empty;
        }
        else
        {
            GUIHelper.SetButtonActive(true, this.m_accessor.m_LD_QuickEnterBtn);
            this.m_accessor.m_LD_QuickEnterBtnHint.text = string.Empty;
            if (this._cacheNandu == WorldMapManager.ELevelNandu.normal)
            {
                GUIHelper.SetButtonActive(true, this.m_accessor.m_LD_QuickEnterBtn);
            }
            else if (this._cacheNandu == WorldMapManager.ELevelNandu.harder)
            {
                GUIHelper.SetButtonActive(info.isPassedNormal && info.StarCount == 3, this.m_accessor.m_LD_QuickEnterBtn);
            }
            else if (this._cacheNandu == WorldMapManager.ELevelNandu.hardest)
            {
                GUIHelper.SetButtonActive(info.isPassedHard, this.m_accessor.m_LD_QuickEnterBtn);
            }
        }
    }

    /// <summary>
    /// Sweeping stays disabled unless the level was cleared with 3 stars at the chosen difficulty
    /// and the feature is open. A level difference of 3 or more from Helper.CalculateLevelDiffValue
    /// also disables it; otherwise CheckRaidButtons decides. It then refreshes the remaining count,
    /// description and item count.
    /// </summary>
    private void ShowRaid(LevelMap info)
    {
        this.dialogLevelCache = info;
        int num = Helper.CalculateLevelDiffValue(info.wmc.Difficulty);
        bool flag = num >= 3;
        if (Logger.ms_bEnabled)
        {
            Logger.Log("markIsShowWipeout: " + this.markIsShowWipeout, null);
        }
        bool flag2 = false;
        if (this._cacheNandu == WorldMapManager.ELevelNandu.normal)
        {
            flag2 = (info.isPassedNormal && info.StarCount == 3);
        }
        else if (this._cacheNandu == WorldMapManager.ELevelNandu.harder)
        {
            flag2 = (info.isPassedHard && info.StarCount == 3);
        }
        else if (this._cacheNandu == WorldMapManager.ELevelNandu.hardest)
        {
            flag2 = (info.isPassedHardest && info.StarCount == 3);
        }
        if (!flag2 || !this.markIsShowWipeout || flag)
        {
            this.SetRaidButtonsState(true);
            this.m_accessor.OnceRaidButton.isEnabled = false;
            this.m_accessor.MultiRaidButton.isEnabled = false;
            GUIHelper.ShowActive(this.m_accessor.m_DL_smallHint, false);
        }
        else
        {
            this.CheckRaidButtons(info);
        }
        this.RefreshWipeLeftTime(info);
        if (this._cacheNandu == WorldMapManager.ELevelNandu.normal)
        {
            this.m_accessor.raideDesLabel.text = GUIHelper.ParseStringTable(1050870, new object[0]);
        }
        else
        {
            this.m_accessor.raideDesLabel.text = GUIHelper.ParseStringTable(1050871, new object[0]);
        }
        int num2 = BagManager.Instance().getItemTotalNum(WorldMapUI._raidItemId);
        this.m_accessor.raidNeedLabel.text = num2.ToString();
    }

    private void RefreshWipeLeftTime(LevelMap info)
    {
        // Shows the prefix text, then remaining over daily limit, for example "3/10".
        this.m_accessor.raidTimesLabel.text = GUIHelper.ParseStringTable(1050710, new object[0]) + info.GetRemainSweepNum().ToString() + "/" + info.wmc.SweepLimitToday.ToString();
    }

    /// <summary>
    /// remaining = daily limit - sweeps used. Example: 10 - 7 = 3 shows the buttons; single sweep
    /// needs 3 stars and a non-mission level, and multi also needs 5 or more, so it stays off. At 0
    /// the reset button shows, with resets left over total for the player's VIP level; otherwise a
    /// VIP hint shows.
    /// </summary>
    private void CheckRaidButtons(LevelMap info)
    {
        if (info == null)
        {
            return;
        }
        int num = info.wmc.SweepLimitToday - info.sweepNumToday;
        bool flag = info.StarCount == 3 && info.ID != this.markLevelID && num > 0;
        bool flag2 = num >= 5;
        this.SetRaidButtonsState(num > 0);
        if (num > 0)
        {
            this.m_accessor.OnceRaidButton.isEnabled = flag;
            this.m_accessor.MultiRaidButton.isEnabled = (flag && flag2);
        }
        else
        {
            int num2 = (int)VipManager.Instance().VipLevel;
            int intData = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.StoryLevelResetTimes, num2);
            if (intData > 0)
            {
                this.m_accessor.m_DL_ResetLabel.color = ((intData > (int)((long)info.sweepResetNum)) ? GUIHelper.ColorVIP : Color.red);
                this.m_accessor.m_DL_ResetLabel.text = string.Format(GUIHelper.ParseStringTable(1050872, new object[0]), intData - info.sweepResetNum, intData);
                this.m_accessor.m_DL_ResetBtn.isEnabled = (intData > (int)((long)info.sweepResetNum));
            }
            else
            {
                this.m_accessor.m_DL_ResetBtn.isEnabled = true;
                this.RefreshResetRaidVipNoEnoughHint();
            }
        }
        // With no sweeps left and no mission, the small hint is hidden and the nearest sweepable
        // level search runs again.
        if (num <= 0 && !this.hasMission)
        {
            GUIHelper.ShowActive(this.m_accessor.m_DL_smallHint, false);
            this.CheckNearLevelElement();
        }
        else
        {
            GUIHelper.ShowActive(this.m_accessor.m_DL_smallHint, info.StarCount >= 3 && info.hasWipeoutNums() && !this.hasMission);
        }
    }

    /// <summary>
    /// Finds the first VIP level whose reset count is greater than VIP 0's; counts 0, 0, 1, 2 give
    /// level 2. If none is greater, the level stays 0.
    /// </summary>
    private void RefreshResetRaidVipNoEnoughHint()
    {
        this.resetRaidVipRequestLv = 0;
        int num = 0;
        int[] vipIntDatas = VipPlusConfigManager.Instance().GetVipIntDatas(VipPlusConfig.Type.StoryLevelResetTimes);
        int num2 = vipIntDatas[0];
        for (int i = 1; i < vipIntDatas.Length; i++)
        {
            if (vipIntDatas[i] > num2)
            {
                this.resetRaidVipRequestLv = i;
                num = vipIntDatas[i];
                break;
            }
        }
        this.m_accessor.m_DL_ResetLabel.color = Color.red;
        this.m_accessor.m_DL_ResetLabel.text = string.Format(GUIHelper.ParseStringTable(1050873, new object[0]), this.resetRaidVipRequestLv);
    }

    /// <summary>
    /// Sweep buttons and reset controls are never shown together.
    /// </summary>
    private void SetRaidButtonsState(bool hasRaidCount)
    {
        GUIHelper.ShowActive(this.m_accessor.OnceRaidButton.transform, hasRaidCount);
        GUIHelper.ShowActive(this.m_accessor.MultiRaidButton.transform, hasRaidCount);
        GUIHelper.ShowActive(this.m_accessor.m_DL_ResetBtn.transform, !hasRaidCount);
        GUIHelper.ShowActive(this.m_accessor.m_DL_ResetLabel.transform, !hasRaidCount);
    }

    /// <summary>
    /// Removes the rewards of the previous dialog, then adds one row for each award with an item
    /// config; null entries are skipped.
    /// </summary>
    private void SetLDAwards(SimpleUIItem[] awards)
    {
        if (this.m_LDAwarsCache.Count > 0)
        {
            foreach (Transform current in this.m_LDAwarsCache)
            {
                this.m_accessor.m_LD_AwardsEX.Remove(current);
            }
            this.m_LDAwarsCache.Clear();
        }
        if (awards == null)
        {
            return;
        }
        if (awards.Length > 0)
        {
            for (int i = 0; i < awards.Length; i++)
            {
                SimpleUIItem simpleUIItem = awards[i];
                if (simpleUIItem != null)
                {
                    if (simpleUIItem.Cfg != null)
                    {
                        Transform transform = this.m_accessor.m_LD_AwardsEX.Add(string.Empty, false, false);
                        UIVisitor component = transform.GetComponent<UIVisitor>();
                        component.labels[0].text = simpleUIItem.GetLevelString();
                        component.labels[1].text = simpleUIItem.GetItemName();
                        GUIHelper.FormatEquipView(component.sprites[0], simpleUIItem.Cfg, component.sprites[1], true);
                        PressShowItemInfo.Get(component.mTrans.gameObject, this.m_accessor.m_dialogShowRoot, simpleUIItem.Cfg, component.mTrans.GetComponent<Collider>(), 0);
                        this.m_LDAwarsCache.Add(transform);
                    }
                }
            }
            this.m_accessor.m_LD_AwardsEX.repositionNow = true;
        }
    }

    /// <summary>
    /// Below the required VIP level, a VIP message opens, and confirming it closes the map and
    /// enters the VIP screen. Otherwise a reset is requested for the current dialog level.
    /// </summary>
    private void ResetRaidBtnOnClick()
    {
        if ((long)VipManager.Instance().VipLevel < this.resetRaidVipRequestLv)
        {
            Helper.ShowVipLimitsMsgBox(this.resetRaidVipRequestLv, delegate
            {
                GUIGlobalEventHandler.Instance().CloseWorldMapUI();
                VipManager.Instance().OnEnter();
            });
        }
        else
        {
            GUIGlobalEventHandler.Instance().RequesetResetRaidCount(this.curDialogLevelID);
        }
    }

    private void BackBGButtonOnClick()
    {
        this.BackButtonOnClick();
    }

    private void CloseDialogBtnOnClick()
    {
        this.BackButtonOnClick();
    }

    /// <summary>
    /// Back closes the level dialog first, restoring the queue flag and top panels; with no dialog
    /// open it closes the world map.
    /// </summary>
    private void BackButtonOnClick()
    {
        if (this.levelDialogShow)
        {
            this.levelDialogShow = false;
            GUIHelper.HideTransform(this.m_accessor.m_levelDialog);
            ComponentSingleton<GetItemUI>.Ins.IsSkipQueue = false;
            this.ShowTopDatas(false);
        }
        else
        {
            GUIGlobalEventHandler.Instance().CloseWorldMapUI();
        }
    }

    private void AddActionPointBtnOnClick()
    {
        GUIGlobalEventHandler.Instance().AddActionPoint();
    }

    private void MorePlayerBtnOnClick()
    {
        if (this.curDialogLevelID == -1)
        {
            return;
        }
        GUIGlobalEventHandler.Instance().EnterTeamMatchMenu(this.curDialogLevelID);
    }

    /// <summary>
    /// Checks AP for one run, then free bag slots against a par value. If slots are short, a
    /// clean-bag prompt offers either going to the system menu or entering anyway.
    /// </summary>
    private void QuickEnterBtnOnClick()
    {
        if (this.curDialogLevelID == -1)
        {
            return;
        }
        if (!this.IsEnoughTili(this.curDialogLevelID, 1, this._cacheNandu))
        {
            return;
        }
        int allEmptySlot = BagManager.Instance().getAllEmptySlot();
        int parValue = (int)WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.RAID_NEED_SLOT).parValue;
        if (allEmptySlot < parValue)
        {
            GUIHelper.CreateCleanBagHint(parValue, delegate
            {
                GUIGlobalEventHandler.Instance().CloseWorldMapUI();
                GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
            }, delegate
            {
                GUIGlobalEventHandler.Instance().EnterLevelFromWorldMap(this.curDialogLevelID, this._cacheNandu);
            });
        }
        else
        {
            GUIGlobalEventHandler.Instance().EnterLevelFromWorldMap(this.curDialogLevelID, this._cacheNandu);
        }
    }

    /// <summary>
    /// Marks a show as the latest panel request before starting its animation.
    /// </summary>
    private void ShowTopDatas(bool showUnder)
    {
        isShowEnd = true;
        base.StartCoroutine(this.ShowTopDatasAnim(showUnder));
    }

    /// <summary>
    /// Marks a hide as the latest request, so a show animation still waiting skips m_CacheAction.
    /// </summary>
    private void HideTopDatas(Action action, bool hideUnder)
    {
        isShowEnd = false;
        base.StartCoroutine(this.HideTopDatasAnim(action, hideUnder));
    }

    /// <summary>
    /// Fades and rotates the panels back to their normal pose. After the wait it runs m_CacheAction
    /// only if no hide has started in the meantime.
    /// </summary>
    private IEnumerator ShowTopDatasAnim(bool showUnder)
    {
        if (showUnder)
        {
            TweenAlpha.Begin(this.m_accessor.under, this.dur, 1f);
            TweenRotation.Begin(this.m_accessor.under, dur, Quaternion.identity);
        }
        if (this.m_accessor.tops != null)
        {
            for (int i = 0; i < this.m_accessor.tops.Length; i++)
            {
                TweenAlpha.Begin(this.m_accessor.tops[i], this.dur, 1f);
                TweenRotation.Begin(this.m_accessor.tops[i], dur, Quaternion.identity);
            }
        }
        yield return new WaitForSeconds(this.dur);
        if (this.m_CacheAction != null && isShowEnd)
        {
            this.m_CacheAction();
        }
        yield break;
    }

    /// <summary>
    /// Tweens the panels to alpha 0 and the 90 degree pose, then runs action after dur seconds.
    /// </summary>
    private IEnumerator HideTopDatasAnim(Action action, bool isHideUnder)
    {
        if (isHideUnder)
        {
            TweenAlpha.Begin(this.m_accessor.under, this.dur, 0f);
            TweenRotation.Begin(this.m_accessor.under, dur, Quaternion.Euler(titleOriRot));
        }
        if (this.m_accessor.tops != null)
        {
            for (int i = 0; i < this.m_accessor.tops.Length; i++)
            {
                TweenAlpha.Begin(this.m_accessor.tops[i], this.dur, 0f);
                TweenRotation.Begin(this.m_accessor.tops[i], dur, Quaternion.Euler(titleOriRot));
            }
        }
        yield return new WaitForSeconds(this.dur);
        if (action != null)
        {
            action();
        }
        yield break;
    }

    /// <summary>
    /// The left arrow calls SliderPage.MoveRight and the right arrow calls MoveLeft; keep this
    /// pairing when editing either handler.
    /// </summary>
    private void LeftArrowOnClick()
    {
        if (this.m_mapSliderPage != null)
        {
            this.m_mapSliderPage.MoveRight();
        }
    }

    private void RightArrowOnClick()
    {
        if (this.m_mapSliderPage != null)
        {
            this.m_mapSliderPage.MoveLeft();
        }
    }

    private void OnceRaidOnClick()
    {
        GUIHelper.ShowActive(this.m_accessor.m_DL_smallHint, false);
        this.HandleRaidEvent(this.curDialogLevelID, 1, this._cacheNandu);
    }

    /// <summary>
    /// Checks free slots, then AP, then sweep items. A missing item triggers auto-buy of the
    /// shortfall, and its callback repeats this call. Example: 5 needed with 2 owned buys 3. The
    /// sweep flag is set before the request, even when id is -1 and no request is sent.
    /// </summary>
    public void HandleRaidEvent(int id, int raidTimes, WorldMapManager.ELevelNandu nanDu)
    {
        if (!Helper.IsEnoughEmptySlot())
        {
            return;
        }
        if (!this.IsEnoughTili(id, raidTimes, nanDu))
        {
            return;
        }
        if (!this.IsEnoughRaidItem(raidTimes))
        {
            int num = raidTimes - BagManager.Instance().getItemTotalNum(WorldMapUI._raidItemId);
            AutoBuyManager.Instance().autoBuyOne(1028001, num, 12013, delegate
            {
                this.HandleRaidEvent(id, raidTimes, nanDu);
            }, 0);
            return;
        }
        this.playWipeOutAnim = true;
        if (id != -1)
        {
            GUIGlobalEventHandler.Instance().WipeOutLevel(id, raidTimes, WorldMapManager.ELevelType.NormalLevel, GetDiffcult(nanDu));
        }
    }
    /// <summary>
    /// Maps difficulty to the request value; any value not listed falls back to normal.
    /// </summary>
    private EMobileCopyDiffcult GetDiffcult(WorldMapManager.ELevelNandu nanDu)
    {
        if (nanDu == WorldMapManager.ELevelNandu.normal)
        {
            return EMobileCopyDiffcult.ECopyDiffcultNormal;
        }
        else if (nanDu == WorldMapManager.ELevelNandu.harder)
        {
            return EMobileCopyDiffcult.ECopyDiffcultHarder;
        }
        else if (nanDu == WorldMapManager.ELevelNandu.hardest)
        {
            return EMobileCopyDiffcult.ECopyDiffcultHardest;
        }
        return EMobileCopyDiffcult.ECopyDiffcultNormal;
    }

    private void MutilRaidOnClick()
    {
        GUIHelper.ShowActive(this.m_accessor.m_DL_smallHint, false);
        this.HandleRaidEvent(this.curDialogLevelID, 5, this._cacheNandu);
    }

    private void CloseUIWhenGotoCleanBag()
    {
        GUIGlobalEventHandler.Instance().CloseWorldMapUI();
    }

    /// <summary>
    /// Enough when the bag total is at least the sweep count.
    /// </summary>
    private bool IsEnoughRaidItem(int times)
    {
        int num = BagManager.Instance().getItemTotalNum(WorldMapUI._raidItemId);
        return times <= num;
    }

    /// <summary>
    /// The per-run cost comes from the level config, replaced by par configs 224 and 232 for harder
    /// and hardest when present. AP must be at least times × cost, worked out in 64-bit; cost 6 for
    /// 5 runs needs 30. On failure it shows a message and a dialog whose OK opens AP purchase.
    /// </summary>
    private bool IsEnoughTili(int id, int times, WorldMapManager.ELevelNandu nandu)
    {
        WorldMapConfig worldMapConfig = WorldMapConfigManager.Instance().GetWorldMapConfig(id);
        if (worldMapConfig == null)
        {
            return false;
        }
        uint num = (uint)worldMapConfig.ActionPointCost;
        if (nandu == WorldMapManager.ELevelNandu.harder)
        {
            WorldParConfig worldParConfig = WorldParConfigManager.Instance().getParConfig(224u);
            if (worldParConfig != null)
            {
                num = worldParConfig.parValue;
            }
        }
        else if (nandu == WorldMapManager.ELevelNandu.hardest)
        {
            WorldParConfig worldParConfig2 = WorldParConfigManager.Instance().getParConfig(232u);
            if (worldParConfig2 != null)
            {
                num = worldParConfig2.parValue;
            }
        }
        if ((long)(ulong)MyPlayerInfo.Instance().MyAssetProperty.ap >= (long)times * (long)num)
        {
            return true;
        }
        Helper.showOpMsg(1012001);
        Helper.ShowOpMsgWithOkAndCancel(1012001, new Action(this.AddActionPointBtnOnClick), null);
        return false;
    }

    /// <summary>
    /// Ignored when there is no result or level data. Buttons and counts are refreshed before the
    /// sweep rewards open, and OnCloseRaidReward runs when they close.
    /// </summary>
    private void WorldMapUI_OnRefreshWipeOutDatas(List<GCMobileCopySweepRst> sweepRst, LevelMap info)
    {
        if (sweepRst == null || sweepRst.Count == 0 || info == null)
        {
            return;
        }
        this.CheckRaidButtons(info);
        this.RefreshWipeLeftTime(info);

        ComponentSingleton<SweepRewardUI>.Ins.RefreshSweepRewards(sweepRst, new Action(this.OnCloseRaidReward));
    }

    /// <summary>
    /// Runs the deferred level-up hint at most once, then refreshes the sweep item count shown in
    /// the dialog.
    /// </summary>
    private void OnCloseRaidReward()
    {
        if (this.onlevelUpAction != null)
        {
            this.onlevelUpAction();
            this.onlevelUpAction = null;
        }
        int num = BagManager.Instance().getItemTotalNum(WorldMapUI._raidItemId);
        this.m_accessor.raidNeedLabel.text = num.ToString();
    }

    /// <summary>
    /// Registers guide targets by enum name; the loop covers Wipeout only.
    /// </summary>
    protected override void InitGuideButtons()
    {
        if (this.m_guideButtons == null)
        {
            this.m_guideButtons = new Dictionary<string, Transform>();
        }
        for (int i = 0; i < 1; i++)
        {
            this.m_guideButtons[((WorldMapUI.E_GuideButtons)i).ToString()] = this.GetGuideTransform((WorldMapUI.E_GuideButtons)i);
        }
    }

    private Transform GetGuideTransform(WorldMapUI.E_GuideButtons type)
    {
        if (type == WorldMapUI.E_GuideButtons.Wipeout)
        {
            return this.m_accessor.raidTransform;
        }
        return null;
    }

    /// <summary>
    /// Opens sweeping when the player level reaches par config 29. If that config is missing, the
    /// flag keeps its previous value.
    /// </summary>
    private void CheckWipeoutOpenByLevel()
    {
        WorldParConfig worldParConfig = WorldParConfigManager.Instance().getParConfig(29u);
        if (worldParConfig != null)
        {
            if (MyPlayerInfo.Instance().Level >= (long)((ulong)worldParConfig.parValue))
            {
                this.markIsShowWipeout = true;
            }
            else
            {
                this.markIsShowWipeout = false;
            }
        }
    }

    /// <summary>
    /// Showing a hidden mask resets the bar, starts the preload deadline and polls
    /// updatePreloadStatus every 0.2 s. Hiding a hidden mask does nothing. The label shows
    /// current/count, and the bar tweens to that ratio; 45 of 100 gives 0.45. Hiding stops polling
    /// and deactivates the mask at once.
    /// </summary>
    private void showlMapLoadMask(int BigMapID, bool show, int currentNumber, int count)
    {
        if (this.m_accessor == null)
        {
            return;
        }
        if (this.m_accessor.m_mapLoadMask == null)
        {
            return;
        }
        if (this.mapvisitor == null)
        {
            this.mapvisitor = this.m_accessor.m_mapLoadMask.GetComponent<UIVisitor>();
        }
        if (this.slidergo == null)
        {
            this.slidergo = this.m_accessor.m_mapLoadMask.transform.FindChild("loadSlider").gameObject;
        }
        if (show)
        {
            if (!this.m_accessor.m_mapLoadMask.activeSelf)
            {
                this.slidergo.GetComponent<UISlider>().value = 0f;
                this.m_accessor.m_mapLoadMask.SetActive(true);
                this.resetPreload();
                base.InvokeRepeating("updatePreloadStatus", 0.2f, 0.2f);
            }
        }
        else if (!this.m_accessor.m_mapLoadMask.activeSelf)
        {
            return;
        }
        if (this.mapvisitor)
        {
            this.mapvisitor.labels[0].text = string.Format("{0}/{1}", currentNumber, count);
        }
        float a = (float)currentNumber / (float)count;
        if (show)
        {
            base.StopCoroutine("updateloadSlider");
            base.StartCoroutine(this.updateloadSlider(show, a));
            return;
        }
        this.resetPreload();
        this.m_accessor.m_mapLoadMask.SetActive(false);
    }

    /// <summary>
    /// Tweens the bar over 0.1 s; for a hide it also waits 0.5 s more and then deactivates the
    /// mask.
    /// </summary>
    private IEnumerator updateloadSlider(bool show, float slidervalue)
    {
        if (this.slidergo)
        {
            TweenSlider.Begin(this.slidergo, 0.1f, slidervalue);
        }
        yield return new WaitForSeconds(0.1f);
        if (!show)
        {
            yield return new WaitForSeconds(0.5f);
            if (this.m_accessor != null)
            {
                this.m_accessor.m_mapLoadMask.SetActive(false);
            }
        }
        yield break;
    }

    /// <summary>
    /// Polled while the mask is shown. The percent only rises: 40 then 35 stays 40. Once the
    /// deadline passes, each tick reports a timeout until the mask is hidden.
    /// </summary>
    private void updatePreloadStatus()
    {
        if (Logger.ms_bEnabled)
        {
            Logger.Log("updatePreloadStatus", null);
        }
        int backgroundLoadPercent = AssetBundleHelper.getBackgroundLoadPercent();
        if (backgroundLoadPercent >= this.m_preloadPercent)
        {
            this.m_preloadPercent = backgroundLoadPercent;
        }
        this.showlMapLoadMask(this.curBigMapID, true, this.m_preloadPercent, 100);
        if (this.checkPreloadTimeout())
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("updatePreloadStatus timeout", null);
            }
            GUIGlobalEventHandler.Instance().WorldMapPreloadTimeout();
        }
    }

    /// <summary>
    /// Sets the deadline to the current seconds since GameInfo.TIME_START plus 180 and cancels
    /// polling; showlMapLoadMask restarts polling right after when showing.
    /// </summary>
    private void resetPreload()
    {
        this.m_preloadPercent = 0;
        this.m_preloadEdTime = (int)(DateTime.Now - GameInfo.TIME_START).TotalSeconds + PreloadTimeout;
        base.CancelInvoke("updatePreloadStatus");
    }

    /// <summary>
    /// Compares the current whole seconds since GameInfo.TIME_START with the deadline.
    /// </summary>
    private bool checkPreloadTimeout()
    {
        int totalSeconds = (int)(DateTime.Now - GameInfo.TIME_START).TotalSeconds;
        return totalSeconds >= this.m_preloadEdTime;
    }

    /// <summary>
    /// Stops polling and hides the mask at 100/100.
    /// </summary>
    private void HandleOnMapPreloadComplete()
    {
        this.resetPreload();
        this.showlMapLoadMask(this.curBigMapID, false, 100, 100);
    }

    private void RefreshExp(int curExp, int maxExp, bool showAddExpEffect)
    {
        this.m_accessor.m_refreshExpCtrl.RefreshExp(curExp, maxExp, showAddExpEffect);
    }
}
