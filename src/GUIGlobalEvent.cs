public partial class GUIGlobalEvent
{
    /// <summary>
    /// Static, so a single slot is shared by every GUIGlobalEvent object rather than one per
    /// instance. It starts as null, so any code that reads it must allow for null until something
    /// assigns it.
    /// </summary>
    private static GUIGlobalEvent m_instance = null;

    /// <summary>
    /// This member and the others down to OnPlayGuideInitDatas are plain public delegate fields,
    /// not events. Any class holding the object can invoke them directly, and assigning with =
    /// replaces every handler attached so far. A field no one has set is null, so callers need a
    /// null check such as ?.Invoke() before calling.
    /// </summary>
    public System.Action OnLoginUIHideKoreaDelegate;
    /// <summary>
    /// Because this is a field, a second screen that assigns its handler with = silently removes
    /// the handler a first screen attached with +=. Only += and -= keep other listeners intact.
    /// </summary>
    public SetDevilSquareWinAwardDelegate OnSetDevilSquareWinAward;
    public SetUnionBuffEffectDelegate OnSetUnionBuffEffect;
    public System.Action<E_JOB_TYPE> OnSkillNewbieUIinit;
    public System.Action OnUpdateSkillNewbieUI;
    /// <summary>
    /// Handlers receive an int first and an ETransOpType second. The compiler checks this order for
    /// lambdas and method groups, so a handler with the arguments reversed will not compile.
    /// </summary>
    public System.Action<int, ETransOpType> OnUITransOpRst;
    /// <summary>
    /// Both parameters are int, so the compiler cannot catch arguments swapped at the call site or
    /// in a handler. Each caller and each handler must agree on which int comes first.
    /// </summary>
    public System.Action<int, int> OnsetVariantBtnCD;
    public CleanUpAstrologyBagCallbackDelegate OnCleanUpAstrologyBagCallback;
    public InitPetRevengeListDelegate OnInitPetRevengeList;
    /// <summary>
    /// The handler receives a reference to a live scene Transform, not a copy. Anything it changes
    /// on that Transform, such as parent or position, changes the object in the scene. Despite the
    /// Delegate suffix in its name, this is a field like its neighbours, so = replaces existing
    /// handlers.
    /// </summary>
    public System.Action<UnityEngine.Transform, ECrystalGatherMode> AddPlayerCrystalTagDelegate;
    /// <summary>
    /// This has the same shape as AddPlayerCrystalTagDelegate, but the second argument is a
    /// different enum type. A single handler method therefore cannot be attached to both.
    /// </summary>
    public System.Action<UnityEngine.Transform, ECrossBattleGroupType> AddSacredRuinsPlayerTagDelegate;
    /// <summary>
    /// Arrays are reference types, so every handler sees the caller's own array. A handler that
    /// writes into its elements changes the data the caller and later handlers read.
    /// </summary>
    public System.Action<ulong[]> OnRefreshWorshipButtonsState;
    public RefreshChallengeSaleCountDelegate OnRefreshChallengeSaleCount;
    public EquipDecomposeRstDelegate OnEquipDecomposeRst;
    public PlayLevelBeginAnimDelegate OnPlayLevelBeginAnim;
    public SimulateCursorMoveDelegate OnSimulateCursorMove;
    /// <summary>
    /// A handler can be given a GameObject that has already been destroyed. Unity's overloaded ==
    /// reports such an object as equal to null, but ?. and ?? do not use that overload. A null test
    /// on this argument should therefore use ==.
    /// </summary>
    public System.Action<UnityEngine.GameObject> OnAddSuperWingModle;
    /// <summary>
    /// The array is shared by reference with the caller, and this declaration does not rule out
    /// null or an empty array. Handlers that index into it need to check its length first.
    /// </summary>
    public System.Action<SuperWingData[]> OnHandleUpdateWingBagList;
    /// <summary>
    /// The same rules as the other array arguments apply here. Changes made to the array or to its
    /// elements by one handler are visible to the caller and to any handler that runs after it.
    /// </summary>
    public System.Action<PlayGuideConfig[]> OnPlayGuideInitDatas;

    /// <summary>
    /// From here on most members are events. Outside GUIGlobalEvent, code can only add handlers
    /// with += and remove them with -=, while only code inside the class can raise them. An event
    /// with no subscribers holds null, so the raising code must check for null before invoking it.
    /// </summary>
    public event RefreshServerListDelegate OnRefreshServerList;
    /// <summary>
    /// Unsubscribing with -= works only when given the same method on the same target, or the same
    /// delegate instance that was added. Writing -= with a fresh lambda, even one with identical
    /// code, removes nothing and leaves the original handler attached.
    /// </summary>
    public event SelectServerDelegate OnSelectServer;
    public event ShowRegisterUIDelegate OnShowRegisterUI;
    public event AlterAccountFailureDelegate OnAlterAccountFailure;
    public event AcquireActiveCode OnAcquireActiveCode;
    public event VerifyActiveCodeRst OnVerifyActiveCodeRst;
    public event SetInputDataDelegate OnSetInputData;
    public event System.Action OnTencentLoginSuccessDelegate;
    /// <summary>
    /// This declaration gives no guarantee that the string is non-null or non-empty. Handlers that
    /// format or parse it should handle both cases.
    /// </summary>
    public event System.Action<string> OnTencentUserInfoDelegate;
    public event System.Action OnTencentLoginOutDelegate;

    // select role
    public event RefreshSelectRolesDelegate OnRefreshSelectRoles;
    /// <summary>
    /// Handlers run one after another in the order they subscribed, on the thread that raises the
    /// event. If one handler throws, the handlers after it do not run for that raise.
    /// </summary>
    public event HandleDeleteRoleDelegate OnHandleDeleteRole;
    public event CreateRoleModleDelegate OnCreateRoleModle;
    public event OpenRoleMenuDelegate OnOpenRoleMenu;

    public event SetHandleInputDelegate OnSetHandleInput;
    public event UpdateMoveAndSkillDelegate OnUpdateMoveAndSkill;
    /// <summary>
    /// If GetMoveDirDelegate returns a value, raising this event with several subscribers still
    /// runs all of them. However, only the last handler's return value reaches the caller, and the
    /// earlier results are discarded.
    /// </summary>
    public event GetMoveDirDelegate OnGetMoveDir;
    /// <summary>
    /// The last-handler rule described for OnGetMoveDir also applies here if this delegate type
    /// returns a value. With two subscribers, the result that reaches the caller depends on which
    /// one subscribed last.
    /// </summary>
    public event GetIssureSkillSlotIDDelegate OnGetIssureSkillSlotID;
    public event RegistSkillDelegate OnRegistSkill;
    public event SetSkillEnableByMpDelegate OnSetSkillEnableByMp;
    public event SetOtherSkillActiveDelegate OnSetOtherSkillActive;
    public event HiddenGuadeSkillButtonsDelegate OnHiddenGuadeSkillButtons;
    public event RegistGiftBagDelegete OnRegistGiftBag;

    /// <summary>
    /// Subscribing the same method twice makes it run twice on each raise. A single -= removes only
    /// one of those copies, and calling -= when there is no match does nothing and does not throw.
    /// </summary>
    public event ToggleCDDelegate OnToggleCD;
    
    // MiniMap
    public event SetMiniMapDelegate OnSetMiniMap;
    public event AddMiniMapMonsterDelegate OnAddMiniMapMonster;
    /// <summary>
    /// An event keeps a reference to each handler's target object. A component that subscribes and
    /// is destroyed without calling -= stays reachable and its handler keeps running. Touching that
    /// component's destroyed Unity members inside the handler then throws.
    /// </summary>
    public event RemoveMiniMapMonsterDelegate OnRemoveMiniMapMonster;
    
    // Mail
    public event RefreshMailStateDelegate OnRefreshMailState;

    // Team Player
    public event SetTeamPlayerDelegate OnSetTeamPlayer;
    public event RefreshTeamPlayerHPOrMPDelegate OnRefreshTeamPlayerHPOrMP;

    // NPC dialog btn
    public event ActiveNPCDialogBtnDelegate OnActiveNPCDialogBtn;
    /// <summary>
    /// If this delegate type returns a value, only the last subscriber's answer reaches the code
    /// that raises the event. Any answers from earlier handlers are discarded.
    /// </summary>
    public event GetDialogBtnIsShowDelegate OnGetDialogBtnIsShow;

    //show NPC button
    public event ShowNPCButtonBtnDelegate OnShowNPCButtonBtn;

    //show Mission HUD
    public event ShowMissionHUDDelegate OnShowMissionHUD;
    
    //EX
    public event RefreshExFillAmountDelegate OnRefreshEXFillAmount;
    /// <summary>
    /// As with every event here, this only notifies listeners. Raising it does not raise any
    /// related event, so each neighbouring refresh event in the group has to be raised on its own
    /// when its data changes.
    /// </summary>
    public event ActiveEXButtonDelegate OnActiveEXButton;

    //Force
    public event RefreshServerForceDelegate OnRefreshServerForce;
    public event ToggleExtraSkillTipsDelegate OnToggleExtraSkillTips;
    public event SetSkillCanUsedByDeBuffDelegate OnSetSkillCanUsedByDeBuff;

    // Manor Fight
    public event InitManorFightHUDDelegate OnInitManorFightHUD;
    public event RefreshManorFightScoreDelegate OnRefreshManorFightScore;
    public event SetManorPlayerDeadDelegate OnSetManorPlayerDead;
    /// <summary>
    /// Handlers run synchronously inside the raise call. A slow handler therefore delays the code
    /// that raised the event and every handler subscribed after it.
    /// </summary>
    public event RefreshManorPlayerBloodSliderDelegate OnRefreshManorPlayerBloodSlider;

    // wing tap
    public event System.Action OnWingOpenTimeChangeDelegate;
    public event SetShowOrHidePlayersDelegate OnSetShowOrHidePlayers;
    public event AddManorPlayerHUDDelegate OnAddManorPlayerHUD;
    public event DeleteManorPlayerHUDDelegate OnDeleteManorPlayerHUD;

    /// <summary>
    /// If no listener is attached when this is raised, the notification is lost. A component that
    /// subscribes later receives nothing from earlier raises and must read the current state
    /// itself.
    /// </summary>
    public event ShowNGUIJoystickDelegate OnShowNGUIJoystick;

    //Player's info
    public event RefreshHeroInfoDelegate OnRefreshHeroInfo;
    public event RefreshActionPointDelegate OnRefreshActionPoint;
    public event RefreshVIPInfoDelegate OnRefreshVIPInfo;
 
    //Currency
    public event RefreshCoinDelegate OnRefreshCoin;
    public event RefreshRedCrystalDelegate OnRefreshRedCrystal;
    public event RefreshBlueCrystalDelegate OnRefreshBlueCrystal;

    //Battle ubicomm
    public event RefreshFightForceDelegate OnRefreshFightForce;
    /// <summary>
    /// Raising an event with no subscribers after a null check costs nothing. Each raise with
    /// subscribers does allocate nothing by itself, but any boxing or array arguments a delegate
    /// type carries are created by the caller on every raise.
    /// </summary>
    public event RefreshBattleHpDelegate OnRefreshBattleHp;
    public event RefreshBattleHpAlphaDelegate OnRefreshBattleHpAlpha;
    public event RefreshBattleMpDelegate OnRefreshBattelMp;
    public event SetBattleHitDelegate OnSetBattleHit;
    public event SetSacredRuinsHitDelegate OnSetSacredRuinsHit;
    /// <summary>
    /// This event has no tie to OnRefreshBattleHp or to OnRefreshBattelMp. Listeners of one receive
    /// nothing when another is raised.
    /// </summary>
    public event RefreshBuffDropDelegate OnRefreshBuffDrop;

    //expbar
    public event RefreshExpDelegate OnRefreshExp;
    public event ShowExpDelegate OnShowExp;

    
    //RebornCoin
    public event RefreshRebornCoinDelegate OnRefreshRebornCoin;

    // PVP
    public event RefreshPVPMedalHandler OnRefreshPVPMedal;

    /// <summary>
    /// 刷新圣印显示
    /// </summary>
    public event RefreshSacredSealHandler OnRefreshSacredSeal;



    public event RefreshDustDelegate OnRefreshDust;
    

    //row element
    public event ClickCommonBtnDelegate OnClickCommonBtn;
    /// <summary>
    /// 体力消耗
    /// </summary>
    public event NoticeActionPointTimeDelegate OnNoticeActionPoint;

    //map
    public event LockMainButtonControllersDelegate OnLockMainButtonControllers;
    
    public event SetAutoBtnStateDelegate OnSetAutoBtnState;

    public event RefreshHornCountDelegate OnRefreshHornCount;

    public event BetterGemToEmbedHandler OnBetterGemToEmbed;
    public event ClearHpCountDownLabelDelegate OnClearHpCountDownLabel;

    // light up battle
    public event RefreshLevelStarCounterDelegate OnRefreshLevelStarCounter;
    public event StopLevelStarCounterDelegate OnStopLevelStarCounter;
    public event ActiveLevelStarCounterDelegate OnActiveLevelStarCounter;
    public event RefreshBattlePetHeadInfoDelegate OnRefreshBattlePetHeadInfo;
    public event SetBattlePetHeadInfoStateDelegate OnSetBattlePetHeadInfoState;
    public event ActiveAutoBattleBtnDelegate OnActiveBattleBtn;
    /// <summary>
    /// Handlers that close UI in response to this event may also unsubscribe from events while a
    /// raise is running. That is allowed because the raise uses the handler list as it was when the
    /// raise began, so removed handlers still run once during that raise.
    /// </summary>
    public event HandleCloseUIWhenGotoCleanBagDelegate OnHandleCloseUIWhenGotoCleanBag;

    //MayaQuality
    public event RefreshHeroLightInfoDelegate OnRefreshHeroLightInfo;

    //Bag
    public event SetBagUITypeDelegate OnSetBagUIType;
    /// <summary>
    /// The bag events in this group are independent notifications. A change that affects both size
    /// and contents needs each relevant event raised separately, and each subscriber only hears the
    /// events it attached to.
    /// </summary>
    public event SetBagSizeDelegate OnSetBagSize;
    public event InitNormalBagItemsDelegate OnInitNormalBagItems;
    public event InitGemBagItemsDelegate OnInitGemBagItems;
    public event InitMissionBagItemsDelagate OnInitMissionBagItems;
    public event InitEquipmentsToSlotDelegate OnInitEquipmentsToSlot;
    public event AddNormalBagCellDelegate OnAddNormalBagCell;
    public event AddItemToBagDelegate OnAddItemToBag;
    public event RefreshEquipmentToSlotDelegate OnRefreshEquipmentToSlot;
    public event RefreshRoleAttributeInfoDelegate OnRefreshRoleAttributeInfo;
    public event SetPlayerJobIDAndLevelDelegate OnSetPlayerJobIDAndLevel;
    public event RefreshAddBagCellCostDelegate OnRefreshAddBagCellCost;
    public event RefreshDecomposeCountDelegate OnRefreshDecomposeCount;
    public event RefreshGemCompositeSuccessDelegate OnRefreshGemCompositeSuccess;
    public event NotifyBagItemRemovedHandler OnNotifyBagItemRemoved;
    public event ShowTidyPackTipDelegate OnShowTidyPackTip;
    public event InitPetChipBagItemsDelegate OnInitPetChipBagItems;

    /// <summary>
    /// A handler added during a raise does not run in that same raise. It is called only from the
    /// next raise onward.
    /// </summary>
    public event DecomposedCallbackDelegate OnDecomposedCallback;

    //Level
    public event CreateBigWorldDelegate OnCreateBigWorld;
    public event InitLevelMapDelegate OnInitLevelMap;
    public event OpenLevelMapDelegate OnOpenLevelMap;
    public event RefreshLevelMapStarDelegate OnRefreshLevelMapStar;
    public event RefreshWipeOutDatasDelegate OnRefreshWipeOutDatas;
    public event RefreshBloodWipeOutDatasDelegate OnRefreshBloodWipeOutDatas;
    public event MarkMissionLevelMapDelegate OnMarkMissionLevelmap;
    public event RefreshBigWorldStarAwardsDelegate OnRefreshBigWorldStarAwards;
    public event OpenLastBigWorldDelegate OnOpenLastBigWorld;
    public event RefreshLevelDialogDelegate OnRefreshLevelDialog;
    public event RefreshBigWorldUnderInfoDelegate OnRefreshBigWorldUnderInfo;
    public event PlayBigWorldMapOpenAnimDelegate OnPlayBigWorldmapOpenAnim;
    public event InitBigWorldMapOpenAnimPosDelegate OnInitBigWorldMapOpenAnimPos;
    /// <summary>
    /// Events in this level and map group carry whatever arguments their delegate types define.
    /// Nothing here orders them, so listeners cannot rely on, for example, OnInitLevelMap arriving
    /// before OnOpenLevelMap unless the raising code keeps that order.
    /// </summary>
    public event RefreshWorldMapDialogRaidDataDelegate OnRefreshWorldMapDialogRaidData;

    
    public event SetLevelClearingDatasDelegate OnSetLevelClearingDatas;
    public event SetBossWinDatasDelegate OnSetBossWinDatas;
    public event SetQualifyWinDatasDelegate OnSetQualifyWinDatas;
    public event SetPetWinDatasDelegate OnSetPetWinDatas;
    public event SetPVPWinNoAwardDelegate OnSetPVPWinNoAward;
    public event Set1v1WinDelegate OnSet1v1Win;
    /// <summary>
    /// Each result screen event here is separate. Subscribing to OnSetBossWinDatas does not deliver
    /// the 1v1 or local PVP results, which come only through their own events.
    /// </summary>
    public event SetLocalPvpFightEndDelegate OnSetLocalPvpFightEnd;

    //Strengthen (强化系统)
    public event InitStrengthenSystemEquipmentsDelegate OnInitStrengthenSystemEquipments;
    public event RefreshStrengthenDatasDelegate OnRefreshStrengthenDatas;
    public event RefreshStrengfinishDelegate OnRefreshStrengfinish;
    public event RefreshReforgDatasDelegate OnRefreshReforgDatas;
    public event RefreshReforgEndDatasDelegate OnRefreshReforgEndDatas;
    public event RefreshInlayPurcherCountDelegate OnRefreshInlayPurcherCount;
    public event RefreshInalyGemslotsViewInfoDelegate OnRefreshInalyGemslotsViewInfo;
    public event RefreshAndOpenInlayGemBagDelegate OnRefreshAndOpenInlayGemBag;
    public event SetNullStrengthenMenuDelegate OnSetNullStrengthenMenu;
    public event RefreshStrenghtenProtectCostValueDelegate OnRefreshStrenghthenProtectCostValue;
    public event SetStrenghthenProtectToggleValueDelegate OnSetStrenghthenProtectToggleValue;


    //Skill
    public event InitSkillInfoDelegate OnInitSkillInfo;
    /// <summary>
    /// Handlers run on whatever thread raises the event. Unity objects may only be used from the
    /// main thread, so raising these events from another thread makes UI handlers fail.
    /// </summary>
    public event NextLevelSKillInfoDelegate OnNextLevelSkillInfo;
    public event PlayerSKillPointDelegate OnPlayerSKillPoint;
    public event RefreshSkillDelegate OnRefreshSkill;
    public event RefreshNextSkillDelegate OnRefreshNextSkill;
    public event RefreshPlayerSKillPointDelegate OnRefreshPlayerSkillPoint;
    public event ClearPointDelegate OnClearPoint;
    public event AdvancedSkillDelegate OnAdvancedSkill;
    public event EquipSkillRstDelegate OnEquipSkillRst;
    public event ShowUpdateArrowHandler OnShowUpdateArrow;
    

    /// <summary>
    /// Removing every handler leaves the event null again, not empty. A raise after all listeners
    /// have unsubscribed must still pass the null check.
    /// </summary>
    public event ExchangeSkillDelegate OnExchangeSkill;
    public event UnloadSkillDelegate OnUnloadSkill;
    public event ShowTipMsgDelegate OnShowTipMsg;

    public event UnlockSkillRstDelegate OnUnlockSkillRst;
    public event SkillUpdateRstDelegate OnSkillUpdateRst;

    public event ActiveSkillPageRstDelegate OnActiveSkillPageRst;

    //BattleHUD
    public event AddBattleHUDDelegate OnAddBattleHUD;
    public event DeleteBattleHUDDelegate OnDeleteBattleHUD;
    public event RefreshHUDHPSliderDelegate OnRefreshHUDHPSlider;
    public event ShowBattleHUDHintDelegate OnShowBattleHUDHint;
    public event ShowAllBattleHUDDelegate OnShowAllBattleHUD;
    public event AddComoboDelegate OnAddComobo;
    public event ResetComoboDelegate OnResetComobo;
    public event RefreshMiddleHPDelegate OnRefreshMiddleHp;
    public event PlayEXFVXAnimaionDelegate OnPlayEXFVXAnimation;
    public event ActiveQualifyBtnDelegate OnActiveQualifyBtn;
    public event HpWarnningDelgate OnHpWarnning;
    public event ActiveHPButtonDelegate OnActiveHPButton;
    public event SetHPCostDelegate OnSetHPCost;
    public event ClearCDDelegate OnClearCD;
    public event AddDropHintDelegate OnAddDropHint;
    public event RemoveDropHintDelegate OnRemoveDropHint;
    public event AddChatBubbeDelegate OnAddChatBubbe;
    public event RemoveChatBubbeDelegate OnRemoveChatBubbe;
    public event RefreshCurTowerlayerDelegate OnRefreshCurTowerlayer;
    public event MonsterNearInfoDelegate OnMonsterNearInfo;
    public event SetPlayerLowMpDelegate OnSetPlayerLowMpDelegate;
    public event SetPlayerCureDelegate OnSetPlayerCure;
    public event RefreshBattleRankDelegate OnRefreshBattleRank;
    public event RefreshBattlePlayerRankDelegate onRefreshBattlePlayerRank;
    public event ShowLevelTimerDelegate OnShowLevelTimer;
    public event ShowSacredRuinsLeftTimeDelegate OnShowSacredRuinsLeftTime;
    public event PasueLevelTimerDelegate OnPasueLevelTimer;
    public event ShowAbyssTimerNoCountDelegate OnShowAbyssTimerNoCount;
    public event ShowWorldBossTimerDelegate OnShowWorldBossTimer;
    public event ShowWorldBossCountDownDelegate OnShowWorldBossCountDown;
    public event WorldBossHUDPopDelegate OnWorldBossHUDPop;
    public event ShowVictoryCountDownDelegate OnShowVictoryCountDown;
    public event ShowBattleRoleDBDelegate OnShowBattleRoleDB;
    public event StartHeadTimeCountDownDelegate OnStartHeadTimeCountDown;
    public event CastQuartzDelegate OnCastQuartz;
    public event CloseAllQuartzDelegate OnCloseAllQuartz;
    public event StopCastQuartzDelegate OnStopCastQuartz;
    /// <summary>
    /// Events in the battle HUD group above are raised independently of one another. A HUD listener
    /// that missed an add event will still receive later refresh or delete events for an entry it
    /// never created.
    /// </summary>
    public event ShowAndHideSimpleBattleHUDDelegate OnShowAndHideSimpleBattleHUD;

    //Mail
    public event RefreshMailDatasDelegate OnRefreshMailDatas;
    public event ReadMailDelegate OnReadMail;
    public event DeleteMailDelegate OnDeleteMail;
    public event OpenMailDelegate OnOpenMail;

    //Tower
    public event RefreshTowerDatasDelegate OnRefreshTowerDatas;
    public event RefreshTowerOwnDataPVEDelegate OnRefreshTowerOwnPVEData;
    public event RefreshTowerOwnDataPVPDelegate OnRefreshTowerOvenPVPData;
    public event RefreshTowerEnergyPointDelegate OnRefreshTowerEnergyPoint;
    public event InitTowerLayersDelegate OnInitTowerLayers;
    public event RefreshTowerVIPBtnsDelegate OnRefreshTowerVIPBtns;
    public event RefreshTowerStartInfoDelegate OnRefreshTowerStartInfo;
    public event BuyTowerBuffFeedBackDelegate OnBuyTowerBuffFeedBack;
    /// <summary>
    /// The same null-when-unsubscribed rule applies to every tower event. Raising code must check
    /// each one separately, because a listener on one does not imply listeners on the others.
    /// </summary>
    public event RefreshTowerEndInfoDelegate OnRefreshTowerEndInfo;

    //Shop
    public event GetOtherShopInfoesDelegate OnGethOtherShopInfoes;
    public event GetPlayerShopDetailInfoDelegate OnGetPlayerShopDetailInfo;
    /// <summary>
    /// Unlike OnGethOtherShopInfoes just above and OnGetShopListDetailInfo just below, this member
    /// is a field. Outside code can invoke it or replace its handlers with =, which the surrounding
    /// events forbid.
    /// </summary>
    public GetShopDetailInfoDelegate OnGetShopDetailInfo;
    public ModifyShopNameDelegate OnModifyShopName;
    public event GetShopListDetailInfoDelegate OnGetShopListDetailInfo;
    /// <summary>
    /// This and the next three shop members are fields as well. Whichever screen last assigns one
    /// with = is the only listener left, and any class can raise them.
    /// </summary>
    public ShopBuyItemRstDelegate OnShopBuyItemRst;
    public ShopItemOnOffRstDelegate OnShopItemOnOffRst;
    public ShopItemRestartRstDelegate OnShopItemRestartRst;
    public SaleNotifyChangeInBagDelegate OnSaleNotifyChangeInBag;


    //Abyss
    public event InitAbyssLevelDataDelegate OnInitAbyssLevelData;
    public event InitAbyssRefreshCountDelegate OnInitAbyssRefreshCount;
    public event AbyssRefreshRstDelegate OnAbyssRefreshRst;
    public event AbyssGetRewardRstDelegate OnAbyssGetRewardRst;
    /// <summary>
    /// When an abyss result is raised while no abyss UI is subscribed, nothing happens and nothing
    /// is queued. The UI must read the state again when it opens.
    /// </summary>
    public event RefreshAbyssClearDataDelegate OnRefreshAbyssClearData;

    //Maya
    public event MayaInitBodyDataDelegate OnMayaInitBodyData;
    public event MayaRefreshBodyDataDelegate OnMayaRefreshBodyData;
    public event MayaUpdateQualityRstDelegate OnMayaUpdateQualityRst;
    public event MayaUpdateAttRstDelegate OnMayaAttributeModifyRst;
    public event MayaSaveDataRstDelegate OnMayaSaveDataRst;
    /// <summary>
    /// The Maya events are notifications only and hold no data. Every value a listener needs comes
    /// through the arguments of the raise.
    /// </summary>
    public event RefreshMayaAttrValueDelegate OnRefreshMayaAttrValue;

    //DevilSquare
    public System.Action<string,int> OnDevilSquareForMainUIDataDelegate;
    /// <summary>
    /// This is a field taking one int, while OnRefreshKnowledge on the next line is an event. The
    /// two accept different operations from outside code: = and direct invoke are allowed on this
    /// one, but only += and -= on the other.
    /// </summary>
    public System.Action<int> OnDevilSquareAddChallengeTime;
    public event RefreshKnowledgeDelegate OnRefreshKnowledge;

    //name
    public event CreateNameFeedBackDelegate OnCreateNameFeedBack;

    /// <summary>
    /// These settings toggle events only announce a change. Listeners that subscribe after a toggle
    /// has flipped receive no catch-up call, so they must read the current setting themselves.
    /// </summary>
    public event SoundToggleDelegate OnSoundToggleDelegate;
    public event MusicToggleDelegate OnMusicToggleDelegate;
    public event VoiceToggleDelegate OnVoiceToggleDelegate;
    public event ArtQualityToggleDelegate OnArtQualityToggleDelegate;
    public event ShowPlayerToggleDelegate OnShowPlayerToggleDelegate;
    /// <summary>
    /// Handlers receive a single bool. Because the delegate type is a plain Action, any method
    /// taking one bool can subscribe, including ones written for the other Action&lt;bool&gt;
    /// events in this class.
    /// </summary>
    public event System.Action<bool> OnUIAnimationToggleDelegate;
    
    public event AddBuffDelegate OnAddBuff;
    public event RemoveBuffDelegate OnRemoveBuff;
    public event RemoveAllBuffDelegate OnRemoveAllBuff;
    public event AddBossBuffDelegate OnAddBossBuff;
    public event RemoveBossBuffDelegate OnRemoveBossBuff;
    /// <summary>
    /// Removal events and add events are separate. A listener must handle a remove-all arriving
    /// with nothing added, and a remove arriving for an entry it never saw.
    /// </summary>
    public event RemoveAllBossBuffDelegate OnRemoveAllBossBuff;
    public event newMailTipDelegate OnNewMailTip;
    public event skillPointTipDelegate OnSkillPointTip;
    public event rankTipDelegate OnRankTip;
    public event unionShopTipDelegate OnUnionShopTip;
    public event UnionApplyRedTipDelegate OnUnionApplyRedTip;
    public event worldBossTipDelegate OnWorldBossTip;
    public event BroadcastWorldBossStatusDelegate OnBroadcastWorldBossStatus;
    /// <summary>
    /// Tip events in this block each have their own delegate type. A single handler method can be
    /// shared between them only where the signatures match exactly.
    /// </summary>
    public event towerRewardTipDelegate OnTowerRewardTip;

    /// <summary>
    /// This has the same signature as OnActivityRedTipDelegate, so one method can be attached to
    /// both. Its NotificationManager.EType argument then tells which notification it concerns.
    /// </summary>
    public event System.Action<NotificationManager.EType, bool> OnAbyssTipDelegate;

    public event RoutineMissionTipDelegate OnRoutineMissionTip;

    public event System.Action<NotificationManager.EType, bool> OnActivityRedTipDelegate;
    public event SetRedPointTipDelegate OnSetRedPointTip;
    public event BagMoveItemResultCallbackDelegate OnBagMoveItemResultCallback;
    /// <summary>
    /// If a handler here throws, the bag result callbacks and other notifications raised later by
    /// the same caller do not run either, unless the caller catches the exception.
    /// </summary>
    public event RefreshEquipTempleNotificationDelegate OnRefreshEquipTepmpleNotification;

    public event PrivateChatTipDelegate OnPrivateChateTip;

    /// <summary>
    /// The bool is the whole payload. A listener receiving false has to reset any state it set for
    /// a previous true, because no separate hide event exists here.
    /// </summary>
    public event System.Action<bool> OnInviteFriendTipDelegate;

    public event RefreshUnionBossKillFastestDelegate OnRefreshUnionBossKillFastest;

    //vip激活提示
    public event System.Action<bool> OnVipTipVisibleDelegate;

    /// <summary>
    /// 装备试用剩余时间更新
    /// </summary>
    public event System.Action<bool, float> OnEquipCastByPropVsbDelegate;

    /// <summary>
    /// 战力榜数据刷新
    /// </summary>
    public event System.Action<System.Collections.Generic.List<FightingRankListItem>> OnRefreshFightingRanksDelegate;

    /// <summary>
    /// Like every event, this one can be raised only by code inside GUIGlobalEvent. Other classes
    /// that want to trigger the refresh have to go through a method of this class.
    /// </summary>
    public event OnRefreshPlayerEquipDelegatePlus OnRefreshPlayerEquipDelegate;

    /// <summary>
    /// 仙羽数据改变刷新
    /// </summary>
    public event System.Action<RemotePlayerArtifactData, RemotePlayerArtifactSignetList> OnRefreshArtifactDelegate;

    /// <summary>
    /// 排行榜列表切换刷新
    /// </summary>
    public event System.Action<ForceRankManager.EType> OnRankToggleRefreshDelegate;

    /// <summary>
    /// 等级榜数据刷新
    /// </summary>
    public event System.Action<System.Collections.Generic.List<LevelRankListItem>> OnRefreshLevelRankDelegate;

    /// <summary>
    /// 帮派榜数据刷新
    /// </summary>
    public event System.Action<System.Collections.Generic.List<UnionRankListItem>> OnRefreshUnionRankDelegate;

    /// <summary>
    /// 新的通用榜单名次刷新
    /// </summary>
    public event System.Action<int, System.Collections.Generic.List<NewRankListItemStruct>> OnRefreshNewRankDelegate;

    /// <summary>
    /// 当前选择活动显示自己的排名
    /// </summary>
    public event System.Action<int, ForceRankManager.EType> OnShowSelfInfoDelegate;

    /// <summary>
    /// 当前选择活动显示自己的公会
    /// </summary>
    public event System.Action<int> OnShowSelfUnionDelegate;
    /// <summary>
    /// 日常活动红点提示
    /// </summary>
    public event DailyMissionTipDelegate OnDailyMissionTip;
    /// <summary>
    /// 每日之路
    /// </summary>
    public event System.Action<System.Collections.Generic.List<ReachLevelConfig>> OnSetReachLevelInfoDelegate;
    /// <summary>
    /// 每日活动
    /// </summary>
    public event System.Action<System.Collections.Generic.List<DailyMissionActionPoint>> OnSetDailyMissionActionPointDelegate;
    /// <summary>
    /// 每日活动内嵌页面红点
    /// </summary>
    public event System.Action<EDailyMsToggle, int> OnSetDailyMissionInnerTipsDelegate;

    /// <summary>
    /// 战斗达成
    /// </summary>
    public event System.Action<System.Collections.Generic.List<ReachFightNumConfig>> OnDailyMissionReachFightNumDelegate;
    /// <summary>
    /// 无尽达成
    /// </summary>
    public event System.Action<System.Collections.Generic.List<ReachTowerConfig>,uint> OnDailyMissionReachTowerDelegate;

    /// <summary>
    /// 宝石镶嵌按钮红点
    /// </summary>
    public event System.Action<bool> OnGemMosaicTipDelegate;

    /// <summary>
    /// 成就Tip显示
    /// </summary>
    public event System.Action<bool> OnAchievementTipDelegate;
    

    /// <summary>
    /// qte窗口倒计时更新
    /// </summary>
    public event System.Action<float> OnSetQTELeftTimeDelegate;
    /// <summary>
    /// 体力UI界面初始化
    /// </summary>
    public event System.Action<uint, string, int, int> OnActionPointUIInitDelegate;

    /// <summary>
    /// 行动力恢复数据更新
    /// </summary>
    public event System.Action<int, int> OnActionPointUIRecoverDelegate;


    /// <summary>
    /// 初始化签到界面
    /// </summary>
    public event System.Action<SignDailySys, System.Collections.Generic.List<SignSysConfig>> OnSetSignUIInfoDelegate;

    /// <summary>
    /// 签到系统红点提示刷新
    /// </summary>
    public event System.Action<bool> OnSignSysTipDelegate;

    /// <summary>
    /// 人物光翼属性刷新
    /// </summary>
    public event System.Action<string, string[], float[]> OnWingPreviewPropertyDelegate;

    /// <summary>
    /// 人物光翼冷却刷新
    /// </summary>
    public event System.Action<double> OnWingPreviewCooldownDelegate;


    //宠物相关
    /// <summary>
    /// 宠物整体红点提示
    /// </summary>
    public event System.Action<bool> OnTotalTipDelegate;
    /// <summary>
    /// 宠物红点提示
    /// </summary>
    public event System.Action<bool> OnPetTotalTipDelegate;
    /// <summary>
    /// 宠物碎片红点提示
    /// </summary>
    public event System.Action<bool> OnPetPieceTipDelegate;
    /// <summary>
    /// 宠物技能红点提示
    /// </summary>
    public event System.Action<bool> OnPetSkillTipDelegate;
    /// <summary>
    /// 宠物升阶红点提示
    /// </summary>
    public event System.Action<bool> OnPetUpgradeTipDelegate;
    /// <summary>
    /// 宠物怪孵化/进化按钮显示（小红点）
    /// </summary>
    public event System.Action<bool> OnPetCanActiveTipOrEvolution;

    // PVP
    public event RefreshPVPPrizesDelegate OnRefreshPVPPrizes;
    /// <summary>
    /// The PvpRankInfoEle array is shared by reference with the caller and with every handler.
    /// Sorting or changing it inside one handler changes what later handlers and the caller see.
    /// </summary>
    public event System.Action<PvpRankInfoEle[]> OnRefreshPVPRanksDelegate;
    public event RefreshPVPClearingTimeDelegate OnRefreshPVPClearingTime;
    public event RefreshPVPArenaInfoDelegate OnRefreshPVPArenaInfo;
    public event RefreshPVPStartMatchDelegate OnRefreshPVPStartMatch;
    public event RefreshPVPCancelMatchDelegate OnRefreshPVPCancelRivalMatch;
    public event RefreshPVPMatchEndDelegate OnRefreshPVPMatchEnd;
    /// <summary>
    /// This is a separate event from OnRefreshPVPMatchEnd. Listeners interested in both kinds of
    /// match end must subscribe to each.
    /// </summary>
    public event LocalPvpMatchEndDelegate OnLocalPvpMatchEnd;
    public event RefreshPVPRivalHeroInfoDelegate OnRefreshPVPRivalHeroInfo;
    public event RefreshLocalPvpRivalHeroInfoDelegate OnRefreshLocalPvpRivalHeroInfo;
    public event RefreshLocalPvpSelfInfoDelegate OnRefreshLocalPvpSelfInfo;
    public event ShowLocalPvpRankDataDelegate OnShowLocalPvpRankData;
    public event SetLocalPvpRankEquipInfoDelegate OnSetLocalPvpRankEquipInfo;
    /// <summary>
    /// Handlers attached here are not called by the other PVP events. Raising OnRefreshPVPMatchEnd,
    /// for example, plays nothing through this event.
    /// </summary>
    public event PlayPvpuiFvxDelegate OnPlayPvpuiFvx;

    //APC
    public event RefreshAchievementListDelegate OnRefreshAchievementList;
    public event RefreshAchievementitemDelegate OnRefreshAchievementitem;
    /// <summary>
    /// A popup handler that opens UI runs inside the raise. Any exception it throws reaches the
    /// raising code and skips the handlers subscribed after it.
    /// </summary>
    public event NoticeACPopupDelegate OnNoticeACPopup;


}
