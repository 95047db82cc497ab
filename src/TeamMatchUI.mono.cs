/*
 * Runs the team-match screen for boss copy levels. It builds a vertical slider of level icons from
 * world-map configs and shows the selected level's name, lock state, drops, remaining challenges
 * and stars. From there the player can random-match, send union or world invites, invite an NPC
 * player, or sweep the level. InitMenuProc subscribes handlers to GUIGlobalEvent and
 * DestroyMenuProc removes the same set; the OnRefreshMatchInfos handler builds the caches, and a
 * delayed coroutine positions the slider, whose move-end callback refreshes every panel. LastIndex
 * is the shared selection that each button handler resolves through GetBossLevelCache. Button
 * cooldowns run on TimeCoolDown timers, sweep rewards are laid out item by item in a coroutine,
 * and per-level asset preload flags persist in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeamMatchUI : UILogicBase<TeamMatchUI>
{
    /// <summary>
    /// Fetched from uiCtrlObj at the start of InitMenuProc; nearly every method dereferences it, so
    /// none of them can run before that point.
    /// </summary>
    public TeamMatchAccessor m_accessor;
    private uint VIP
    {
        get
        {
            return VipManager.Instance().VipLevel;
        }
    }

    /// <summary>
    /// Per-level view model built once by InitBossLevels. isOpened is recomputed on every refresh,
    /// challegeCount and starCount are overwritten by server replies and sweep results, and index
    /// is the level's position in the sorted list, which is also its slider member index.
    /// </summary>
    private class BossLevelCache
    {
        //配置中的index
        public int index;
        /// <summary>
        /// World-map config ID; it keys drop lookup, fight-count requests, invites, sweeps and the
        /// match between sweep results and caches.
        /// </summary>
        public int ID;
        /// <summary>
        /// Sent to BeginRandomMatchTeam and InviteNPCPlayer, and compared with tempLevelID in
        /// RefreshInfos to pick the initial selection.
        /// </summary>
        public int levelID;
        public bool isOpened;
        public string picIcon;
        public int levelLimit;
        public string name;
        public int recommondFightPoint;
        public string bigName;
        public UILabel m_label;
        //当前剩余挑战次数
        public int challegeCount;
        //当前星级
        public int starCount;

        /// <summary>
        /// Same length as the config's drop list; an entry stays null when its item config is
        /// missing, and RefreshCopyDropItems skips those entries without shifting later slots.
        /// </summary>
        public ItemConfig[] dropItems;

        public UIVisitor m_visitor;

        /// <summary>
        /// Leaves dropItems null when no world-map config exists for ID, in which case
        /// RefreshCopyDropItems draws no drop slots at all.
        /// </summary>
        public void InitDropItems()
        {
            WorldMapConfig wmc = WorldMapConfigManager.Instance().GetWorldMapConfig(ID);
            if (wmc != null)
            {
                dropItems = new ItemConfig[wmc.DropItems.Length];

                for (int k = 0, m = wmc.DropItems.Length; k < m; k++)
                {
                    ItemConfig itemConfig = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)wmc.DropItems[k]);

                    // Skipping rather than compacting keeps dropItems[k] aligned with the k-th
                    // configured drop.
                    if (itemConfig == null)
                        continue;

                    dropItems[k] = itemConfig;
                }
            }
        }

        /// <summary>
        /// Gives the name background a white tint for opened levels and black for locked ones,
        /// matching the icon tint set in ShowCopyLevelName.
        /// </summary>
        public Color IconColor()
        {
            if (isOpened)
                return Color.white;
            return Color.black;
        }
    }

    List<uint> openedLevelIds;

    private int curlevelID = -1;

    /// <summary>
    /// Null until the first RefreshInfos call that carries both arrays; afterwards it keeps the
    /// same cache objects, sorted by levelLimit.
    /// </summary>
    List<BossLevelCache> bossLevelCaches;

    /// <summary>
    /// Slider index of the selected level. RefreshInfos and CheckNameAndTMArrows write it; button
    /// handlers, the load mask and the preload flags read it.
    /// </summary>
    int LastIndex { get; set; }
    bool hasUnion = false;

    /// <summary>
    /// Cost shown on the invite label, read from the VIP-plus table at the player's current VIP
    /// level; it is written once during InitMenuProc.
    /// </summary>
    int InvitePCCost
    {
        get
        {
            return VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.EquipLevelInviteMaster, (int)VipManager.Instance().VipLevel);
        }
    }

    /// <summary>
    /// Raid items one sweep needs, taken from the world parameter table; it falls back to 10 only
    /// for this label, while Wipe reads the parameter itself.
    /// </summary>
    uint CopyWipeCost
    {
        get
        {
            WorldParConfig config = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.EQUIP_COPY_NEED_RAIDNUM);
            if (config != null)
            {
                return config.parValue;
            }
            return 10;
        }
    }

    protected override GUIMenuConfig.E_UINameType MyMenuType
    {
        get
        {
            return GUIMenuConfig.E_UINameType.MenuTeamMatch;
        }
    }

    float dur = 0.2f;
    const int maxStarCount = 3;
    /// <summary>
    /// Bag item that sweeps consume; Wipe counts it and auto-buys the shortfall.
    /// </summary>
    const uint _raidItemId = 12013;
    /// <summary>
    /// Extra vertical gap, in local units, added below each sweep reward block in CoolShow.
    /// </summary>
    const float intervalDisOffset = 20f;
    /// <summary>
    /// The experience and gold cells of a sweep reward are drawn through the item config lookup
    /// with these two IDs.
    /// </summary>
    const uint _expItemId = 65530;
    const uint _goldItemId = 65535;
    //是否关闭战盟邀请,如果是需要将战盟按钮直接灰化不能点击
    bool CloseUnionInvite = false;
    protected override bool GameCameraMark { get { return true; } }
    /// <summary>
    /// Match countdown length in seconds: 30 until RefreshInfos supplies the server value, then
    /// passed to SetMatchWaitTime by MatchTeam.
    /// </summary>
    int waitForTimeAll = 30;
    public const int PerTimes = 1;
    /// <summary>
    /// Minimum free bag slots required before matching, inviting or sweeping; it is 0 when the
    /// parameter is missing, and then the bag check never blocks.
    /// </summary>
    public int m_NeedBagNum = 0;

    /// <summary>
    /// Full countdown length; OnUpdateCallBack divides by it to drive the progress slider.
    /// </summary>
    int m_matchWaitTime;
    Transform m_lastTransform;

    Color CopyHideColor = GUIHelper.MakeColor(212, 212, 212, 98);
    Color CopyShowColor = Color.white;

    /// <summary>
    /// True after MatchTeam and false after EnterInviteMenu; CancelMatchBtnOnClick forwards it so
    /// the cancel request matches the mode that started.
    /// </summary>
    bool matchOrInvite = true;

    AudioObject audioObjMatch;

    /// <summary>
    /// Join-copy chat messages kept across openings so InitChatCacheData can replay them;
    /// HandleOnShowChatData trims it to ChatGrid.MaxCount.
    /// </summary>
    Queue<ChatData> m_uiChatCache = new Queue<ChatData>();
    /// <summary>
    /// Team IDs whose invite was hidden before its chat message arrived; when that message shows up
    /// later it is marked as not joinable.
    /// </summary>
    List<int> m_hideChatTeamIDCache = new List<int>();

    /// <summary>
    /// The order matters: the accessor must be set before CurTransform and every widget access, and
    /// hasUnion must be known before InitUnionInviteBtn.
    /// </summary>
    protected override void InitMenuProc()
    {
        base.InitMenuProc();

        if (uiCtrlObj != null)
        {
            m_accessor = uiCtrlObj.GetComponent<TeamMatchAccessor>();
        }

        // On the first open m_lastTransform is null, so the setter hides nothing and, because the
        // value is the main root, shows nothing either.
        CurTransform = m_accessor.m_mainRoot;

        // World parameter 50 sets the free-slot requirement used by the match, invite and wipe
        // buttons.
        WorldParConfig config = WorldParConfigManager.Instance().getParConfig(50);
        if (config != null)
            m_NeedBagNum = (int)config.parValue;
        else
            m_NeedBagNum = 0;

        // Restores the match button's disabled state and countdown if a cooldown started in an
        // earlier opening is still running.
        CheckMatchBtnHasCD();

        m_accessor.m_invitePCCost.text = InvitePCCost.ToString();

        // Vertical drags on the boss icon area step through levels; see LevelIconDragEvent.
        UIEventListener listener = UIEventListener.Get(m_accessor.m_boosRoot.gameObject);
        listener.onDrag = LevelIconDragEvent;

        hasUnion = UnionManager.Instance().GetUnionID() != 0;

        InitUnionInviteBtn();
        InitWipeCost();
        InitChatCacheData();

        m_accessor.m_rightTags.m_receiver = gameObject;

        GUIHelper.CreateBlackBG(m_accessor.transform);

        // Each handler added here is removed in DestroyMenuProc; a new subscription needs the
        // matching removal there, or the handler keeps firing on this instance.
        GUIGlobalEvent.Instance().OnRefreshMatchInfos += RefreshInfos;
        GUIGlobalEvent.Instance().OnMatchPlayerEnd += MatchPlayerEnd;
        GUIGlobalEvent.Instance().OnShowChatDataToTeamMatch += HandleOnShowChatData;

        GUIGlobalEvent.Instance().OnEnterinviteTeamMenu += EnterInviteMenu;

        GUIGlobalEvent.Instance().OnDisactiveCancelTM += DiactiveCancelMatchBtn;

        GUIGlobalEvent.Instance().OnHideMatchMenu += HideMatchMenu;
        GUIGlobalEvent.Instance().OnHideInveiteChat += HideInviteTeamChat;

        GUIGlobalEvent.Instance().OnRefreshBlueCrystal += RefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal += RefreshRedCrystal;

        GUIGlobalEvent.Instance().OnRefreshCopyLevelChallengeCount += RefreshFightAndStarCount;
        GUIGlobalEvent.Instance().OnShowTeamMatchLoadMask += showlMapLoadMask;
        GUIGlobalEvent.Instance().OnSetMatchTeamWaitTime += SetMatchWaitTime;

        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate += TeamMatchUI_OnRoleVipInfoRstDelegate;
        GUIGlobalEvent.Instance().OnRefreshWipeOutDatas += WorldMapUI_OnRefreshWipeOutDatas;

        InitAnimState();

        // Makes the first RefreshCopyDropItems snap the drops to alpha 0 so the intro CallBackIE
        // can fade them in.
        bDropItems = true;
        SetLastTagBg(0);

        // Loads the preload flags only if they are not already in memory.
        loadPreloadStatusToLocal();
    }

    protected override void DestroyMenuProc()
    {
        // Forgets the drop slot visitors so the next opening creates new slots instead of finding
        // references left from this one.
        m_dropItemVisitros.Clear();
        GUIGlobalEvent.Instance().OnRefreshMatchInfos -= RefreshInfos;

        GUIGlobalEvent.Instance().OnMatchPlayerEnd -= MatchPlayerEnd;
        GUIGlobalEvent.Instance().OnShowChatDataToTeamMatch -= HandleOnShowChatData;

        GUIGlobalEvent.Instance().OnEnterinviteTeamMenu -= EnterInviteMenu;

        GUIGlobalEvent.Instance().OnDisactiveCancelTM -= DiactiveCancelMatchBtn;

        GUIGlobalEvent.Instance().OnHideMatchMenu -= HideMatchMenu;
        GUIGlobalEvent.Instance().OnHideInveiteChat -= HideInviteTeamChat;

        GUIGlobalEvent.Instance().OnRefreshBlueCrystal -= RefreshBlueCrystal;
        GUIGlobalEvent.Instance().OnRefreshRedCrystal -= RefreshRedCrystal;

        GUIGlobalEvent.Instance().OnRefreshCopyLevelChallengeCount -= RefreshFightAndStarCount;

        GUIGlobalEvent.Instance().OnShowTeamMatchLoadMask -= showlMapLoadMask;

        GUIGlobalEvent.Instance().OnSetMatchTeamWaitTime -= SetMatchWaitTime;

        GUIGlobalEvent.Instance().OnRoleVipInfoRstDelegate -= TeamMatchUI_OnRoleVipInfoRstDelegate;

        GUIGlobalEvent.Instance().OnRefreshWipeOutDatas -= WorldMapUI_OnRefreshWipeOutDatas;

        // Passing LastIndex makes the index check in showlMapLoadMask pass, so an active mask goes
        // through its hide path.
        showlMapLoadMask(LastIndex, false, 1, 1);

        GUISFXHelper.Stop(audioObjMatch);
        // Setting null restores the previously highlighted tag to its normal height of 58.
        LastTagBg = null;
        base.DestroyMenuProc();
    }

    /// <summary>
    /// Switches the visible sub-panel. The old panel is hidden and the new one shown, except that
    /// the main root is neither hidden nor shown here; the top-right widget is on only while the
    /// match root is current. Example: main to match shows match and enables it; match to main
    /// hides match and disables it.
    /// </summary>
    Transform CurTransform
    {
        get
        {
            return m_lastTransform;
        }
        set
        {
            if (m_lastTransform != null && m_lastTransform != m_accessor.m_mainRoot)
            {
                GUIHelper.HideTransform(m_lastTransform);
                m_accessor.m_topRight.enabled = false;
            }

            m_lastTransform = value;

            if (m_lastTransform != m_accessor.m_mainRoot)
            {
                GUIHelper.ShowTransform(m_lastTransform);
            }
            if (m_lastTransform == m_accessor.m_matchRoot)
            {
                m_accessor.m_topRight.enabled = true;
            }
        }
    }

    /// <summary>
    /// Union invites need membership; InitMenuProc computes hasUnion from a non-zero union ID, and
    /// a running invite cooldown can then disable the buttons again.
    /// </summary>
    void InitUnionInviteBtn()
    {
        if (CloseUnionInvite)   //主面板的战盟按钮，全部禁用.
        {
            hasUnion = false;
        }

        GUIHelper.SetButtonActive(hasUnion, m_accessor.m_unionBtn.buttons[0]);

        CheckInviteBtnHasCD();
    }

    /// <summary>
    /// When the world map is not open, the boss team-match menu is also closed through
    /// WorldMapManager before this UI hides.
    /// </summary>
    public void Hide()
    {
        if (!ComponentSingleton<WorldMapUI>.Ins.IsShow)
        {
            WorldMapManager.Instance().CloseBossTeamMatchMenu();
        }
        base.Hide(true);
    }

    /// <summary>
    /// Handler for OnRefreshMatchInfos. A null levelIds skips rebuilding but still needs
    /// bossLevelCaches to exist. LastIndex becomes the index of the cache whose levelID equals
    /// tempLevelID, and it keeps its previous value when none matches.
    /// </summary>
    private void RefreshInfos(WorldMapConfig[] levelIds, WorldMapConfig[] openBossLevel, string myName, int myLevel, int matchWaitTime, int tempLevelID, string tempLevelname)
    {
        if (levelIds != null)
            InitBossLevels(levelIds, openBossLevel);

        for (int i = 0, count = bossLevelCaches.Count; i < count; i++)
        {
            if (bossLevelCaches[i].levelID == tempLevelID)
            {
                LastIndex = bossLevelCaches[i].index;
                break;
            }
        }

        if (Logger.ms_bEnabled)
            Logger.Log("SetCurIndex LastIndex : " + LastIndex);

        // The slider is positioned one frame-batch later in DelaySetCurIndex rather than here.
        StartCoroutine(DelaySetCurIndex());
        m_accessor.m_match_myInfo.labels[0].text = myName;
        m_accessor.m_match_myInfo.labels[1].text = "Lv" + myLevel.ToString();
        m_accessor.m_match_myInfo.sprites[0].spriteName = GUIHelper.GetJobIconName((E_JOB_TYPE)MyPlayerInfo.Instance().JobType);
        curlevelID = tempLevelID;
        waitForTimeAll = matchWaitTime;

        m_dicOpenIDTexture.Clear();
        m_dicOpenIDSprite.Clear();
        SetVipImg(m_accessor.m_match_myInfo, VipManager.Instance().VipLevel);
    }

    /// <summary>
    /// Waits 0.1 s, after the repositionNow flag set in InitBossLevels has had frames to take
    /// effect.
    /// </summary>
    IEnumerator DelaySetCurIndex()
    {
        yield return new WaitForSeconds(0.1f);
        // The slider is set to one member before the selected level, and CheckNameAndTMArrows then
        // reads LastIndex back from member 1. Example: LastIndex 0 gives -1, which wraps to the
        // last member.
        int temp = LastIndex - 1;
        if (temp < 0)
        {
            temp = m_accessor.m_CopyMapSliderPage.m_members.Length - 1;
        }

        m_accessor.m_CopyMapSliderPage.SetCurIndex(temp, true);

        CheckNameAndTMArrows();
        // The popup animation plays only on this path, and CallBackPopupAnim fades in the panels
        // that InitAnimState set to alpha 0.
        if (IsUIAnimOpen)
        {
            m_accessor.m_popupUIAnim.PlayAnim();
            CallBackPopupAnim();
        }
    }


    static System.Comparison<BossLevelCache> bub;

    /// <summary>
    /// Does nothing unless both arrays are non-null. Caches and slider members are created on the
    /// first call only; later calls recompute isOpened, re-sort and re-index the existing caches.
    /// </summary>
    void InitBossLevels(WorldMapConfig[] levelIds, WorldMapConfig[] openLevel)
    {
        if (openLevel != null && levelIds != null)
        {
            if (bossLevelCaches == null)
            {
                bossLevelCaches = new List<BossLevelCache>();

                for (int i = 0, count = levelIds.Length; i < count; i++)
                {
                    WorldMapConfig levelConfig = levelIds[i];

                    // Configs with BigWorldID 0 get no cache and so never appear in the slider.
                    if (levelConfig.BigWorldID==0)
                        continue;

                    BossLevelCache cache = new BossLevelCache();
                    cache.ID = levelConfig.ID;
                    cache.levelID = levelConfig.LevelID;
                    cache.picIcon = WorldMapConfigManager.Instance().GetWorldMapNameConfig(levelConfig.BigWorldID).SpriteName;
                    cache.levelLimit = levelConfig.Level_Lv;
                    cache.name = levelConfig.Name;
                    cache.recommondFightPoint = levelConfig.RecommendForce;

                    WorldMapNameConfig bigWmnc = WorldMapConfigManager.Instance().GetWorldMapNameConfig(levelConfig.BigWorldID);
                    cache.bigName = bigWmnc.Name;
                    cache.InitDropItems();
                    bossLevelCaches.Add(cache);
                }
            }

            for (int i = 0, count = bossLevelCaches.Count; i < count; i++)
            {
                // isOpened is true only when the cache's ID appears in the open-level array.
                bossLevelCaches[i].isOpened = IsOpen(bossLevelCaches[i].ID, openLevel);
            }

            // Ascending levelLimit order. List.Sort is not stable, so levels with equal limits can
            // change places between calls; index is reassigned afterwards for that reason.
            bossLevelCaches.Sort(delegate(BossLevelCache b1, BossLevelCache b2)
                {
                    if (b1.levelLimit > b2.levelLimit)
                    {
                        return 1;
                    }
                    else if (b1.levelLimit < b2.levelLimit)
                    {
                        return -1;
                    }
                    return 0;
                });


            Transform[] levelTrans = new Transform[bossLevelCaches.Count];

            for (int i = 0, count = bossLevelCaches.Count; i < count; i++)
			{
                // index is rewritten after every sort so that it equals the slider member position
                // used by GetBossLevelCache.
                bossLevelCaches[i].index = i;
                BossLevelCache cache = bossLevelCaches[i];
                // Adds one slider member per cache on the first call; later calls reuse it.
                Transform boss = cache.m_visitor != null ? cache.m_visitor.mTrans : m_accessor.m_CopyMapEx.Add(string.Empty, false, false);
                cache.m_visitor = boss.GetComponent<UIVisitor>();
                cache.m_visitor.indexStr = "CopyLevel_";
                cache.m_visitor.Index = i;
                cache.m_visitor.sprites[0].spriteName = cache.picIcon;
                levelTrans[i] = cache.m_visitor.mTrans;
			}

            m_accessor.m_CopyMapEx.repositionNow = true;
            m_accessor.m_CopyMapSliderPage.Init(levelTrans);

            // Every finished slider move ends in CheckNameAndTMArrows, which updates LastIndex and
            // the side panels.
            m_accessor.m_CopyMapSliderPage.OnMoveLeftEnd = CheckNameAndTMArrows;
            m_accessor.m_CopyMapSliderPage.OnMoveRightEnd = CheckNameAndTMArrows;
        }
    }

    float m_LastDeltaY;

    /// <summary>
    /// Minimum real-time gap, in seconds, between two drag-triggered level changes.
    /// </summary>
    float iconDur = 0.5f;

    float LevelIconMoveEndTime
    {
        get
        {
            return startTime + iconDur;
        }
    }

    float startTime = 0;

    /// <summary>
    /// Horizontal-dominant drags and lists with one level are ignored. Otherwise one step is
    /// allowed per 0.5 s of real time: dy below -2 goes back and dy above 2 goes forward. The
    /// throttle timestamp is set even when |dy| is 2 or less. Example: delta (1, -5) goes back.
    /// </summary>
    void LevelIconDragEvent(GameObject go, Vector2 delta)
    {
        if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
            return;

        if (bossLevelCaches.Count <= 1)
            return;

        if (LevelIconMoveEndTime > Time.realtimeSinceStartup)
        {
            return;
        }
        startTime = Time.realtimeSinceStartup;
        if (delta.y < -2)
        {
            BackBossLevel();
        }
        else if (delta.y > 2)
        {
            FontBossLevel();
        }
    }

    /// <summary>
    /// The cache that RefreshFightAndStarCount writes into, so a fight-count reply lands on
    /// whichever level CheckName last showed.
    /// </summary>
    BossLevelCache lastBossLevelCache;

    /// <summary>
    /// For an opened level, the fight count is requested from the server and the reply arrives
    /// through OnRefreshCopyLevelChallengeCount; a locked level shows its cached values directly.
    /// </summary>
    void CheckName()
    {
        lastBossLevelCache = GetBossLevelCache(LastIndex);

        if (lastBossLevelCache != null)
        {
            ShowCopyLevelName(lastBossLevelCache);
            if (lastBossLevelCache.isOpened)
                GUIGlobalEventHandler.Instance().RequstRefreshCopyLevelFightCount(lastBossLevelCache.ID);
            else
                RefreshFightAndStarCount((uint)lastBossLevelCache.challegeCount, lastBossLevelCache.starCount);

            RefreshCopyDropItems(lastBossLevelCache);
        }
    }

    /// <summary>
    /// Set by FontBossLevel and BackBossLevel when a move starts and cleared by
    /// CheckNameAndTMArrows when it ends, so overlapping moves are refused.
    /// </summary>
    bool PlayingLevelNameAnim;

    /// <summary>
    /// The widgets are hidden before the action runs, so the slider move starts with the level text
    /// already gone.
    /// </summary>
    void HideCopyLevelName(System.Action action)
    {
        m_accessor.m_level_name.enabled = false;
        m_accessor.m_copy_LockHint.enabled = false;
        m_accessor.m_level_RFP.enabled = false;
        m_accessor.m_level_RFPSprite.enabled = false;
        m_accessor.m_level_nameBG.enabled = false;
        m_accessor.m_copy_lockSprite.enabled = false;

        SetStarVsb(false);
        if (action != null)
        {
            action();
        }
    }

    /// <summary>
    /// A null cache skips the text and button updates but still re-enables the name widgets below.
    /// The lock sprite is enabled only for locked levels.
    /// </summary>
    void ShowCopyLevelName(BossLevelCache cache)
    {
        if (cache != null)
        {
            RefreshMatch_LevelName_Label(cache.name);
            m_accessor.m_level_name.text = cache.name;
            m_accessor.m_LblMapName.text = cache.name;

            m_accessor.m_level_RFP.text = cache.recommondFightPoint.ToString();
            m_accessor.m_level_nameBG.color = cache.IconColor();

            if (cache.isOpened)
            {
                cache.m_visitor.sprites[0].color = Color.white;
                m_accessor.m_copy_lockSprite.enabled = false;

                // Opened levels format the hint with levelLimit + 5, locked levels with levelLimit
                // itself.
                m_accessor.m_copy_LockHint.text = Helper.GetStringFromCSV(1012010, cache.levelLimit + 5);
            }
            else
            {
                cache.m_visitor.sprites[0].color = Color.black;
                m_accessor.m_copy_LockHint.text = Helper.GetStringFromCSV(1012011, cache.levelLimit);
                m_accessor.m_copy_lockSprite.enabled = true;
            }

            GUIHelper.SetButtonActive(cache.isOpened, m_accessor.m_TransInvitePlayerBtn.GetComponent<UIButton>());

            // While the match cooldown runs the button stays disabled; MatchBtn_CDEnd applies the
            // open state when the cooldown ends.
            if (!inCD)
                SetTeamMatchBtnActive(cache.isOpened);
        } 
        
        m_accessor.m_level_name.enabled = true;
        m_accessor.m_copy_LockHint.enabled = true;
        m_accessor.m_level_RFP.enabled = true;
        m_accessor.m_level_RFPSprite.enabled = true;
        m_accessor.m_level_nameBG.enabled = true;
        SetStarVsb(true);
        if (Logger.ms_bEnabled)
            Logger.Log("ShowCopyLevelName");

    }

    public void RefreshMatch_LevelName_Label(string levelName)
    {
        m_accessor.m_match_LevelName.text = levelName;
    }

    bool bDropItems = true;

    /// <summary>
    /// Slots are reused by their Index; only positions past the drop count up to 6 get an empty
    /// placeholder.
    /// </summary>
    void RefreshCopyDropItems(BossLevelCache cache)
    {
        // Without a drop list no slot is touched, so the slots drawn for the previous level remain
        // as they were.
        if (cache.dropItems != null)
        {
            for (int j = 0, k = cache.dropItems.Length; j < k; j++)
            {
                if (cache.dropItems[j] == null)
                    continue;

                // Slots are looked up by their Index value, so a slot created for position j is
                // reused for position j of later levels.
                UIVisitor visitor = GetDropItemVisitor(j);

                if (visitor == null)
                {
                    Transform go = m_accessor.m_dropEx.Add(string.Empty, true, false);
                    visitor = go.GetComponent<UIVisitor>();
                    m_dropItemVisitros.Add(visitor);
                }

                if (visitor == null)
                    continue;

                visitor.Index = j;

                SetEmptyItem(visitor, false);

                GUIHelper.FormatEquipView(visitor.sprites[1], cache.dropItems[j], visitor.sprites[0], true);//Item
                PressShowItemInfo psii = PressShowItemInfo.Get(visitor.gameObject, m_accessor.m_ShowRoot, cache.dropItems[j], visitor.mTrans.GetComponent<Collider>());
                psii.OnPressMeEvent = PressShowItemEvent;

                // Items whose type field is 5 get the GetGemLevelStr text in the second label; all
                // other items clear it.
                if (cache.dropItems[j].type == 5)
                {
                    visitor.labels[1].text = GUIHelper.GetGemLevelStr(cache.dropItems[j]);
                }
                else
                {
                    visitor.labels[1].text = string.Empty;
                }
            }
            // Pads the row to six slots. Example: 4 drops turn slots 4 and 5 into empty
            // placeholders; with 6 or more drops no slot is padded.
            for (int i = cache.dropItems.Length; i < 6; i++)
            {
                UIVisitor visitor = GetDropItemVisitor(i);
                if (visitor == null)
                {
                    Transform go = m_accessor.m_dropEx.Add(string.Empty, true, false);
                    visitor = go.GetComponent<UIVisitor>();
                    visitor.indexStr = "Empty_";
                    visitor.Index = i;
                    m_dropItemVisitros.Add(visitor);
                }
                SetEmptyItem(visitor, true);
                visitor.labels[1].text = string.Empty;
            }
        }
        
        if (IsUIAnimOpen)
        {
            // The first call snaps the drops to alpha 0 for the intro fade. Later calls fade the
            // drops and map name back to 1 over 0.3 s, undoing the alpha 0 set when a level move
            // starts.
            if (bDropItems)
            {
                TweenAlpha.Begin(m_accessor.m_TransDropItems.gameObject, 0, 0);
                bDropItems = false;
            }
            else
            {
                TweenAlpha.Begin(m_accessor.m_TransDropItems.gameObject, 0.3f, 1);
                TweenAlpha.Begin(m_accessor.m_LblMapName.gameObject, 0.3f, 1);
            }
        }
    }

    /// <summary>
    /// An empty slot hides the frame sprites and shows the placeholder sprite from the common atlas
    /// at 1.2 scale; a filled slot returns sprite 1 to unit scale before FormatEquipView assigns
    /// the item art.
    /// </summary>
    void SetEmptyItem(UIVisitor visitor,bool bEmpty)
    {
        if (visitor != null)
        {
            visitor.sprites[0].enabled = !bEmpty;
            visitor.sprites[2].enabled = !bEmpty;

            if (bEmpty)
            {
                visitor.sprites[1].enabled = true;
                visitor.sprites[1].atlas = UIAtlasManager.Ins.GetAtlas("MUCommonUIAtlasRef");
                visitor.sprites[1].spriteName = "kongdewupin";
                visitor.sprites[1].transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                visitor.sprites[1].transform.localScale = Vector3.one;
            }
        }
    }

    List<UIVisitor> m_dropItemVisitros = new List<UIVisitor>();

    /// <summary>
    /// Returns the first slot whose Index equals the position, or null when none has been created
    /// yet.
    /// </summary>
    UIVisitor GetDropItemVisitor(int index)
    {
        return m_dropItemVisitros.Find(x => { return x.Index == index; });
    }

    /// <summary>
    /// Places the tooltip 150 units left of the pressed item at a fixed height of -170.
    /// </summary>
    void PressShowItemEvent(PressShowItemInfo psii)
    {
        psii.m_showRoot.localPosition = new Vector3(psii.MTrans.localPosition.x - 150, -170, 0);
    }

    /// <summary>
    /// Advances to the next level through the slider's MoveLeft. The right arrow and upward drags
    /// route here, and nothing moves while the current level is locked, so the player cannot step
    /// past the first locked level.
    /// </summary>
    void FontBossLevel()
    {
        if (PlayingLevelNameAnim)
            return;

        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (!cache.isOpened)
            return;

        PlayingLevelNameAnim = true;

        ActiveTMArrows(false);

        if (cache != null && cache.m_visitor != null)
        {
            // Fades the current icon's overlay to about 0.58 alpha over the slider delay;
            // CheckNameAndTMArrows fades the new level's overlay to 0.
            TweenAlpha.Begin(cache.m_visitor.sprites[1].gameObject, m_accessor.m_CopyMapSliderPage.delayDur, 0.58431375f);
        }

        HideCopyLevelName(() => m_accessor.m_CopyMapSliderPage.MoveLeft());

        // The map name and drops drop to alpha 0 at once; RefreshCopyDropItems fades them back in
        // after the move.
        if (IsUIAnimOpen)
        {
            TweenAlpha.Begin(m_accessor.m_LblMapName.gameObject, 0, 0);
            TweenAlpha.Begin(m_accessor.m_TransDropItems.gameObject, 0, 0);
        }
    }

    /// <summary>
    /// Steps back through MoveRight, stopping at index 0 without wrapping; unlike FontBossLevel it
    /// works even from a locked level.
    /// </summary>
    void BackBossLevel()
    {
        if ( PlayingLevelNameAnim)
            return;

        if (LastIndex <= 0)
            return;

        PlayingLevelNameAnim = true;

        ActiveTMArrows(false);

        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (cache != null && cache.m_visitor != null)
        {
            TweenAlpha.Begin(cache.m_visitor.sprites[1].gameObject, m_accessor.m_CopyMapSliderPage.delayDur, 0.58431375f);
        }

        HideCopyLevelName(() => m_accessor.m_CopyMapSliderPage.MoveRight());

        if (IsUIAnimOpen)
        {
            TweenAlpha.Begin(m_accessor.m_LblMapName.gameObject, 0, 0);
            TweenAlpha.Begin(m_accessor.m_TransDropItems.gameObject, 0, 0);
        }
    }

    /// <summary>
    /// Runs when a slider move ends and at the end of DelaySetCurIndex. Reading LastIndex from the
    /// slider keeps the selection equal to what is on screen, and the arrows and the move guard are
    /// released afterwards.
    /// </summary>
    void CheckNameAndTMArrows()
    {
        LastIndex = m_accessor.m_CopyMapSliderPage.GetMemberIndex(1, true);
        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (cache != null && cache.m_visitor != null)
        {
            TweenAlpha.Begin(cache.m_visitor.sprites[1].gameObject, m_accessor.m_CopyMapSliderPage.delayDur, 0);
            SetVIPFightLimit(cache.isOpened);
        }

        CheckName();
        ActiveTMArrows(true);

        PlayingLevelNameAnim = false;

        // Preloading of the level's map assets is attempted only for opened levels.
        if (cache.isOpened)
        {
            checkMapNeedPreload();
        }

    }

    bool IsOpen(int id, WorldMapConfig[] opens)
    {
        if (opens != null)
        {
            for (int i = 0, count = opens.Length; i < count; i++)
            {
                if (id == opens[i].ID)
                    return true;
            }
        }
        return false;
    }

    void ActiveTMArrows(bool active)
    {
        GUIHelper.ShowActive(m_accessor.m_TMLeftArrow, active);
        GUIHelper.ShowActive(m_accessor.m_TMRightArrow, active);
    }

    /// <summary>
    /// Linear search by slider index; returns null when no cache has that index.
    /// </summary>
    BossLevelCache GetBossLevelCache(int index)
    {
        return bossLevelCaches.Find(x => { return x.index == index; });
    }

    /// <summary>
    /// Handles join-copy chat only. A team that was hidden before its message arrived is marked not
    /// joinable and dropped from the pending list. A message is queued once, and a label is added
    /// on every call.
    /// </summary>
    void HandleOnShowChatData(ChatData data)
    {
        if (data.chatAdditionType == EChatAdditionTypeMobile.E_ADDITION_JOIN_COPY)
        {
            if (Logger.ms_bEnabled)
                Logger.Log("HandleOnShowChatData" + data.cci.additionInfo1.teamID);

            if (m_hideChatTeamIDCache.Contains((int)data.cci.additionInfo1.teamID))
            {
                data.markCantJoin = true;
                m_hideChatTeamIDCache.Remove((int)data.cci.additionInfo1.teamID);
            }

            if (!m_uiChatCache.Contains(data))
            {
                m_uiChatCache.Enqueue(data);
            }
            m_accessor.m_levelChatGrid.AddChatLabel(data);
            // One message is added per call at most, so removing a single oldest entry keeps the
            // queue at ChatGrid.MaxCount.
            if (m_uiChatCache.Count > ChatGrid.MaxCount)
            {
                m_uiChatCache.Dequeue();
            }
        }

        // Runs for every chat event, whatever its type.
        GUIGlobalEventHandler.Instance().CheckTeamMatchJoin_CopyQueues();
    }

    /// <summary>
    /// Replays the cached messages into the chat grid when the menu opens.
    /// </summary>
    void InitChatCacheData()
    {
        if (m_uiChatCache.Count > 0)
        {
            foreach (ChatData data in m_uiChatCache)
            {
                m_accessor.m_levelChatGrid.AddChatLabel(data);
            }
        }
    }

    /// <summary>
    /// Every cached message older than ChatLabel.OverTime is hidden by its team ID; the loop marks
    /// messages but does not change the queue.
    /// </summary>
    void CheckCahtCacheOverTime()
    {
        if (m_uiChatCache.Count > 0)
        {
            foreach (ChatData data in m_uiChatCache)
            {
                if (data.CheckCopyJoinIsOver(ChatLabel.OverTime))
                {
                    HandleHideInviteTeamChat((int)data.cci.additionInfo1.bigMapID, (int)data.cci.additionInfo1.teamID);
                }
            }
        }
    }

    /// <summary>
    /// Hides the requested team's invite, then also hides any cached invites that have expired.
    /// </summary>
    void HideInviteTeamChat(int bigID, int teamID)
    {
        HandleHideInviteTeamChat(bigID, teamID);
        CheckCahtCacheOverTime();
    }

    /// <summary>
    /// If the team's message is cached it is marked not joinable; otherwise the team ID is
    /// remembered for when the message arrives. Example: hiding team 7 first stores 7, and the
    /// later message for team 7 is marked and 7 removed.
    /// </summary>
    void HandleHideInviteTeamChat(int bigID, int teamID)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("HideInviteTeamChat : bigID " + bigID + "  teamID " + teamID);

        m_accessor.m_levelChatGrid.HideWorldAndUnionInviteChat(teamID);

        ChatData data = GetChatData(teamID);

        if (data != null)
        {
            data.markCantJoin = true;
            if (m_hideChatTeamIDCache.Contains(teamID))
            {
                m_hideChatTeamIDCache.Remove(teamID);
            }
        }
        else
            m_hideChatTeamIDCache.Add(teamID);
    }

    /// <summary>
    /// Returns the first cached message whose team ID matches, skipping messages without chat info;
    /// null when none matches.
    /// </summary>
    ChatData GetChatData(int teamID)
    {
        if (m_uiChatCache.Count > 0)
        {
            foreach (ChatData data in m_uiChatCache)
            {
                if (data.cci == null)
                    continue;

                if (data.cci.additionInfo1.teamID == teamID)
                {
                    return data;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Puts the match panel into invite mode: both slots show the waiting state, player info is
    /// faded out, and cancel is enabled.
    /// </summary>
    void EnterInviteMenu(string copyName_big)
    {
        matchOrInvite = false;

        m_accessor.m_lblCancel.text = GUIHelper.ParseStringTable(1050725);

        GUIHelper.ShowActive(m_accessor.m_playerMainScroll1.sprites[0].transform, false);
        GUIHelper.ShowActive(m_accessor.m_playerMainScroll2.sprites[0].transform, false);

        GUIHelper.ShowActive(m_accessor.m_waitPlayer1, true);
        GUIHelper.ShowActive(m_accessor.m_waitPlayer2, true);

        HidePlayerInfo(m_accessor.m_player1);
        HidePlayerInfo(m_accessor.m_player2);

        RefreshMatch_LevelName_Label(copyName_big);

        CurTransform = m_accessor.m_matchRoot;

        ActiveCancelMatchBtn(true);
    }

    /// <summary>
    /// Occupancy of the two teammate slots; CheckCancelMatchBtn disables cancel only when both are
    /// true.
    /// </summary>
    bool[] positionHasPlayer = new bool[2] { false, false };
    Dictionary<string, UITexture> m_dicOpenIDTexture = new Dictionary<string, UITexture>();
    Dictionary<string, UISprite> m_dicOpenIDSprite = new Dictionary<string, UISprite>();

    /// <summary>
    /// Maps a role UID to the slot visitor showing it, so asynchronous VIP replies update the right
    /// slot; entries are overwritten, never removed.
    /// </summary>
    Dictionary<ulong, UIVisitor> m_roleIDViDic = new Dictionary<ulong, UIVisitor>();

    /// <summary>
    /// The matchOrInvite parameter, not the field, picks the branch. In match mode, positions
    /// beyond the two slots are ignored and player info appears when the rolling animation stops.
    /// In invite mode, an empty name clears the slot and marks it free.
    /// </summary>
    void MatchPlayerEnd(int position, string playerName, int level, E_JOB_TYPE job, bool matchOrInvite, System.Action onEndBack, string roleOpenID, ulong roleUID)
    {
        if (matchOrInvite)
        {
            if (Logger.ms_bEnabled)
                Logger.Log("********************************************MatchPlayerEnd : Match + pos : " + position);

            if (position >= positionHasPlayer.Length)
                return;

            positionHasPlayer[position] = true;

            if (position == 0)
            {
                IconDownload(0, roleOpenID, roleUID);
                SetEndPlayerIcon(m_accessor.m_playerMainScroll1, job);
                // StopRolling's callback runs after the roll halts, and that is when the match
                // sound switches to the end sound and the player info fades in.
                m_accessor.m_rollAnim1.StopRolling(delegate
                {
                    GUISFXHelper.Stop(audioObjMatch);
                    GUISFXHelper.PlaySFX(E_SfxType.pipei_jieshu);
                    ShowPlayInfo(m_accessor.m_player1, playerName, level);

                    CheckEndBack(onEndBack);
                }, Vector3.zero);
            }
            else if (position == 1)
            {
                IconDownload(1, roleOpenID, roleUID);
                SetEndPlayerIcon(m_accessor.m_playerMainScroll2, job);
                m_accessor.m_rollAnim2.StopRolling(delegate
                {
                    GUISFXHelper.Stop(audioObjMatch);
                    GUISFXHelper.PlaySFX(E_SfxType.pipei_jieshu);
                    ShowPlayInfo(m_accessor.m_player2, playerName, level);
                    CheckEndBack(onEndBack);
                } , Vector3.zero);
            }
        }
        else
        {
            if (Logger.ms_bEnabled)
                Logger.Log("**********************************************MatchPlayerEnd : Invite + pos : " + position);

            if (position == 0)
            {
                if (string.IsNullOrEmpty(playerName))
                {
                    GUIHelper.ShowActive(m_accessor.m_playerMainScroll1.sprites[0].transform, false);
                    GUIHelper.ShowActive(m_accessor.m_waitPlayer1, true);
                    HidePlayerInfo(m_accessor.m_player1);

                    positionHasPlayer[position] = false;
                }
                else
                {
                    GUIHelper.ShowActive(m_accessor.m_playerMainScroll1.sprites[0].transform, true);
                    SetEndPlayerIcon(m_accessor.m_playerMainScroll1, job);
                    GUIHelper.ShowActive(m_accessor.m_waitPlayer1, false);
                    IconDownload(0, roleOpenID, roleUID);
                    ShowPlayInfo(m_accessor.m_player1, playerName, level);
                    positionHasPlayer[position] = true;
                }
            }
            else if (position == 1)
            {
                if (string.IsNullOrEmpty(playerName))
                {
                    GUIHelper.ShowActive(m_accessor.m_playerMainScroll2.sprites[0].transform, false);
                    GUIHelper.ShowActive(m_accessor.m_waitPlayer2, true);
                    HidePlayerInfo(m_accessor.m_player2);
                    positionHasPlayer[position] = false;
                }
                else
                {
                    GUIHelper.ShowActive(m_accessor.m_playerMainScroll2.sprites[0].transform, true);
                    SetEndPlayerIcon(m_accessor.m_playerMainScroll2, job);
                    GUIHelper.ShowActive(m_accessor.m_waitPlayer2, false);
                    IconDownload(1, roleOpenID, roleUID);
                    ShowPlayInfo(m_accessor.m_player2, playerName, level);
                    positionHasPlayer[position] = true;
                }                
            }
        }
        CheckCancelMatchBtn();
    }

    /// <summary>
    /// Applies each returned VIP level to the slot registered for that role UID; UIDs without a
    /// slot are ignored.
    /// </summary>
    void TeamMatchUI_OnRoleVipInfoRstDelegate(List<RoleVipLvData> vipInfoList)
    {
        if (vipInfoList == null)
            return;

        for (int i = 0; i < vipInfoList.Count; i++)
        {
            if (m_roleIDViDic.ContainsKey(vipInfoList[i].roleUID))
            {
                UIVisitor visitor = m_roleIDViDic[vipInfoList[i].roleUID];
                SetVipImg(visitor, vipInfoList[i].vipLv);
            }
        }
    }

    /// <summary>
    /// A VIP level of 0 changes nothing. Otherwise the existing child VipImage is updated, or a new
    /// one is created against label 0 with right pivot and a value of 20.
    /// </summary>
    void SetVipImg(UIVisitor visitor, uint vipLv)
    {
        if (visitor!=null)
        {
            VipImage vipImg = visitor.GetComponentInChildren<VipImage>();

            if (vipLv > 0)
            {
                if (vipImg != null)
                {
                    vipImg.ChangeVipLevel(vipLv, visitor.labels[0]);
                }
                else 
                {
                    VipImage.CreateVipImage(visitor.labels[0], vipLv, UIWidget.Pivot.Right, 20);
                }
            }
        }
    }

    /// <summary>
    /// Registers the role UID against slot 0 or 1 and requests that role's VIP info; the open ID is
    /// only logged. An index other than 0 or 1 registers nothing but still sends the request.
    /// </summary>
    void IconDownload(int index, string openID, ulong roleUID)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("++++++++++++++++++++++++++++roleopenid:" + openID);
        UIVisitor visitor = null;
        if (index == 0)
        {
            visitor = m_accessor.m_player1;
        }
        else if(index == 1)
        {
            visitor = m_accessor.m_player2;
        }

        if (!m_roleIDViDic.ContainsKey(roleUID))
        {
            if (visitor != null)
			{
                m_roleIDViDic.Add(roleUID, visitor);
			}
        }
        else
        {
            if (visitor != null)
			{
                m_roleIDViDic[roleUID] = visitor;
			}
        }
		
        VipManager.Instance().RequestPlayerVipInfo(new ulong[]{roleUID});
    }

    void CheckCancelMatchBtn()
    {
        if (positionHasPlayer[0] == true && positionHasPlayer[1] == true)
        {
            ActiveCancelMatchBtn(false);
        }
        else
        {
            ActiveCancelMatchBtn(true);
        }
    }

    void DiactiveCancelMatchBtn()
    {
        ActiveCancelMatchBtn(false);
    }

    void ActiveCancelMatchBtn(bool active)
    {
        GUIHelper.SetButtonActive(active, m_accessor.m_cancelMatchBtn.buttons[0]);
    }

    void CheckEndBack(System.Action endBack)
    {
        if (endBack != null)
        {
        }
    }

    /// <summary>
    /// Resets both rolling animations, fades both slots out and stops the match countdown.
    /// </summary>
    void InitPlayerInfos()
    {
        m_accessor.m_rollAnim1.Reset();
        m_accessor.m_rollAnim2.Reset();

        HidePlayerInfo(m_accessor.m_player1);
        HidePlayerInfo(m_accessor.m_player2);

        if (timeCoolDown != null)
        {
            timeCoolDown.enabled = false;
        }
    }

    /// <summary>
    /// Fades every sprite and label of the slot to 0 over 0.1 s and hides its VIP badge;
    /// ShowPlayInfoEffect reverses this.
    /// </summary>
    void HidePlayerInfo(UIVisitor visitor)
    {
        if (visitor.sprites.Length > 0)
        {
            foreach (UISprite sprite in visitor.sprites)
            {
                TweenAlpha.Begin(sprite.gameObject, 0.1f, 0f);
            }
        }

        if (visitor.labels.Length > 0)
        {
            foreach (UILabel label in visitor.labels)
            {
                TweenAlpha.Begin(label.gameObject, 0.1f, 0f);
            }
        }

        if (visitor.vipParentTs != null)
        {
            GUIHelper.ShowActive(visitor.vipParentTs, false);
        }
    }

    void SetEndPlayerIcon(UIVisitor visitor, E_JOB_TYPE jobID)
    {
        visitor.sprites[0].spriteName = GUIHelper.GetJobIconName(jobID);
    }

    void ShowPlayInfo(UIVisitor visitor, string name, int level)
    {
        visitor.labels[0].text = name;
        visitor.labels[1].text = "Lv" + level.ToString();

        StartCoroutine(ShowPlayInfoEffect(visitor));
    }

    /// <summary>
    /// All fades start in the first frame over 0.5 s; the single yield only ends the coroutine.
    /// </summary>
    IEnumerator ShowPlayInfoEffect(UIVisitor visitor)
    {
        float dur = 0.5f;
        if (visitor.sprites.Length > 0)
        {
            foreach (UISprite sprite in visitor.sprites)
            {
                TweenAlpha.Begin(sprite.gameObject, dur, 1);
            }
        }

        if (visitor.labels.Length > 0)
        {
            foreach (UILabel label in visitor.labels)
            {
                TweenAlpha.Begin(label.gameObject, dur, 1);
            }
        }

        if (visitor.vipParentTs != null)
        {
            GUIHelper.ShowActive(visitor.vipParentTs, true);
        }

        yield return null;
    }

    void StartRolling()
    {
        StartCoroutine(HandlerRolling());
    }

    /// <summary>
    /// The second slot starts rolling 0.2 s after the first.
    /// </summary>
    IEnumerator HandlerRolling()
    {
        m_accessor.m_rollAnim1.StartRolling();
        yield return new WaitForSeconds(0.2f);
        m_accessor.m_rollAnim2.StartRolling();
    }

    TimeCoolDown timeCoolDown;

    /// <summary>
    /// Also the OnSetMatchTeamWaitTime handler; each call starts a new countdown on the match time
    /// label and keeps its length for the slider.
    /// </summary>
    void SetMatchWaitTime(int matchWiatTime)
    {
        m_matchWaitTime = matchWiatTime;
        timeCoolDown = TimeCoolDown.Begin(m_accessor.m_match_timeLabel, (uint)matchWiatTime);
        timeCoolDown.mTimeType = TimeCoolDown.TimeType.FormatCountDown;

        timeCoolDown.OnUpdate = OnUpdateCallBack;
    }

    /// <summary>
    /// Sets the slider to CountTimeSpan seconds over the full wait. Example: 15 s of a 30 s wait
    /// gives 0.5.
    /// </summary>
    void OnUpdateCallBack()
    {
        if (timeCoolDown != null && IsShow)
        {
            double span = timeCoolDown.CountTimeSpan.TotalSeconds;
            float value = (float)span / m_matchWaitTime;
            m_accessor.m_match_TimeSlider.value = value;
        }
    }

    
    /// <summary>
    /// Sets four panels to alpha 0 so CallBackIE can fade them in when the popup animation plays.
    /// </summary>
    void InitAnimState()
    {
        if (!IsUIAnimOpen)
            return;

        TweenAlpha.Begin(m_accessor.m_TransArrowPanel.gameObject, 0, 0);
        TweenAlpha.Begin(m_accessor.m_LblMapName.gameObject, 0, 0);
        TweenAlpha.Begin(m_accessor.m_TransRightBGS.gameObject, 0, 0);
        TweenAlpha.Begin(m_accessor.m_TransRTPanel.gameObject, 0, 0);
    }

    
    void CallBackPopupAnim()
    {
        StartCoroutine(CallBackIE());
    }

    /// <summary>
    /// Staggered fade-in: the arrow panel first, the right backgrounds after 0.5 s, then the map
    /// name, drops and top-right panel each 0.8 of the fade duration apart.
    /// </summary>
    IEnumerator CallBackIE()
    {

        float dur = GUIHelper.SPF * 6;
        TweenAlpha.Begin(m_accessor.m_TransArrowPanel.gameObject, dur, 1);
        yield return new WaitForSeconds(0.5f);
        TweenAlpha.Begin(m_accessor.m_TransRightBGS.gameObject, dur, 1);
        yield return new WaitForSeconds(dur * 0.8f);
        TweenAlpha.Begin(m_accessor.m_LblMapName.gameObject, dur * 2, 1);
        yield return new WaitForSeconds(dur * 0.8f);
        TweenAlpha.Begin(m_accessor.m_TransDropItems.gameObject, dur, 1);
        yield return new WaitForSeconds(dur * 0.8f);
        TweenAlpha.Begin(m_accessor.m_TransRTPanel.gameObject, dur, 1);
    }

    #region 按钮
    /// <summary>
    /// With the world map open, the exit event is raised before hiding; otherwise the daily-task
    /// check runs first and the boss menu is closed in its callback.
    /// </summary>
    void BackButtonOnClick()
    {
        if (ComponentSingleton<WorldMapUI>.Ins.IsShow)
        {
            GUIGlobalEventHandler.Instance().ExitMatchTeamMenu();
            Hide();
        }
        else
            GUIHelper.CheckDailyTaskBeforeOpenMainUI(delegate
            {
                WorldMapManager.Instance().CloseBossTeamMatchMenu();
                Hide();
            },false);
    }

    /// <summary>
    /// With too few free slots, a hint offers two paths: hide and open the common system menu, or
    /// match anyway. The cancel label text is set only on the direct path.
    /// </summary>
    void MatchTeamBtnOnClick()
    {
        int emptySlot = BagManager.Instance().getAllEmptySlot();
        if (emptySlot < m_NeedBagNum)
        {
            GUIHelper.CreateCleanBagHint(m_NeedBagNum,
                delegate
                {
                    Hide();
                    GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
                },
                delegate
                {
                    MatchTeam();
                });
        }
        else
        {
            MatchTeam();
            m_accessor.m_lblCancel.text = GUIHelper.ParseStringTable(1050726);
        }
    }

    /// <summary>
    /// Match mode is set before validation, so it changes even when the level is locked or out of
    /// challenges. After validation, the server request is sent, the slots are reset and rolling
    /// starts, and the countdown, button cooldown and match sound follow.
    /// </summary>
    void MatchTeam()
    {
        matchOrInvite = true;
        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (cache == null)
            return;

        if (!CheckIsOpen(cache))
            return;

        if (!CheckHasFightCount(cache))
            return;

        GUIHelper.ShowActive(m_accessor.m_playerMainScroll1.sprites[0].transform, true);
        GUIHelper.ShowActive(m_accessor.m_playerMainScroll2.sprites[0].transform, true);

        GUIHelper.ShowActive(m_accessor.m_waitPlayer1, false);
        GUIHelper.ShowActive(m_accessor.m_waitPlayer2, false);

        GUIGlobalEventHandler.Instance().BeginRandomMatchTeam(cache.levelID);

        InitPlayerInfos();

        CurTransform = m_accessor.m_matchRoot;

        StartRolling();

        SetMatchWaitTime(waitForTimeAll);

        MatchBtn_TriggerCD();

        audioObjMatch = GUISFXHelper.PlaySFX(E_SfxType.pipei_guocheng);
    }

    /// <summary>
    /// Match cooldown in seconds, and the name of the GameObject created to host its timer.
    /// </summary>
    uint MatchBtn_CD = 60; string MatchTCDGOName = "MatchBtnTriggerCD";
    UIVisitor matchbtn_visitor;
    TimeCoolDown matchbtn_tcd;
    /// <summary>
    /// True while the match cooldown runs; ShowCopyLevelName checks it so a level change cannot
    /// re-enable the button early.
    /// </summary>
    bool inCD = false;

    /// <summary>
    /// Requires matchbtn_visitor, which CheckMatchBtnHasCD fills during InitMenuProc. The countdown
    /// is written into the button's label with a prefix, and MatchBtn_CDEnd runs when it finishes.
    /// </summary>
    void MatchBtn_TriggerCD()
    {
        if (matchbtn_visitor != null)
        {
            inCD = true;
            SetTeamMatchBtnActive(false);

            matchbtn_tcd = TimeCoolDown.Begin(TimeCoolDown.CreateTCDGameObjec(MatchTCDGOName), matchbtn_visitor.labels[0], MatchBtn_CD);
            matchbtn_tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
            matchbtn_tcd.coolTimePrefix = GUIHelper.ParseStringTable(1050727);
            matchbtn_tcd.OnFinish = MatchBtn_CDEnd;
        }
    }

    /// <summary>
    /// Re-enables the match button according to the selected level's open state, or plainly when no
    /// caches exist yet.
    /// </summary>
    void MatchBtn_CDEnd()
    {
        if (matchbtn_visitor != null)
        {
            inCD = false;
            matchbtn_visitor.labels[0].text = GUIHelper.ParseStringTable(1050728);

            if (bossLevelCaches != null)
            {
                BossLevelCache cache = GetBossLevelCache(LastIndex);
                if (cache != null)
                    SetTeamMatchBtnActive(cache.isOpened);
            }
            else
            {
                SetTeamMatchBtnActive(true);
            }
        }
    }

    /// <summary>
    /// A new timer resumes from the old timer's remaining seconds, truncated by the cast. Example:
    /// 42.7 s left restarts at 42.
    /// </summary>
    void CheckMatchBtnHasCD()
    {
        if (matchbtn_visitor == null)
            matchbtn_visitor = m_accessor.m_TransMatchTeamBtn.GetComponent<UIVisitor>();

        if (matchbtn_visitor != null && matchbtn_tcd != null && matchbtn_tcd.enabled)
        {
            inCD = true;
            SetTeamMatchBtnActive(false);

            matchbtn_tcd = TimeCoolDown.Begin(TimeCoolDown.CreateTCDGameObjec(MatchTCDGOName), matchbtn_visitor.labels[0], (uint)matchbtn_tcd.CountTimeSpan.TotalSeconds);
            matchbtn_tcd.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
            matchbtn_tcd.coolTimePrefix = GUIHelper.ParseStringTable(1050727);
            matchbtn_tcd.OnFinish = MatchBtn_CDEnd;
        }
    }

    void SetTeamMatchBtnActive(bool active)
    {
        GUIHelper.SetButtonActive(active, m_accessor.m_TransMatchTeamBtn.GetComponent<UIButton>());
    }

    /// <summary>
    /// Channel 0 is sent for union invites and 1 for world invites; both then start the shared 5 s
    /// invite cooldown.
    /// </summary>
    void UnionInviteBtnOnClick()
    {
        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (cache == null)
            return;

        if (!CheckIsOpen(cache))
            return;

        if (!CheckHasFightCount(cache))
            return;

        GUIGlobalEventHandler.Instance().SendInvitePlayer(cache.ID, cache.levelID, 0);

        ToggleInviteBtnsCD();
    }

    void WorldInviteBtnOnClick()
    {
        if (Logger.ms_bEnabled)
            Logger.Log("WorldInviteBtnOnClick");

        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (cache == null)
            return;

        if (!CheckIsOpen(cache))
            return;

        if (!CheckHasFightCount(cache))
            return;

        if (Logger.ms_bEnabled)
            Logger.Log("SendInvitePlayer");

        GUIGlobalEventHandler.Instance().SendInvitePlayer(cache.ID, cache.levelID, 1);

        ToggleInviteBtnsCD();
    }

    /// <summary>
    /// Same checks as the other invites, but the NPC invite goes by levelID and starts no cooldown.
    /// </summary>
    void InvitePlayer()
    {
        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (cache == null)
            return;

        if (!CheckIsOpen(cache))
            return;

        if (!CheckHasFightCount(cache))
            return;

        GUIGlobalEventHandler.Instance().InviteNPCPlayer(cache.levelID);
    }

    void InvitePlayerBtnOnClick()
    {
        int emptySlot = BagManager.Instance().getAllEmptySlot();
        if (emptySlot < m_NeedBagNum)
        {
            GUIHelper.CreateCleanBagHint(m_NeedBagNum,
                delegate
                {
                    Hide();
                    GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
                },
                delegate
                {
                    InvitePlayer();
                });
        }
        else
        {
            InvitePlayer();
        }
    }

    /// <summary>
    /// Shows a hint and returns false for a locked level.
    /// </summary>
    bool CheckIsOpen(BossLevelCache blc)
    {
        if (blc.isOpened)
            return true;
        Helper.ShowOpHint(1012004);
        return false;
    }

    /// <summary>
    /// challegeCount is the last value received, and it starts at 0, so this check fails until a
    /// fight-count reply or sweep result has been stored.
    /// </summary>
    bool CheckHasFightCount(BossLevelCache blc)
    {
        if (blc.challegeCount > 0)
            return true;
        Helper.showOpMsg(1012014);
        return false;
    }

    /// <summary>
    /// Resets the local panel first, then tells the server which mode to cancel.
    /// </summary>
    void CancelMatchBtnOnClick()
    {
        HideMatchMenu();
        GUIGlobalEventHandler.Instance().CancelMatchOrInvite(matchOrInvite);
    }

    /// <summary>
    /// Also the OnHideMatchMenu handler; returns to the main root with both slots cleared.
    /// </summary>
    void HideMatchMenu()
    {
        if(audioObjMatch != null)
            GUISFXHelper.Stop(audioObjMatch);
        InitPlayerInfos();
        CurTransform = m_accessor.m_mainRoot;
    }

    void TMLeftArrowOnClick()
    {
        BackBossLevel();
    }

    void TMRightArrowOnClick()
    {
        FontBossLevel();
    }

    /// <summary>
    /// Invite cooldown in seconds, and the name of its timer GameObject.
    /// </summary>
    uint InviteBtn_CD = 5; string InviteTCDGOName = "InviteBtnTriggerCD";
    TimeCoolDown inviteTCD;

    /// <summary>
    /// The timer is not bound to a label; Update writes the remaining time onto both invite buttons
    /// each frame.
    /// </summary>
    void ToggleInviteBtnsCD()
    {
        SetInviteBtnsActive(false);
        inviteTCD = TimeCoolDown.Begin(TimeCoolDown.CreateTCDGameObjec(InviteTCDGOName), InviteBtn_CD);
        inviteTCD.mTimeType = TimeCoolDown.TimeType.FormatCountDown;
        inviteTCD.OnFinish = InviteBtn_CDEnd;
    }

    /// <summary>
    /// The union button is touched only when union invites are allowed and the player has a union,
    /// so a cooldown ending cannot enable it for a non-member.
    /// </summary>
    void SetInviteBtnsActive(bool active)
    {
        if(!CloseUnionInvite && hasUnion)
            GUIHelper.SetButtonActive(active, m_accessor.m_unionBtn.buttons[0]);
        GUIHelper.SetButtonActive(active, m_accessor.m_worldBtn.buttons[0]); 
    }

    /// <summary>
    /// Restores both button captions without the countdown suffix.
    /// </summary>
    void InviteBtn_CDEnd()
    {
        if (m_accessor != null)
        {
            SetInviteBtnsActive(true);
            m_accessor.m_worldBtn.labels[0].text = GUIHelper.ParseStringTable(1050729);
            m_accessor.m_unionBtn.labels[0].text = GUIHelper.ParseStringTable(1050730);
        }
    }

    void CheckInviteBtnHasCD()
    {
        if (m_accessor != null && inviteTCD != null && inviteTCD.enabled)
        {
            SetInviteBtnsActive(false);
        }
    }

    /// <summary>
    /// While the invite timer is enabled, the remaining time is appended to the world caption, and
    /// to the union caption when that button is in use.
    /// </summary>
    void Update()
    {
        if (inviteTCD != null)
        {
            if (m_accessor != null)
            {
                if (inviteTCD.enabled)
                {
                    string coolTimeStr = inviteTCD.GetCoolTime();
                    m_accessor.m_worldBtn.labels[0].text = GUIHelper.ParseStringTable(1050729) + coolTimeStr;
                    if (!CloseUnionInvite && hasUnion)
                        m_accessor.m_unionBtn.labels[0].text = GUIHelper.ParseStringTable(1050730) + coolTimeStr;
                }
            }
        }
    }

    void SetVIPFightLimit(bool isOpen)
    {
    }

    void RefreshBlueCrystal(string blueCrystal)
    {
        if (m_accessor != null)
        {
            m_accessor.m_blueCrystalCount.text = blueCrystal;
        }
    }

    void RefreshRedCrystal(string redCrystal)
    {
        if (m_accessor != null)
        {
            m_accessor.m_redCrystalCount.text = redCrystal;
        }
    }

    /// <summary>
    /// The OnRefreshCopyLevelChallengeCount handler, also called by CheckName and sweep results. It
    /// stores the counts on the currently shown cache before updating the labels and stars.
    /// </summary>
    void RefreshFightAndStarCount(uint challegeCount, int starCount)
    {
        if (lastBossLevelCache != null)
        {
            lastBossLevelCache.challegeCount = (int)challegeCount;
            lastBossLevelCache.starCount = starCount;
        }

        if (m_accessor != null)
        {
            RefreshFightCount(challegeCount);
            SetStarValue(starCount);
        }
    }

    void RefreshFightCount(uint challegeCount)
    {
        m_accessor.m_FihgtCount.text = challegeCount.ToString();
        m_accessor.m_FightCount_TI.text = challegeCount.ToString();
    }

    /// <summary>
    /// The level ID is narrowed to ushort for the request.
    /// </summary>
    void AddFihgtCountBtnOnClick()
    {
        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (cache == null)
            return;

        GUIGlobalEventHandler.Instance().AddCopyFightCount((ushort)cache.ID);
    }

    /// <summary>
    /// Shows the buy count allowed at the current VIP level. When that is 0, it shows the lowest
    /// VIP level with a positive count instead. Example: table [0,0,2] at VIP 1 shows level 2 with
    /// 2 buys. If no level has one, both values show 0.
    /// </summary>
    void RefreshAddFightCountVip()
    {
        int curVIP = (int)VipManager.Instance().VipLevel;

        int curPossibleTimes = VipPlusConfigManager.Instance().GetIntData(VipPlusConfig.Type.EquipLevelBuyTimes, curVIP);

        if (curPossibleTimes > 0)
        {
            m_accessor.m_rmbVipHint.text = string.Format(GUIHelper.ParseStringTable(1050731), curVIP, curPossibleTimes);
        }
        else//当前vip等级不可购买时，提示可以购买的更高vip等级.
        {
            int[] datas = VipPlusConfigManager.Instance().GetVipIntDatas(VipPlusConfig.Type.EquipLevelBuyTimes);

            int vipLevel = 0;

            if (datas != null)
            {
                for (int i = 0; i < datas.Length; i++)
                {
                    if (datas[i] > 0)
                    {
                        curPossibleTimes = datas[i];
                        vipLevel = i;
                        break;
                    }
                }

                m_accessor.m_rmbVipHint.text = string.Format(GUIHelper.ParseStringTable(1050731), vipLevel, curPossibleTimes);
            }
        }
    }

    UISprite m_lastTagBg;

    /// <summary>
    /// The highlighted tag background is drawn 75 high; replacing it returns the previous one to
    /// 58.
    /// </summary>
    UISprite LastTagBg
    {
        get 
        { 
            return m_lastTagBg; 
        }
        set
        {
            if (m_lastTagBg != null)
            {
                m_lastTagBg.height = 58;
            }
            m_lastTagBg = value;
            if (m_lastTagBg != null)
            {
                m_lastTagBg.height = 75;
            }
        }
    }

    void RadomTagOnTagClick()
    {
        GUIHelper.ShowTransform(m_accessor.m_radomMatchRoot);

        GUIHelper.HideTransform(m_accessor.m_inviteMatchRoot);

        SetLastTagBg(0);
    }

    /// <summary>
    /// Switching to the invite tab also re-checks the join-copy queues.
    /// </summary>
    void TeamTagOnTagClick()
    {
        GUIHelper.HideTransform(m_accessor.m_radomMatchRoot);

        GUIHelper.ShowTransform(m_accessor.m_inviteMatchRoot);

        GUIGlobalEventHandler.Instance().CheckTeamMatchJoin_CopyQueues();

        SetLastTagBg(1);
    }

    /// <summary>
    /// Only tag indices 0 and 1 exist; larger values are ignored.
    /// </summary>
    void SetLastTagBg(int index)
    {
        if (index >= 2)
            return;

        LastTagBg = m_accessor.m_rightTags.m_tags[index].m_backGround;
    }

    /// <summary>
    /// Event handler and direct call for the map preload mask. Progress for any index other than
    /// LastIndex just deactivates the mask. Showing an inactive mask resets its slider to 0; a hide
    /// request for an inactive mask does nothing. Example: 37 of 100 shows "37/100" and tweens the
    /// slider to 0.37.
    /// </summary>
    void showlMapLoadMask(int index,bool show, int currentNumber, int count)
    {
        if (m_accessor == null)
        {
            return;
        }
        if (m_accessor.m_mapLoadMask == null)
            return;

        if (mapvisitor == null)
        {
            mapvisitor = m_accessor.m_mapLoadMask.GetComponent<UIVisitor>();
        }
        if (slidergo == null)
        {
            slidergo = m_accessor.m_mapLoadMask.transform.FindChild("loadSlider").gameObject;
        }

        if (LastIndex != index)
        {
            m_accessor.m_mapLoadMask.SetActive(false);
            return;
        }
        

        if (show)
        {
            if (m_accessor.m_mapLoadMask.activeSelf == false)
            {
                slidergo.GetComponent<UISlider>().value = 0;
                m_accessor.m_mapLoadMask.SetActive(true);
            }
        }
        else
        {
            if (m_accessor.m_mapLoadMask.activeSelf == false)
            {
                return;
            }
        }

        if (mapvisitor)
        {
            mapvisitor.labels[0].text = string.Format("{0}/{1}", currentNumber, count);
        }
        float slidervalue = (float)currentNumber / (float)count;
        StartCoroutine(updateloadSlider(show, slidervalue));


        
    }

    GameObject slidergo;


    /// <summary>
    /// Tweens the slider for 0.1 s; on a hide request it then waits a further 0.5 s before
    /// deactivating the mask.
    /// </summary>
    IEnumerator updateloadSlider(bool show, float slidervalue)
    {
        if (slidergo)
        {
            TweenSlider.Begin(slidergo, 0.1f, slidervalue);
        }
        yield return new WaitForSeconds(0.1f);
        if (show == false)
        {
            yield return new WaitForSeconds(0.5f);
            if (m_accessor != null)
            {
                m_accessor.m_mapLoadMask.SetActive(false);
            }
        }

    }


    //地图加载界面
    UIVisitor mapvisitor;
    #region 地图数据预加载
    /// <summary>
    /// Pairs laid out as (key, flag); the code reads and writes the flag at i * 2 + 1, with i the
    /// slider index, and the literal holds 20 pairs.
    /// </summary>
    int[] m_preloadCheckList ;                          //预加载状态缓存 key值为 map i, value 1 表示已经预加载
    bool m_isPreloading=false;                                        //是否正在预加载
    /// <summary>
    /// Slider index whose preload is in progress; the completion and timeout callbacks use it, not
    /// LastIndex, which may have changed meanwhile.
    /// </summary>
    int m_preloadIdx;                                       //预加载地图index

    /// <summary>
    /// Indices 0 to 2 are never preloaded. Otherwise, a level whose flag is 0 gets its list for key
    /// 102 + i, progress is polled every 0.2 s and the mask is shown. Example: LastIndex 4 checks
    /// flag slot 9 and loads list 106.
    /// </summary>
    void checkMapNeedPreload()
    {
        
        if (TSingleton<GuideHandler>.Instance().InGuide) // <- 新手引导中不要后台加载！
        {
            return;
        }

        if (m_isPreloading)             //正在预加载， 一次只能预加载一次地图数据
        {
            return;
        }
        m_preloadIdx = LastIndex;
        if (m_preloadIdx <= 2)
        {
            return;
        }
        int i = m_preloadIdx;
        
        if (m_preloadCheckList[i * 2 + 1] == 0)         //未预加载， 进行预加载
        {

            GUIGlobalEvent.Instance().ShowMapLoadingMask(LastIndex, true, 0, 1);

            string[] list = WorldMapPreloadConfigManager.Instance().getWorldMapPreloadList(102 + i);
            m_isPreloading = true;
            InvokeRepeating("preloadPercentCheck", 0.2f, 0.2f);
            AssetBundleHelper.addToBackgroundLoading(list, preloadCompleteCallback, HandleOnWorldMapPreloadTimeout);
            showlMapLoadMask(m_preloadIdx, true, 0 ,100);
        }
    }

    /// <summary>
    /// Marks the level as preloaded, persists the flags and drives the mask to 100/100 so it hides
    /// after its delay.
    /// </summary>
    void preloadCompleteCallback(object obj)
    {
        if (Logger.ms_bEnabled)
            Logger.Log("preloadCompleteCallback");
        CancelInvoke("preloadPercentCheck");
        ComponentSingleton<UILoadingUI>.Ins.updateInfo(string.Empty);
        int i = m_preloadIdx;
        m_preloadCheckList[i * 2 + 1] = 1;
        m_isPreloading = false;
        savePreloadStatusToLocal();
        showlMapLoadMask(m_preloadIdx, false, 100, 100);     
    }

    /// <summary>
    /// The flag stays 0, so selecting the level again retries the preload; background loading is
    /// cleared and the mask is hidden at 0/100.
    /// </summary>
    void HandleOnWorldMapPreloadTimeout()
    {
        if (Logger.ms_bEnabled)
            Logger.Log("HandleOnWorldMapPreloadTimeout");
        CancelInvoke("preloadPercentCheck");
        ComponentSingleton<UILoadingUI>.Ins.updateInfo(string.Empty);
        BackgroundLoadManager.Instance().clean();
        m_isPreloading = false;

        showlMapLoadMask(m_preloadIdx, false, 0, 100);
    }
    /// <summary>
    /// Polled every 0.2 s during a preload: it keeps the loading UI shown and feeds the current
    /// percentage into the mask.
    /// </summary>
    void preloadPercentCheck()
    {
        if (!ComponentSingleton<UILoadingUI>.Ins.IsShow)
        {
            ComponentSingleton<UILoadingUI>.Ins.Show();
        }
        int loadingPercent = AssetBundleHelper.getBackgroundLoadPercent();

        showlMapLoadMask(m_preloadIdx, true, loadingPercent, 100);   
    }

    /// <summary>
    /// Saves only the flag half of each pair, in order and comma-terminated. Example: with only
    /// index 3 loaded, the string starts "0,0,0,1,".
    /// </summary>
    void savePreloadStatusToLocal()
    {
        int count = m_preloadCheckList.Length;
        int val = 0;
        string localData = string.Empty;
        for (int i = 1; i < count; i += 2)
        {
            val = m_preloadCheckList[i];
            localData += val.ToString() + ",";
        }
        PlayerPrefs.SetString(E_LOCAL_DATA.mapPreloadEquip_status.ToString(), localData);
    }

    /// <summary>
    /// Builds the table only on the first call. The i-th saved value goes to flag slot i * 2 + 1,
    /// and the empty piece after the trailing comma is skipped.
    /// </summary>
    void loadPreloadStatusToLocal()
    {
        if (m_preloadCheckList != null)
        {
            return;
        }

        m_preloadCheckList = new int[]{
        0,0,1,0,2,0,3,0,4,0,5,0,6,0,7,0,8,0,9,0
        , 10, 0, 11, 0, 12, 0, 13, 0, 14, 0, 15, 0, 16, 0, 17, 0, 18, 0, 19, 0
        }; //BigWorldID作为key值

        //key 表示BigWolrdId value [key + 1] 表示是否预加载

        string localData = PlayerPrefs.GetString(E_LOCAL_DATA.mapPreloadEquip_status.ToString());
        if (!string.IsNullOrEmpty(localData))
        {
            string[] list = localData.Split(new string[] { "," }, System.StringSplitOptions.None);
            for (int i = 0, count = list.Length; i < count; i++)
            {
                localData = list[i];
                if (localData != string.Empty)
                {
                    m_preloadCheckList[i * 2 + 1] = int.Parse(localData);
                }
            }
        }
    }

    #endregion




    /// <summary>
    /// Same bag-space gate as the match and invite buttons, ending in Wipe.
    /// </summary>
    void WipeBtnOnClick()
    {
        int emptySlot = BagManager.Instance().getAllEmptySlot();
        if (emptySlot < m_NeedBagNum)
        {
            GUIHelper.CreateCleanBagHint(m_NeedBagNum,
                delegate
                {
                    Hide();
                    GUIGlobalEventHandler.Instance().OpenCommonSystemMenu();
                },
                delegate
                {
                    Wipe();
                });
        }
        else
        {
            Wipe();
        }
    }

    /// <summary>
    /// A sweep needs, in order: an opened level, a remaining challenge, player level at least the
    /// parameter plus levelLimit, and three stars. With too few raid items, the shortfall is
    /// auto-bought and Wipe is retried as the callback. Example: needing 10 and holding 4 buys 6.
    /// </summary>
    void Wipe()
    {
        BossLevelCache cache = GetBossLevelCache(LastIndex);
        if (cache == null)
            return;

        if (!CheckIsOpen(cache))
            return;

        if (!CheckHasFightCount(cache))
            return;

        MyPlayerInfo info = MyPlayerInfo.Instance();
        WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.EQUIP_COPY_NEED_LV);
        // Example: a parameter of 10 and levelLimit 40 require player level 50; below that Wipe
        // stops silently, while SetStarValue shows the reason.
        if (parConfig != null && info.Level < parConfig.parValue + cache.levelLimit)
            return;

        if (cache.starCount < 3)
            return;

        parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.EQUIP_COPY_NEED_RAIDNUM);
        if (!IsEnoughRaidItem((int)parConfig.parValue))
        {
            int diffNum = (int)parConfig.parValue - BagManager.Instance().getItemTotalNum(_raidItemId);
            AutoBuyManager.Instance().autoBuyOne(1028001, diffNum, (int)_raidItemId, Wipe);
            return;
        }

        GUIGlobalEventHandler.Instance().WipeOutLevel(cache.ID, 1, WorldMapManager.ELevelType.TeamLevel, EMobileCopyDiffcult.ECopyDiffcultNormal);
    }

    void SetStarVsb(bool visible)
    {
        if (m_accessor.stars == null)
        {
            return;
        }
        for (int i = 0; i < m_accessor.stars.Length; i++)
        {
            if (m_accessor.stars[i] != null)
            {
                m_accessor.stars[i].enabled = visible;
            }
        }
    }

    /// <summary>
    /// Fills the first count stars and empties the rest. It then disables the wipe button unless
    /// the level and three-star conditions hold, and shows the first unmet condition. Example:
    /// count 2 fills two stars and asks for 3.
    /// </summary>
    void SetStarValue(int count)
    {
        if (m_accessor.stars == null)
        {
            return;
        }
        for (int i = 0; i < m_accessor.stars.Length; i++)
        {
            if (m_accessor.stars[i] != null)
            {
                m_accessor.stars[i].spriteName = i < count ? "xingxing1" : "xingxing2";
                m_accessor.stars[i].MakePixelPerfect();
            }
        }
        m_accessor.m_wipeButton.isEnabled = false;

        MyPlayerInfo info = MyPlayerInfo.Instance();
        WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.EQUIP_COPY_NEED_LV);

        if (parConfig != null && lastBossLevelCache != null && info.Level < parConfig.parValue + lastBossLevelCache.levelLimit)
        {
            m_accessor.m_wipeDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050732), parConfig.parValue + lastBossLevelCache.levelLimit);
            return;
        }

        if (count < 3)
        {
            m_accessor.m_wipeDesLabel.text = string.Format(GUIHelper.ParseStringTable(1050733), 3);
            return;
        }

        m_accessor.m_wipeDesLabel.text = string.Empty;
        m_accessor.m_wipeButton.isEnabled = true;
    }

    /// <summary>
    /// Copies the result list before the coroutine uses it. Close handlers are cleared and one
    /// close button is hidden until the rewards finish. The swept level's remaining count comes
    /// from the returned map info.
    /// </summary>
    void WorldMapUI_OnRefreshWipeOutDatas(List<GCMobileCopySweepRst> sweepRst, LevelMap info)
    {
        if (sweepRst == null || sweepRst.Count == 0 || m_accessor.raidReward == null)
            return;

        List<GCMobileCopySweepRst> _sweepRst = new List<GCMobileCopySweepRst>(sweepRst);
        m_accessor.raidReward.gameObject.SetActive(true);
        m_accessor.raidReward.closeBt000.onClick = null;
        m_accessor.raidReward.closeBt111.onClick = null;

        GUIHelper.HideTransform(m_accessor.raidReward.closeBt111.transform);

        if (info != null)
        {
            BossLevelCache cache = bossLevelCaches.Find(x => { return x.ID == (int)info.ID; });
            if (cache != null)
            {
                cache.challegeCount = (int)info.GetRemainFightCount();
            }
        }
        startPosY = 0;

        StartCoroutine(CoolShow(_sweepRst));
        if (lastBossLevelCache != null)
            RefreshFightAndStarCount((uint)lastBossLevelCache.challegeCount, lastBossLevelCache.starCount);
    }

    /// <summary>
    /// Running y offset of the next reward block; it decreases by each block's height plus
    /// intervalDisOffset.
    /// </summary>
    float startPosY = 0;
    /// <summary>
    /// The newest reward container clone; CloseRaidReward deactivates it.
    /// </summary>
    GameObject _lastParent;

    /// <summary>
    /// Clones the reward container at the template's transform, drawn 5 depth above the root panel.
    /// Each sweep result then gets a titled block with background rows and item cells added at
    /// short intervals, and after the last result an end row with close buttons and union buff
    /// text.
    /// </summary>
    IEnumerator CoolShow(List<GCMobileCopySweepRst> rst)
    {
        GameObject newParent = Instantiate(m_accessor.raidReward.parent) as GameObject;
        if (newParent != null)
        {
            newParent.transform.parent = m_accessor.raidReward.parent.transform.parent;
            newParent.transform.localPosition = m_accessor.raidReward.parent.transform.localPosition;
            newParent.transform.localScale = m_accessor.raidReward.parent.transform.localScale;
            newParent.transform.localRotation = m_accessor.raidReward.parent.transform.localRotation;
            UIPanel rootPanel = m_accessor.GetComponent<UIPanel>();
            UIPanel mePanel = newParent.GetComponent<UIPanel>();
            if (rootPanel != null && mePanel != null)
            {
                mePanel.depth = rootPanel.depth + 5;
            }
            _lastParent = newParent;
        }
        for (int i = 0; i < rst.Count; i++)
        {
            if (rst[i] == null || rst[i].sweepPrizeItems == null)
                continue;
            ItemInMsg_CSharp[] items = rst[i].sweepPrizeItems;
            
            WaitForSeconds step1 = new WaitForSeconds(0.2f);
            yield return step1;
            GameObject newObj = CreateTempalte(m_accessor.raidReward.template.gameObject, newParent);

            if (newObj == null)
                yield break;

            GUISFXHelper.PlaySFX(E_SfxType.jiangli_lingqu);

            Vector3 tempPos = newObj.transform.localPosition;

            newObj.transform.localPosition = new Vector3(tempPos.x, startPosY, tempPos.z);

            newObj.name = i.ToString();

            LevelReward big = newObj.GetComponent<LevelReward>();
            if (big != null)
            {
                big.title.text = string.Format(GUIHelper.ParseStringTable(1050388), (i + 1).ToString());

                // Cells are the real items plus experience and gold, five per background row,
                // rounded up. Example: 7 items make 9 cells and 2 rows.
                int bgCount = FilterDataNum(items) + 2;
                if (bgCount == 0)
                {
                    bgCount = 1;
                }
                else
                {
                    if (bgCount % 5 > 0)
                    {
                        bgCount = bgCount / 5 + 1;
                    }
                    else
                    {
                        bgCount = bgCount / 5;
                    }
                }
                for (int c = 0; c < bgCount; c++)
                {
                    CreateTempalte(big.tempalteBg.gameObject, big.BgParent);
                }

                UIGrid grid = big.BgParent.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
                yield return step1;
                ResetScrollView(newParent);
                yield return step1;
            }
            else
                yield break;

            step1 = new WaitForSeconds(0.08f);

            // Counts only items that are present with a non-zero type, so cell positions stay
            // contiguous.
            int realIndex = 0;
            for (int j = 0; j < items.Length; j++)
            {          
                if (items[j] == null || items[j].itemType == 0)
                    continue;
                realIndex++;

                // Real items take consecutive positions by their count, so skipped empty entries
                // leave no gap; experience and gold follow in the next cells.
                CreateRaidItem(realIndex - 1, items[j].itemType, items[j].itemLev, items[j].itemDurableOrNum, big.template.gameObject, big.parent);

                yield return step1;
            }
            // Experience and gold take the next two cells. Example: 3 real items fill cells 0 to
            // 2, experience 3 and gold 4.
            CreateRaidItem(realIndex++, _expItemId, 0, rst[i].sweepExpVal, big.template.gameObject, big.parent);

            yield return step1;
            CreateRaidItem(realIndex++, _goldItemId, 0, rst[i].sweepMoneyNum, big.template.gameObject, big.parent);
            
            yield return step1;

            // The block's measured height moves the next block below it.
            Bounds size = NGUIMath.CalculateRelativeWidgetBounds(newObj.transform);
            startPosY -= size.max.y - size.min.y + intervalDisOffset;
        }

        yield return new WaitForSeconds(0.1f);
        //end

        GameObject end = CreateTempalte(m_accessor.raidReward.raidEndTemplate, newParent);

        if (end != null)
        {
            end.name = "End";
            Vector3 tempPos = end.transform.localPosition;

            end.transform.localPosition = new Vector3(tempPos.x, startPosY, tempPos.z);
        }

        ResetScrollView(newParent);
        m_accessor.raidReward.closeBt111.transform.localPosition = new Vector3(255, 260, -19);

        // closeBt000's handler is assigned and closeBt111's is added; CloseRaidReward removes the
        // latter, and the next sweep clears both first.
        m_accessor.raidReward.closeBt000.onClick = CloseRaidReward;
        m_accessor.raidReward.closeBt111.onClick += CloseRaidReward;

        GUISFXHelper.PlaySFX(E_SfxType.jiesuan_shengli);

        //for union buff.
        InitUnionBuffExtra(end.transform);
    }

    /// <summary>
    /// Instantiates the template active under parent with identity local transform; the caller sets
    /// the final position.
    /// </summary>
    GameObject CreateTempalte(GameObject template, GameObject parent)
    {
        GameObject obj = Instantiate(template) as GameObject;

        obj.SetActive(true);

        obj.transform.parent = parent.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.identity;
        return obj;
    }

    /// <summary>
    /// Hides the latest reward container and the panel and detaches this handler from closeBt111.
    /// </summary>
    void CloseRaidReward(GameObject go)
    {
        if (_lastParent != null)
            _lastParent.SetActive(false);

        m_accessor.raidReward.gameObject.SetActive(false);
        m_accessor.raidReward.closeBt111.onClick -= CloseRaidReward;
    }

    /// <summary>
    /// Applies the scroll view's vertical restriction when the target has one.
    /// </summary>
    void ResetScrollView(GameObject target)
    {
        if (target != null)
        {
            UIScrollView scrollView = target.GetComponent<UIScrollView>();
            if (scrollView != null)
            {
                scrollView.KengDieRestrictVertical();
            }
        }
    }

    /// <summary>
    /// Counts entries with a non-zero item type; a null or empty array gives 0.
    /// </summary>
    int FilterDataNum(ItemInMsg_CSharp[] items)
    {
        int count = 0;
        if (items != null && items.Length > 0)
        {
            foreach (ItemInMsg_CSharp item in items)
            {
                if (item.itemType != 0)
                {
                    count++;
                }
            }
        }

        return count;
    }

    /// <summary>
    /// Places the cell on a 5-wide grid of 100-unit steps. Example: index 7 lands at (200, -100).
    /// The scale tween follows a 0, 1, 0 curve, so the cell pops from 1 to 1.2 and back within 0.2
    /// s.
    /// </summary>
    void CreateRaidItem(int index, uint itemId, uint level, uint count, GameObject tempalte, GameObject parent)
    {
        GameObject obj = CreateTempalte(tempalte, parent);

        if (obj != null)
        {
            obj.name = index.ToString();
            
            LevelRewardDetail detail = obj.GetComponent<LevelRewardDetail>();

            if (detail != null)
            {
                ItemConfig data = ItemConfigManager.Instance().GetItemConfigFromCSV(itemId);

                GUIHelper.FormatEquipView(detail.icon, data, detail.qualityIcon, true);

                detail.count.text = count.ToString();

                detail.lvLabel.text = level > 0 ? string.Format("+{0}", level) : string.Empty;

                PressShowItemInfo.Get(obj, m_accessor.raidItemTipRoot, data, obj.GetComponent<Collider>(), 6);
            }

            float x = index % 5 * 100;
            float y = -(index / 5) * 100;

            obj.transform.localPosition = new Vector3(x, y, 0);
            TweenScale ts = TweenScale.Begin(obj, 0.2f, Vector3.one * 1.2f);
            ts.from = Vector3.one;
            AnimationCurve animCurve = new AnimationCurve();
            animCurve.AddKey(new Keyframe(0.0f, 0.0f));
            animCurve.AddKey(new Keyframe(0.5f, 1.0f));
            animCurve.AddKey(new Keyframe(1.0f, 0.0f));
            ts.animationCurve = animCurve;
        }
    }

    /// <summary>
    /// True when the bag holds at least times raid items.
    /// </summary>
    bool IsEnoughRaidItem(int times)
    {
        int itemNum = BagManager.Instance().getItemTotalNum(_raidItemId);
        return times <= itemNum;
    }

    void InitWipeCost()
    {
        m_accessor.m_wipeCost.text = CopyWipeCost.ToString();
    }

    /// <summary>
    /// Label 0 shows the team-copy coin buff and label 1 the experience buff; each label is emptied
    /// when the union has no such buff.
    /// </summary>
    void InitUnionBuffExtra(Transform endTs)
    {
        UIVisitor visitor = endTs.GetComponent<UIVisitor>();
        
        if(visitor == null)
            return;
        string str = UnionManager.Instance().GetUnionBuffEffectStr(EBuffTypeInUnion.EBuffType_TeamCopy_COIN);
        if (!string.IsNullOrEmpty(str))
        {
            UnionBuffEffectCreate.Create(EBuffTypeInUnion.EBuffType_TeamCopy_COIN, visitor.labels[0]);
        }
        else
        {
            visitor.labels[0].text = string.Empty;
        }

        str = UnionManager.Instance().GetUnionBuffEffectStr(EBuffTypeInUnion.EBuffType_TeamCopy_EXP);
        if (!string.IsNullOrEmpty(str))
        {
            UnionBuffEffectCreate.Create(EBuffTypeInUnion.EBuffType_TeamCopy_EXP, visitor.labels[1]);
        }
        else
        {
            visitor.labels[1].text = string.Empty;
        }
    }
    #endregion
}
