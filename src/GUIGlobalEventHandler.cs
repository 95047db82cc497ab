/*
 * Lets one part of the game announce an action and another part react, without either one holding
 * a reference to the other. The single shared object returned by Instance holds the delegate
 * types, the event and delegate fields, and one raise method per action. A raise method checks its
 * handler for null and then invokes it, so raising with no subscriber does nothing. Raise methods
 * that return bool report whether a handler ran. Two areas carry real logic: the menu open and
 * close notifications also show or hide the newbie guide overlay before subscribers run, and
 * SetSceneRenderEnabled shrinks or restores the main camera's far clip plane, retrying on a 0.1 s
 * coroutine until a camera exists.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using System;
using System.Collections.Generic;

/// <summary>
/// Keeps no game state of its own beyond the handler lists stored in its events and delegate
/// fields. What any raise method does therefore depends entirely on who has subscribed at the
/// moment it is called. Subscribing and raising must both go through the object returned by
/// Instance, or the two sides will never meet.
/// </summary>
public class GUIGlobalEventHandler
{
    /// <summary>
    /// Backing field for Instance. It stays null until the first Instance call and is not cleared
    /// anywhere in this class, so handlers subscribed to it stay attached for the rest of the
    /// process unless their owners unsubscribe.
    /// </summary>
    private static GUIGlobalEventHandler m_intance = null;

    #region call back type defines

    /// <summary>
    /// Each delegate type fixes the argument list a subscriber must accept. The matching raise
    /// method further down forwards its own parameters to the handler unchanged and in the same
    /// order.
    /// </summary>
    public delegate void StartBtnClickDelegate(string username, string password);
	/// <summary>
	/// Single-string shape; VerifyBtOnClick passes its activeCode argument straight through in this
	/// form.
	/// </summary>
	public delegate void VerifyBtOnClickDelegate(string str);
	public delegate void NPCDialogNextDelegate();
    /// <summary>
    /// Registration and login both carry a plain name and password string pair; RegistAccount and
    /// LoginAccount forward them as given, with no trimming or emptiness checks here.
    /// </summary>
    public delegate void RegistAccountDelegate(string name, string password);
    public delegate void LoginAccountDelegate(string name, string password);
	public delegate void ShowInputUIDelegate();
    /// <summary>
    /// Role identifiers travel as 64-bit unsigned values; EnterGame, DeleteRole and DisplayRole
    /// take UInt64, which is the same type as ulong, and pass the id on without conversion.
    /// </summary>
    public delegate void EnterGameDelegate(ulong roleID);
	/// <summary>
	/// occupation is a plain int chosen by the caller; nothing on this path checks it against a set
	/// of valid classes before CreateRole hands it to subscribers.
	/// </summary>
	public delegate void CreateRoleDelegate(string name,int occupation);
	public delegate void BackLoginDelegate();
    public delegate void DeleteRoleDelegate(ulong _roleID);
    /// <summary>
    /// The display mode is an enum nested inside RoleUI, so subscribers to OnDisplayRole depend on
    /// that type as well as on the role id.
    /// </summary>
    public delegate void DisplayRoleDelegate(ulong roleID,RoleUI.DisplayType type);
	/// <summary>
	/// A bool can express only two rotation senses; RotateRole forwards it untouched.
	/// </summary>
	public delegate void RotateRoleDelegate(bool direction);
	/// <summary>
	/// The int job type reaches OnEnterNewBieGuide handlers exactly as EnterNewBieGuide received
	/// it.
	/// </summary>
	public delegate void EnterNewBieGuideDelegate (int jobType);
	public delegate void EnterCreateRoleMenuDelegate ();
	public delegate void EnterSeleteRoleMenuDelegate ();
	public delegate void CreateNameDelegate (string name);
    public delegate void ReceiveGiftDeleaget(int giftType);
    public delegate void AddActionPointDelegate();
    public delegate void OnOpenMainUIBCDelegate();
    public delegate void ClickHPButtonDelegate();
    public delegate void SkipBattleDelegate();
    public delegate void AutoBattleClickDelegate();
    public delegate void OnEnterMainCityNoticeDelegate();
    public delegate void PullbackPetDelegate();

    /// <summary>
    /// Parameterless menu delegates carry no data, so a subscriber that needs context, such as
    /// which tab to show, has to read it from its own state rather than from the call.
    /// </summary>
    public delegate void OpenPopupMenuDelegate();

	public delegate void OpenVIPMenuDelegate ();
	public delegate void OpenMapLevelMenuDelegate ();
	public delegate void OpenMissionMenuDelegate ();
	public delegate void OpenCommonSystemMenuDelegate ();
	public delegate void OpenBagMenuDelegate ();
	public delegate void CloseBagMenuDelegate ();
	public delegate void OpenAttributeDeletate ();
	public delegate void OpenDradonMenuDelegate ();
	public delegate void OpenSkillMenuDelegate ();
	public delegate void OpenAstrologyMenuDelegate ();
	public delegate void OpenForgingMenuDelegate ();
	public delegate void OpenAllianceMenuDelegate ();
	public delegate void OpenTechnologyMenuDelegate ();
	public delegate void OpenStoreMenuDelegate ();
	public delegate void OpenMainMenuDelegate ();
	public delegate void OpenMayaTrainMenuDelegate ();
	public delegate void OpenConsignmentMenuDelegate ();
	public delegate void OpenEquipTempleMenuDelegate ();
    public delegate void OpenAchievementMenuDelegate();
    public delegate void OpenSettingMenuDelegate();
    public delegate void OpenMailMenuDelegate();
    public delegate void CloseMailMenuDelegate();

    public delegate void OpenTowerMenuDelegate();

    public delegate void OpenAbyssMenuDelegate();

    public delegate void OpenQualifyingMenuDelegate();

    public delegate void OpenChatMenuDelegate();

    public delegate void OpenWorldBossMenuDelegate();

    public delegate void OpenDailyTasksMenuDelegate();
    #region AllUnionBoss
    /// <summary>
    /// Union boss actions: a visibility flag, a quick-enter mode taken from an enum nested in
    /// MainUI, and a parameterless entry request.
    /// </summary>
    public delegate void ShowOrHidePlayersInBossFightDelegate(bool show);
    public delegate void QuickEnterUnionBossDelegate(MainUI.E_QUICK_ENTER_TYPE type);
    public delegate void QuickEnterUnionFightDelegate();
    #endregion
    public delegate void ExitLevelDelegate();
    /// <summary>
    /// Passes both the item and its EquipmentInfos, so the subscriber receives everything it needs
    /// to rebuild suit data in one call.
    /// </summary>
    public delegate void RequestRefreshSuitInfoDelegate(UIItem item, EquipmentInfos equipInfos);
    /// <summary>
    /// The index is a plain int that is not range-checked here; AddNormalBagCell forwards whatever
    /// the caller supplied.
    /// </summary>
    public delegate void RequestAddNormalBagCellDelegate(int idx);
    /// <summary>
    /// The batch flag tells the handler whether to act once or in bulk; the same pattern appears in
    /// UseProsDelegate below.
    /// </summary>
    public delegate void SyntheticGemDelegate(UIItem _gemItem, bool batch);
    public delegate void UseProsDelegate(UIItem _prosItem, bool batch);
    /// <summary>
    /// Describes a move as a source region and index plus a destination region and index. Neither
    /// index is bounds-checked before it reaches the handler, so a negative value arrives
    /// unchanged.
    /// </summary>
    public delegate void ItemPositionChangeDelegate(E_ITEMOP_REGION_CSharp _startRegion, int _startIndex, E_ITEMOP_REGION_CSharp _endRegion, int _endIndex);
    /// <summary>
    /// Arrays are reference types, so a handler that changes elements of _items also changes the
    /// caller's array; a null array is forwarded as null.
    /// </summary>
    public delegate void SellItemDelegate(UIItem[] _items);
    public delegate void EquipmentDecomposeDelegate(UIItem[] item);
    public delegate void RequestDecomposePreviewDeleagte(UIItem[] item);
    public delegate void RequestBagDelegate(BagUI.E_Tag type);
    public delegate void RequestAttributeInfoDelegate();
    public delegate void RequestCleanUpBagDelegate();
    public delegate void ModifyRoleNameDelegate(string newName);
    /// <summary>
    /// The level id and difficulty enum are forwarded as a pair; EnterLevelFromWorldMap and
    /// RequestOpenLevelDialog both use this pair.
    /// </summary>
    public delegate void EnterLevelFromWorldMapDelegate(int levelID, WorldMapManager.ELevelNandu nandu);
    public delegate void EnterTeamMatchMenuDelegate(int levelID);
    /// <summary>
    /// Carries a repeat count alongside the level id, the level type and the difficulty; zero or
    /// negative counts are passed on unchanged.
    /// </summary>
    public delegate void WipeOutLevelDelegate(int levelID, int times, WorldMapManager.ELevelType type, EMobileCopyDiffcult diffcult);
    public delegate void CloseWorldMapUIDelegate();
    /// <summary>
    /// Both ids are uint, so callers holding int values must cast them, and a negative int cast
    /// unchecked becomes a very large uint.
    /// </summary>
    public delegate void GetWorldMapAwardDelegate(uint worldMapId,uint awardLevel);
    /// <summary>
    /// saveInPres is a bool the handler receives alongside the id; this class does not store the id
    /// itself.
    /// </summary>
    public delegate void SetLastBigworldMapIDDelegate(int id, bool saveInPres);
    public delegate void RequestOpenLevelDialogDelegate(int levelID, WorldMapManager.ELevelNandu nandu);
    public delegate void RequestWorldMapUnderDataDelegate(int bigID);
    public delegate void RequestResetRaidCountDelegate(int levelID);

    /// <summary>
    /// ConfirmReborn supplies true for bCost when its caller omits the argument, so a parameterless
    /// call asks for the costing variant.
    /// </summary>
    public delegate void ConfirmRebornDelegate(bool bCost);
    public delegate void ExitLevelAfterDeadDelegate();
    public delegate void LevelClearingGetRewardsDelegate();
    public delegate void RequestEquipmentStrengthenInfoDelegate(UIItem item);
    /// <summary>
    /// The probability is whatever float the caller computed; nothing here clamps it, so values
    /// outside 0 to 1 reach the handler as given.
    /// </summary>
    public delegate void StrengthenEquipmentDelegate(bool isProtect, UIItem item, float strengthen_Probability);
    public delegate void RequestReforgDatasDelegate(UIItem item);
    /// <summary>
    /// lockIndex is passed as the same array object the caller holds, together with an int cost; a
    /// null or empty array is forwarded unchanged.
    /// </summary>
    public delegate void ReforgEquipmentDelegate(UIItem item, int[] lockIndex, int lockCost);
    public delegate void RequestInlayPurcherCountDelegate();
    public delegate void RequestInlayGemBagInfoDelegate();
    /// <summary>
    /// autoBuy is forwarded with the item and slot index so a subscriber can decide whether to
    /// purchase a missing requirement.
    /// </summary>
    public delegate void InlayUnlockGemslotDelegate(UIItem item, int gemSlotIndex, bool autoBuy);
    public delegate void InlayRemoveGemDelegate(UIItem item, int gemSlotIndex);
    /// <summary>
    /// Takes the equipment item, the slot index and the UIItem to place into that slot.
    /// </summary>
    public delegate void InlayReplaceGemDelegate(UIItem item, int gemSlotIndex, UIItem replaceGemUID);
    public delegate void RefreshLastPetEquipDatasDelegate(PetEquipItem[] pets);
    
    /// <summary>
    /// One delegate serves both directions: isLast true asks for the previous entry and false for
    /// the next, relative to data.
    /// </summary>
    public delegate void LastOrNextPetDataReqDelegate(DragonData data, bool isLast);
    public delegate void NoticePetDeadDelegate();
    public delegate void NoticePlayerRelifeEndDelegate();
    public delegate void RequestSkillUpgradeDelegate(int position);
    public delegate void RequestNextSkillInfoDelegate(int position);
    public delegate void RequestClearPoinAlltDelegate();
    public delegate void RequestEquipSkillDelegate(int position, int slotID);
    /// <summary>
    /// Unlike RequestEquipSkillDelegate, which takes an int position and slot, this variant
    /// identifies the skill and slot by uint ids.
    /// </summary>
    public delegate void RequestEquipSkillAutoDelegate(uint skillID, uint slotID);
    /// <summary>
    /// Source and destination positions are plain ints, forwarded in that order by
    /// RequestCoverSkill.
    /// </summary>
    public delegate void RequestCoverSkillDelegate(int srcPos, int desPos);
    public delegate void RequestUnloadSkillDelegate(int slotID);
    public delegate void RequestUnLockSkillDelegate(SkillInfo skillInfo);
    public delegate void JudgeSkillEquipDelagte();

    public delegate void SelectSkillPageDelegate(int pageIndex);
    public delegate void ActiveSkillPageReqDelegate();
    /// <summary>
    /// noticeServer is handed to the handler together with the mail id, so a subscriber can remove
    /// a mail locally with or without a server round trip.
    /// </summary>
    public delegate void RequestDeleteMailDelegate(uint mailID, bool noticeServer);
    public delegate void RequestPickMailAccessoryDelegate(uint mailID);
    public delegate void RequestOpenMailDelegate(int mailIndex);
    public delegate void RequestBatchPickMailDelegate();
    public delegate void RequestResortMailsDelegate();
    /// <summary>
    /// The int times argument is forwarded as is; the PvE and PvP reward delegates share the same
    /// shape.
    /// </summary>
    public delegate void GetTowerPVERewardDelegate(int times);
    public delegate void GetTowerPVPRewardDelegate(int times);
    public delegate void TowerStartDelegate(int layer);
    public delegate void TowerStartDirectDelegate();
    /// <summary>
    /// The tower button type is an enum; TowerAddBuff passes it through unchanged.
    /// </summary>
    public delegate void TowerAddBuffDelegate(E_UI_TOWER_BTNTYPE type);
    public delegate void QuitTowerDelegate();
    public delegate void NextTowerLayerDelegate();
    public delegate void AddEnergyPointDelegate();
    public delegate void TowerAgainDelegate();
    public delegate void ExitTowerMenuDelegate();

    /// <summary>
    /// isSearch is the only argument, forwarded untouched by RequestRefreshOtherShop.
    /// </summary>
    public delegate void RequestRefreshOtherShopDelegate(bool isSearch);

    public delegate void RequestShopDetailInfoDelegate(uint shopId);
    /// <summary>
    /// Takes a whole array of shop ids so a single call can ask for several shops at once.
    /// </summary>
    public delegate void RequestShopListDetailInfoDelegate(uint[] shopList);

    /// <summary>
    /// itemIndex is a byte (0 to 255) and itemType and itemNum are ushort (0 to 65535). Callers
    /// holding ints must cast, and an unchecked cast wraps: 65536 becomes 0 and 70000 becomes 4464.
    /// </summary>
    public delegate void RequestBuyItemDelegate(uint shopId, byte itemIndex, ushort itemType, ushort itemNum, uint totalCrystal);
    public delegate void RequestRenameShopDelegate(string shopName);
    /// <summary>
    /// The bag type arrives here as an int, while RequestShopItemOffDelegate takes the BagType
    /// enum; callers must convert accordingly.
    /// </summary>
    public delegate void RequestShopItemOnDelegate(bool isOn, int bagType, byte slot, ushort itemCount,  byte shopIdx, uint price);
    public delegate void RequestShopItemOffDelegate(bool isOn, byte slot,  byte shopIdx, BagType bagType);
    /// <summary>
    /// Restarting a listing takes only the byte slot index and a uint price.
    /// </summary>
    public delegate void RequestShopItemRestartDelegate(byte itemIndex, uint price);

    #region Abyss
    /// <summary>
    /// addBuff travels with the level index so one request can enter a level with or without a
    /// buff.
    /// </summary>
    public delegate void RequestAbyssEnterLevelDelegate(int levelIndex, bool addBuff);
    public delegate void RequestAbyssRefreshDelegate();
    public delegate void RequestAbyssGetRewardDelegate(int levelIndex);
    public delegate void RequestAbyssWipeOutLevelDelegate();
    public delegate void RequestAbyssCloseUIDelegate();
    public delegate void ExitAbyssClearDelegate();
    public delegate void AbyssTimerOverDelegate();
    #endregion

    #region Setting
    /// <summary>
    /// Setting toggles: each carries a single bool that the matching SetRequest method forwards as
    /// is.
    /// </summary>
    public delegate void OnRequestSubmitSuggestionDelegate(string context);
    public delegate void OnRequestSetSoundDelegate(bool on);
    public delegate void OnRequestSetMusicDelegate(bool on);
    public delegate void OnRequestSetVoiceDelegate(bool on);
    public delegate void OnRequestSetQualityDelegate(bool on);
    public delegate void OnRequestSetShowPlayerDelegate(bool on);
    #endregion

    #region Menu
    /// <summary>
    /// Menu notifications carry the UI identifier enum from GUIMenuConfig; the open variant is the
    /// one that also drives the newbie guide logic.
    /// </summary>
    public delegate void RevieceOpenMenuEnumDelegate(GUIMenuConfig.E_UINameType menuType);
    public delegate void RevieceCloseMenuEnumDelegate(GUIMenuConfig.E_UINameType menuType);
    public delegate void OpenMenuAndStopPlayerMovingDelegate(GUIMenuConfig.E_UINameType menuType);
    #endregion

    #region Bloody Castle
    public delegate void OpenBloodCastleUIDelegate();
    /// <summary>
    /// A single bool chooses between the two start modes; the handler receives it as is.
    /// </summary>
    public delegate void StartBloodMatchDelegate(bool MatchOrInvite);
    public delegate void CancelBloodMatchDelegate();
    public delegate void ExitBloodMatchUIDelegate();
    /// <summary>
    /// isSolo is forwarded by BloodCastleMatchUIEnd without change.
    /// </summary>
    public delegate void BloodCastleMatchUIEndDelegate(bool isSolo);
    public delegate void RequestWipeBloodCastleLevelDelegate();
    #endregion

    #region FailureSceneBack
    public delegate void BossFairlureCallBackDelegate();
    #endregion

    #region GoldenCastle
    /// <summary>
    /// The int index is supplied by intoCastleUI, which defaults it to 0.
    /// </summary>
    public delegate void intoCastleUIDelegate(int index);
    public delegate void GetGoldenCastleInfoDelegate();
    public delegate void openGoldenTreasureUIDelegate();
    public delegate void openCastleFeteUIDelegate();
    public delegate void StartWarBtnDelegate();
    public delegate void OpenDungeonUIDirectDelegate();
    public delegate void OpenCastleFeteDirectDelegate();
    public delegate void UseOneBombDelegate();
    public delegate void GetGoldenHallThunderInfoDelegate();
    #endregion


    #region NPCBillboard
    /// <summary>
    /// An event declared with System.Action instead of a custom delegate type; the explicit null is
    /// the same as the default value of an event field.
    /// </summary>
    public event System.Action OnOpenNPCBillboardUIDelegate = null;
    #endregion
    #region MenubarRedtip
    public delegate void OpenActivityUIDelegate();
    public delegate void OpenCommonUIDelegate();
    #endregion

    #region EquipFurnance(装备熔炼)

    #endregion

    #region RoleStrengthen

    /// <summary>
    /// Raised by ExcuteOpenStrengthUI, which reports whether any handler ran.
    /// </summary>
    public event System.Action OpenStrengthUI = null;

    #endregion

    #region DragonUI
    /// <summary>
    /// Raised by ExcuteOpenPetUI.
    /// </summary>
    public event System.Action OpenPetUI = null;
    #endregion

    #region DailyMission

    /// <summary>
    /// Raised by ExcuteOpenDailyMissionUI.
    /// </summary>
    public event System.Action OpenDailyMissionUI = null;

    #endregion

    #region ForceRank

	/// <summary>
	/// Passes a 64-bit role id, a uint rank and the ranking type enum from ForceRankManager;
	/// SetLookForPlayerInfo forwards all three in this order.
	/// </summary>
	public event System.Action<UInt64,uint,ForceRankManager.EType> OnLookForPlayerInfoDelegate = null;

	/// <summary>
	/// The equipment lookup carries only the rank and the type, with no role id.
	/// </summary>
	public event System.Action<uint,ForceRankManager.EType> OnLookForPlayerEquipDelegate = null;

    public event System.Action OnCloseForceRankUIDelegate = null;

    /// <summary>
    /// GetRankDataCheckDelegate raises this with the ranking type it receives.
    /// </summary>
    public event System.Action<ForceRankManager.EType> OnRankDataCheckDelegate = null;

    #endregion

    #region Force Level

    /// <summary>
    /// SetForceLevelUIToggle raises this with the ranking type; nothing is returned to the caller.
    /// </summary>
    public event System.Action<ForceRankManager.EType> OnForceLevelUIToggleDelegate = null;

    #endregion

    #region ActionPoint

    /// <summary>
    /// Action point and QTE notifications; each of their raise methods returns whether a handler
    /// ran.
    /// </summary>
    public event System.Action OnQTELateCloseDelegate = null;

    public event System.Action OnActionPointConfirmDelegate = null;

    public event System.Action OnActionPointCancelDelegate = null;

    #endregion

    #region Sign System

    /// <summary>
    /// Sign-in system events; SetGetSignSysGift, SetSignSysUIClose and SetSignSysHelp raise them
    /// and report whether any handler existed.
    /// </summary>
    public event System.Action OnGetSignSysGiftDelegate = null;

    public event System.Action OnSignSysCloseUIDelegate = null;

    public event System.Action OnSignSysHelpDelegate = null;

    #endregion

    #region PvP Arena New

    /// <summary>
    /// PvP arena delegate types; the matching events are declared in the PVPArena region further
    /// down.
    /// </summary>
    public delegate void OpenPVPArenaMenuDelegate();
	public delegate void AutoPVPRivalMatchDelegate();
    public delegate void StartPVPRivalMatchDelegate();
    public delegate void StartLocalPvpMatchDelegate();
    public delegate void CancelPVPRivalMatchDelegate();
	public delegate void OpenPVPOldRanklistMenuDelegate();
	public delegate void StartPVPEnterFrayDelegate();
	public delegate void OpenPVPMedalShopDelegate();
	public delegate void ExitPVPArenaMenuDelegate();
	public delegate void GetArenaRankWithGroupidDelegate(int groupid);
	public delegate void GetPVPPrizesDelegate();
	public delegate void PVPBuyChallengesNumberDelegate(int number); //购买pvp挑战次数
	public delegate void OpenLocalPvpDelegate();
	public delegate void CloseLocalPvpDelegate();
	public delegate void CancelLocalPvpMatchDelegate();
	public delegate void OpenLocalPvpRankDelegate();
	public delegate void AddLocalPvpChallengesNumberDelegate();
	/// <summary>
	/// The achievement id is a plain int forwarded by AchievementPrizes.
	/// </summary>
	public delegate void AchievementPrizesDelegate(int Achievementid);
	
	#endregion

    #region Tibet Mine

    /// <summary>
    /// Mine delegate types; their raise methods mostly return bool, except UsePandaBuff.
    /// </summary>
    public delegate void OpenMineMenuDelegate();
    public delegate void StartScoopMineDelegate();
    public delegate void quitMineUIDelegate();
    /// <summary>
    /// consumeCrystal and nums are forwarded together by StopScoopMine.
    /// </summary>
    public delegate void StopScoopMineDelegate(bool consumeCrystal, int nums);
    public delegate void GetScoopMineInfoDelegate();
    public delegate void UsePandaBuffDelegate();

    #endregion
    #region Turn Table

    #endregion
    /// <summary>
    /// Wing preview open and close events, raised by SetWingPreviewOpen and SetWingPreviewClose.
    /// </summary>
    public event System.Action OnWingPreviewCloseDelegate = null;
    public event System.Action OnWingPreviewOpenDelegate = null;

    #region DailyTask

    /// <summary>
    /// Routine task delegate types; task types travel as plain ints.
    /// </summary>
    public delegate void openRoutineTasksUIDelegate();
    public delegate void getPickTaskRewardDelegate(int taskType);
    public delegate void QuickLinksTaskDelegate(int taskType);
    public delegate void ExamineRoutineTaskRedTipDelegate();

    #endregion
    #region Unlimited Use Item Mall

    public delegate void BuyLimitUseBlueCrystalReqDelegate();
    public delegate void BuyLimitUseRMBReqDelegate();
    public delegate void GetLotteryBoxInfoDelegate();
    /// <summary>
    /// Defaults declared on a delegate type apply when the delegate is invoked with arguments left
    /// out. buyOpenValueableBoxReq always passes all four, so its own defaults (isFree false,
    /// needtype 1) decide the values.
    /// </summary>
    public delegate void buyOpenValueableBoxReqDelegate(int paper, bool isOneTime, bool isFree = false, int needtype = 1);
    public delegate void GetLotteryBroadcastDelegate();
    #endregion

    #region Escort
    /// <summary>
    /// Carries a uint progress id, raised by GetPickEscortProgressReward.
    /// </summary>
    public event System.Action<uint> OnGetPickEscortProgressReward = null;
     
    public delegate void RequestSelfEscortInfoDelegate();
    public delegate void RequestSelectEscortDelegate(bool isCrystal);
    public delegate void RequestCancelSelectEscortDelegate(uint progressid);
    /// <summary>
    /// One request shape covers both escorting and plundering: isEscort selects the mode, and owner
    /// id, escort id and the crystal flag travel along.
    /// </summary>
    public delegate void RequestStartEscortOrPlunderDelegate(bool isEscort, ulong escortOwnerId, uint escortId, bool crystalEscort);
    public delegate void RequestsetCanBePlunderListDelegate();
    /// <summary>
    /// Passes the owner id together with a display name string, forwarded untouched.
    /// </summary>
    public delegate void RequestsetPlunderEscortInfoDelegate(ulong escortOwnerId, string escortOwnerName);
    /// <summary>
    /// isGold picks the currency and costnum the amount; both reach the handler as given.
    /// </summary>
    public delegate void RequestSupplicationDelegate(bool isGold, uint costnum);
	public delegate void RequestReopenSupplicationDelegate();
	
    #endregion
    #region SDK Login

    /// <summary>
    /// SDK login events; StartBtnOnClick, VerifyBtOnClick and RegistAccount report through their
    /// bool result whether any handler ran, while LoginAccount returns nothing.
    /// </summary>
    public event StartBtnClickDelegate OnStartBtnClick;
    public event VerifyBtOnClickDelegate OnVerifyBtOnClick;
    public event RegistAccountDelegate OnRegistAccount;
    public event LoginAccountDelegate OnLoginAccount;
	public event ShowInputUIDelegate OnShowInputUI;
	
	/// <summary>
	/// 注册登录事件 (注册等级，中间登录等待状态)
	/// </summary>
	public delegate void RegisterAccountRetDelegate(LOGINUISTATE type);
	public event RegisterAccountRetDelegate OnRegisterAccountRet;
	
	/// <summary>
	/// 修改角色密码事件 (是否修改密码，手机账号，旧密码，新的账号，新型密码）
	/// </summary>
	public delegate void AlterAccountRetDelegate(bool alterpasswd,string oldName,string oldpasswd, string newname,string newpasswd);
	public event AlterAccountRetDelegate OnAlterAccountRet;
	#endregion
    /// <summary>
    /// Raised by SDKEnterGame, which returns false when nobody has subscribed.
    /// </summary>
    public event System.Action OnSDKEnterGameDelegate = null;
    /// <summary>
    /// Receives a KoreaLogin object from SetKoreaLogin; the object itself is passed, not a copy of
    /// its fields.
    /// </summary>
    public event System.Action<KoreaLogin> OnKoreaLoginDelegate = null;
    /// <summary>
    /// Carries the login type enum nested in SDKManager_Tencent; SetTencentLogin returns whether a
    /// handler ran.
    /// </summary>
    public event System.Action<SDKManager_Tencent.LoginTpye> OnTencentLoginDelegate = null;
    /// <summary>
    /// Raised by SetOnTencentLoginOutEvent.
    /// </summary>
    public event System.Action OnTencentLoginOutEventDelegate = null;
    #region Login

    /// <summary>
    /// Role selection and creation events, raised by the matching methods after the SDK section.
    /// </summary>
    public event EnterGameDelegate OnEnterGame;
    public event CreateRoleDelegate OnCreateRole;
    public event BackLoginDelegate OnBackLogin;
    public event DeleteRoleDelegate OnDeleteRole;
    public event DisplayRoleDelegate OnDisplayRole;
    public event RotateRoleDelegate OnRotateRole;
    public event EnterNewBieGuideDelegate OnEnterNewBieGuide;
    public event EnterCreateRoleMenuDelegate OnEnterCreateRoleMenu;
    public event EnterSeleteRoleMenuDelegate OnEnterSeleteRoleMenu;
    public event CreateNameDelegate OnCreateName;
    #endregion Login


    #region UI call backs
    /// <summary>
    /// Main UI and battle button events; ReceiveGift is the only raiser in this group that reports
    /// a result.
    /// </summary>
    public event ReceiveGiftDeleaget OnReceiveGift;
    public event AddActionPointDelegate OnAddActionPoint;
    public event OnOpenMainUIBCDelegate OnOnOpenMainUIBC;
    public event ClickHPButtonDelegate OnClickHPButton;
    public event SkipBattleDelegate OnSkipBattle;
    public event AutoBattleClickDelegate OnAutoBattleClick;
    public event OnEnterMainCityNoticeDelegate OnEnterMainCityNotice;

    public event PullbackPetDelegate OnPullbackPet;

    /// <summary>
    /// Menu-opening events; OpenVIP and OpenBagMenu return bool, while most of the others return
    /// void.
    /// </summary>
    public event OpenVIPMenuDelegate OnOpenVIPMenu;
	public event OpenMapLevelMenuDelegate OnOpenMapLevelMenu;
	public event OpenMissionMenuDelegate OnOpenMissionMenu;
	public event OpenCommonSystemMenuDelegate OnOpenCommonSystemMenu;
	public event OpenBagMenuDelegate OnOpenBagMenu;
	public event CloseBagMenuDelegate OnCloseBagMenu;
	public event OpenAttributeDeletate OnOpenAttributeMenu;
	public event OpenDradonMenuDelegate OnOpenDradonMenu;
	public event OpenSkillMenuDelegate OnOpenSkillMenu;
	public event OpenAstrologyMenuDelegate OnOpenAstrologyMenu;
	public event OpenForgingMenuDelegate OnOpenForgingMenu;
	public event OpenAllianceMenuDelegate OnOpenAllianceMenu;
	public event OpenTechnologyMenuDelegate OnOpenTechnologyMenu;
	public event OpenStoreMenuDelegate OnOpenStoreMenu;
	public event OpenMainMenuDelegate OnOpenMainMenu;
	public event OpenMayaTrainMenuDelegate OnOpenMayaTrainMenu;
	public event OpenConsignmentMenuDelegate OnOpenConsignment;
	public event OpenEquipTempleMenuDelegate OnOpenEquipTemple;
    public event OpenAchievementMenuDelegate OnOpenAchievementMenu;
    public event OpenSettingMenuDelegate OnOpenSetting;
    public event OpenMailMenuDelegate OnOpenMailMenu;
	public event OpenPopupMenuDelegate OnOpenPopupMenu;
    public event CloseMailMenuDelegate OnCloseMailMenu;

    /// <summary>
    /// Tower, abyss, qualifying, chat, world boss and daily task menu openers; OpenWorldBossMenu
    /// and OpenDailyTaskMenu are the ones among these that report whether they were handled.
    /// </summary>
    public event OpenTowerMenuDelegate OnOpenTowerMenu;

    public event OpenAbyssMenuDelegate OnOpenAbyssMenu;

    public event OpenQualifyingMenuDelegate OnOpenQualifyingMenu;

    public event OpenChatMenuDelegate OnOpenChatMenu;

    public event OpenWorldBossMenuDelegate OnOpenWorldBossMenu;

    public event OpenDailyTasksMenuDelegate OnOpenDailyTasksMenu;

    #region AllUnionBoss
    /// <summary>
    /// Union boss events, raised by the methods in the AllUnionBossMains region.
    /// </summary>
    public event ShowOrHidePlayersInBossFightDelegate OnShowOrHidePlayersInBossFight;
    public event QuickEnterUnionBossDelegate OnQuickEnterUnionBoss;
    public event QuickEnterUnionFightDelegate OnQuickEnterUnionFight;
    #endregion
    /// <summary>
    /// Bag, item and world map events; nearly all of their raise methods return bool so the caller
    /// can tell whether the request was delivered.
    /// </summary>
    public event ExitLevelDelegate OnExitLevel;
    public event RequestRefreshSuitInfoDelegate OnRequestRefreshSuitInfo;
    public event RequestAddNormalBagCellDelegate OnRequestAddNormalBagCell;
    public event SyntheticGemDelegate OnSyntheticGem;
    public event UseProsDelegate OnUsePros;
    public event ItemPositionChangeDelegate OnItemPositionChange;
    public event SellItemDelegate OnSellItem;
    public event EquipmentDecomposeDelegate OnEquipmentDecompose;
    public event RequestDecomposePreviewDeleagte OnRequestDecomposePreview;
    public event RequestBagDelegate OnRequestBag;
    public event RequestAttributeInfoDelegate OnRequestAttributeInfo;
    public event RequestCleanUpBagDelegate OnRequestCleanUpBag;
    public event ModifyRoleNameDelegate OnModifyRoleName;
    public event EnterLevelFromWorldMapDelegate OnEnterLevelFromWorldMap;
    public event EnterTeamMatchMenuDelegate OnEnterTeamMatchMenu;
    public event WipeOutLevelDelegate OnWipeOutLevel;
    public event CloseWorldMapUIDelegate OnCloseWorldMapUI;
    public event GetWorldMapAwardDelegate OnGetWorldMapAward;
    public event SetLastBigworldMapIDDelegate OnSetLastBigWorldMapId;
    public event RequestOpenLevelDialogDelegate OnRequestOpenLevelDialog;
    public event RequestWorldMapUnderDataDelegate OnRequestWorldMapUnderData;
    public event RequestResetRaidCountDelegate OnRequesetRaidCount;

    /// <summary>
    /// Death, revival and level-clear events, each raised by a bool-returning method.
    /// </summary>
    public event ConfirmRebornDelegate OnConfirmReborn;
    public event ExitLevelAfterDeadDelegate OnExitLevelAfterDead;
    public event LevelClearingGetRewardsDelegate OnLevelClearingGetRewards;

    /// <summary>
    /// Equipment strengthening, reforging and inlay events; every raise method in that group
    /// forwards its arguments and returns whether a handler ran.
    /// </summary>
    public event RequestEquipmentStrengthenInfoDelegate OnRequestEquipmentStrengthenInfo;
    public event StrengthenEquipmentDelegate OnStrengthenEquipment;
    public event RequestReforgDatasDelegate OnRequestReforgDatas;
    public event ReforgEquipmentDelegate OnReforgEquipment;
    public event RequestInlayPurcherCountDelegate OnRequestInlayPurcherCount;
    public event RequestInlayGemBagInfoDelegate OnRequestInlayGemBagInfo;
    public event InlayUnlockGemslotDelegate OnInlayUnlockGemslot;
    public event InlayRemoveGemDelegate OnInlayRemoveGem;
    public event InlayReplaceGemDelegate OnInlayReplaceGem;

    /// <summary>
    /// Pet equipment and pet state events.
    /// </summary>
    public event RefreshLastPetEquipDatasDelegate OnRefreshLastPetEquipDatas;
    public event LastOrNextPetDataReqDelegate OnLastOrNextPetDataReq;
    public event NoticePetDeadDelegate OnNoticePetDead;
    public event NoticePlayerRelifeEndDelegate OnNoticePlayerRelifeEnd;

    /// <summary>
    /// Skill and mail events; the field names do not always match their raise methods, for example
    /// OnNextSkillInfo is raised by RequestNextSkill.
    /// </summary>
    public event RequestSkillUpgradeDelegate OnRequestSkillUpgrade;
    public event RequestNextSkillInfoDelegate OnNextSkillInfo;
    public event RequestClearPoinAlltDelegate OnRequestClearPoint;
    public event RequestEquipSkillDelegate OnRequestEquipSkill;
    public event RequestEquipSkillAutoDelegate OnRequestEquipSkillAuto;
    public event RequestCoverSkillDelegate OnRequestCoverSkill;
    public event RequestUnloadSkillDelegate OnRequestUnloadSkill;
    public event RequestUnLockSkillDelegate OnRequestUnLockSkill;
    public event JudgeSkillEquipDelagte OnJudgeSkillEquip;
    public event SelectSkillPageDelegate OnSelectSkillPage;
    public event ActiveSkillPageReqDelegate OnActiveSkillPageReq;
    public event RequestDeleteMailDelegate OnRequestDeleteMail;
    public event RequestPickMailAccessoryDelegate OnRequestPickMailAccessory;
    public event RequestOpenMailDelegate OnRequestOpenMail;
    public event RequestBatchPickMailDelegate OnRequestBatchPickMail;
    public event RequestResortMailsDelegate OnRequestResortMails;



    #region TOWER

    /// <summary>
    /// Tower events; each tower raise method returns bool.
    /// </summary>
    public event GetTowerPVERewardDelegate OnGetTowerPVEReward;
    public event GetTowerPVPRewardDelegate OnGetTowerPVPReward;
    public event TowerStartDelegate OnTowerStart;
    public event TowerStartDirectDelegate OnTowerStartDirect;
    public event TowerAddBuffDelegate OnTowerAddBuff;
    public event QuitTowerDelegate OnQuitTower;
    public event NextTowerLayerDelegate OnNextTowerLayer;
    public event AddEnergyPointDelegate OnAddEnergyPoint;
    public event TowerAgainDelegate OnTowerAgain;
    public event ExitTowerMenuDelegate OnExitTowerMenu;
    #endregion
    #region Store
    /// <summary>
    /// Player shop events; RequestShopListDetailInfo is the only one in this group whose raise
    /// method returns void.
    /// </summary>
    public event RequestRefreshOtherShopDelegate OnRequestRefreshOtherShop;
    public event RequestShopDetailInfoDelegate OnRequestShopDetailInfo;
    public event RequestShopListDetailInfoDelegate OnRequestShopListDetailInfo;
    public event RequestBuyItemDelegate OnRequestBuyItem;
    public event RequestRenameShopDelegate OnRequestRenameShop;
    public event RequestShopItemOnDelegate OnRequestShopItemOn;
    public event RequestShopItemOffDelegate OnRequestShopItemOff;
    public event RequestShopItemRestartDelegate OnRequestShopItemRestart;
    #endregion Store



    #region Abyss
    /// <summary>
    /// Abyss events, one per bool-returning method in the Abyss region below.
    /// </summary>
    public event RequestAbyssEnterLevelDelegate OnRequestAbyssEnterLevel;
    public event RequestAbyssRefreshDelegate OnRequestAbyssRefresh;
    public event RequestAbyssGetRewardDelegate OnRequestAbyssGetReward;
    public event RequestAbyssWipeOutLevelDelegate OnRequestAbyssWipeOutLevel;
    public event RequestAbyssCloseUIDelegate OnRequestAbyssCloseUI;
    public event ExitAbyssClearDelegate OnExitAbyssClear;
    public event AbyssTimerOverDelegate OnAbyssTimerOver;
    #endregion Abyss


    #region Setting
    /// <summary>
    /// Settings events. Five of them are named without the On prefix, and their raise methods carry
    /// a Set prefix, for example SetRequestSetSound raises RequestSetSound.
    /// </summary>
    public event OnRequestSubmitSuggestionDelegate OnRequestSubmitSuggestion;
    public event OnRequestSetSoundDelegate RequestSetSound;
    public event OnRequestSetMusicDelegate RequestSetMusic;
    public event OnRequestSetVoiceDelegate RequestSetVoice;
    public event OnRequestSetQualityDelegate RequestSetQuality;
    public event OnRequestSetShowPlayerDelegate RequestSetShowPlayer;

    /// <summary>
    /// UI animation toggle, raised by SetUIAnimationState.
    /// </summary>
    public event System.Action<bool> OnRequestSetUIAnimationStateDelegate;
    #endregion Setting
    /// <summary>
    /// Raised by SetRequestReturnRoleUI.
    /// </summary>
    public event System.Action OnRequestReturnRoleUIDelegate = null;


    #region Vip
    /// <summary>
    /// VIP screen events; all their raise methods are void, and only the second-view event carries
    /// data, a bool.
    /// </summary>
    public event System.Action OnRechargeVipDelegate = null;
    public event System.Action OnNextVipShowDelegate = null;
    public event System.Action OnPreviousVipShowDelegate = null;
    public event System.Action OnCloseVipUIDelegate = null;
    public event System.Action OnGetVipRewardDelegate = null;
    public event System.Action<bool> OnOpenVipSencondViewDelegate = null;
    #endregion
    #region Maya
    /// <summary>
    /// Events may name delegate types declared later in the class; C# resolves member order within
    /// a class regardless of position.
    /// </summary>
    public event RequestMayaStoneBrokenDelegate OnRequestMayaStoneBroken;
    public event RequestMayaAttributeModifyDelegate OnRequestMayaAttributeModify;
    public event RequestMayaSaveDataDelegate OnRequestMayaSaveData;
    public event RequestDeleteUnSavedAttrDelegate OnRequestDeleteUnSavedAttr;

    public delegate void RequestMayaStoneBrokenDelegate(int partIdx, int holeIdx);
    public delegate void RequestMayaAttributeModifyDelegate(int partIdx, int holeIdx, int area);
    public delegate void RequestMayaSaveDataDelegate(int partIdx, int holeIdx);
    public delegate void RequestDeleteUnSavedAttrDelegate(MayaAttributeItem[] oldAtts, MayaAttributeItem[] newAtts);
    #endregion
    #region Menu
    
	/// <summary>
	/// Menu open and close notifications; RevieceOpenMenuEnum and RevieceCloseMenuEnum run newbie
	/// guide logic before invoking these.
	/// </summary>
	public event RevieceOpenMenuEnumDelegate OnRevieceOpenMenuEnum;
	public event RevieceCloseMenuEnumDelegate OnRevieceCloseMenuEnum;
    /// <summary>
    /// Raised by OpenMenuAndStopPlayerMoving, which does no guide handling.
    /// </summary>
    public event OpenMenuAndStopPlayerMovingDelegate OnOpenMenuAndStopPlayerMoving;

    #endregion
    #region Bloody_Castle

    /// <summary>
    /// Two separate open events exist here: OnOpenBloodCastle, raised by the bool OpenBloodCastle,
    /// and OnBloodyCastleUIOpen, raised by the void BloodyCastleUIOpen.
    /// </summary>
    public event OpenBloodCastleUIDelegate OnOpenBloodCastle;
    public event System.Action OnBloodyCastleUIOpen = null;
    public event StartBloodMatchDelegate OnStartBloodMatch;
    public event CancelBloodMatchDelegate OnCancelBloodMatch;
    public event ExitBloodMatchUIDelegate OnExitBloodMatchUI;
    public event BloodCastleMatchUIEndDelegate OnBloodCastleMatchUIEnd;
    public event RequestWipeBloodCastleLevelDelegate OnRequestWipeBloodCastleLevel;
    #endregion
    #region FailureSceneBack

    /// <summary>
    /// Raised by BossFairlureCallBack.
    /// </summary>
    public event BossFairlureCallBackDelegate OnBossFairlureCallBack;
    #endregion

    #region Activity Menu

    /// <summary>
    /// Raised by ExcuteOpenActivityUI and ExcuteOpenCommonUI, which both return bool.
    /// </summary>
    public event OpenActivityUIDelegate OnOpenActivityUI;
    public event OpenCommonUIDelegate OnOpenCommonUI;

    #endregion

    #region Strengthen

    #endregion

    #region PVPArena

    /// <summary>
    /// PvP arena events; most raise methods here are void, except ExitPVPArenaMenu,
    /// GetArenaRankWithGroupid, GetPVPPrizes and PVPBuyChallengesNumber, which return bool.
    /// </summary>
    public event OpenPVPArenaMenuDelegate OnOpenPVPArenaMenu;
	
	
	public event AutoPVPRivalMatchDelegate OnAutoPVPRivalMatch;
    public event StartPVPRivalMatchDelegate OnStartPVPRivalMatch;
    public event StartLocalPvpMatchDelegate OnStartLocalPvpMatch;
    public event CancelPVPRivalMatchDelegate OnCancelPVPRivalMatch;
	
	
	
	public event OpenPVPOldRanklistMenuDelegate OnOpenPVPOldRanklistMenu;//打开排行倍
	public event StartPVPEnterFrayDelegate OnStartPVPEnterFray;
	public event OpenPVPMedalShopDelegate OnOpenPVPMedalShop;
	public event ExitPVPArenaMenuDelegate OnExitPVPArenaMenu;
	public event GetArenaRankWithGroupidDelegate OnGetArenaRankWithGroupid;
	public event GetPVPPrizesDelegate OnGetPVPPrizes;
	public event PVPBuyChallengesNumberDelegate OnPVPBuyChallengesNumber; //购买pvp挑战次数
	/// <summary>
	/// Local PvP events, raised by the methods in the Local Pvp region.
	/// </summary>
	public event OpenLocalPvpDelegate OnOpenLocalPvp;
	public event CloseLocalPvpDelegate OnCloseLocalPvp;
	public event CancelLocalPvpMatchDelegate OnCancelStartLocalPvpMatch;
	public event OpenLocalPvpRankDelegate OnOpenLocalPvpRank;
	public event AddLocalPvpChallengesNumberDelegate OnAddLocalPvpChallengesNumber;
    public event AchievementPrizesDelegate OnAchievementPrizes;




    #endregion

    #region Tibet Mine

    /// <summary>
    /// Mine events; the info request is raised by updateScoopMineInfo rather than a method named
    /// after the event.
    /// </summary>
    public event OpenMineMenuDelegate OnOpenMineMenu;
    public event StartScoopMineDelegate OnStartScoopMine;
    public event quitMineUIDelegate OnquitMineUI;
    public event StopScoopMineDelegate OnStopScoopMine;
    public event GetScoopMineInfoDelegate OnGetScoopMineInfo;
    public event UsePandaBuffDelegate OnUsePandaBuff;
    #endregion
    #region Turn Table

    #endregion
    #region GoldenCastle
    /// <summary>
    /// Golden castle events; the first five have bool raisers and the last four have void raisers.
    /// </summary>
    public event intoCastleUIDelegate OnintoCastleUI;
    public event GetGoldenCastleInfoDelegate OnGetGoldenCastleInfo;
    public event openGoldenTreasureUIDelegate OnopenGoldenTreasureUI;
    public event openCastleFeteUIDelegate OnopenCastleFeteUI;
    public event StartWarBtnDelegate OnStartGoldenCastleWar;
    public event OpenDungeonUIDirectDelegate OnOpenDungeonUIDirect;
    public event OpenCastleFeteDirectDelegate OnOpenCastleFeteDirect;
    public event UseOneBombDelegate OnUseOneBomb;
    public event GetGoldenHallThunderInfoDelegate OnGetGoldenHallThunderInfo;
    
    #endregion
    #region DailyTask
    /// <summary>
    /// Routine task events.
    /// </summary>
    public event openRoutineTasksUIDelegate OnopenRoutineTasksUI;
    public event getPickTaskRewardDelegate OngetPickTaskReward;
    public event QuickLinksTaskDelegate OnQuickLinksTask;

    public event ExamineRoutineTaskRedTipDelegate OnExamineRoutineTaskRedTip;
    #endregion

    #region UnlimitedMall
    /// <summary>
    /// Mall and lottery events, all raised by void methods.
    /// </summary>
    public event BuyLimitUseBlueCrystalReqDelegate OnBuyLimitUseBlueCrystalReq;
    public event BuyLimitUseRMBReqDelegate OnBuyLimitUseRMBReq;
    public event GetLotteryBoxInfoDelegate OnGetLotteryBoxInfo;
    public event buyOpenValueableBoxReqDelegate OnbuyOpenValueableBoxReq;
    
    public event GetLotteryBroadcastDelegate OnGetLotteryBroadcast;
    #endregion
    #region Escort
    /// <summary>
    /// Escort events; the plunder list event is raised by the parameterless
    /// RequestStartEscortOrPlunder overload.
    /// </summary>
    public event RequestSelfEscortInfoDelegate OnRequestSelfEscortInfo;
    public event RequestSelectEscortDelegate OnRequestSelectEscort;
    public event RequestCancelSelectEscortDelegate OnRequestCancelSelectEscort;
    public event RequestStartEscortOrPlunderDelegate OnRequestStartEscortOrPlunder;
    public event RequestsetCanBePlunderListDelegate OnRequestsetCanBePlunderList;
    public event RequestsetPlunderEscortInfoDelegate OnRequestsetPlunderEscortInfo;
    public event RequestSupplicationDelegate OnRequestSupplication;
	public event RequestReopenSupplicationDelegate OnRequestReopenSupplication;
	#endregion

    #region ExchangeMainUI
    public event System.Action OnExchangeInMainUISendRequesetDelegate = null;//获取兑换面板请求
    public event System.Action<ushort> OnGetExchangeInMainRewardDelegate = null;//领取兑换奖励请求
    #endregion

    #region CrystalLand
    public event System.Action<int> OnCrystalLandEnterGameDelegate = null;//开始采集晶石--进入关卡
    public event System.Action OnCrystalLandOpenDelegate = null;//打开采集晶石

    //实时采集
    public event System.Action<ECrystalGatherMode> OnCrystalLandInBattleChangeModeDelegate = null;
    /// <summary>
    /// Carries a Transform, so the handler receives a live scene object reference rather than a
    /// position snapshot.
    /// </summary>
    public event System.Action<Transform> OnStartCollectCrystalLandInBattleDelegate = null;
    #endregion

    #region TransSystem
    /// <summary>
    /// Transform system and artifact screen openers.
    /// </summary>
    public event System.Action OnopenTransSystemUI = null;
    public event System.Action OnopenArtifactUI = null;
    #endregion

    #region Artifact
    /// <summary>
    /// Artifact upgrade takes a uint id; the advance request carries nothing.
    /// </summary>
    public event System.Action<uint> OnRequestArtifactUp = null;
    public event System.Action OnRequestArtifactAdvanced = null;
    #endregion

    #region SignetElement
    /// <summary>
    /// Signet events: add experience with an int type and uint amount, switch subtype, equip or
    /// unequip an element, and combine three element ids.
    /// </summary>
    public event System.Action<int,uint> OnRequestSignetAddExp = null;
    public event System.Action<int> OnChangeCurSignetsubtype = null;
    /// <summary>
    /// Carries position, element id, signet type and an unequip flag, which
    /// MobileArtifactSignetEquipElement defaults to false.
    /// </summary>
    public event System.Action<uint, uint, int, bool> OnMobileArtifactSignetEquipElement = null;
    public event System.Action<uint, uint, uint> OnMobileArtifactSignetCompoundReq = null;
    #endregion

    #region RoleTitle

    /// <summary>
    /// A plain public delegate field, not an event: outside code can invoke it directly or assign
    /// it with =, which replaces every handler attached so far instead of adding one.
    /// </summary>
    public System.Action OnOpenRoleTitleUI = null;
    /// <summary>
    /// The int and bool pair is forwarded by SetRoleTitleActive.
    /// </summary>
    public event System.Action<int, bool> OnRoleTitleUIActiveDelegate = null;
    public event System.Action OnRoleTitleUICloseDelegate = null;
    #endregion
    #region Oneline

    /// <summary>
    /// Raised by RequestupDateOnlieneState.
    /// </summary>
    public event System.Action OnRequestupDateOnlieneState = null;
    #endregion
    #region SuperWing
    /// <summary>
    /// SuperWing events; the purchase request carries goods id, item id and cost as uint values.
    /// </summary>
    public event System.Action OnSuperWingUIOpen = null;
    public event System.Action<uint> OnChangeSuperWingUIModle = null;
    public event System.Action<uint,uint,uint> OnHandlerBuyMallWingRequest = null;
    #endregion SuperWing

    #region SacredRuins
    /// <summary>
    /// Sacred ruins events are declared before their parameterless delegate types, which C# allows.
    /// </summary>
    public event SacredRuinsMecthDelegate OnRequestSacredRuinsMecth;
    public event SacredRuinsCancelMecthDelegate OnRequestSacredRuinsCancelMecth;
    public event SacredRuinsGetOpenStatusDelegate OnRequestSacredRuinsGetOpenStatus;
    public delegate void SacredRuinsMecthDelegate();
    public delegate void SacredRuinsCancelMecthDelegate();
    public delegate void SacredRuinsGetOpenStatusDelegate();
    #endregion

	#region TotalCharge

	#endregion

    #region Wing
    /// <summary>
    /// Another plain delegate field; global:: makes System resolve from the root namespace even if
    /// a nested name called System exists.
    /// </summary>
    public global::System.Action OnUpdateWingBagList = null;
    #endregion

    #region WingV2
    /// <summary>
    /// Wing and guardian events; every raise method for this group in the Wing V2.0 region returns
    /// bool.
    /// </summary>
    public event RequestWingDataDelegate OnRequestWingData;

    public event RequestDevilDataDelegate OnRequestDevilData;

    public event ActiveWingDelegate OnActiveWing;

    public event ShowWingDelegate OnShowWing;

    public event AddWingSoulOnPressingDelegate OnAddWingSoulOnPressing;
	public event SelectGuardianDelegate OnSelectGuardian;

	public event GuardianResumeDelegate OnGuardianResume;

    public event CancelWingUpgradeDelegate OnCancelWingUpgrade;

    public event SetGuardianAutoResumeDelegate OnSetGuardianAutoResrume;

    public delegate void RequestWingDataDelegate();
    public delegate void RequestDevilDataDelegate();
    public delegate void ActiveWingDelegate();
    public delegate void ShowWingDelegate(bool show);
    public delegate void AddWingSoulOnPressingDelegate(bool isPressing);
	public delegate void SelectGuardianDelegate(int type);
	public delegate void GuardianResumeDelegate();
    public delegate void CancelWingUpgradeDelegate();
    public delegate void SetGuardianAutoResumeDelegate(bool active);
    #endregion WingV2

    #region WingV3
    /// <summary>
    /// Public delegate fields rather than events, so any holder of the instance can invoke them
    /// directly or overwrite them with =.
    /// </summary>
    public System.Action<int, ETransOpType, int> HandleOnTransOpRst;
    /// <summary>
    /// Parameters are attach flag, slot and region; HandleDressOnoff fills region with 2 when the
    /// caller omits it.
    /// </summary>
    public System.Action<bool, int, int> OnHandleDressOnoff = null;
    #endregion WingV3

    #region HeroWing
    public delegate void RequestUpgradeWingDelegate();
    /// <summary>
    /// Plain field of a delegate type, raised by RequestUpgradeWing.
    /// </summary>
    public RequestUpgradeWingDelegate OnRequestUpgradeWing;


    public delegate void AddWingSoulOnClickDelegate();
    /// <summary>
    /// Plain field raised by AddWingSoulOnClick.
    /// </summary>
    public AddWingSoulOnClickDelegate OnAddWingSoulOnClick;

    public delegate void RequestWingDataFromServerDelegate();
    /// <summary>
    /// Plain field raised by RequestWingDataFromServer.
    /// </summary>
    public RequestWingDataDelegate OnRequestWingDataFromServer;

    #endregion HeroWing

    #region Astrology
    /// <summary>
    /// Astrology events; each raise method in the Astrology region forwards its AstrologyData
    /// arguments as the same object references.
    /// </summary>
    public event BeginAstrologyDelegate OnBeginAstrology;
    public event PickTowerStarDelegate OnPickTowerStar;
    public event RequestAstrologyOpenMyBagDelegate OnRequestAstrologyOpenMyBag;
    public event VipAstrologyDelegate OnVipAstrology;
    public event PickStarToBagDelegate OnPickStarToBag;
    public event RequestAstrologyNextDataDelegate OnRequestAstrologyNextData;
    public event RequestAstrologyDecomposeDelegate OnRequestAstrologyDecompose;
    public event RequestAstrologyUpgradeDelegate OnRequestAstrologyUpgrade;
    public event RequestAddAstrologyChirpSlotDelegate OnRequestAddAstrologyChirpSlot;
    public event AstrologyPositionChangeDelegate OnAstrologyPositionChange;
    public event CancelAutoAstrologyDelegate OnCancelAstrology;
    public event RequestCleanUpAstrologyBagDelegate OnRequestCleanUpAstrologyBag;

    public delegate void BeginAstrologyDelegate(int targetLayer, bool vipAuto);
    public delegate void PickTowerStarDelegate();
    public delegate void RequestAstrologyOpenMyBagDelegate();
    public delegate void VipAstrologyDelegate();
    public delegate void PickStarToBagDelegate(AstrologyData[] stars);
    public delegate void RequestAstrologyNextDataDelegate(AstrologyData data);
    public delegate void RequestAstrologyDecomposeDelegate(AstrologyData data, bool batch);
    public delegate void RequestAstrologyUpgradeDelegate(AstrologyData data);
    public delegate void RequestAddAstrologyChirpSlotDelegate();
    /// <summary>
    /// A drag-and-drop move: start region and slot, end region and slot, plus a temporary bag
    /// index; all five are forwarded in this order.
    /// </summary>
    public delegate void AstrologyPositionChangeDelegate(AstrologyData.Region _startDropRegion, int _itemSlotID, AstrologyData.Region endDropRegion, int _dropSlotID, int tempBagIndex);
    public delegate void CancelAutoAstrologyDelegate();
    public delegate void RequestCleanUpAstrologyBagDelegate();
    #endregion Astrology
    #region MatchTeam
    /// <summary>
    /// Team matching events; invitations carry an id, a level id and an int invite type.
    /// </summary>
    public event ExitMatchTeamMenuDelegate OnExitMatchTeamMenu;
    public event BeginRandomMatchTeamDelegate OnBeginRandomMatchTeam;
    public event InviteNPCPlayerDelegate OnInviteNPCPlayer;
    public event SendInvitePlayerDelegate OnSendInvitePlayer;
    public event JionTeamDelegate OnJionTeam;
    public event CancelMatchOrInviteDelegate OnCancelMatchOrInvite;
    public event AddCopyFightCountDelegate OnAddCopyFightCount;
    public event RequstRefreshCopyFightCountDelegate OnRequestRefreshCopyFightCount;
    /// <summary>
    /// Declared with System.Action&lt;int&gt;; despite the Delegate suffix this is an event, raised
    /// by WipeEquipCopy with a level id.
    /// </summary>
    public event System.Action<int> WipeEquipCopyDelegate;

    public delegate void ExitMatchTeamMenuDelegate();
    public delegate void BeginRandomMatchTeamDelegate(int levelId);
    public delegate void InviteNPCPlayerDelegate(int levelID);
    public delegate void SendInvitePlayerDelegate(int ID, int levelID, int inviteType);
    /// <summary>
    /// Joining uses UInt32 ids for the player and team, while the invite type stays an int.
    /// </summary>
    public delegate void JionTeamDelegate(UInt32 ID, int inviteType, UInt32 teamID);
    public delegate void CancelMatchOrInviteDelegate(bool match);
    public delegate void AddCopyFightCountDelegate(int copyLevelID);
    public delegate void RequstRefreshCopyFightCountDelegate(int copyLevelID);
    #endregion

    #region WorldMap
    /// <summary>
    /// Raised by WorldMapPreloadTimeout with no data.
    /// </summary>
    public event WorldMapPreloadTimeoutDelegate OnWorldMapPreloadTimeout = null;


    public delegate void WorldMapPreloadTimeoutDelegate();

    #endregion

    #region Dragon
    #region DragonUI
    /// <summary>
    /// Dragon unlock and battle events take a DragonData object, passed by reference.
    /// </summary>
    public event RequestUnLockDragonDelegate OnRequestUnlockDragon;
    public event RequestActiveBattleDelegate OnRequestActiveBattle;
    #endregion

    #region DragonSoulUI
    public delegate void RequestUnLockDragonDelegate(DragonData data);
    public delegate void RequestActiveBattleDelegate(DragonData data);
    #endregion
    #region DragonRobUI
    /// <summary>
    /// Dragon soul chip refresh and robbery events; the soul type enum selects which chip.
    /// </summary>
    public event RequestRefreshDragonSoulChipDelegate OnRequestRefreshChipDragonSoul;
    public event RequestRobPlayersDelegate OnRequestRobPlayers;
    #endregion
    #region DragonSynthesisUI
    public delegate void RequestRefreshDragonSoulChipDelegate();
    public delegate void RequestRobPlayersDelegate(E_DragonSoulType type);
    #endregion
    #region DragonSynthesisUI
    public event RequestRobPlayersDelegate OnRequestSynthesisDragonSoul;
    public delegate void RequestSynthesisDragonSoulDelegate(E_DragonSoulType type);
    #endregion
    #region DragonUnlockUI
    /// <summary>
    /// Unlock and extract requests both take only the soul type enum.
    /// </summary>
    public event RequestUnlockDragonSoulChipDelegate OnRequestUnlockDragonSoulChip;

    public delegate void RequestUnlockDragonSoulChipDelegate(E_DragonSoulType type);
    #endregion
    #region DragonExtractUI
    public event RequestExtractDragonSoulChipDelegate OnRequestExtractDragonSoulChip;
    public delegate void RequestExtractDragonSoulChipDelegate(E_DragonSoulType type);
    #endregion
    #region DragonRobPointUI
    /// <summary>
    /// The rob target is identified by a plain int player id.
    /// </summary>
    public event RequestRobPlayerDelegate OnRequestRobPlayer;
    public delegate void RequestRobPlayerDelegate(int playerId);
    #endregion
    #region DragonUpgradeUI
    /// <summary>
    /// Absorbing, training and auto-upgrading all take the DragonData being worked on.
    /// </summary>
    public event RequestAbsorptionSoulDelegate OnRequestAbsorptionDragonSoul;

    public event RequestUpgradePetTrainDelegate OnRequestUpgradePetTrain;
    public event RequestAutoUpgradeDragonDelegate OnRequestAutoUpgradeDragon;
    public delegate void RequestAbsorptionSoulDelegate(DragonData data, E_DragonSoulType soulType);

    public delegate void RequestUpgradePetTrainDelegate(DragonData data);

    public delegate void RequestAutoUpgradeDragonDelegate(DragonData data);
    #endregion


    #region PetTrainStage

    /// <summary>
    /// Pet training events; most carry the DragonData of the pet involved.
    /// </summary>
    public event NoticeLogicPetMenuChangeDelegate OnNoticLogicPetMenuChange;
    public event RequestCancelPetTrainAutoDelegate OnRequestCancelPetTrainAuto;
    public event RequestPetSkillNextDataAndExpDelegate OnRequestPetSkillNextDataAndExp;
    public event AddPetPillOnClickDelegate OnAddPetPillOnClick;
    public event AddPetPillOnPressingDelegate OnAddPetPillOnPressing;
    public event PetEvolutionRequestDelegate OnPetEvolutionRequest;
    public event PetShowEvolutionSortDelegate OnPetShowEvolutionSort;
    public event PetLevelUpRequestDelegate OnPetLevelUpRequest;
    public event RefreshPetActiveOrEvolutionTipDelegate OnRefreshPetActiveOrEvolutionTip;
    public event RequestQuickRobPetSoulDelegate OnRequestQuickRobPetSoul;

    /// <summary>
    /// Carries the button type enum nested in PetUI; NoticeLogicPetMenuChange returns whether a
    /// handler ran.
    /// </summary>
    public delegate void NoticeLogicPetMenuChangeDelegate(PetUI.EButtonType type);
    public delegate void RequestCancelPetTrainAutoDelegate();
    public delegate void RequestPetSkillNextDataAndExpDelegate(DragonData petData);
    public delegate void AddPetPillOnClickDelegate(DragonData pet);
    /// <summary>
    /// isPressing lets a handler tell the start of a long press from its release for the same pet.
    /// </summary>
    public delegate void AddPetPillOnPressingDelegate(bool isPressing, DragonData pet);
    public delegate void PetEvolutionRequestDelegate(DragonData pet);
    public delegate void PetShowEvolutionSortDelegate(DragonData pet);
    public delegate void PetLevelUpRequestDelegate(DragonData pet, E_DragonSoulType type);
    public delegate void RefreshPetActiveOrEvolutionTipDelegate();
    public delegate void RequestQuickRobPetSoulDelegate(E_DragonSoulType soulType);
    #endregion
    #endregion
    #region NPCDailog
    /// <summary>
    /// Dialog events; OnRequestNextDialog below is a plain delegate field rather than an event.
    /// </summary>
    public event ClickDialogSkipDelegate OnClickDialogSkip;
    /// <summary>
    /// Because this is a field, assigning it with = replaces all earlier handlers;
    /// RequestNextDialog still null-checks it before invoking.
    /// </summary>
    public RequestNextDialogDelegate OnRequestNextDialog;
    public event RequestExitDialogDelegate OnRequestExitDialog;
    public event RequestAwardDialogDelegate OnRequestAwardDialog;

    public delegate void ClickDialogSkipDelegate();

    public delegate void RequestNextDialogDelegate();

    public delegate void RequestExitDialogDelegate();

    public delegate void RequestAwardDialogDelegate();
    #endregion

    #region DungeonBoss
    /// <summary>
    /// Dungeon boss info request event.
    /// </summary>
    public event RequestDungeonBossInfoDelegate OnRequestDungeonBossInfo;
    /// <summary>
    /// Plain delegate field taking a boss id and an int cost; RequestEnterDungeonBossFight forwards
    /// both.
    /// </summary>
    public RequestEnterDungeonBossFightDelegate OnRequestEnterDungeonBossFight;

    public delegate void RequestDungeonBossInfoDelegate();
    public delegate void RequestEnterDungeonBossFightDelegate(int bossID, int cost);
    #endregion
    #region Union
    /// <summary>
    /// Union events. Members are identified by UInt64 ids, unions and manors by int ids, and search
    /// or declaration text by strings.
    /// </summary>
    public event RequestUnionJoinDatasDelegate OnRequestUnionJoinDatas;
    public event RequestJoinUnionDelegate OnRequestJoinUnioin;
    public event RequestCreateUnionDelegate OnRequestCreateUnion;
    public event RequestFindUnionDelegate OnRequestFindUnion;
    public event RequestUnionCreatePlayerInfoDelegate OnRequestUnionCreatePlayerInfo;
    public event RequestMyUnionMembersDelegate OnRequestMyUnionMembers;
    public event RequestRemoveUnionMemberDelegate OnRequestRemoveUnionMember;
    public event RequestImpeachUnionDCRDelegate OnRequestImpeachUnionDCR;
    public event RequestExitUnionDelegate OnRequestExitUnion;
    public event RequestDissolveUnionDelegate OnRequestDissolveUnion;
    public event HandleUnionApplyMemberDelegate OnHandleUnionApplyMember;

    public event RequestFindUnionDelegate OnUnionFixDeclaration;
    public event RequestUnionApplyListDelegate OnRequestUnionApplyList;
    public event RequestRefreshCurUnionSettingDelegate OnRequestRefreshCurUnionSetting;
    public event SetUnionSettingDelegate OnSetUnionSetting;
    public event RequestUnionTransferCDRDelegate OnRequestUnionTransferCDR;
    public event TransferUnionCDRDelegate OnTransferUnionCDR;
    public event RequestRefreshUnionDonateMenuDelegate OnRequestRefreshDonateMenu;

    /// <summary>
    /// Donation takes an int type, and shop purchases an int UI index.
    /// </summary>
    public event UnionDonateDelegate OnUnionDonate;
    public event RequestRefreshUnionShopDelegate OnRequestRefreshUnionShop;
    public event RequestUnionDonateRecordsDelegate OnRequestUnionDonateRecords;
    public event BuyUnionItemDelegate OnBuyUnionItem;

    #region AllUnionBossEvent
    /// <summary>
    /// Union boss events; entering a fight carries two independent buff flags.
    /// </summary>
    public event RequestUnionBossMenuDelegate OnRequestUnionBossMenu;
    public event OpenUnionBossDelegate OnOpenUnionBoss;
    public event ApplyJoinUnionBossFightDelegate OnApplyJoinUnionBossFight;
    public event UnionEnterBossFightDelegate OnUnionEnterBossFight;
    public event RequestFiredUnionMembersDelegate OnRequestFiredUnionMembers;
    #endregion

    #region UnionOccupy
    /// <summary>
    /// Manor occupation events; bidding carries the manor id and an int bid count.
    /// </summary>
    public event RequestRefreshUnionManorDelegate OnRefreshUnionManor;
    public event RequestUnoinManorDetailInfoDelegate OnRequestUnoinManorDetailInfo;
    public event RequestUnionManorBidRankDelegate OnRequestUnionManorBidRank;
    public event RequestOpenUnionManorBidBoxDelegate OnRequestOpenUnionManorBidBox;
    public event RequestOpenUnionManorFightDelegate OnRequestOpenUnionManorFight;
    public event UnionBidManorDelegate OnUnionBidManor;
    public event RequestEnterManorFightDelegate OnRequestEnterManorFight;
    public event RequestGetManorAwardDelegate OnRequestGetManorAward;
    public event ManorWaitingTimeUpDelegate OnManorWaitingTimeUp;

    #endregion
    /// <summary>
    /// Elite marking, invitation, manor fight exit, job change and death callback events.
    /// </summary>
    public event RequestMarkEliteMembersDelegate OnRequestMarkEliteMembers;

    public event RequestUnionInviteDelegate OnRequestUnionInvite;
    public event QuitUnionManorFightingUIDelgate OnQuitUnionManorFightingUI;
    public event RequestChangeMemberUnionJobDelegate OnRequestChangeMemberUnionJob;
    public event UnionManorDieCallbackDelegate OnUnionManorDieCallback;

    /// <summary>
    /// Carries a role id and the Transform of the member's UI element.
    /// </summary>
    public event UnionOpenMemberOptionDelegate OnUnionOpenMemberOption;
    public event RefreshUnionJoinInfoDelegate OnRefreshUnionJoinInfo;
    #region BUFF
    /// <summary>
    /// Union buff events; activating a buff adds an isAll flag to the buff id.
    /// </summary>
    public event InventBuffOfUnionReqDelegate OnInventBuffOfUnionReq;
    public event ActivityBuffOfUnionReqDelegate OnActivityBuffOfUnionReq;
    public event LevelUpBuffOfUnionReqDelegate OnLevelUpBuffOfUnionReq;
    public event BuffInfoOfUnionReqDelegate OnBuffInfoOfUnionReq;
    public event BuffOfUnionActivityRecordReqDelegate OnBuffOfUnionActivityRecordReq;
    #endregion
    /// <summary>
    /// The int argument is forwarded by RequestUnionJoinDatas unchanged.
    /// </summary>
    public delegate void RequestUnionJoinDatasDelegate(int index);
    public delegate void RequestJoinUnionDelegate(int unionId);
    public delegate void RequestCreateUnionDelegate(string name);
    public delegate void RequestFindUnionDelegate(string unionID);
    public delegate void RequestUnionCreatePlayerInfoDelegate();
    public delegate void RequestMyUnionMembersDelegate();
    /// <summary>
    /// Removal targets a member by 64-bit id; TransferUnionCDR and RequestChangeMemberUnionJob use
    /// the same id type.
    /// </summary>
    public delegate void RequestRemoveUnionMemberDelegate(UInt64 uid);
    public delegate void RequestImpeachUnionDCRDelegate();
    public delegate void RequestExitUnionDelegate();
    public delegate void RequestDissolveUnionDelegate();
    public delegate void HandleUnionApplyMemberDelegate(UInt64 uid, bool agree); //true;agree; false:refuse
    public delegate void RequestUnionFixDeclarationDelegate(string msg);
    public delegate void RequestUnionApplyListDelegate();
    public delegate void RequestRefreshCurUnionSettingDelegate();
    public delegate void SetUnionSettingDelegate(int index);
    public delegate void RequestUnionTransferCDRDelegate();
    public delegate void TransferUnionCDRDelegate(UInt64 uid);
    public delegate void RequestRefreshUnionDonateMenuDelegate();
    public delegate void UnionDonateDelegate(int type);
    public delegate void RequestRefreshUnionShopDelegate();
    public delegate void RequestUnionDonateRecordsDelegate();
    public delegate void BuyUnionItemDelegate(int uiIndex);
    public delegate void RequestUnionBossMenuDelegate();
    public delegate void OpenUnionBossDelegate(int id);


    #region UnionOccupy
    public delegate void RequestRefreshUnionManorDelegate();
    public delegate void RequestUnoinManorDetailInfoDelegate(int manorId);
    public delegate void RequestUnionManorBidRankDelegate(int manorID);
    public delegate void RequestOpenUnionManorBidBoxDelegate();
    public delegate void RequestOpenUnionManorFightDelegate(int manorId);
    /// <summary>
    /// Both the manor id and the bid count are plain ints with no range check on this path.
    /// </summary>
    public delegate void UnionBidManorDelegate(int manorID, int bidcount);
    public delegate void RequestEnterManorFightDelegate(int fightID);
    public delegate void RequestGetManorAwardDelegate(int manorID);
    public delegate void ManorWaitingTimeUpDelegate();
    #endregion
    public delegate void RequestMarkEliteMembersDelegate();

    public delegate void RequestUnionInviteDelegate();
    public delegate void QuitUnionManorFightingUIDelgate();
    /// <summary>
    /// isdeputy is forwarded as given together with the member id.
    /// </summary>
    public delegate void RequestChangeMemberUnionJobDelegate(UInt64 uid, bool isdeputy);
    public delegate void UnionManorDieCallbackDelegate();

    /// <summary>
    /// Passes a Transform from the member list, so the handler receives the scene object itself.
    /// </summary>
    public delegate void UnionOpenMemberOptionDelegate(UInt64 roleID, Transform memberUITrans);
    public delegate void ApplyJoinUnionBossFightDelegate();
    /// <summary>
    /// The two buff flags are independent; any combination of true and false reaches the handler.
    /// </summary>
    public delegate void UnionEnterBossFightDelegate(bool buff1, bool buff2);
    public delegate void RequestFiredUnionMembersDelegate();
    public delegate void RefreshUnionJoinInfoDelegate();
    #region BUFF
    public delegate void InventBuffOfUnionReqDelegate(int buffID);// 发明Buff请求
    public delegate void ActivityBuffOfUnionReqDelegate(int buffID, bool isAll);//激活Buff请求
    public delegate void LevelUpBuffOfUnionReqDelegate(int buffID);//升级Buff请求
    public delegate void BuffInfoOfUnionReqDelegate();//Buff信息请求
    public delegate void BuffOfUnionActivityRecordReqDelegate();//Buff激活记录请求
    #endregion
    #endregion

    #region Equip Furiance

    /// <summary>
    /// Equipment furnace events; the upgrade carries a region and an index as ints.
    /// </summary>
    public event System.Action OnEquipCastUICloseDelegate = null;

    public event System.Action<int, int> OnEquipCastUpgradeDelegate = null;

    public event System.Action OnUpgradeLateGemUICloseDelegate = null;

    #endregion

    #region Gold Hand

    /// <summary>
    /// Golden hand events; the exchange carries the Type enum nested in GoldenHandManager.
    /// </summary>
    public event System.Action GoldenHandShowSecdViewDelegate = null;
    public event System.Action<GoldenHandManager.Type> GoldHandExchangeDelegate = null;
    public event System.Action OnGoldenHandUICloseDelegate = null;
    #endregion
    #region  DailyMission
    /// <summary>
    /// Daily mission events. Rewards are requested by uint id, and the tip events carry a
    /// visibility flag plus an int count.
    /// </summary>
    public delegate void GetItemPopupDatasHandlerDelegate(UIItem[] arrItem);

    public event System.Action OnCloseDailyMissionUIDelegate = null;
    public event System.Action<EDailyMsToggle> OnDailyMissionUIToggleDelegate = null;
	
    public event GetItemPopupDatasHandlerDelegate OnGetItemPopupDatasHandler = null;
    public event System.Action<uint> OnGetRewardDelegate = null;
    public event System.Action<uint> OnGetReachLevelRewardDelegate = null;
    public event System.Action<uint> OnGetActionPointRewardDelegate = null;
    public event System.Action<uint> OnGetStrengthRewardDelegate = null;
    public event System.Action<uint> OnGetFightRewardDelegate = null;
    public event System.Action<uint> OnGetTowerRewardDelegate = null;

    /// <summary>
    /// Passes a List, a reference type, so handlers see and can change the caller's list.
    /// </summary>
    public event System.Action<List<DailyMissionActionPoint>> OnGetActionPointDelegate = null;

    /// <summary>
    /// The visible and count pair is forwarded untouched by SetDailyMissionApTip and its siblings.
    /// </summary>
    public event System.Action<bool, int> OnDailyMissionApTipDelegate = null;
    public event System.Action<bool, int> OnDailyMissionStrengthRewardTip = null;
    public event System.Action<bool, int> OnDailyMissionFightTip = null;
    public event System.Action<bool, int> OnDailyMissionTowerTip = null;

    #endregion

    #region DevilSquare

    /// <summary>
    /// Devil square events; only the lottery animation end carries data, a list of reward info.
    /// </summary>
    public event System.Action OnDevilSquareOpenDelegate = null;
    public event System.Action OnDevilSquareCloseDelegate = null;
    public event System.Action OnDevilSquareStartBattleDelegate = null;
    public event System.Action OnDevilSquareAddTimesDelegate = null;
    public event System.Action OnDevilSquareWipeoutDelegate = null;
    public event System.Action OnDevilSquareAllLotteryDelegate = null;
    public event System.Action OnDevilSquareOnceLotteryDelegate = null;
    public event System.Action OnDevilSquareConfirmRstDelegate = null;
    public event System.Action<List<DevilSquareRewardInfo>> OnDevilSquareLotteryAniOverDelegate = null;
    public event System.Action OnDevilSquareLotteryCloseDelegate = null;

    #endregion

    #region Total Login

    /// <summary>
    /// Total login events: closing, claiming a gift by uint id, and showing a model by int index.
    /// </summary>
    public event System.Action OnCloseTotalLoginUIDelegate = null;
    public event System.Action<uint> OnRequestTotalLoginGiftDelegate = null;
    public event System.Action<int> OnShowTottalLoginModelDelegate = null;

    #endregion

    #region Dailytask
    #region Power
    /// <summary>
    /// Power events are parameterless requests.
    /// </summary>
    public delegate void AllSystemPowerReqDelegate();
    public delegate void CurrentPowerPercentReqDelegate();
    public event AllSystemPowerReqDelegate OnAllSystemPowerReq;
    public event CurrentPowerPercentReqDelegate OnCurrentPowerPercentReq;
    #endregion
    #region DailyTask

    #region CloseEasyTask
    /// <summary>
    /// Raised by CloseDailyTasksMenu.
    /// </summary>
    public delegate void CloseDailyTasksMenuDelegate();
    public event CloseDailyTasksMenuDelegate OnCloseDailyTasksMenu;
    #endregion

    #region Dice

    /// <summary>
    /// Dice task delegate types; only the box award takes an argument, an int position.
    /// </summary>
    public delegate void BeginDiceDelegate();
    public delegate void RequestCompleteTaskRNDelegate();
    public delegate void RequestGetTaskGiftByDailyTaskDelegate();
    public delegate void RequestGoToDoDailyTaskDelegate();
    public delegate void RequestAbandonTaskDelegate();
    public delegate void EndDiceEndCallBackDelegate();
    public delegate void GetBoxAwardDailyTaskDelegate(int position);
    public delegate void UseAddDiceItemDelegate();
    public delegate void ClickSkipNewbieDelegate();


    /// <summary>
    /// Dice events, each raised by a void method in the Dice region.
    /// </summary>
    public event BeginDiceDelegate OnBeginDice;
    public event RequestCompleteTaskRNDelegate OnRequestCompleteTaskRN;
    public event RequestGetTaskGiftByDailyTaskDelegate OnRequestGetTaskGiftByDailyTask;
    public event RequestGoToDoDailyTaskDelegate OnRequestGoToDoDailyTask;
    public event RequestAbandonTaskDelegate OnRequestAbandonTask;
    public event EndDiceEndCallBackDelegate OnEndDiceEndCallBack;
    public event GetBoxAwardDailyTaskDelegate OnGetBoxAwardDailyTask;
    public event UseAddDiceItemDelegate OnUseAddDiceItem;
    public event ClickSkipNewbieDelegate OnClickSkipNewbie;
    #endregion
    #endregion
    #endregion


    #region Tencent

    #region Login

    /// <summary>
    /// Tencent events pass lists of TxData by reference to their handlers.
    /// </summary>
    public event System.Action<List<EasyTouchTencentData.TxData>> OnGetTencentApDelegate = null;

    public event System.Action<List<EasyTouchTencentData.TxData>> OnSendApToTencentFriendDelegate = null;

    #endregion
    #region Share

    /// <summary>
    /// Carries an openId string and a 64-bit role id, raised by OnShareToTencentFriend.
    /// </summary>
    public event System.Action<string,ulong> OnShareToTencentFriendDelegate = null;
    #endregion
    #region TecentFriend

    /// <summary>
    /// Tencent friend events: friend targets are 64-bit ids, and the equipment lookup adds an int
    /// depth.
    /// </summary>
    public event System.Action OnTencentFriendsUICloseDelegate = null;
    public event System.Action OnTencentInviteFriendDelegate = null;
    public event System.Action<ulong> OnCGAddFriendReqDelegate = null;
    public event System.Action<ulong, bool> OnCGAgreeFriendReqDelegate = null;
    public event System.Action<ulong> OnCGDelFriendReqDelegate = null;
    public event System.Action<ulong, int> OnLookforEquipDelegate = null;
    public event System.Action OnLookforEquipUICloseDelegate = null;
    public event System.Action<ulong > OnGameFriednSendApDelegate = null;
    public event System.Action<ulong > OnGameFriednRcvApDelegate = null;
    public event System.Action OnGameFriendOnekeyRevApDelegate = null;
    public event System.Action OnGameFriendOnekeySendApDelegate = null;
    #endregion

    #endregion
    #region Golden Shop
    /// <summary>
    /// Gold store events; the lottery carries a type and a number of times.
    /// </summary>
    public event System.Action OnGoldStoreCloseDelegate = null;
    public event System.Action<int, int> OnGoldStoreLotteryDelegate = null;
    #endregion

    #region Operation Action Task

    /// <summary>
    /// Operation activity delegate types with their events; every raise method for them is void.
    /// </summary>
    public delegate void GetOperationActionTaskInfoReqDelegate(int btnIndex, int activityTagID);
    public delegate void GetOperationActionTaskAwardReqDelegate(int activityID);
    public delegate void DepositFundReqDelegate(int depositFundType);
    public delegate void ResetOperationActionTaskDelegate(int tagID, int activityID);
    public delegate void ScrollToActionTaskByTypeDelegate(OperateActionTaskType taskType);

    public event GetOperationActionTaskInfoReqDelegate OnGetOperationActionTaskInfoReq;
    public event GetOperationActionTaskAwardReqDelegate OnGetOperationActionTaskAwardReq;
    public event DepositFundReqDelegate OnDepositFundReq;
    public event ResetOperationActionTaskDelegate OnResetOperationActionTask;
    public event ScrollToActionTaskByTypeDelegate OnScrollToActionTaskByType;

    #endregion

    #region Red Envelope

    /// <summary>
    /// Red envelope events take a tag id and, for saving or rewards, the envelope type enum.
    /// </summary>
    public delegate void GetRedEnvolopeTaskReqDelegate(int tagID);
    public delegate void SaveRedEnvelopeReqDelegate(int tagID, E_RED_ENVELOPE_TYPE type);
    public delegate void GetRedEnvelopeRewardReqDelegate(int tagID, E_RED_ENVELOPE_TYPE type);

    public event GetRedEnvolopeTaskReqDelegate OnGetRedEnvelopeTaskReq;
    public event SaveRedEnvelopeReqDelegate OnSaveRedEnvelopeReq;
    public event GetRedEnvelopeRewardReqDelegate OnGetRedEnvelopeRewardReq;

    #endregion

    #region Carnival

    /// <summary>
    /// Carnival events take a tag id with the set type enum, or a single reward id.
    /// </summary>
    public delegate void GetCarnivalTasksByIDDelegate(int tagID, CarnivalSetType type);
    public delegate void CarnivalRewardReqDelegate(int ID);

    public event GetCarnivalTasksByIDDelegate OnGetCarnivalTasksByID;
    public event CarnivalRewardReqDelegate OnCarnivalRewardReq;

    #endregion

    #region Get Buy Stone

    /// <summary>
    /// Raised by SetBuyStoneInfo with a list of OpenActivityTask.
    /// </summary>
    public event System.Action<List<OpenActivityTask>> OnBuyStoneInfoDelegate = null;

    #endregion

    #region Get Exchange Item

    /// <summary>
    /// Raised by SetGetExchangeItem with a ushort activity id.
    /// </summary>
    public event System.Action<ushort> OnGetExchangeItemDelegate = null;

    #endregion

    #region SimCursorScreenPos
    /// <summary>
    /// Passes a Vector3 screen position, a struct, so the handler gets its own copy of the value.
    /// </summary>
    public delegate void SendSimCursorScreenPosDelegate(Vector3 simScreenPos);
    public event SendSimCursorScreenPosDelegate OnSendSimCursorScreenPos;
    #endregion

    #region RightMenu

    /// <summary>
    /// Right-menu events for the gold tree click and the crystal conversion request.
    /// </summary>
    public event System.Action OnGoldTreeClickEventDelegate = null;
    public event System.Action OnCrystalConvertRequestDelegate = null;
    #endregion

    #region Play Guide 跳转系统
    public delegate void PlayGuideJumpSystemDelegate(int jumpsystemId);
    /// <summary>
    /// Plain delegate field; PlayGuideJumpSystem forwards an int system id to it.
    /// </summary>
    public PlayGuideJumpSystemDelegate OnPlayGuideJumpSystem = null;
    #endregion Play Guide 跳转系统

    #region Play Guide Exit
    /// <summary>
    /// Plain Action field raised by PlayGuideExit.
    /// </summary>
    public System.Action OnPlayGuideExit = null;
    #endregion


    #region Play Guide Open
    /// <summary>
    /// Plain Action field raised by PlayGuideOpen.
    /// </summary>
    public System.Action OnPlayGuideOpen = null;
    #endregion
    #endregion
    #endregion

    /// <summary>
    /// Lazily creates the shared hub on first use and returns the same object on every later call.
    /// Subscribers and raisers must both use this accessor so they act on the same handler lists.
    /// </summary>
    public static GUIGlobalEventHandler Instance()
    {
        // The first call finds the field null and creates the object; every later call skips
        // creation.
        if (m_intance == null)
        {
            m_intance = new GUIGlobalEventHandler();
        }

        return m_intance;
    }

	/// <summary>
	/// 注册账号的处理结果 参数表示是注册成功，注册失败还是登陆中
	/// </summary>
	public void RegisterAccountRet(LOGINUISTATE type)
	{
		// Every raiser repeats this null test because invoking an event with no subscribers would
		// throw NullReferenceException.
		if(OnRegisterAccountRet != null)
		{
			OnRegisterAccountRet(type);
		}
	}
	
	/// <summary>
	/// 修改账户密码的本地处理结果 参数(参数表示是登陆成功还是失败，旧账号，旧账号密码，新账号，新账号密码)
	/// </summary>
	public void AlterAccountRet(bool alterpasswd,string oldName,string oldpasswd, string newname,string newpasswd)
	{
		// All five values are forwarded in the same order; the method gives no sign of whether a
		// handler ran.
		if(OnAlterAccountRet != null)
		{
			OnAlterAccountRet(alterpasswd,oldName,oldpasswd,newname,newpasswd);
		}
	}
	
    /// <summary>
    /// Returns true once a handler has been invoked and false when nobody is listening. With
    /// several subscribers all of them run in the order they were added before true is returned; if
    /// one throws, the rest are skipped and the exception reaches the caller.
    /// </summary>
    public bool StartBtnOnClick(string username, string password)
    {
        if (OnStartBtnClick != null)
        {
            OnStartBtnClick(username, password);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same pattern without arguments: true means at least one OnSDKEnterGameDelegate handler ran.
    /// </summary>
    public bool SDKEnterGame()
    {
        if (OnSDKEnterGameDelegate != null)
        {
            OnSDKEnterGameDelegate();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Void raiser: the caller cannot tell whether any handler received the KoreaLogin object.
    /// </summary>
    public void SetKoreaLogin(KoreaLogin kl)
    {
        if(OnKoreaLoginDelegate != null)
        {
            OnKoreaLoginDelegate(kl);
        }
    }
    /// <summary>
    /// Forwards the login type; false tells the caller that no handler is attached.
    /// </summary>
    public bool SetTencentLogin(SDKManager_Tencent.LoginTpye type)
    {
        if (OnTencentLoginDelegate != null)
        {
            OnTencentLoginDelegate(type);
        	return true;
    	}
    	return false;
    }
    /// <summary>
    /// Raises the logout event and reports through the result whether anybody was subscribed.
    /// </summary>
    public bool SetOnTencentLoginOutEvent()
    {
        if (OnTencentLoginOutEventDelegate != null)
        {
            OnTencentLoginOutEventDelegate();  
    		return true;
    	}
    	return false;
    }
	
    /// <summary>
    /// activeCode is passed unchanged, including null or empty strings.
    /// </summary>
    public bool VerifyBtOnClick(string activeCode)
    {
        if (OnVerifyBtOnClick != null)
        {
            OnVerifyBtOnClick(activeCode);
            return true;
        }
        return false;
    }
	
	
    /// <summary>
    /// Returns false without doing anything when OnRegistAccount has no subscribers.
    /// </summary>
    public bool RegistAccount(string name, string pw)
    {
        if (OnRegistAccount != null)
        {
            OnRegistAccount(name, pw);
            return true;
        }
        return false;
    }
	
    /// <summary>
    /// Unlike RegistAccount, this returns nothing, so a login request with no listener is silently
    /// dropped.
    /// </summary>
    public void LoginAccount(string name, string pw)
    {
        if (OnLoginAccount != null)
        {
            OnLoginAccount(name, pw);
        }
    }
	
	
    /// <summary>
	/// login ui input ui show or hide
    /// </summary>
    public bool ShowInputUI()
    {
        // true means at least one handler ran for the input UI request.
        if (OnShowInputUI != null)
        {
            OnShowInputUI();
            return true;
        }
        return false;
    }
	
	/// <summary>
	/// Forwards the 64-bit role id; the result reports delivery only, not whether entering the game
	/// succeeded.
	/// </summary>
	public bool EnterGame(UInt64 roleID)
	{
		if(OnEnterGame!=null)
		{
			OnEnterGame(roleID);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Passes name and occupation through unchanged; validation, if any, is up to the subscriber.
	/// </summary>
	public bool CreateRole(string name,int occupation)
	{
		if(OnCreateRole!=null)
		{
			OnCreateRole(name,occupation);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// true when OnBackLogin had a subscriber.
	/// </summary>
	public bool BackLogin()
	{
		if(OnBackLogin!=null)
		{
			OnBackLogin();
			return true;
		}
		return false;
	}
    /// <summary>
    /// Delivers the role id to OnDeleteRole handlers; false when none are attached.
    /// </summary>
    public bool DeleteRole(UInt64 _roleID)
    {
        if (OnDeleteRole != null)
        {
            OnDeleteRole(_roleID);
            return true;
        }
        return false;
    }
    
	/// <summary>
	/// Forwards the role id and the display mode together.
	/// </summary>
	public bool DisplayRole(UInt64 roleID,RoleUI.DisplayType type)
	{
		if(OnDisplayRole!=null)
		{
			OnDisplayRole(roleID,type);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Returns false when no rotation handler is attached, so the caller can tell the request went
	/// nowhere.
	/// </summary>
	public bool RotateRole(bool direction)
	{
		if(OnRotateRole!=null)
		{
			OnRotateRole(direction);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// The job type reaches handlers exactly as the caller supplied it.
	/// </summary>
	public bool EnterNewBieGuide (int jobType)
	{
		if(OnEnterNewBieGuide != null)
		{
			OnEnterNewBieGuide(jobType);
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Void raiser for entering the role creation menu.
	/// </summary>
	public void EnterCreateRoleMenu ()
	{
		if (OnEnterCreateRoleMenu != null)
		{
			OnEnterCreateRoleMenu();
		}
	}

	/// <summary>
	/// Void raiser for entering the role selection menu.
	/// </summary>
	public void EnterSeleteRoleMenu ()
	{
		if (OnEnterSeleteRoleMenu != null)
		{
			OnEnterSeleteRoleMenu();
		}
	}
	
	public bool CreateName (string name)
    {
        if (OnCreateName != null)
        {
            OnCreateName(name);
        }
        return false;
    }
    /// <summary>
    /// Void raiser; nothing is reported back.
    /// </summary>
    public void EnterMainCityNotice()
    {
        if (OnEnterMainCityNotice != null)
        {
            OnEnterMainCityNotice();
        }
    }
    /// <summary>
    /// Forwards the gift type and reports whether a handler received it.
    /// </summary>
    public bool ReceiveGift(int giftType)
    {
        if (OnReceiveGift != null)
        {
            OnReceiveGift(giftType);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Void raiser with no data.
    /// </summary>
    public void AddActionPoint()
    {
        if (OnAddActionPoint != null)
        {
            OnAddActionPoint();
        }
    }
    /// <summary>
    /// The method name is the event name with its first On removed; it raises OnOnOpenMainUIBC.
    /// </summary>
    public void OnOpenMainUIBC()
    {
        if (OnOnOpenMainUIBC != null)
        {
            OnOnOpenMainUIBC();
        }
    }

    /// <summary>
    /// Void raiser for the HP button.
    /// </summary>
    public void ClickHPButton()
    {
        if (OnClickHPButton != null)
        {
            OnClickHPButton();
        }
    }
    /// <summary>
    /// Void raiser; any skip logic lives in the subscribers.
    /// </summary>
    public void SkipBattle()
    {
        if (OnSkipBattle != null)
        {
            OnSkipBattle();
        }
    }
    /// <summary>
    /// Void raiser for the auto battle button.
    /// </summary>
    public void AutoBattleClick()
    {
        if (OnAutoBattleClick != null)
        {
            OnAutoBattleClick();
        }
    }


    /// <summary>
    /// Void raiser with no data.
    /// </summary>
    public void PullbackPet()
    {
        if (OnPullbackPet != null)
        {
            OnPullbackPet();
        }
    }


    /// <summary>
    /// Void raiser for the popup menu.
    /// </summary>
    public void OpenPopupMenu()
    {
        if (OnOpenPopupMenu != null)
        {
            OnOpenPopupMenu();
        }
    }

    /// <summary>
    /// Returns true once the world boss menu handler has run.
    /// </summary>
    public bool OpenWorldBossMenu()
    {
        if (OnOpenWorldBossMenu != null)
        {
            OnOpenWorldBossMenu();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Raises OnOpenVIPMenu and reports whether it had subscribers.
    /// </summary>
    public bool OpenVIP()
    {
        if (OnOpenVIPMenu != null)
        {
            OnOpenVIPMenu();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Void raiser for the map level menu.
    /// </summary>
    public void OpenMapLevelMenu()
    {
        if (OnOpenMapLevelMenu != null)
        {
            OnOpenMapLevelMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenMissionMenu()
    {
        if (OnOpenMissionMenu != null)
        {
            OnOpenMissionMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenCommonSystemMenu()
    {
        if (OnOpenCommonSystemMenu != null)
        {
            OnOpenCommonSystemMenu();
        }
    }

    /// <summary>
    /// true means a handler for opening the bag ran; the bag close event below follows the same
    /// rule.
    /// </summary>
    public bool OpenBagMenu()
    {
        if (OnOpenBagMenu != null)
        {
            OnOpenBagMenu();
            return true;
        }
        return false;
    }
	/// <summary>
	/// Returns false when nobody listens for the bag closing.
	/// </summary>
	public bool CloseBagMenu()
    {
        if (OnCloseBagMenu != null)
        {
            OnCloseBagMenu();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Void raiser for the attribute menu.
    /// </summary>
    public void OpenAttributeMenu()
    {
        if (OnOpenAttributeMenu != null)
        {
            OnOpenAttributeMenu();
        }
    }

    /// <summary>
    /// Void raiser for the OnOpenDradonMenu event.
    /// </summary>
    public void OpenDradonMenu()
    {
        if (OnOpenDradonMenu != null)
        {
            OnOpenDradonMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenSkillMenu()
    {
        if (OnOpenSkillMenu != null)
        {
            OnOpenSkillMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenAstrologyMenu()
    {
        if(OnOpenAstrologyMenu!=null)
        {
            OnOpenAstrologyMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenForgingMenu()
    {
        if (OnOpenForgingMenu != null)
        {
            OnOpenForgingMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenAllianceMenu()
    {
        if (OnOpenAllianceMenu != null)
        {
            OnOpenAllianceMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenTechnologyMenu()
    {
        if (OnOpenTechnologyMenu != null)
        {
            OnOpenTechnologyMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenStoreMenu()
    {
        if (OnOpenStoreMenu != null)
        {
            OnOpenStoreMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenMainMenu()
    {
        if (OnOpenMainMenu != null)
        {
            OnOpenMainMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenMayaTrainMenu()
    {
        if (OnOpenMayaTrainMenu != null)
        {
            OnOpenMayaTrainMenu();
        }
    }

    /// <summary>
    /// Raises OnOpenConsignment.
    /// </summary>
    public void OpenConsignmentMenu()
    {
        if (OnOpenConsignment != null)
        {
            OnOpenConsignment();
        }
    }

    /// <summary>
    /// Raises OnOpenEquipTemple.
    /// </summary>
    public void OpenEquipTempleMenu()
    {
        if (OnOpenEquipTemple != null)
        {
            OnOpenEquipTemple();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenAchievementMenu()
    {
        if(OnOpenAchievementMenu!=null)
        {
            OnOpenAchievementMenu();
        }
    }

    /// <summary>
    /// Raises OnOpenSetting despite the shorter method name.
    /// </summary>
    public void OpenSetMenu()
    {
        if(OnOpenSetting!=null)
        {
            OnOpenSetting();
        }
    }

    /// <summary>
    /// Void raiser; the close variant follows.
    /// </summary>
    public void OpenMailMenu()
    {
        if (OnOpenMailMenu != null)
        {
            OnOpenMailMenu();
        }
    }
    /// <summary>
    /// Void raiser for closing mail.
    /// </summary>
    public void CloseMailMenu()
    {
        if (OnCloseMailMenu != null)
        {
            OnCloseMailMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenTowerMenu()
    {
        if (OnOpenTowerMenu != null)
        {
            OnOpenTowerMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenAbyssMenu()
    {
        if (OnOpenAbyssMenu != null)
        {
            OnOpenAbyssMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenQualifyingMenu()
    {
        if (OnOpenQualifyingMenu != null)
        {
            OnOpenQualifyingMenu();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenChatMenu()
    {
        if (OnOpenChatMenu != null)
        {
            OnOpenChatMenu();
        }
    }
    /// <summary>
    /// Raises OnOpenDailyTasksMenu and returns whether it had subscribers.
    /// </summary>
    public bool OpenDailyTaskMenu()
    {
        if (OnOpenDailyTasksMenu != null)
        {
            OnOpenDailyTasksMenu();
            return true;
        }
        return false;
    }
    #region AllUnionBossMains
   
    /// <summary>
    /// Forwards the show flag; void.
    /// </summary>
    public void ShowOrHidePlayersInBossFight(bool show)
    {
        if (OnShowOrHidePlayersInBossFight != null)
        {
            OnShowOrHidePlayersInBossFight(show);
        }
    }
    
    /// <summary>
    /// Forwards the quick-enter type enum.
    /// </summary>
    public void QuickEnterUnionBoss(MainUI.E_QUICK_ENTER_TYPE type)
    {
        if (OnQuickEnterUnionBoss != null)
        {
            OnQuickEnterUnionBoss(type);
        }
    }
    /// <summary>
    /// Void raiser with no data.
    /// </summary>
    public void QuickEnterUnionFight()
    {
        if (OnQuickEnterUnionFight != null)
        {
            OnQuickEnterUnionFight();
        }
    }
    #endregion
    /// <summary>
    /// true when an exit-level handler ran.
    /// </summary>
    public bool ExitLevel()
    {
        if (OnExitLevel != null)
        {
            OnExitLevel();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Forwards both the item and its equipment info object.
    /// </summary>
    public bool RequestRefreshSuitInfo(UIItem item,EquipmentInfos equipInfos)
    {
        if(OnRequestRefreshSuitInfo!=null)
        {
            OnRequestRefreshSuitInfo(item, equipInfos);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises OnRequestAddNormalBagCell with the caller's index, unchecked.
    /// </summary>
    public bool AddNormalBagCell(int idx)
    {
        if (OnRequestAddNormalBagCell != null)
        {
            OnRequestAddNormalBagCell(idx);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the gem item and the batch flag; true means delivered.
    /// </summary>
    public bool SyntheticGem(UIItem gemItem, bool batch)
    {
        if (OnSyntheticGem != null)
        {
            OnSyntheticGem(gemItem,batch);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Same shape as SyntheticGem for usable items.
    /// </summary>
    public bool UsePros(UIItem _prosItem,bool batch)
    {
        if (OnUsePros != null)
        {
            OnUsePros(_prosItem,batch);
            return true;
        }
        return false;
    }

    /// <summary>
    /// All four move coordinates reach the handler in source then destination order.
    /// </summary>
    public bool ItemPositionChange(E_ITEMOP_REGION_CSharp _startRegion,int _startIndex,E_ITEMOP_REGION_CSharp _endRegion,int _endIndex)
    {
        if (OnItemPositionChange != null)
        {
            OnItemPositionChange(_startRegion,_startIndex,_endRegion,_endIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the array reference; true means a handler ran.
    /// </summary>
    public bool SellItem(UIItem[] _items)
    {
        if (OnSellItem != null)
        {
            OnSellItem(_items);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the selected items to OnEquipmentDecompose.
    /// </summary>
    public bool EquipmentDecompose(UIItem[] item)
    {
        if (OnEquipmentDecompose != null)
        {
            OnEquipmentDecompose(item);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Void raiser for the decompose preview, passing the same array reference.
    /// </summary>
    public void RequestDecomposePreview(UIItem[] items)
    {
        if (OnRequestDecomposePreview != null)
        {
            OnRequestDecomposePreview(items);
        }
    }

    /// <summary>
    /// Forwards the bag tab enum.
    /// </summary>
    public void RequestBag(BagUI.E_Tag type)
    {
        if (OnRequestBag != null)
        {
            OnRequestBag(type);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestAttributeInfo()
    {
        if (OnRequestAttributeInfo != null)
        {
            OnRequestAttributeInfo();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestCleanUpBag()
    {
        if (OnRequestCleanUpBag != null)
        {
            OnRequestCleanUpBag();
        }
    }

    /// <summary>
    /// Forwards the new name string unchanged, including null or empty.
    /// </summary>
    public void ModifyRoleName(string newName)
    {
        if(OnModifyRoleName!=null)
        {
            OnModifyRoleName(newName);
        }
    }

	public bool EnterLevelFromWorldMap(int levelID,WorldMapManager.ELevelNandu nandu)
	{
		if (OnEnterLevelFromWorldMap != null)
		{
			OnEnterLevelFromWorldMap(levelID,nandu);
		}
		return false;
	}

    /// <summary>
    /// Reports whether a team match menu handler received the level id.
    /// </summary>
    public bool EnterTeamMatchMenu(int levelID)
    {
        if (OnEnterTeamMatchMenu != null)
        {
            OnEnterTeamMatchMenu(levelID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards all four values; the result reports delivery only.
    /// </summary>
    public bool WipeOutLevel(int levelID,int times, WorldMapManager.ELevelType type,EMobileCopyDiffcult diffcult)
    {
        if (OnWipeOutLevel != null)
        {
            OnWipeOutLevel(levelID,times, type, diffcult);
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a close handler exists.
    /// </summary>
    public bool CloseWorldMapUI()
    {
        if (OnCloseWorldMapUI != null)
        {
            OnCloseWorldMapUI();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards both uint values in the order given.
    /// </summary>
    public bool GetWorldMapAward(uint worldMapId,uint awardLevel)
    {
        if(OnGetWorldMapAward != null)
        {
            OnGetWorldMapAward( worldMapId, awardLevel);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the id and the save flag.
    /// </summary>
    public bool SetLastBigWorldMapID(int Id, bool saveInPres)
    {
        if (OnSetLastBigWorldMapId != null)
        {
            OnSetLastBigWorldMapId(Id, saveInPres);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the level id and difficulty.
    /// </summary>
    public bool RequestOpenLevelDialog(int levelID,WorldMapManager.ELevelNandu nandu)
    {
        if (OnRequestOpenLevelDialog != null)
        {
            OnRequestOpenLevelDialog(levelID, nandu);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the id as given.
    /// </summary>
    public bool RequestWorldMapUnderData(int bigId)
    {
        if (OnRequestWorldMapUnderData != null)
        {
            OnRequestWorldMapUnderData(bigId);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises the event named OnRequesetRaidCount; void.
    /// </summary>
    public void RequesetResetRaidCount(int levelID)
    {
        if (OnRequesetRaidCount != null)
        {
            OnRequesetRaidCount(levelID);
        }
    }

    /// <summary>
    /// A parameterless call sends bCost as true; pass false explicitly for the other case.
    /// </summary>
    public bool ConfirmReborn(bool bCost=true)
    {
        if (OnConfirmReborn != null)
        {
            OnConfirmReborn(bCost);
            return true;
        }
        return false;
    }
    /// <summary>
    /// true when a handler ran.
    /// </summary>
    public bool ExitLevelAfterDead()
    {
        if (OnExitLevelAfterDead != null)
        {
            OnExitLevelAfterDead();
            return true;
        }
        return false;
    }

    

    /// <summary>
    /// true when a reward-claim handler ran.
    /// </summary>
    public bool LevelClearingGetRewards()
    {
        if (OnLevelClearingGetRewards != null)
        {
            OnLevelClearingGetRewards();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the item reference.
    /// </summary>
    public bool RequestEquipmentStrengthenInfo(UIItem item)
    {
        if (OnRequestEquipmentStrengthenInfo != null)
        {
            OnRequestEquipmentStrengthenInfo(item);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Arguments keep their order: protect flag, item, then probability.
    /// </summary>
    public bool StrengthenEquipment(bool isProtect, UIItem item,float strengthen_Probability)
    {
        if (OnStrengthenEquipment != null)
        {
            OnStrengthenEquipment(isProtect, item, strengthen_Probability);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the item.
    /// </summary>
    public bool RequestReforgDatas(UIItem item)
    {
        if (OnRequestReforgDatas != null)
        {
            OnRequestReforgDatas(item);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The lock array is passed by reference, so handler changes are visible to the caller.
    /// </summary>
    public bool ReforgEquipment(UIItem item, int[] lockIndex, int lockCost)
    {
        if (OnReforgEquipment != null)
        {
            OnReforgEquipment(item, lockIndex, lockCost);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request; true when delivered.
    /// </summary>
    public bool RequestInlayPurcherCount()
    {
        if (OnRequestInlayPurcherCount != null)
        {
            OnRequestInlayPurcherCount();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool RequestInlayGemBagInfo()
    {
        if (OnRequestInlayGemBagInfo != null)
        {
            OnRequestInlayGemBagInfo();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards item, slot index and the auto-buy flag.
    /// </summary>
    public bool InlayUnlockGemslot(UIItem item, int gemSlotIndex,bool autoBuy)
    {
        if (OnInlayUnlockGemslot != null)
        {
            OnInlayUnlockGemslot(item, gemSlotIndex, autoBuy);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards item and slot index.
    /// </summary>
    public bool InlayRemoveGem(UIItem item, int gemSlotIndex)
    {
        if (OnInlayRemoveGem != null)
        {
            OnInlayRemoveGem(item, gemSlotIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards item, slot index and the replacement item.
    /// </summary>
    public bool InlayReplaceGem(UIItem item, int gemSlotIndex, UIItem replaceGemUID)
    {
        if (OnInlayReplaceGem != null)
        {
            OnInlayReplaceGem(item, gemSlotIndex, replaceGemUID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Void raiser forwarding the array.
    /// </summary>
    public void RefreshLastPetEquipDatas(PetEquipItem[] pets)
    {
        if (OnRefreshLastPetEquipDatas != null)
        {
            OnRefreshLastPetEquipDatas(pets);
        }
    }

    /// <summary>
    /// isLast picks the direction for the handler.
    /// </summary>
    public void LastOrNextPetDataReq(DragonData data, bool isLast)
    {
        if (OnLastOrNextPetDataReq != null)
        {
            OnLastOrNextPetDataReq(data, isLast);
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void NoticePetDead()
    {
        if (OnNoticePetDead != null)
        {
            OnNoticePetDead();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void NoticePlayerRelifeEnd()
    {
        if (OnNoticePlayerRelifeEnd != null)
        {
            OnNoticePlayerRelifeEnd();
        }
    }
    /// <summary>
    /// Forwards the skill position.
    /// </summary>
    public bool RequestSkillUpgrade(int position)
    {
        if (OnRequestSkillUpgrade != null)
        {
            OnRequestSkillUpgrade(position);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises OnNextSkillInfo with the position.
    /// </summary>
    public bool RequestNextSkill(int position)
    {
        if (OnNextSkillInfo != null)
        {
            OnNextSkillInfo(position);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises OnRequestClearPoint.
    /// </summary>
    public bool RequestClearPointAll()
    {
        if (OnRequestClearPoint != null)
        {
            OnRequestClearPoint();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards position then slot.
    /// </summary>
    public bool RequestEquipSkill(int position, int slotID)
    {
        if (OnRequestEquipSkill != null)
        {
            OnRequestEquipSkill(position, slotID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The uint ids arrive as UInt32, the same type.
    /// </summary>
    public bool RequestEquipSkillAuto(UInt32 skillID, UInt32 slotID)
    {
        if (OnRequestEquipSkillAuto != null)
        {
            OnRequestEquipSkillAuto(skillID, slotID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards source then destination.
    /// </summary>
    public bool RequestCoverSkill(int srcPos, int desPos)
    {
        if (OnRequestCoverSkill != null)
        {
            OnRequestCoverSkill(srcPos, desPos);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the slot id.
    /// </summary>
    public bool RequestUnloadSkill(int slotID)
    {
        if (OnRequestUnloadSkill != null)
        {
            OnRequestUnloadSkill(slotID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the SkillInfo reference.
    /// </summary>
    public bool RequestUnLockSkill(SkillInfo skillInfo)
    {
        if (OnRequestUnLockSkill != null)
        {
            OnRequestUnLockSkill(skillInfo);
            return true;
        }
        return false;
    }

    public bool JudgeSkillEquip()
    {
        if (OnJudgeSkillEquip != null)
        {
            OnJudgeSkillEquip();
            return false;
        }
        return true;
    }

    /// <summary>
    /// Forwards the page index.
    /// </summary>
    public bool SelectSkillPage(int pageIndex)
    {
        if (OnSelectSkillPage != null)
        {
            OnSelectSkillPage(pageIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool ActiveSkillPageReq()
    {
        if (OnActiveSkillPageReq != null)
        {
            OnActiveSkillPageReq();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Forwards the uint mail id and the server flag.
    /// </summary>
    public bool RequestDeleteMial(uint mailID, bool noticeServer)
    {
        if (OnRequestDeleteMail != null)
        {
            OnRequestDeleteMail(mailID, noticeServer);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the mail id.
    /// </summary>
    public bool RequestPickMailAccessory(UInt32 mailID)
    {
        if (OnRequestPickMailAccessory != null)
        {
            OnRequestPickMailAccessory(mailID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards an int index rather than an id, unlike the delete and pick methods above.
    /// </summary>
    public bool RequestOpenMail(int mailIndex)
    {
        if (OnRequestOpenMail != null)
        {
            OnRequestOpenMail(mailIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless batch pick request.
    /// </summary>
    public bool RequestBatchPickMail()
    {
        if (OnRequestBatchPickMail != null)
        {
            OnRequestBatchPickMail();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless re-sort request.
    /// </summary>
    public bool RequestResortMails()
    {
        if (OnRequestResortMails != null)
        {
            OnRequestResortMails();
            return true;
        }
        return false;
    }



    /// <summary>
    /// Parameterless tower start.
    /// </summary>
    public bool TowerStartDirect()
    {
        if (OnTowerStartDirect != null)
        {
            OnTowerStartDirect();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the times count.
    /// </summary>
    public bool GetTowerPVEReward(int times)
    {
        if (OnGetTowerPVEReward != null)
        {
            OnGetTowerPVEReward(times);
            return true;
        }
        return false;
    }
    /// <summary>
    /// PvP counterpart of GetTowerPVEReward.
    /// </summary>
    public bool GetTowerPVPReward(int times)
    {
        if (OnGetTowerPVPReward != null)
        {
            OnGetTowerPVPReward(times);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Forwards the layer number.
    /// </summary>
    public bool TowerStart(int layer)
    {
        if (OnTowerStart != null)
        {
            OnTowerStart(layer);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the button type.
    /// </summary>
    public bool TowerAddBuff(E_UI_TOWER_BTNTYPE type)
    {
        if (OnTowerAddBuff != null)
        {
            OnTowerAddBuff(type);
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a quit handler ran.
    /// </summary>
    public bool QuitTower()
    {
        if (OnQuitTower != null)
        {
            OnQuitTower();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool NextTowerLayer()
    {
        if (OnNextTowerLayer != null)
        {
            OnNextTowerLayer();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool AddEnergyPoint()
    {
        if (OnAddEnergyPoint != null)
        {
            OnAddEnergyPoint();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool TowerAgain()
    {
        if (OnTowerAgain != null)
        {
            OnTowerAgain();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool ExitTowerMenu()
    {
        if (OnExitTowerMenu != null)
        {
            OnExitTowerMenu();
            return true;
        }
        return false;
    }




    /// <summary>
    /// Forwards the search flag.
    /// </summary>
    public bool RequestRefreshOtherShop(bool isSearch)
    {
        if (OnRequestRefreshOtherShop != null)
        {
            OnRequestRefreshOtherShop(isSearch);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the shop id.
    /// </summary>
    public bool RequestShopDetailInfo(uint shopId)
    {
        if (OnRequestShopDetailInfo != null)
        {
            OnRequestShopDetailInfo(shopId);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Void raiser taking an array of shop ids.
    /// </summary>
    public void RequestShopListDetailInfo(uint[] shopList)
    {
        if(OnRequestShopListDetailInfo!=null)
        {
            OnRequestShopListDetailInfo(shopList);
        }
    }

    /// <summary>
    /// Forwards the five purchase values unchanged; narrowing to byte or ushort happens at the
    /// caller.
    /// </summary>
    public bool RequestBuyItem(uint shopId, byte itemIndex, ushort itemType, ushort itemNum, uint totalCrystal)
    {
        if (OnRequestBuyItem != null)
        {
            OnRequestBuyItem(shopId, itemIndex, itemType, itemNum, totalCrystal);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the new shop name.
    /// </summary>
    public bool RequestRenameShop(string shopName)
    {
        if (OnRequestRenameShop != null)
        {
            OnRequestRenameShop(shopName);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Arguments are forwarded in declared order; price is last.
    /// </summary>
    public bool RequestShopItemOn(bool isOn, int bagType, byte slot, ushort itemCount,byte shopIdx,uint price)
    {
        if (OnRequestShopItemOn != null)
        {
            OnRequestShopItemOn(isOn, bagType, slot, itemCount, shopIdx,price);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the listing removal data with the BagType enum last.
    /// </summary>
    public bool RequestShopItemOff(bool isOn, byte slot,  byte shopIdx, BagType bagType)
    {
        if (OnRequestShopItemOff != null)
        {
            OnRequestShopItemOff(isOn, slot,  shopIdx, bagType);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards slot index and price.
    /// </summary>
    public bool RequestShopItemRestart(byte itemIndex, uint price)
    {
        if (OnRequestShopItemRestart != null)
        {
            OnRequestShopItemRestart(itemIndex, price);
            return true;
        }
        return false;
    }

    #region Abyss

    /// <summary>
    /// Forwards the level index and the buff flag.
    /// </summary>
    public bool RequestAbyssEnterLevel(int levelIndex, bool addBuff)
    {
        if (OnRequestAbyssEnterLevel != null)
        {
            OnRequestAbyssEnterLevel(levelIndex, addBuff);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless refresh.
    /// </summary>
    public bool RequestAbyssRefresh()
    {
        if (OnRequestAbyssRefresh != null)
        {
            OnRequestAbyssRefresh();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the level index.
    /// </summary>
    public bool RequestAbyssGetReward(int levelIndex)
    {
        if (OnRequestAbyssGetReward != null)
        {
            OnRequestAbyssGetReward(levelIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool RequestAbyssWipeOutLevel()
    {
        if (OnRequestAbyssWipeOutLevel != null)
        {
            OnRequestAbyssWipeOutLevel();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool RequestAbyssCloseUI()
    {
        if (OnRequestAbyssCloseUI != null)
        {
            OnRequestAbyssCloseUI();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool ExitAbyssClear()
    {
        if (OnExitAbyssClear != null)
        {
            OnExitAbyssClear();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless notification.
    /// </summary>
    public bool AbyssTimerOver()
    {
        if (OnAbyssTimerOver != null)
        {
            OnAbyssTimerOver();
            return true;
        }
        return false;
    }
    #endregion Abyss



    #region setting

    /// <summary>
    /// Forwards the suggestion text unchanged.
    /// </summary>
    public bool RequestSubmitSuggestion(string context)
    {
        if (OnRequestSubmitSuggestion != null)
        {
            OnRequestSubmitSuggestion(context);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises RequestSetSound and reports delivery.
    /// </summary>
    public bool SetRequestSetSound(bool on)
    {
        if (RequestSetSound != null)
        {
            RequestSetSound(on);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises RequestSetMusic.
    /// </summary>
    public bool SetRequestSetMusic(bool on)
    {
        if (RequestSetMusic != null)
        {
            RequestSetMusic(on);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises RequestSetVoice.
    /// </summary>
    public bool SetRequestSetVoice(bool on)
    {
        if (RequestSetVoice != null)
        {
            RequestSetVoice(on);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises RequestSetQuality with the flag as given.
    /// </summary>
    public bool SetRequestSetQuality(bool on)
    {
        if (RequestSetQuality != null)
        {
            RequestSetQuality(on);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises RequestSetShowPlayer.
    /// </summary>
    public bool SetRequestShowPlayer(bool on)
    {
        if (RequestSetShowPlayer != null)
        {
            RequestSetShowPlayer(on);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises the UI animation state event.
    /// </summary>
    public bool SetUIAnimationState(bool on)
    {
        if (OnRequestSetUIAnimationStateDelegate != null)
        {
            OnRequestSetUIAnimationStateDelegate(on);
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a return-to-role handler ran.
    /// </summary>
    public bool SetRequestReturnRoleUI()
    {
        if (OnRequestReturnRoleUIDelegate != null)
        {
            OnRequestReturnRoleUIDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// VIP raisers from here on are void.
    /// </summary>
    public void SetRechargeVip()
    {
        if (OnRechargeVipDelegate != null)
        {
            OnRechargeVipDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetNextVipShow()
    {
        if (OnNextVipShowDelegate != null)
        {
            OnNextVipShowDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetPreviousVipShow()
    {
        if(OnPreviousVipShowDelegate!=null)
        {
            OnPreviousVipShowDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetCloseVipUI()
    {
        if (OnCloseVipUIDelegate != null)
        {
            OnCloseVipUIDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetGetVipReward()
    {
        if(OnGetVipRewardDelegate!=null)
        {
            OnGetVipRewardDelegate();
        }
    }

    /// <summary>
    /// Forwards the isDaily flag.
    /// </summary>
    public void SetOpenVipSencondView(bool isDaily)
    {
        if(OnOpenVipSencondViewDelegate!=null)
        {
            OnOpenVipSencondViewDelegate(isDaily);
        }
    }

    /// <summary>
    /// Turns scene rendering on or off by moving the main camera's far clip plane rather than
    /// disabling the camera. With no camera yet, an enable request is retried on a coroutine and a
    /// disable request is dropped.
    /// </summary>
    public void SetSceneRenderEnabled(bool bEnabled)
    {
        // Camera.main returns the first enabled camera tagged MainCamera, or null when there is
        // none, for example during scene loading.
        if (UnityEngine.Camera.main == null)
        {
            if (bEnabled)
            {
                // DelayOpenCamera calls back into this method after 0.1 s, so enabling keeps
                // retrying every 0.1 s until a main camera appears. GameDirector hosts the
                // coroutine because this class is not a MonoBehaviour and cannot start one itself.
                GameDirector.Instance().StartCoroutine(DelayOpenCamera());
            }
            return;
        }
        // Enabling sets the far plane to 45. Disabling puts it just past the near plane, for
        // example near 0.3 gives far 0.4, so almost nothing in the scene is drawn.
        if (bEnabled)
            Camera.main.farClipPlane = 45;
        else
            Camera.main.farClipPlane = Camera.main.nearClipPlane + 0.1f;
    }

	/// <summary>
	/// Called when a menu opens. It first decides whether the newbie guide overlay should be shown
	/// again or hidden, then tells subscribers. Returns false when nobody subscribes, and in that
	/// case the guide is not touched.
	/// </summary>
	public bool RevieceOpenMenuEnum(GUIMenuConfig.E_UINameType menuType)
	{
		if (OnRevieceOpenMenuEnum != null)
		{
			// Menus in the ignore list return true straight away, and their subscribers are not
			// notified for this open.
			if(isIgonerMenu(menuType))
				return true;

			// Guide handling only applies while the guide overlay is marked as showing.
			if (ComponentSingleton<NewbieUI>.Ins.IsShow)
			{
				//打开的是一个可引导的UI
				if (ComponentSingleton<NewbieUI>.Ins.CurMenuType == menuType)
				{
					//主UI单独处理 主UI会包含城镇和副本
					if (menuType == GUIMenuConfig.E_UINameType.MenuMainUI)
					{
						//现在引导里所处系统和主UI里已打开的系统在同一界面中 可以继续引导
                        if ((GameStatePlay.Instance() == null && GameStateCity.Instance() != null && ComponentSingleton<NewbieUI>.Ins.MainUIisCity)
                            || (GameStatePlay.Instance() != null && GameStateCity.Instance() == null && !ComponentSingleton<NewbieUI>.Ins.MainUIisCity))
						{
							// The main UI is shared by the city and by levels, so the guide
							// reappears only when the scene matches the one it expects. In the
							// city (GameStateCity present, GameStatePlay null) with MainUIisCity
							// true it shows; the same city with MainUIisCity false leaves it
							// hidden.
							ComponentSingleton<NewbieUI>.Ins.Show();
						}
					}
					else
					{
						// For any other guided menu a match on the menu type is enough to show the
						// guide again.
						ComponentSingleton<NewbieUI>.Ins.Show();
					}
				}
				else
				{
					//非引导系统:比如打开商店时
					//引导期间打开其他UI界面时，如果引导的页面没有关闭则只隐藏，不改变引导状态
					if (ComponentSingleton<NewbieUI>.Ins.CurMenuType != GUIMenuConfig.E_UINameType.Unknow
					    && !MenuPlatform.Ins.JudgeUIIsTop(ComponentSingleton<NewbieUI>.Ins.CurMenuType))
					{
						// A different menu is opening. The guide hides only when its own menu is
						// known and is not the top UI, which leaves the guide's state as it was.
						ComponentSingleton<NewbieUI>.Ins.Hide(false);
					}
				}
			}

			// Subscribers run after the guide has been adjusted, so they see the guide's new
			// visibility.
			OnRevieceOpenMenuEnum(menuType);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Close counterpart: hides the guide when its own menu closes, then notifies subscribers.
	/// Returns false with no subscribers, and ignored menus return true without notifying anyone.
	/// </summary>
	public bool RevieceCloseMenuEnum(GUIMenuConfig.E_UINameType menuType)
	{
		if(OnRevieceCloseMenuEnum != null)
		{
			if(isIgonerMenu(menuType))
				return true;
			
			// Both conditions must hold: the guide must be shown and active, and it must belong to
			// the menu being closed.
			if (ComponentSingleton<NewbieUI>.Ins.IsShowAndActive()
			    && ComponentSingleton<NewbieUI>.Ins.CurMenuType == menuType)
			{
				ComponentSingleton<NewbieUI>.Ins.Hide(false);
			}

			OnRevieceCloseMenuEnum(menuType);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Lists the menu types the guide logic skips: Unknow and five transient or overlay menus. Both
	/// open and close use it, and a listed type skips subscriber notification too.
	/// </summary>
	private bool isIgonerMenu(GUIMenuConfig.E_UINameType menuType)
	{
		//引导不需要捕获关闭的UI
		if (menuType == GUIMenuConfig.E_UINameType.Unknow
		    || menuType == GUIMenuConfig.E_UINameType.MenuGetItem
		    || menuType == GUIMenuConfig.E_UINameType.MenuSmashGlass
			|| menuType == GUIMenuConfig.E_UINameType.MenuUILoading
			|| menuType == GUIMenuConfig.E_UINameType.MenuNPCBillboard
		    || menuType == GUIMenuConfig.E_UINameType.MenuAnnouncement)
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Forwards the menu type with no guide handling, unlike RevieceOpenMenuEnum.
    /// </summary>
    public bool OpenMenuAndStopPlayerMoving(GUIMenuConfig.E_UINameType menuType)
    {
        if (OnOpenMenuAndStopPlayerMoving != null)
        {
            OnOpenMenuAndStopPlayerMoving(menuType);
            return true;
        }
        return false;
    }
    #endregion



     

    /// <summary>
    /// Coroutine used by SetSceneRenderEnabled: waits 0.1 s of scaled game time, then tries
    /// enabling rendering again. With time scale 0, WaitForSeconds does not finish, so the retry
    /// waits until time resumes.
    /// </summary>
    private System.Collections.IEnumerator DelayOpenCamera()
    {
        yield return new WaitForSeconds(0.1f);
        SetSceneRenderEnabled(true);
    }
    #region Bloody_Castle

    /// <summary>
    /// Void raiser for OnBloodyCastleUIOpen, separate from OpenBloodCastle below.
    /// </summary>
    public void BloodyCastleUIOpen()
    {
        if (OnBloodyCastleUIOpen != null)
        {
            OnBloodyCastleUIOpen();
        }
    }


    /// <summary>
    /// true when OnOpenBloodCastle had a subscriber.
    /// </summary>
    public bool OpenBloodCastle()
    {
        if (OnOpenBloodCastle != null)
        {
            OnOpenBloodCastle();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the match-or-invite flag.
    /// </summary>
    public bool StartBloodMatch(bool MatchOrInvite)
    {
        if (OnStartBloodMatch != null)
        {
            OnStartBloodMatch(MatchOrInvite);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless cancel.
    /// </summary>
    public bool CancelBloodMatch()
    {
        if (OnCancelBloodMatch != null)
        {
            OnCancelBloodMatch();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless exit.
    /// </summary>
    public bool ExitBloodMatchUI()
    {
        if (OnExitBloodMatchUI != null)
        {
            OnExitBloodMatchUI();

            return true;
        }

        return false;
    }

    /// <summary>
    /// Forwards the solo flag.
    /// </summary>
    public bool BloodCastleMatchUIEnd(bool isSolo)
    {
        if (OnBloodCastleMatchUIEnd != null)
        {
            OnBloodCastleMatchUIEnd(isSolo);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Parameterless wipe request.
    /// </summary>
    public bool RequestWipeBloodCastleLevel()
    {
        if (OnRequestWipeBloodCastleLevel != null)
        {
            OnRequestWipeBloodCastleLevel();
            return true;
        }

        return false;
    }

    #endregion
    #region WingPreview
    /// <summary>
    /// Void raiser for closing the wing preview.
    /// </summary>
    public void SetWingPreviewClose()
    {
        if (OnWingPreviewCloseDelegate != null)
        {
            OnWingPreviewCloseDelegate();
        }
    }

    /// <summary>
    /// Void raiser for opening the wing preview.
    /// </summary>
    public void SetWingPreviewOpen()
    {
        if (OnWingPreviewOpenDelegate != null)
        {
            OnWingPreviewOpenDelegate();
        }
    }
    #endregion
    #region FailureSceneBack
    /// <summary>
    /// true when a boss failure handler ran.
    /// </summary>
    public bool BossFairlureCallBack()
    {
        if (OnBossFairlureCallBack != null)
        {
            OnBossFairlureCallBack();
            return true;
        }
        return false;
    }

    #endregion

    #region GoldenCastle
    /// <summary>
    /// A call with no argument forwards index 0.
    /// </summary>
    public bool intoCastleUI(int index = 0)
    {
        if (OnintoCastleUI != null)
        {
            OnintoCastleUI(index);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Parameterless info request.
    /// </summary>
    public bool GetGoldenCastleInfo()
    {
        if (OnGetGoldenCastleInfo != null)
        {
            OnGetGoldenCastleInfo();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Parameterless open.
    /// </summary>
    public bool openGoldenTreasureUI()
    {
        if (OnopenGoldenTreasureUI != null)
        {
            OnopenGoldenTreasureUI();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Parameterless open.
    /// </summary>
    public bool openCastleFeteUI()
    {
        if (OnopenCastleFeteUI != null)
        {
            OnopenCastleFeteUI();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Raises OnStartGoldenCastleWar.
    /// </summary>
    public bool StartGoldenCastleWar()
    {
        if (OnStartGoldenCastleWar != null)
        {
            OnStartGoldenCastleWar();
            return true;
        }
        return false;
    }
    public void OpenDungeonUIDirect()//边角直接开启副本界面
    {
        if (OnOpenDungeonUIDirect != null)
        {
            OnOpenDungeonUIDirect();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenCastleFeteDirect()
    {
        if(OnOpenCastleFeteDirect!=null)
        {
            OnOpenCastleFeteDirect();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void UseOneBomb()
    {
        if(OnUseOneBomb!=null)
        {
            OnUseOneBomb();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void GetGoldenHallThunderInfo()
    {
        if(OnGetGoldenHallThunderInfo!=null)
        {
            OnGetGoldenHallThunderInfo();
        }
    }
    #endregion

    #region Activity Menu

    /// <summary>
    /// true when an activity UI handler ran.
    /// </summary>
    public bool ExcuteOpenActivityUI()
    {
        if (OnOpenActivityUI != null)
        {
            OnOpenActivityUI();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same pattern for the common UI.
    /// </summary>
    public bool ExcuteOpenCommonUI()
    {
        if(OnOpenCommonUI!=null)
        {
            OnOpenCommonUI();
            return true;
        }

        return false;
    }

    #endregion

    #region Strengthen

    /// <summary>
    /// Raises OpenStrengthUI and reports delivery.
    /// </summary>
    public bool ExcuteOpenStrengthUI()
    {
        if (OpenStrengthUI != null)
        {
            OpenStrengthUI();
            return true;
        }
        return false;
    }

    #endregion

    #region Dragon

    /// <summary>
    /// Raises OpenPetUI.
    /// </summary>
    public bool ExcuteOpenPetUI()
    {
        if (OpenPetUI != null)
        {
            OpenPetUI();
            return true;
        }
        return false;
    }
    #endregion

    #region DailyMission

    /// <summary>
    /// Raises OpenDailyMissionUI.
    /// </summary>
    public bool ExcuteOpenDailyMissionUI()
    {
        if (OpenDailyMissionUI != null)
        {
            OpenDailyMissionUI();
            return true;
        }

        return false;
    }
    #endregion

    #region ForceRank

    /// <summary>
    /// Forwards id, rank and type in that order.
    /// </summary>
    public bool SetLookForPlayerInfo(UInt64 roleId, uint roleRank, ForceRankManager.EType type)
    {
        if (OnLookForPlayerInfoDelegate != null)
        {
            OnLookForPlayerInfoDelegate(roleId, roleRank, type);
            return true;
        }
        return false;
    }

	/// <summary>
	/// Forwards rank and type only.
	/// </summary>
	public bool SetLookForPlayerEquipInfo(uint roleRank, ForceRankManager.EType type)
	{
        if (OnLookForPlayerEquipDelegate != null)
        {
            OnLookForPlayerEquipDelegate(roleRank, type);
            return true;
        }
        return false;
	}

    /// <summary>
    /// true when a close handler ran.
    /// </summary>
    public bool SetCloseForceRankUI()
    {
        if (OnCloseForceRankUIDelegate != null)
        {
            OnCloseForceRankUIDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Despite its name this raises OnRankDataCheckDelegate rather than returning it.
    /// </summary>
    public void GetRankDataCheckDelegate(ForceRankManager.EType type)
    {
        if (OnRankDataCheckDelegate != null)
        {
            OnRankDataCheckDelegate(type);
        }
    }

    #endregion
    #region ActionPoint

    /// <summary>
    /// Void raiser forwarding the ranking type.
    /// </summary>
    public void SetForceLevelUIToggle(ForceRankManager.EType type)
    {
        if (OnForceLevelUIToggleDelegate != null)
        {
            OnForceLevelUIToggleDelegate(type);
        }
    }

    #endregion

    #region ActionPoint

    /// <summary>
    /// true when a QTE close handler ran.
    /// </summary>
    public bool SetQTELateClose()
    {
        if (OnQTELateCloseDelegate != null)
        {
            OnQTELateCloseDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a confirm handler ran.
    /// </summary>
    public bool SetActionPointConfirm()
    {
        if (OnActionPointConfirmDelegate != null)
        {
            OnActionPointConfirmDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a cancel handler ran.
    /// </summary>
    public bool SetActionPointCancel()
    {
        if (OnActionPointCancelDelegate != null)
        {
            OnActionPointCancelDelegate();
            return true;
        }
        return false;
    }

    #endregion

    #region Sign System

    /// <summary>
    /// Reports whether a gift handler ran.
    /// </summary>
    public bool SetGetSignSysGift()
    {
        if (OnGetSignSysGiftDelegate != null)
        {
            OnGetSignSysGiftDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports whether a close handler ran.
    /// </summary>
    public bool SetSignSysUIClose()
    {
        if (OnSignSysCloseUIDelegate != null)
        {
            OnSignSysCloseUIDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports whether a help handler ran.
    /// </summary>
    public bool SetSignSysHelp()
    {
        if (OnSignSysHelpDelegate != null)
        {
            OnSignSysHelpDelegate();
            return true;
        }
        return false;
    }

    #endregion

    #region PvP Arena

    /// <summary>
    /// Void raiser; the null-first comparison behaves the same as the usual form.
    /// </summary>
    public void OpenPVPArenaMenu()
    {
        if ( null != OnOpenPVPArenaMenu )
        {
            OnOpenPVPArenaMenu();
        }
    }

	

	/// <summary>
	/// Void raiser.
	/// </summary>
	public void AutoPVPRivalMatch()
	{
		if ( null != OnAutoPVPRivalMatch )
		{
			OnAutoPVPRivalMatch();
		}
	}

	/// <summary>
	/// Void raiser.
	/// </summary>
	public void StartPVPRivalMatch()
	{
		if ( null != OnStartPVPRivalMatch )
		{
			OnStartPVPRivalMatch();
		}
	}

    /// <summary>
    /// Void raiser for the local match.
    /// </summary>
    public void StartLocalPvpMatch()
    {
        if (null != OnStartLocalPvpMatch)
        {
            OnStartLocalPvpMatch();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void CancelPVPRivalMatch()
    {
        if ( null != OnCancelPVPRivalMatch )
        {
            OnCancelPVPRivalMatch();
        }
    }

	/// <summary>
	/// Void raiser.
	/// </summary>
	public void OpenPVPOldRanklistMenu()
	{
        if( null != OnOpenPVPOldRanklistMenu )
        {
            OnOpenPVPOldRanklistMenu();
        }
	}
	/// <summary>
	/// Void raiser.
	/// </summary>
	public void StartPVPEnterFray ()
	{
		if ( null != OnStartPVPEnterFray )
		{
			OnStartPVPEnterFray();
		}
	}
	
	/// <summary>
	/// Void raiser.
	/// </summary>
	public void OpenPVPMedalShop()
	{
		if ( null != OnOpenPVPMedalShop )
		{
			OnOpenPVPMedalShop();
		}
	}
	
	/// <summary>
	/// One of the few bool raisers in the PvP region.
	/// </summary>
	public bool ExitPVPArenaMenu ()
    {
		if(OnExitPVPArenaMenu != null)
		{
			OnExitPVPArenaMenu();
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Forwards the group id.
	/// </summary>
	public bool GetArenaRankWithGroupid(int groupid)
	{
		if(OnGetArenaRankWithGroupid != null)
		{
			OnGetArenaRankWithGroupid(groupid);
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Parameterless prize request.
	/// </summary>
	public bool GetPVPPrizes()
	{
		if(OnGetPVPPrizes != null)
		{
			OnGetPVPPrizes();
			return true;
		}
		return false;
	}

    /// <summary>
    /// The count is forwarded unchecked.
    /// </summary>
    public bool PVPBuyChallengesNumber(int number) //购买pvp挑战次数
    {
        if (OnPVPBuyChallengesNumber != null)
        {
            OnPVPBuyChallengesNumber(number);
            return true;
        }
        return false;
    }

    #region Local Pvp

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenLocalPvp()//打开本服pvp
    {
        if (OnOpenLocalPvp != null)
        {
            OnOpenLocalPvp();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void CloseLocalPvp()//关闭本服pvp
    {
        if (OnCloseLocalPvp != null)
        {
            OnCloseLocalPvp();
        }
    }
    
    /// <summary>
    /// Raises OnCancelStartLocalPvpMatch.
    /// </summary>
    public void CancelStartLocalPvpMatch()//cancel按钮
    {
        if (OnCancelStartLocalPvpMatch != null)
        {
            OnCancelStartLocalPvpMatch();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenLocalPvpRank()
    {
        if (OnOpenLocalPvpRank != null)
        {
            OnOpenLocalPvpRank();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void AddLocalPvpChallengesNumber()
    {
        if (OnAddLocalPvpChallengesNumber != null)
        {
            OnAddLocalPvpChallengesNumber();
        }
    }
    /// <summary>
    /// Forwards the achievement id.
    /// </summary>
    public void AchievementPrizes(int Achievementid)
    {
        if (OnAchievementPrizes != null)
        {
            OnAchievementPrizes(Achievementid);
        }
    }

    #endregion

    #endregion

    #region Tibet Mine

    /// <summary>
    /// true when a mine menu handler ran.
    /// </summary>
    public bool OpenMineMenu()
    {
        if (OnOpenMineMenu != null)
        {
            OnOpenMineMenu();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Parameterless start.
    /// </summary>
    public bool StartScoopMine()
    {
        if (OnStartScoopMine != null)
        {
            OnStartScoopMine();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Raises OnquitMineUI.
    /// </summary>
    public bool quitMineUI()
    {
        if (OnquitMineUI != null)
        {
            OnquitMineUI();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Forwards the crystal flag and the count.
    /// </summary>
    public bool StopScoopMine(bool consumeCrystal,int nums)
    {
        if (OnStopScoopMine != null)
        {
            OnStopScoopMine(consumeCrystal, nums);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Raises OnGetScoopMineInfo.
    /// </summary>
    public bool updateScoopMineInfo()
    {
        if (OnGetScoopMineInfo != null)
        {
            OnGetScoopMineInfo();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void UsePandaBuff()
	{
		if(OnUsePandaBuff != null)
		{
			OnUsePandaBuff();
		}
	}
	#endregion

    #region Turn Table

    #endregion
    #region DailyTask
    /// <summary>
    /// true when a routine task UI handler ran.
    /// </summary>
    public bool openRoutineTasksUI()
    {
        if (OnopenRoutineTasksUI != null)
        {
            OnopenRoutineTasksUI();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Raises OngetPickTaskReward with the type.
    /// </summary>
    public void getPickTaskReward(int type)
    {
        if(OngetPickTaskReward!=null)
        {
            OngetPickTaskReward(type);
        }
    }
    /// <summary>
    /// Forwards the task type.
    /// </summary>
    public void QuickLinksTask(int taskType)
    {
        if (OnQuickLinksTask != null)
        {
            OnQuickLinksTask(taskType);
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void ExamineRoutineTaskRedTip()
    {
        if (OnExamineRoutineTaskRedTip != null)
        {
            OnExamineRoutineTaskRedTip();
        }
    }
    #endregion
    #region Unlimited Mall

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void BuyLimitUseBlueCrystalReq()
    {
        if (OnBuyLimitUseBlueCrystalReq != null)
        {
            OnBuyLimitUseBlueCrystalReq();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void BuyLimitUseRMBReq()
    {
        if (OnBuyLimitUseRMBReq != null)
        {
            OnBuyLimitUseRMBReq();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void GetLotteryBoxInfo()
    {
        if (OnGetLotteryBoxInfo != null)
        {
            OnGetLotteryBoxInfo();
        }
    }
    /// <summary>
    /// Omitted optional arguments are filled in here (isFree false, needtype 1) before the event is
    /// raised, so handlers always get all four values.
    /// </summary>
    public void buyOpenValueableBoxReq(int paper, bool isOneTime, bool isFree = false,int needtype = 1)
    {
        if (OnbuyOpenValueableBoxReq != null)
        {
            OnbuyOpenValueableBoxReq(paper, isOneTime,isFree, needtype);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void GetLotteryBroadcast()
    {
        if (OnGetLotteryBroadcast != null)
        {
            OnGetLotteryBroadcast();
        }
    }

	#endregion

	#region Escort

    /// <summary>
    /// Forwards the progress id.
    /// </summary>
    public void GetPickEscortProgressReward(uint id)
    {
        if (null != OnGetPickEscortProgressReward)
        {
            OnGetPickEscortProgressReward(id);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestSelfEscortInfo()
	{
		if(OnRequestSelfEscortInfo != null)
		{
			OnRequestSelfEscortInfo();
		}
	}

    /// <summary>
    /// Forwards the crystal flag.
    /// </summary>
    public void RequestSelectEscort(bool isCrystal)
	{
		if(OnRequestSelectEscort != null)
		{
            OnRequestSelectEscort(isCrystal);
		}
	}

    /// <summary>
    /// Forwards the progress id.
    /// </summary>
    public void RequestCancelSelectEscort(uint progressid)
	{
		if(OnRequestCancelSelectEscort != null)
		{
			OnRequestCancelSelectEscort(progressid);
		}
	}

    /// <summary>
    /// crystalEscort defaults to false when omitted.
    /// </summary>
    public void RequestStartEscortOrPlunder(bool isEscort, UInt64 escortOwnerId, UInt32 escortId, bool crystalEscort = false)
	{
		if(OnRequestStartEscortOrPlunder != null)
		{
			OnRequestStartEscortOrPlunder(isEscort, escortOwnerId, escortId, crystalEscort);
		}
	}

	public void RequestStartEscortOrPlunder()
	{
		if(OnRequestsetCanBePlunderList != null)
		{
			OnRequestsetCanBePlunderList();
		}
	}

	/// <summary>
	/// Forwards id and name.
	/// </summary>
	public void RequestsetPlunderEscortInfo(UInt64 escortOwnerId, string escortOwnerName)
	{
		if(OnRequestsetPlunderEscortInfo != null)
		{
			OnRequestsetPlunderEscortInfo(escortOwnerId,escortOwnerName);
		}
	}

	/// <summary>
	/// Forwards currency flag and amount.
	/// </summary>
	public void RequestSupplication(bool isGold, uint costnum)
	{
		if(OnRequestSupplication != null)
		{
			OnRequestSupplication(isGold, costnum);
		}
	}
	
	/// <summary>
	/// Void raiser.
	/// </summary>
	public void RequestReopenSupplication ()
	{
		if(OnRequestReopenSupplication != null)
		{
			OnRequestReopenSupplication();
		}
	}
	#endregion

    #region Activity

    /// <summary>
    /// 打开兑换时发送请求
    /// </summary>
    public void SetExchangeInMainUISendRequeset()
    {
        // Void raiser; nothing is returned.
        if (null != OnExchangeInMainUISendRequesetDelegate)
        {
            OnExchangeInMainUISendRequesetDelegate();
        }
    }

    /// <summary>
    /// 领取兑换奖励请求
    /// </summary>
    public void GetExchangeInMainReward(ushort activityId)
    {
        // Forwards the ushort activity id.
        if (null != OnGetExchangeInMainRewardDelegate)
        {
            OnGetExchangeInMainRewardDelegate(activityId);
        }
    }

    #endregion

    #region CrystalLand

    /// <summary>
    /// 开始采集晶石--进入关卡
    /// </summary>
    public void SetCrystalLandEnterGame(int selectId)
    {
        // Forwards the selected id.
        if (null != OnCrystalLandEnterGameDelegate)
        {
            OnCrystalLandEnterGameDelegate(selectId);
        }
    }

    /// <summary>
    /// 打开采集晶石
    /// </summary>
    public void SetCrystalLandOpen()
    {
        // Void raiser.
        if (null != OnCrystalLandOpenDelegate)
        {
            OnCrystalLandOpenDelegate();
        }
    }
    
    /// <summary>
    /// 实时采集晶矿：切换采集模式
    /// </summary>
    public void SetCrystalLandInBattleChangeMode(ECrystalGatherMode target)
    {
        // Forwards the target gather mode.
        if (null != OnCrystalLandInBattleChangeModeDelegate)
        {
            OnCrystalLandInBattleChangeModeDelegate(target);
        }
    }
    /// <summary>
    /// 实时采集晶矿：开始采集
    /// </summary>
    public void StartCollectCrystalLandInBattle(Transform tsf)
    {
        // Forwards the Transform reference.
        if (null != OnStartCollectCrystalLandInBattleDelegate)
        {
            OnStartCollectCrystalLandInBattleDelegate(tsf);
        }
    }

    #endregion

    #region TransSystem
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void openTransSystemUI()
    {
        if (OnopenTransSystemUI != null)
        {
            OnopenTransSystemUI();
        }
    }
    #endregion

    #region Artifact
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void openArtifactUI()
    {
        if (OnopenArtifactUI !=null)
        {
            OnopenArtifactUI();
        }
    }
    /// <summary>
    /// OnOpenRoleTitleUI is a plain field, yet it is null-checked here in the same way as the
    /// events.
    /// </summary>
    public void OpenRoleTitleUI()
    {
        if (OnOpenRoleTitleUI != null)
        {
            OnOpenRoleTitleUI();
        }
    }

    /// <summary>
    /// Forwards the artifact id.
    /// </summary>
    public void RequestArtifactUp(uint ArtifactId)
    {
        if (OnRequestArtifactUp != null)
        {
            OnRequestArtifactUp( ArtifactId);
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestArtifactAdvanced()
    {
        if (OnRequestArtifactAdvanced != null )
        {
            OnRequestArtifactAdvanced();
        }
    }

	#region SignetElement

    /// <summary>
    /// Forwards type and amount.
    /// </summary>
    public void RequestSignetAddExp(int type, uint addexp)
    {
        if(OnRequestSignetAddExp !=null)
        {
            OnRequestSignetAddExp(type, addexp);
        }
    }

    /// <summary>
    /// Forwards the subtype.
    /// </summary>
    public void ChangeCurSignetType(int signetsubtype)
    {
        if (OnChangeCurSignetsubtype != null)
        {
            OnChangeCurSignetsubtype(signetsubtype);
        }
    }

    /// <summary>
    /// isUnEquip defaults to false, so a call with three arguments requests an equip.
    /// </summary>
    public void MobileArtifactSignetEquipElement(uint elementPos,uint elementID,int signetType,bool isUnEquip=false)
    {
        if(OnMobileArtifactSignetEquipElement != null)
        {
            OnMobileArtifactSignetEquipElement(elementPos, elementID,signetType,isUnEquip);
        }
    }

    /// <summary>
    /// Forwards the three element ids in order.
    /// </summary>
    public void MobileArtifactSignetCompound( uint elementID1, uint elementID2, uint elementID3)
    {
        if(OnMobileArtifactSignetCompoundReq != null)
        {
            OnMobileArtifactSignetCompoundReq(elementID1, elementID2, elementID3);
        }
    }
    #endregion
    #endregion

	#region RoleTitle

    /// <summary>
    /// Forwards title id and active flag.
    /// </summary>
    public void SetRoleTitleActive(int titleId,bool isActive)
    {
        if (OnRoleTitleUIActiveDelegate!=null)
        {
            OnRoleTitleUIActiveDelegate(titleId,isActive);
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetRoleTitleUIClose()
    {
        if (OnRoleTitleUICloseDelegate != null)
        {
            OnRoleTitleUICloseDelegate();
        }
    }

    #endregion

    #region Oneline

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestupDateOnlieneState()
    {
        if(OnRequestupDateOnlieneState != null)
        {
            OnRequestupDateOnlieneState();
        }
    }

    #endregion

    #region SuperWing

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SuperWingUIOpen()
    {
        if(OnSuperWingUIOpen != null)
        {
            OnSuperWingUIOpen();
        }
    }

    /// <summary>
    /// Forwards the wing id.
    /// </summary>
    public void ChangeSuperWingUIModle(uint wingid)
    {
        if(OnChangeSuperWingUIModle != null)
        {
            OnChangeSuperWingUIModle(wingid);
        }
    }

    /// <summary>
    /// Forwards goods id, item id and cost.
    /// </summary>
    public void HandlerBuyMallWingRequest(UInt32 goodsId, UInt32 itemID,UInt32 cost)
    {
        if (OnHandlerBuyMallWingRequest != null)
        {
            OnHandlerBuyMallWingRequest(goodsId,itemID, cost);
        }
    }

    /// <summary>
    /// Null-checks and invokes the plain OnUpdateWingBagList field.
    /// </summary>
    public void UpdateWingBagList()
    {
        if(OnUpdateWingBagList != null)
        {
            OnUpdateWingBagList();
        }
    }

    /// <summary>
    /// Region defaults to 2 when the caller omits it.
    /// </summary>
    public void HandleDressOnoff(bool attach, int slot, int region = 2)
    {
        if(OnHandleDressOnoff!=null)
        {
            OnHandleDressOnoff(attach, slot,region);
        }
    }

    /// <summary>
    /// Invokes the plain HandleOnTransOpRst field with the three values.
    /// </summary>
    public void HandleSerTransOpRst(int illustinIndex, ETransOpType opType, int opSkillindex)
    {
        if(HandleOnTransOpRst != null)
        {
            HandleOnTransOpRst(illustinIndex, opType, opSkillindex);
        }
    }
    #endregion

    #region EquipFurnace


    #endregion

    #region SacredRuins
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestSacredRuinsMecth()
    {
        if (null != OnRequestSacredRuinsMecth)
        {
            OnRequestSacredRuinsMecth();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestSacredRuinsCancelMecth()
    {
        if (null != OnRequestSacredRuinsCancelMecth)
        {
            OnRequestSacredRuinsCancelMecth();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestSacredRuinsGetOpenStatus()
    {
        if (null != OnRequestSacredRuinsGetOpenStatus)
        {
            OnRequestSacredRuinsGetOpenStatus();
        }
    }
    #endregion

    #region NPCBillboard

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void OpenNPCBillboardUI()
    {
        if (OnOpenNPCBillboardUIDelegate != null)
        {
            OnOpenNPCBillboardUIDelegate();
        }
    }

    #endregion

    #region Wing

    #region Wing V2.0

    /// <summary>
    /// true when a wing activation handler ran.
    /// </summary>
    public bool ActiveWing()
    {
        if (OnActiveWing != null)
        {
            OnActiveWing();
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Forwards the show flag.
    /// </summary>
    public bool ShowWing(bool show)
    {
        if (OnShowWing != null)
        {
            OnShowWing(show);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the pressing flag.
    /// </summary>
    public bool AddWingSoulOnPressing(bool isPressing)
    {
        if (OnAddWingSoulOnPressing!=null)
        {
            OnAddWingSoulOnPressing(isPressing);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless data request.
    /// </summary>
    public bool RequestWingData()
    {
        if (OnRequestWingData != null)
        {
            OnRequestWingData();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless data request.
    /// </summary>
    public bool RequestDevilData()
    {
        if (OnRequestDevilData != null)
        {
            OnRequestDevilData();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the guardian type.
    /// </summary>
    public bool SelectGuardian(int type)
	{
		if(OnSelectGuardian != null)
		{
			OnSelectGuardian(type);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Parameterless resume.
	/// </summary>
	public bool GuardianResume()
	{
		if(OnGuardianResume != null)
		{
			OnGuardianResume();
			return true;
		}
		return false;
	}

    /// <summary>
    /// Raises OnCancelWingUpgrade.
    /// </summary>
    public bool CancelWingAutoUpgrade()
    {
        if (OnCancelWingUpgrade != null)
        {
            OnCancelWingUpgrade();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises OnSetGuardianAutoResrume with the flag.
    /// </summary>
    public bool SetGuardianAutoResume(bool active)
    {
        if (OnSetGuardianAutoResrume != null)
        {
            OnSetGuardianAutoResrume(active);
            return true;
        }
        return false;
    }


    #endregion
    #region HeroWing

    /// <summary>
    /// Invokes the plain OnRequestUpgradeWing field.
    /// </summary>
    public void RequestUpgradeWing()
    {
        if (OnRequestUpgradeWing != null)
        {
            OnRequestUpgradeWing();
        }
    }


    /// <summary>
    /// Invokes the plain OnAddWingSoulOnClick field.
    /// </summary>
    public void AddWingSoulOnClick()
    {
        if (OnAddWingSoulOnClick != null)
        {
            OnAddWingSoulOnClick();
        }
    }

    /// <summary>
    /// Invokes the plain OnRequestWingDataFromServer field.
    /// </summary>
    public void RequestWingDataFromServer()
    {
        if (OnRequestWingDataFromServer != null)
        {
            OnRequestWingDataFromServer();
        }
    }
    #endregion


    #endregion

    #region Astrology
    /// <summary>
    /// Forwards the target layer and VIP flag.
    /// </summary>
    public bool BeginAstrology(int tagertLayer, bool vipAuto)
    {
        if (OnBeginAstrology != null)
        {
            OnBeginAstrology(tagertLayer,vipAuto);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool PickTowerStar()
    {
        if (OnPickTowerStar != null)
        {
            OnPickTowerStar();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool RequestAstrologyOpenMyBag()
    {
        if (OnRequestAstrologyOpenMyBag != null)
        {
            OnRequestAstrologyOpenMyBag();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool VipAstrology()
    {
        if (OnVipAstrology != null)
        {
            OnVipAstrology();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the star array by reference.
    /// </summary>
    public bool PickStarToBag(AstrologyData[] stars)
    {
        if (OnPickStarToBag != null)
        {
            OnPickStarToBag(stars);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the data reference.
    /// </summary>
    public bool RequestAstrologyNextData(AstrologyData data)
    {
        if (OnRequestAstrologyNextData != null)
        {
            OnRequestAstrologyNextData(data);
            return true;
        }
        return false;
    }

    public bool RequestAstrologyDecompose(AstrologyData data,bool batch)
    {
        if (OnRequestAstrologyDecompose != null)
        {
            OnRequestAstrologyDecompose(data,batch);
        }
        return false;
    }

    /// <summary>
    /// Forwards the data reference.
    /// </summary>
    public bool RequestAstrologyUpgrade(AstrologyData data)
    {
        if (OnRequestAstrologyUpgrade != null)
        {
            OnRequestAstrologyUpgrade(data);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parameterless request.
    /// </summary>
    public bool RequestAddAstrologyChirpSlot()
    {
        if (OnRequestAddAstrologyChirpSlot != null)
        {
            OnRequestAddAstrologyChirpSlot();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards all five drag coordinates in order.
    /// </summary>
    public bool AstrologyPositionChange(AstrologyData.Region _startDropRegion, int _itemSlotID, AstrologyData.Region endDropRegion, int _dropSlotID, int tempBagIndex)
    {
        if(OnAstrologyPositionChange!=null)
        {
            OnAstrologyPositionChange(_startDropRegion, _itemSlotID,endDropRegion, _dropSlotID, tempBagIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises OnCancelAstrology.
    /// </summary>
    public bool CancelAstrology()
    {
        if (OnCancelAstrology != null)
        {
            OnCancelAstrology();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestCleanUpAstrologyBag()
    {
        if (OnRequestCleanUpAstrologyBag != null)
        {
            OnRequestCleanUpAstrologyBag();
        }
    }
    #endregion

    #region MatchTeam
    /// <summary>
    /// true when an exit handler ran.
    /// </summary>
    public bool ExitMatchTeamMenu()
    {
        if (OnExitMatchTeamMenu != null)
        {
            OnExitMatchTeamMenu();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the level id.
    /// </summary>
    public bool BeginRandomMatchTeam(int levelID)
    {
        if (OnBeginRandomMatchTeam != null)
        {
            OnBeginRandomMatchTeam(levelID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the level id.
    /// </summary>
    public bool InviteNPCPlayer(int levelID)
    {
        if (OnInviteNPCPlayer != null)
        {
            OnInviteNPCPlayer(levelID);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Invokes the WipeEquipCopyDelegate event with the level id.
    /// </summary>
    public void WipeEquipCopy(int levelID)
    {
        if (WipeEquipCopyDelegate!=null)
        {
            WipeEquipCopyDelegate(levelID);
        }
    }
    public bool SendInvitePlayer(int ID, int levelID, int inviteType)
    {
        if (OnSendInvitePlayer != null)
        {
            OnSendInvitePlayer(ID, levelID, inviteType);
        }
        return false;
    }

    /// <summary>
    /// Forwards player id, invite type and team id.
    /// </summary>
    public bool JionTeam(UInt32 ID, int invitetype, UInt32 teamID)
    {
        if (OnJionTeam != null)
        {
            OnJionTeam(ID, invitetype, teamID);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the match flag.
    /// </summary>
    public bool CancelMatchOrInvite(bool match)
    {
        if (OnCancelMatchOrInvite != null)
        {
            OnCancelMatchOrInvite(match);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Forwards the copy level id.
    /// </summary>
    public bool AddCopyFightCount(int copyLevelID)
    {
        if (OnAddCopyFightCount != null)
        {
            OnAddCopyFightCount(copyLevelID);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Raises OnRequestRefreshCopyFightCount.
    /// </summary>
    public bool RequstRefreshCopyLevelFightCount(int copyLevelID)
    {
        if (OnRequestRefreshCopyFightCount != null)
        {
            OnRequestRefreshCopyFightCount(copyLevelID);
            return true;
        }
        return false;
    }
    #endregion

    #region WorldMap
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void WorldMapPreloadTimeout()
    {
        if(OnWorldMapPreloadTimeout!=null)
        {
            OnWorldMapPreloadTimeout();
        }
    }
    #endregion

    #region Dragon

    #region DragonMenu
    /// <summary>
    /// Forwards the dragon data.
    /// </summary>
    public bool RequestUnLockDragon(DragonData data)
    {
        if(OnRequestUnlockDragon!=null)
        {
            OnRequestUnlockDragon(data);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 请求龙的战斗力
    /// </summary>
    public bool RequestActiveBattle(DragonData data)
    {
        if(null != OnRequestActiveBattle)
        {
            OnRequestActiveBattle(data);
            return true;
        }
        return false;
    }

    #endregion

    #region DragonRobUI
    /// <summary>
    /// Raises OnRequestRefreshChipDragonSoul.
    /// </summary>
    public bool RequestRefreshDragonSoulChip()
    {
        if (OnRequestRefreshChipDragonSoul != null)
        {
            OnRequestRefreshChipDragonSoul();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the soul type.
    /// </summary>
    public bool RequestRobPlayers(E_DragonSoulType type)
    {
        if (OnRequestRobPlayers != null)
        {
            OnRequestRobPlayers(type);
            return true;
        }
        return false;
    }
    #endregion
    #region DragonSynthesisUI
    /// <summary>
    /// Forwards the soul type.
    /// </summary>
    public bool RequestSynthesisDragonSoul(E_DragonSoulType type)
    {
        if (OnRequestSynthesisDragonSoul != null)
        {
            OnRequestSynthesisDragonSoul(type);
            return true;
        }
        return false;
    }
    #endregion
    #region DragonUnlockUI
    /// <summary>
    /// Forwards the soul type.
    /// </summary>
    public bool RequestUnlockDragonSoulChip(E_DragonSoulType type)
    {
        if(OnRequestUnlockDragonSoulChip!=null)
        {
            OnRequestUnlockDragonSoulChip(type);
            return true;
        }
        return false;
    }
    #endregion
    #region DragonExtractUI
    /// <summary>
    /// Forwards the soul type.
    /// </summary>
    public bool RequestExtractDragonSoulChip(E_DragonSoulType type)
    {
        if(OnRequestExtractDragonSoulChip!=null)
        {
            OnRequestExtractDragonSoulChip(type);
            return true;
        }
        return false;
    }
    #endregion
    #region DragonRobPoint
    /// <summary>
    /// Forwards the player id.
    /// </summary>
    public bool RequestRobPlayer(int playerId)
    {
        if(OnRequestRobPlayer!=null)
        {
            OnRequestRobPlayer(playerId);
            return true;
        }
        return false;
    }
    #endregion

    #region DragonUpgradeUI
    /// <summary>
    /// Raises OnRequestAbsorptionDragonSoul with data and type.
    /// </summary>
    public bool RequestAbsorptionSoul(DragonData data,E_DragonSoulType type)
    {
        if(OnRequestAbsorptionDragonSoul!=null)
        {
            OnRequestAbsorptionDragonSoul(data,type);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the data.
    /// </summary>
    public bool RequestUpgradePetTrain(DragonData data)
    {
        if(OnRequestUpgradePetTrain!=null)
        {
            OnRequestUpgradePetTrain(data);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the data.
    /// </summary>
    public bool RequestAutoUpgradeDragon(DragonData data)
    {
        if(OnRequestAutoUpgradeDragon!=null)
        {
            OnRequestAutoUpgradeDragon(data);
            return true;
        }
        return false;
    }


    #endregion

    #region PetTrainStage

    /// <summary>
    /// Raises OnNoticLogicPetMenuChange.
    /// </summary>
    public bool NoticeLogicPetMenuChange(PetUI.EButtonType type)
    {
        if(OnNoticLogicPetMenuChange!=null)
        {
            OnNoticLogicPetMenuChange(type);

            return true;
        }

        return false;
    }
    public bool RequestCancelPetTrainAuto()
    {
        if(OnRequestCancelPetTrainAuto!=null)
        {
            OnRequestCancelPetTrainAuto();
        }

        return false;
    }
    

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestPetSkillNextDataAndExp(DragonData petData)
    {
        if(OnRequestPetSkillNextDataAndExp!=null)
        {
            OnRequestPetSkillNextDataAndExp(petData);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void AddPetPillOnClick(DragonData pet)
    {
        if(OnAddPetPillOnClick!=null)
        {
            OnAddPetPillOnClick(pet);
        }
    }

    /// <summary>
    /// Forwards the pressing flag and the pet.
    /// </summary>
    public void AddPetPillOnPressing(bool isPressing, DragonData pet)
    {
        if(OnAddPetPillOnPressing!=null)
        {
            OnAddPetPillOnPressing(isPressing, pet);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void PetEvolutionRequest(DragonData pet)
    {
        if(OnPetEvolutionRequest!=null)
        {
            OnPetEvolutionRequest(pet);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void PetShowEvolutionSort(DragonData pet)
    {
        if(OnPetShowEvolutionSort!=null)
        {
            OnPetShowEvolutionSort(pet);
        }
    }

    /// <summary>
    /// Forwards pet and soul type.
    /// </summary>
    public void PetLevelUpRequest(DragonData pet, E_DragonSoulType type)
    {
        if(OnPetLevelUpRequest!=null)
        {
            OnPetLevelUpRequest(pet,type);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RefreshPetActiveOrEvolutionTip()
    {
        if(OnRefreshPetActiveOrEvolutionTip!=null)
        {
            OnRefreshPetActiveOrEvolutionTip();
        }
    }
    /// <summary>
    /// Forwards the soul type.
    /// </summary>
    public void RequestQuickRobPetSoul(E_DragonSoulType soulType)
    {
        if(OnRequestQuickRobPetSoul!=null)
        {
            OnRequestQuickRobPetSoul(soulType);
        }
    }
    #endregion
    #endregion

    #region NPCDialog
    /// <summary>
    /// Invokes the plain OnRequestNextDialog field; true when it was set.
    /// </summary>
    public bool RequestNextDialog()
    {
        if (OnRequestNextDialog!=null)
        {
            OnRequestNextDialog();
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a skip handler ran.
    /// </summary>
    public bool ClickDialogSkip()
    {
        if(OnClickDialogSkip!=null)
        {
            OnClickDialogSkip();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestExitDialog()
    {
        if(OnRequestExitDialog!=null)
        {
            OnRequestExitDialog();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestAwardDialog()
    {
        if (OnRequestAwardDialog != null)
        {
            OnRequestAwardDialog();
        }
    }
    #endregion

    #region DungeonBoss
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestDungeonBossInfo()
    {
        if(OnRequestDungeonBossInfo!=null)
        {
            OnRequestDungeonBossInfo();
        }
    }
    /// <summary>
    /// Invokes the plain delegate field with boss id and cost.
    /// </summary>
    public void RequestEnterDungeonBossFight(int bossID, int cost)
    {
        if (OnRequestEnterDungeonBossFight != null)
        {
            OnRequestEnterDungeonBossFight(bossID, cost);
        }
    }
    #endregion
    #region Union
    /// <summary>
    /// Forwards the index.
    /// </summary>
    public void RequestUnionJoinDatas(int index)
    {
        if(OnRequestUnionJoinDatas!=null)
        {
            OnRequestUnionJoinDatas(index);
        }
    }

    /// <summary>
    /// Raises OnRequestJoinUnioin.
    /// </summary>
    public void RequestJoinUnion(int unionId)
    {
        if (OnRequestJoinUnioin != null)
        {
            OnRequestJoinUnioin(unionId);
        }
    }

    /// <summary>
    /// Forwards the name.
    /// </summary>
    public void RequestCreateUnion(string name)
    {
        if(OnRequestCreateUnion!=null)
        {
            OnRequestCreateUnion(name);
        }
    }
    /// <summary>
    /// Forwards the search string.
    /// </summary>
    public void RequestFindUnion(string unionID)
    {
        if(OnRequestFindUnion!=null)
        {
            OnRequestFindUnion(unionID);
        }
    }
    
    /// <summary>
    /// Raises OnRequestUnionCreatePlayerInfo.
    /// </summary>
    public void RequestCreateUnionPlayerInfo()
    {
        if(OnRequestUnionCreatePlayerInfo!=null)
        {
            OnRequestUnionCreatePlayerInfo();
        }
    }

    /// <summary>
    /// Raises OnRequestMyUnionMembers.
    /// </summary>
    public void RequestMyUnionMemebers()
    {
        if(OnRequestMyUnionMembers!=null)
        {
            OnRequestMyUnionMembers();
        }
    }

    /// <summary>
    /// Forwards the member id.
    /// </summary>
    public void RequestRemoveUnionMember(UInt64 uid)
    {
        if(OnRequestRemoveUnionMember!=null)
        {
            OnRequestRemoveUnionMember(uid);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestImpeachUnionDCR()
    {
        if(OnRequestImpeachUnionDCR!=null)
        {
            OnRequestImpeachUnionDCR();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestExitUnion()
    {
        if(OnRequestExitUnion!=null)
        {
            OnRequestExitUnion();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestDissolveUnion()
    {
        if(OnRequestDissolveUnion!=null)
        {
            OnRequestDissolveUnion();
        }
    }
    /// <summary>
    /// Forwards id and agree flag.
    /// </summary>
    public void HandleUnionApplyMember(UInt64 uid, bool agree)
    {
        if (OnHandleUnionApplyMember != null)
        {
            OnHandleUnionApplyMember(uid, agree);
        }
    }

    public void RequestUnionFixDeclaration(string msg)
    {
        if (OnUnionFixDeclaration != null)
        {
            OnUnionFixDeclaration(msg);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestUnionApplyList()
    {
        if (OnRequestUnionApplyList != null)
        {
            OnRequestUnionApplyList();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestRefreshCurUnionSetting()
    {
        if (OnRequestRefreshCurUnionSetting != null)
        {
            OnRequestRefreshCurUnionSetting();
        }
    }

    /// <summary>
    /// Forwards the setting index.
    /// </summary>
    public void SetUnionSetting(int index)
    {
        if (OnSetUnionSetting != null)
        {
            OnSetUnionSetting(index);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestUnionTransferCDR()
    {
        if (OnRequestUnionTransferCDR != null)
        {
            OnRequestUnionTransferCDR();
        }
    }

    /// <summary>
    /// Forwards the member id.
    /// </summary>
    public void TransferUnionCDR(UInt64 uid)
    {
        if (OnTransferUnionCDR != null)
        {
            OnTransferUnionCDR(uid);
        }
    }

    /// <summary>
    /// Raises OnRequestRefreshDonateMenu.
    /// </summary>
    public void RequestRefreshDonateMenu()
    {
        if (OnRequestRefreshDonateMenu != null)
        {
            OnRequestRefreshDonateMenu();
        }
    }

    /// <summary>
    /// Forwards the donation type.
    /// </summary>
    public void UnionDonate(int type)
    {
        if (OnUnionDonate != null)
        {
            OnUnionDonate(type);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestUnionDonateRecords()
    {
        if (OnRequestUnionDonateRecords != null)
        {
            OnRequestUnionDonateRecords();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestRefreshUnionShop()
    {
        if (OnRequestRefreshUnionShop != null)
        {
            OnRequestRefreshUnionShop();
        }
    }

    /// <summary>
    /// Forwards the UI index.
    /// </summary>
    public void BuyUnionItem(int uiIndex)
    {
        if (OnBuyUnionItem != null)
        {
            OnBuyUnionItem(uiIndex);
        }
    }
    #region AllUnionBossMethods
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestUnionBossMenu()
    {
        if (OnRequestUnionBossMenu != null)
        {
            OnRequestUnionBossMenu();
        }
    }

    /// <summary>
    /// Forwards the boss id.
    /// </summary>
    public void OpenUnionBoss(int id)
    {
        if (OnOpenUnionBoss != null)
        {
            OnOpenUnionBoss(id);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void ApplyJoinUnionBossFight()
    {
        if (OnApplyJoinUnionBossFight != null)
        {
            OnApplyJoinUnionBossFight();
        }
    }

    /// <summary>
    /// Forwards both buff flags.
    /// </summary>
    public void UnionEnterBossFight(bool buff1, bool buff2)
    {
        if (OnUnionEnterBossFight != null)
        {
            OnUnionEnterBossFight(buff1, buff2);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestFiredUnionMembers()
    {
        if (OnRequestFiredUnionMembers != null)
        {
            OnRequestFiredUnionMembers();
        }
    }
#endregion
    #region UnionOccupy
    /// <summary>
    /// Raises OnRefreshUnionManor.
    /// </summary>
    public void RefreshUnionManor()
    {
        if (OnRefreshUnionManor != null)
        {
            OnRefreshUnionManor();
        }
    }

    /// <summary>
    /// Forwards the manor id.
    /// </summary>
    public void RequestUnoinManorDetailInfo(int manorId)
    {
        if (OnRequestUnoinManorDetailInfo != null)
        {
            OnRequestUnoinManorDetailInfo(manorId);
        }
    }

    /// <summary>
    /// Forwards the manor id.
    /// </summary>
    public void RequestUnionManorBidRank(int manorID)
    {
        if (OnRequestUnionManorBidRank != null)
        {
            OnRequestUnionManorBidRank(manorID);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestOpenUnionManorBidBox()
    {
        if (OnRequestOpenUnionManorBidBox != null)
        {
            OnRequestOpenUnionManorBidBox();
        }
    }

    /// <summary>
    /// Forwards the manor id.
    /// </summary>
    public void RequestOpenUnionManorFight(int manorId)
    {
        if (OnRequestOpenUnionManorFight != null)
        {
            OnRequestOpenUnionManorFight(manorId);
        }
    }

    /// <summary>
    /// Forwards manor id and bid count.
    /// </summary>
    public void UnionBidManor(int manorID, int bidcount)
    {
        if (OnUnionBidManor != null)
        {
            OnUnionBidManor(manorID, bidcount);
        }
    }

    /// <summary>
    /// Forwards the fight id.
    /// </summary>
    public void RequestEnterManorFight(int fightID)
    {
        if (OnRequestEnterManorFight != null)
        {
            OnRequestEnterManorFight(fightID);
        }
    }

    /// <summary>
    /// Forwards the manor id.
    /// </summary>
    public void RequestGetManorAward(int manorID)
    {
        if (OnRequestGetManorAward != null)
        {
            OnRequestGetManorAward(manorID);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void ManorWaitingTimeUp()
    {
        if (OnManorWaitingTimeUp != null)
        {
            OnManorWaitingTimeUp();
        }
    }

    #endregion
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestMarkEliteMembers()
    {
        if (OnRequestMarkEliteMembers != null)
        {
            OnRequestMarkEliteMembers();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestUnionInvite()
    {
        if (OnRequestUnionInvite != null)
        {
            OnRequestUnionInvite();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void QuitUnionManorFightingUI()
    {
        if (OnQuitUnionManorFightingUI != null)
        {
            OnQuitUnionManorFightingUI();
        }
    }

    /// <summary>
    /// Forwards id and deputy flag.
    /// </summary>
    public void RequestChangeMemberUnionJob(UInt64 uid, bool isdeputy)
    {
        if (OnRequestChangeMemberUnionJob != null)
        {
            OnRequestChangeMemberUnionJob(uid, isdeputy);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void UnionManorDieCallback()
    {
        if (OnUnionManorDieCallback != null)
        {
            OnUnionManorDieCallback();
        }
    }
    

    /// <summary>
    /// Forwards role id and Transform.
    /// </summary>
    public void UnionOpenMemberOption(UInt64 roleID,Transform memberUITrans)
    {
        if (OnUnionOpenMemberOption != null)
        {
            OnUnionOpenMemberOption(roleID, memberUITrans);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RefreshUnionJoinInfo()
    {
        if (OnRefreshUnionJoinInfo != null)
        {
            OnRefreshUnionJoinInfo();
        }
    }

    #region BUFF
    public void InventBuffOfUnionReq(int buffID)// 发明Buff请求
    {
        if (OnInventBuffOfUnionReq != null)
        {
            OnInventBuffOfUnionReq(buffID);
        }
    }
    public void ActivityBuffOfUnionReq(int buffID, bool isAll)//激活Buff请求
    {
        if (OnActivityBuffOfUnionReq != null)
        {
            OnActivityBuffOfUnionReq(buffID, isAll);
        }
    }
    public void LevelUpBuffOfUnionReq(int buffID)//升级Buff请求
    {
        if (OnLevelUpBuffOfUnionReq != null)
        {
            OnLevelUpBuffOfUnionReq(buffID);
        }
    }
    public void BuffInfoOfUnionReq()//Buff信息请求
    {
        if (OnBuffInfoOfUnionReq != null)
        {
            OnBuffInfoOfUnionReq();
        }
    }
    public void BuffOfUnionActivityRecordReq()//Buff激活记录请求
    {
        if (OnBuffOfUnionActivityRecordReq != null)
        {
            OnBuffOfUnionActivityRecordReq();
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// Forwards part and hole indexes.
    /// </summary>
    public bool RequestMayaStoneBroken(int partIdx, int holeIdx)
    {
        if(OnRequestMayaStoneBroken!=null)
        {
            OnRequestMayaStoneBroken(partIdx, holeIdx);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards part, hole and area.
    /// </summary>
    public bool RequestMayaAttributeModify(int partIdx,int holeIdx,int area)
    {
        if(OnRequestMayaAttributeModify!=null)
        {
            OnRequestMayaAttributeModify(partIdx, holeIdx, area);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards part and hole.
    /// </summary>
    public bool RequestMayaSaveData(int partIdx,int holeIdx)
    {
        if(OnRequestMayaSaveData!=null)
        {
            OnRequestMayaSaveData(partIdx, holeIdx);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards both arrays by reference.
    /// </summary>
    public bool RequestDeleteUnSavedAttr(MayaAttributeItem[] oldAtts,MayaAttributeItem[] newAtts)
    {
        if(OnRequestDeleteUnSavedAttr!=null)
        {
            OnRequestDeleteUnSavedAttr(oldAtts,newAtts);
            return true;
        }
        return false;
    }
    #region Qualifying
    /// <summary>
    /// Plain public field, invoked by MobileQualifyingWorship.
    /// </summary>
    public System.Action<int, UInt64> OnMobileQualifyingWorshipReq = null;

    /// <summary>
    /// Forwards rank and id.
    /// </summary>
    public void MobileQualifyingWorship(int rank, UInt64 uId)
    {
        if(null != OnMobileQualifyingWorshipReq)
        {
            OnMobileQualifyingWorshipReq(rank, uId);
        }
    }


    /// <summary>
    /// Qualifying delegates and events are declared next to their raisers; each raiser below is
    /// void.
    /// </summary>
    public delegate void QualifyChallengePlayerDelegate(UInt64 uid, int type);
    public event QualifyChallengePlayerDelegate OnQualifyChallengePlayer;
    public delegate void QualifyRefreshChallengePlayersDelegate();
    public event QualifyRefreshChallengePlayersDelegate OnQualifyRefreshChallengePlayers;
    public delegate void QualifyActiveAddButtonDelegate();
    public event QualifyActiveAddButtonDelegate OnQualifyActiveAddButton;
    public delegate void QualifyRevertAgainTimeDelegate();
    public event QualifyRevertAgainTimeDelegate OnQualifyRevertAgainTime;
    public delegate void QualifyRevertTodayCountDelegate();
    public event QualifyRevertTodayCountDelegate OnQualifyRevertTodayCount;
    public delegate void RequestQualifyRecordsDelegate();
    public event RequestQualifyRecordsDelegate OnRequestQualifyRecords;
    public delegate void RequestQualifyRankInfosDelegate();
    public event RequestQualifyRankInfosDelegate OnRequestQualifyRankInfos;
    /// <summary>
    /// Carries a list-origin flag, rank, role id and a robot data id.
    /// </summary>
    public delegate void RequestQualifyCheckPlayerEquipmentDelegate(bool isranklistitem, int rank, UInt64 roleUId,UInt32 robotdataid);
    public event RequestQualifyCheckPlayerEquipmentDelegate OnRequestQualifyCheckPlayerEquipment;
    
    public delegate void BeginQualifyPrayDelegate();
    public event BeginQualifyPrayDelegate OnBeginQualifyPray;
    public delegate void CloseQualifyMenuDelegate();
    public event CloseQualifyMenuDelegate OnCloseQualifyMenu;
    
    public delegate void QualifyGetAwardDelegate();
    public event QualifyGetAwardDelegate OnQualifyGetAward;
    
    public delegate void RequestQualifyRewardDetailDelegate();
    public event RequestQualifyRewardDetailDelegate OnRequestQualifyReward;

    /// <summary>
    /// Forwards id and type.
    /// </summary>
    public void QualifyChallengePlayer(UInt64 uid, int type)
    {
        if (OnQualifyChallengePlayer != null)
        {
            OnQualifyChallengePlayer(uid, type);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void QualifyRefreshChallengePlayers()
    {
        if (OnQualifyRefreshChallengePlayers != null)
        {
            OnQualifyRefreshChallengePlayers();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void QualifyActiveAddButton()
    {
        if (OnQualifyActiveAddButton != null)
        {
            OnQualifyActiveAddButton();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void QualifyRevertAgainTime()
    {
        if (OnQualifyRevertAgainTime != null)
        {
            OnQualifyRevertAgainTime();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void QualifyRevertTodayCount()
    {
        if (OnQualifyRevertTodayCount != null)
        {
            OnQualifyRevertTodayCount();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestQualifyRecords()
    {
        if (OnRequestQualifyRecords != null)
        {
            OnRequestQualifyRecords();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestQualifyRankInfos()
    {
        if (OnRequestQualifyRankInfos != null)
        {
            OnRequestQualifyRankInfos();
        }
    }

    /// <summary>
    /// Forwards all four values in order.
    /// </summary>
    public void RequestQualifyCheckPlayerEquipment(bool isranklistitem, int rank, UInt64 roleUId, UInt32 robotdataid)
    {
        if (OnRequestQualifyCheckPlayerEquipment != null)
        {
            OnRequestQualifyCheckPlayerEquipment(isranklistitem, rank, roleUId, robotdataid);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void BeginQualifyPray()
    {
        if (OnBeginQualifyPray != null)
        {
            OnBeginQualifyPray();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void CloseQualifyMenu()
    {
        if (OnCloseQualifyMenu != null)
        {
            OnCloseQualifyMenu();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void QualifyGetAward()
    {
        if (OnQualifyGetAward != null)
        {
            OnQualifyGetAward();
        }
    }

    /// <summary>
    /// Raises OnRequestQualifyReward.
    /// </summary>
    public void RequestQualifyRewardDetail()
    {
        if (OnRequestQualifyReward != null)
        {
            OnRequestQualifyReward();
        }
    }

    #endregion

    #region ItemMall
    /// <summary>
    /// Mall purchase carries four uint values and an auto-buy flag.
    /// </summary>
    public delegate void BuyMallGoodsRequestDelegate(UInt32 goodsId,UInt32 goodsCount, UInt32 itemID, UInt32 cost, bool isAutoBuy);
    public event BuyMallGoodsRequestDelegate OnBuyMallGoodsRequest;

    public delegate void MallDataByTypeReqDelegate(E_ItemMallType type);
    public event MallDataByTypeReqDelegate OnMallDataByTypeReq;

    /// <summary>
    /// true when a purchase handler ran.
    /// </summary>
    public bool BuyMallGoodsRequest(UInt32 goodsId,UInt32 goodsCount,UInt32 itemID,UInt32 cost, bool isAutoBuy)
    {
        if(OnBuyMallGoodsRequest != null)
        {
            OnBuyMallGoodsRequest(goodsId, goodsCount,itemID, cost, isAutoBuy);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the mall type.
    /// </summary>
    public void MallDataByTypeReq(E_ItemMallType type)
    {
        if(OnMallDataByTypeReq != null)
        {
            OnMallDataByTypeReq(type);
        }
    }
    #endregion

    #region Main Chat
    /// <summary>
    /// Chat delegates and events sit beside their raisers.
    /// </summary>
    public delegate void SendChatInfoDelegate(ChatData data);
    public event SendChatInfoDelegate OnSendChatInfo;

    public delegate void CheckChatQueueDelegate(E_ChatType type);
    public event CheckChatQueueDelegate OnCheckChatQueue;

    public delegate void RequestEquipDisplayDelegate();
    public event RequestEquipDisplayDelegate OnRequestEquipDisplay;

    public delegate void ChatViewVisibleDelegate(bool visible);
    public event ChatViewVisibleDelegate OnChatViewVisible;

    public delegate void ChatUIOpenDelegate();
    public event ChatUIOpenDelegate OnChatUIOpen;

    /// <summary>
    /// Forwards the chat data reference.
    /// </summary>
    public void SendChatInfo(ChatData data)
    {
        if (OnSendChatInfo != null)
        {
            OnSendChatInfo(data);
        }
    }

    /// <summary>
    /// Forwards the chat type.
    /// </summary>
    public void CheckChatQueue(E_ChatType type)
    {
        if (OnCheckChatQueue != null)
        {
            OnCheckChatQueue(type);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestEquipDisplay()
    {
        if (OnRequestEquipDisplay != null)
        {
            OnRequestEquipDisplay();
        }
    }

    /// <summary>
    /// true when a visibility handler ran.
    /// </summary>
    public bool SetChatUIVisible(bool visible)
    {
        if(OnChatViewVisible!=null)
        {
            OnChatViewVisible(visible);
            return true;
        }
        return false;
    }
    /// <summary>
    /// true when an open handler ran.
    /// </summary>
    public bool SetChatUIOpen()
    {
        if(OnChatUIOpen!=null)
        {
            OnChatUIOpen();
            return true;
        }
        return false;
    }
    #endregion

    #region TeamMatch
    public delegate void CheckTeamMatchJoin_CopyQueuesDelegate();
    public event CheckTeamMatchJoin_CopyQueuesDelegate OnCheckTeamMatchJoin_CopyQueues;

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void CheckTeamMatchJoin_CopyQueues()
    {
        if (OnCheckTeamMatchJoin_CopyQueues != null)
        {
            OnCheckTeamMatchJoin_CopyQueues();
        }
    }
    #endregion

    #region EquipCast
    #region Equip Furiance

    #endregion
    #region MayaLault
    #endregion
    #endregion
    #region EquipGather

    /// <summary>
    /// Equipment gather delegates and events; the lock info travels as a bool array.
    /// </summary>
    public delegate void EquipGatherSelectSkillReqDelegate(int setIndex, int skillId);
    public event EquipGatherSelectSkillReqDelegate OnEquipGatherSelectSkillReq;

    public delegate void EquipGatherExerciseReqDelegate(int setIndex, int costJade, bool[] lockInfo);
    public event EquipGatherExerciseReqDelegate OnEquipGatherExerciseReq;

    public delegate void NoticeRoomSetIndexDelegate(int setIndex);
    public event NoticeRoomSetIndexDelegate OnNoticeRoomSetIndex;

    public delegate void EquipGatherEquipReqDelegate(UIItem fromBag, UIItem toEquipHole);
    public event EquipGatherEquipReqDelegate OnEquipGatherEquipReq;

    public delegate void EquipGatherUnEquipReqDelegate(UIItem equipHole);
    public event EquipGatherUnEquipReqDelegate OnEquipGatherUnEquipReq;

    /// <summary>
    /// These role id events take int ids, unlike the UInt64 role ids used by DeleteRole.
    /// </summary>
    public delegate void DeleteRoleByIdDelegate(int roleId);
    public event DeleteRoleByIdDelegate OnDeleteRoleById;

    public delegate void CreateRoleByIdReqDelegate(int roleId);
    public event CreateRoleByIdReqDelegate OnCreateRoleById;

    public delegate void EquipGatherPickRewardReqDelegate(int setIndex, int level);
    public event EquipGatherPickRewardReqDelegate OnEquipGatherPickRewardReq;


    /// <summary>
    /// Forwards set index and skill id.
    /// </summary>
    public bool EquipGatherSelectSkillReq(int setIndex, int skillId)
    {
        if (null != OnEquipGatherSelectSkillReq)
        {
            OnEquipGatherSelectSkillReq(setIndex, skillId);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards set index, cost and lock array.
    /// </summary>
    public bool EquipGatherExerciseReq(int setIndex, int costJade, bool[] lockInfo)
    {
        if (null != OnEquipGatherExerciseReq)
        {
            OnEquipGatherExerciseReq(setIndex, costJade, lockInfo);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the set index.
    /// </summary>
    public bool NoticeRoomSetIndex(int setIndex)
    {
        if(null != OnNoticeRoomSetIndex)
        {
            OnNoticeRoomSetIndex(setIndex);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Void raiser forwarding both items.
    /// </summary>
    public void EquipGatherEquipReq(UIItem fromBag, UIItem toEquipHole)
    {
        if (null != OnEquipGatherEquipReq)
        {
            OnEquipGatherEquipReq(fromBag, toEquipHole);
        }
    }

    /// <summary>
    /// Forwards the equip hole item.
    /// </summary>
    public bool EquipGatherUnEquipReq(UIItem equipHole)
    {
        if (null != OnEquipGatherUnEquipReq)
        {
            OnEquipGatherUnEquipReq(equipHole);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the int role id.
    /// </summary>
    public bool DeleteRoleById(int roleId)
    {
        if(null != OnDeleteRoleById)
        {
            OnDeleteRoleById(roleId);
            return true;
        }
        return false;
    }
    /// <summary>
    /// Forwards the int role id.
    /// </summary>
    public bool CreateRoleById(int roleId)
    {
        if (null != OnCreateRoleById)
        {
            OnCreateRoleById(roleId);
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Forwards set index and level.
    /// </summary>
    public bool EquipGatherPickRewardReq(int setIndex, int level)
    {
        if (null != OnEquipGatherPickRewardReq)
        {
            OnEquipGatherPickRewardReq(setIndex, level);
            return true;
        }
        return false;
    }
	#endregion

    #region WorldBoss

    public delegate void EnterWorldBossLevelReqDelegate(int id);
    public event EnterWorldBossLevelReqDelegate OnEnterWorldBossLevelReq;

    /// <summary>
    /// true when a world boss entry handler ran.
    /// </summary>
    public bool EnterWorldBossLevelReq(int id)
    {
        if (null != OnEnterWorldBossLevelReq)
        {
            OnEnterWorldBossLevelReq(id);
            return true;
        }
        return false;
    }
    #endregion

    #region Sacred Ruins
    #endregion

    #region QuestionAnswer

    /// <summary>
    /// Button callbacks pass the clicked GameObject itself.
    /// </summary>
    public delegate void BuffGoldBtnCallBackDelegate(GameObject go);
    public event BuffGoldBtnCallBackDelegate OnBuffGoldBtnCallBack;

    public delegate void BuffCrystalBtnCallBackDelegate(GameObject go);
    public event BuffCrystalBtnCallBackDelegate OnBuffCrystalBtnCallBack;

    public delegate void QuestionTimerFinishDelegate();
    public event QuestionTimerFinishDelegate OnQuestionTimerFinish;

    /// <summary>
    /// Forwards the GameObject.
    /// </summary>
    public bool BuffGoldBtnCallBack(GameObject go)
    {
        if(OnBuffGoldBtnCallBack!=null)
        {
            OnBuffGoldBtnCallBack(go);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the GameObject.
    /// </summary>
    public bool BuffCrystalBtnCallBack(GameObject go)
    {
        if(OnBuffCrystalBtnCallBack!=null)
        {
            OnBuffCrystalBtnCallBack(go);
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a timer handler ran.
    /// </summary>
    public bool QuestionTimerFinish()
    {
        if(OnQuestionTimerFinish!=null)
        {
            OnQuestionTimerFinish();
            return true;
        }
        return false;
    }
    #endregion
    #region Gold Hand

    //显示金手指二级ui
    public bool SetGoldHandShowSecdView()
    {
        // Raises GoldenHandShowSecdViewDelegate and reports delivery.
        if (GoldenHandShowSecdViewDelegate != null)
        {
            GoldenHandShowSecdViewDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the type.
    /// </summary>
    public bool SetGoldhandExchange(GoldenHandManager.Type type)
    {
        if (GoldHandExchangeDelegate != null)
        {
            GoldHandExchangeDelegate(type);
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a close handler ran.
    /// </summary>
    public bool SetGoldenHandUIClose()
    {
        if (OnGoldenHandUICloseDelegate != null)
        {
            OnGoldenHandUICloseDelegate();
            return true;
        }
        return false;
    }
    #endregion
    #region DailyMission

    /// <summary>
    /// Forwards the mission id.
    /// </summary>
    public bool GetReward(uint missionId)
    {
        if (OnGetRewardDelegate != null)
        {
            OnGetRewardDelegate(missionId);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the id.
    /// </summary>
    public bool GetReachLevelReward(uint id)
    {
        if (OnGetReachLevelRewardDelegate != null)
        {
            OnGetReachLevelRewardDelegate(id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises OnGetActionPointRewardDelegate with the id.
    /// </summary>
    public bool GetActionPoint(uint id)
    {
        if (OnGetActionPointRewardDelegate != null)
        {
            OnGetActionPointRewardDelegate(id);
            return true;
        }
        return false;
    }


    /// <summary>
    /// Forwards the id.
    /// </summary>
    public bool GetStrengthReward(uint id)
    {
        if (OnGetStrengthRewardDelegate != null)
        {
            OnGetStrengthRewardDelegate(id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the id.
    /// </summary>
    public bool GetFightReward(uint id)
    {
        if (OnGetFightRewardDelegate != null)
        {
            OnGetFightRewardDelegate(id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the id.
    /// </summary>
    public bool GetTowerReward(uint id)
    {
        if (OnGetTowerRewardDelegate != null)
        {
            OnGetTowerRewardDelegate(id);
            return true;
        }
        return false;
    }

    /// <summary>
    /// true when a close handler ran.
    /// </summary>
    public bool SetCloseDailyMissionUI()
    {
        if (OnCloseDailyMissionUIDelegate != null)
        {
            OnCloseDailyMissionUIDelegate();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the toggle.
    /// </summary>
    public void SetDailyMissionUIToggle(EDailyMsToggle type)
    {
        if (OnDailyMissionUIToggleDelegate != null)
        {
            OnDailyMissionUIToggleDelegate(type);
        }
    }

    /// <summary>
    /// Forwards the list reference.
    /// </summary>
    public bool SetActionPointDailyMission(List<DailyMissionActionPoint> state)
    {
        if (OnGetActionPointDelegate != null)
        {
            OnGetActionPointDelegate(state);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards the visibility flag and count.
    /// </summary>
    public bool SetDailyMissionApTip(bool visible, int count)
    {
        if (OnDailyMissionApTipDelegate != null)
        {
            OnDailyMissionApTipDelegate(visible, count);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same shape for the strength tip.
    /// </summary>
    public bool SetDailyMissionStrengthRewardTip(bool visible, int count)
    {
        if (OnDailyMissionStrengthRewardTip != null)
        {
            OnDailyMissionStrengthRewardTip(visible, count);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Void variant for the fight tip.
    /// </summary>
    public void SetDailyMissionFightTip(bool visible, int count)
    {
        if (OnDailyMissionFightTip != null)
        {
            OnDailyMissionFightTip(visible, count);
        }
    }

    /// <summary>
    /// Void variant for the tower tip.
    /// </summary>
    public void SetDailyMissionTowerTip(bool visible, int count)
    {
        if (OnDailyMissionTowerTip != null)
        {
            OnDailyMissionTowerTip(visible, count);
        }
    }


    #endregion

    #region DevilSquare
    /// <summary>
    /// Devil square raisers are all void.
    /// </summary>
    public void SetDevilSquareOpen()
    {
        if (OnDevilSquareOpenDelegate != null)
        {
            OnDevilSquareOpenDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetDevilSquareClose()
    {
        if (OnDevilSquareCloseDelegate != null)
        {
            OnDevilSquareCloseDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetDevilSquareStartBattle()
    {
        if (OnDevilSquareStartBattleDelegate != null)
        {
            OnDevilSquareStartBattleDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetDevilSquareAddTimes()
    {
        if (OnDevilSquareAddTimesDelegate != null)
        {
            OnDevilSquareAddTimesDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetDevilSquareWipeout()
    {
        if (OnDevilSquareWipeoutDelegate != null)
        {
            OnDevilSquareWipeoutDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetDevilSquareAllLottery()
    {
        if (OnDevilSquareAllLotteryDelegate != null)
        {
            OnDevilSquareAllLotteryDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetDevilSquareOnceLottery()
    {
        if (OnDevilSquareOnceLotteryDelegate != null)
        {
            OnDevilSquareOnceLotteryDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetDevilSquareConfirmRst()
    {
        if (OnDevilSquareConfirmRstDelegate != null)
        {
            OnDevilSquareConfirmRstDelegate();
        }
    }

    /// <summary>
    /// Forwards the reward list reference.
    /// </summary>
    public void SetDevilSquareLotteryAniOver(List<DevilSquareRewardInfo> rst)
    {
        if (OnDevilSquareLotteryAniOverDelegate != null)
        {
            OnDevilSquareLotteryAniOverDelegate(rst);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetDevilSquareLotteryClose()
    {
        if (OnDevilSquareLotteryCloseDelegate != null)
        {
            OnDevilSquareLotteryCloseDelegate();
        }
    }

    #endregion

    #region Total Login

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetCloseTotalLoginUI()
    {
        if (OnCloseTotalLoginUIDelegate != null)
        {
            OnCloseTotalLoginUIDelegate();
        }
    }

    /// <summary>
    /// Forwards the gift id.
    /// </summary>
    public void SetRequestTotalLoginGift(uint id)
    {
        if (OnRequestTotalLoginGiftDelegate != null)
        {
            OnRequestTotalLoginGiftDelegate(id);
        }
    }

    /// <summary>
    /// Forwards the index.
    /// </summary>
    public void SetShowTottalLoginModel(int index)
    {
        if (OnShowTottalLoginModelDelegate != null)
        {
            OnShowTottalLoginModelDelegate(index);
        }
    }

    #endregion

    #region DailyTask

    #region CloseEasyTask
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void CloseDailyTasksMenu()
    {
        if (OnCloseDailyTasksMenu != null)
        {
            OnCloseDailyTasksMenu();
        }
    }
    #endregion

    #region Dice
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void BeginDice()
    {
        if (OnBeginDice != null)
        {
            OnBeginDice();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestCompleteTaskRN()
    {
        if (OnRequestCompleteTaskRN != null)
        {
            OnRequestCompleteTaskRN();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestGetTaskGiftByDailyTask()
    {
        if (OnRequestGetTaskGiftByDailyTask != null)
        {
            OnRequestGetTaskGiftByDailyTask();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestGoToDoDailyTask()
    {
        if (OnRequestGoToDoDailyTask != null)
        {
            OnRequestGoToDoDailyTask();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void RequestAbandonTask()
    {
        if (OnRequestAbandonTask != null)
        {
            OnRequestAbandonTask();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void EndDiceEndCallBack()
    {
        if (OnEndDiceEndCallBack != null)
        {
            OnEndDiceEndCallBack();
        }
    }
    /// <summary>
    /// Forwards the position.
    /// </summary>
    public void GetBoxAwardDailyTask(int position)
    {
        if (OnGetBoxAwardDailyTask != null)
        {
            OnGetBoxAwardDailyTask(position);
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void UseAddDiceItem()
    {
        if (OnUseAddDiceItem != null)
        {
            OnUseAddDiceItem();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void ClickSkipNewbie()
    {
        if (OnClickSkipNewbie != null)
        {
            OnClickSkipNewbie();
        }
    }

	#endregion
	#endregion

    #region Power

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void AllSystemPowerReq()
    {
        if (OnAllSystemPowerReq != null)
        {
            OnAllSystemPowerReq();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void CurrentPowerPercentReq()
    {
        if (OnCurrentPowerPercentReq != null)
        {
            OnCurrentPowerPercentReq();
        }
    }

    #endregion

    #region ItemPopup

    /// <summary>
    /// Forwards the item array.
    /// </summary>
    public void GetItemPopupDatasHandler(UIItem[] arrItem)
    {
        if (OnGetItemPopupDatasHandler != null)
        {
            OnGetItemPopupDatasHandler(arrItem);
        }
    }

    #endregion

    #region Tencent

    #region Login

    /// <summary>
    /// Forwards the list.
    /// </summary>
    public void SetGetTencentAp(List<EasyTouchTencentData.TxData> info)
    {
        if(OnGetTencentApDelegate != null)
        {
            OnGetTencentApDelegate(info);
        }
    }

    /// <summary>
    /// Forwards the list.
    /// </summary>
    public void SetSendApToTencentFriend(List<EasyTouchTencentData.TxData> info)
    {
        if(OnSendApToTencentFriendDelegate != null)
        {
            OnSendApToTencentFriendDelegate(info);
        }
    }

    #endregion
    #region Share

    /// <summary>
    /// A method whose name looks like an event name; it raises OnShareToTencentFriendDelegate.
    /// </summary>
    public void OnShareToTencentFriend(string openId,ulong roleId)
    {
        if(OnShareToTencentFriendDelegate !=null)
        {
            OnShareToTencentFriendDelegate(openId,roleId);
        }
    }
    #endregion

    #region TencentFriend
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetTencentFriendsUIClose()
    {
        if(OnTencentFriendsUICloseDelegate!=null)
        {
            OnTencentFriendsUICloseDelegate();
        }
    }

	/// <summary>
	/// Void raiser.
	/// </summary>
	public void SetTencentInviteFriend()
	{
		if(OnTencentInviteFriendDelegate != null)
		{
			OnTencentInviteFriendDelegate();
		}
	}
	
    /// <summary>
    /// Forwards the target id.
    /// </summary>
    public void SetCGAddFriendReq(UInt64 targetId)
    {
        if(OnCGAddFriendReqDelegate !=null)
        {
            OnCGAddFriendReqDelegate(targetId);
        }
    }

    /// <summary>
    /// Forwards id and agree flag.
    /// </summary>
    public void SetCGAgreeFriendReq(UInt64 targetId,bool isAgree)
    {
        if(OnCGAgreeFriendReqDelegate!=null)
        {
            OnCGAgreeFriendReqDelegate(targetId, isAgree);
        }
    }

    /// <summary>
    /// Forwards the target id.
    /// </summary>
    public void SetCGDelFriendReq(UInt64 targetId)
    {
        if(OnCGDelFriendReqDelegate!=null)
        {
            OnCGDelFriendReqDelegate(targetId);
        }
    }

    /// <summary>
    /// Calls TencentFriendManager.Instance() before raising; depth defaults to 0.
    /// </summary>
    public void SetLookForEquip(UInt64 targetId,int depth = 0)
    {
        TencentFriendManager.Instance();
        if(OnLookforEquipDelegate!=null)
        {
            OnLookforEquipDelegate(targetId, depth);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetLookforEquipUIClose()
    {
        if(OnLookforEquipUICloseDelegate!=null)
        {
            OnLookforEquipUICloseDelegate();
        }
    }
    #region Send Ap To Game Friend

    /// <summary>
    /// Forwards the role id.
    /// </summary>
    public void SetGameFriednSendAp(UInt64 roleId)
    {
        if(OnGameFriednSendApDelegate != null)
        {
            OnGameFriednSendApDelegate(roleId);
        }
    }

    /// <summary>
    /// Forwards the role id.
    /// </summary>
    public void SetGameFriednRcvAp(UInt64 roleId)
    {
        if(OnGameFriednRcvApDelegate != null)
        {
            OnGameFriednRcvApDelegate(roleId);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetGameFriendOnekeyRevAp()
    {
        if(OnGameFriendOnekeyRevApDelegate != null)
        {
            OnGameFriendOnekeyRevApDelegate();
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetGameFriendOnekeySendAp()
    {
        if(OnGameFriendOnekeySendApDelegate != null)
        {
            OnGameFriendOnekeySendApDelegate();
        }
    }
    #endregion

    #endregion
    #endregion
    #region Equip Furiance
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetEquipCastUIClose()
    {
        if (OnEquipCastUICloseDelegate != null)
        {
            OnEquipCastUICloseDelegate();
        }
    }

    /// <summary>
    /// Forwards region and index.
    /// </summary>
    public void SetEquipCastUpgrade(int region, int idx)
    {
        if (OnEquipCastUpgradeDelegate != null)
        {
            OnEquipCastUpgradeDelegate(region, idx);
        }
    }

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetUpgradeLateGemUIClose()
    {
        if (OnUpgradeLateGemUICloseDelegate != null)
        {
            OnUpgradeLateGemUICloseDelegate();
        }
    }
    #endregion

    #region Golden Shop
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetGoldStoreClose()
    {
        if (OnGoldStoreCloseDelegate != null)
        {
            OnGoldStoreCloseDelegate();
        }
    }

    /// <summary>
    /// Forwards type and times.
    /// </summary>
    public void SetGoldStoreLottery(int type, int times)
    {
        if (OnGoldStoreLotteryDelegate != null)
        {
            OnGoldStoreLotteryDelegate(type, times);
        }
    }
    #endregion

    #region Operation Action Task

    /// <summary>
    /// Forwards button index and tag id.
    /// </summary>
    public void GetOperationActionTaskInfoReq(int btnIndex, int activityTagID)
    {
        if (OnGetOperationActionTaskInfoReq != null)
        {
            OnGetOperationActionTaskInfoReq(btnIndex, activityTagID);
        }
    }

    /// <summary>
    /// Forwards the activity id.
    /// </summary>
    public void GetOperationActionTaskAwardReq(int activityID)
    {
        if (OnGetOperationActionTaskAwardReq != null)
        {
            OnGetOperationActionTaskAwardReq(activityID);
        }
    }

    /// <summary>
    /// Forwards the fund type.
    /// </summary>
    public void DepositFundReq(int depositFundType)
    {
        if (OnDepositFundReq != null)
        {
            OnDepositFundReq(depositFundType);
        }
    }

    /// <summary>
    /// Forwards tag id and activity id.
    /// </summary>
    public void ResetOperationActionTask(int tagID, int activityID)
    {
        if (OnResetOperationActionTask != null)
        {
            OnResetOperationActionTask(tagID, activityID);
        }
    }

    /// <summary>
    /// Forwards the task type.
    /// </summary>
    public void ScrollToActionTaskByType(OperateActionTaskType taskType)
    {
        if (OnScrollToActionTaskByType != null)
        {
            OnScrollToActionTaskByType(taskType);
        }
    }

    #endregion

    #region Red Envelope
    /// <summary>
    /// Forwards the tag id.
    /// </summary>
    public void GetRedEnvelopeTaskReq(int tagID)
    {
        if (OnGetRedEnvelopeTaskReq != null)
        {
            OnGetRedEnvelopeTaskReq(tagID);
        }
    }

    /// <summary>
    /// Forwards tag id and envelope type.
    /// </summary>
    public void SaveRedEnvelopeReq(int tagID, E_RED_ENVELOPE_TYPE type)
    {
        if (OnSaveRedEnvelopeReq != null)
        {
            OnSaveRedEnvelopeReq(tagID, type);
        }
    }

    /// <summary>
    /// Forwards tag id and envelope type.
    /// </summary>
    public void GetRedEnvelopeRewardReq(int tagID, E_RED_ENVELOPE_TYPE type)
    {
        if (OnGetRedEnvelopeRewardReq != null)
        {
            OnGetRedEnvelopeRewardReq(tagID, type);
        }
    }
    #endregion

    #region Carnival

    /// <summary>
    /// Forwards tag id and set type.
    /// </summary>
    public void GetCarnivalTasksByID(int tagID, CarnivalSetType type)
    {
        if (OnGetCarnivalTasksByID != null)
        {
            OnGetCarnivalTasksByID(tagID, type);
        }
    }

    /// <summary>
    /// Forwards the id.
    /// </summary>
    public void CarnivalRewardReq(int ID)
    {
        if (OnCarnivalRewardReq != null)
        {
            OnCarnivalRewardReq(ID);
        }
    }

    #endregion

    #region Get Buy Stone

    /// <summary>
    /// Forwards the task list.
    /// </summary>
    public void SetBuyStoneInfo(List<OpenActivityTask> taskList)
    {
        if (OnBuyStoneInfoDelegate != null)
        {
            OnBuyStoneInfoDelegate(taskList);
        }
    }

    #endregion

    #region Get Exchange Item

    /// <summary>
    /// Forwards the activity id.
    /// </summary>
    public void SetGetExchangeItem(ushort activityId)
    {
        if (OnGetExchangeItemDelegate != null)
        {
            OnGetExchangeItemDelegate(activityId);
        }
    }

    #endregion
    #region SimCursorScreenPos
    /// <summary>
    /// Forwards a copy of the position struct.
    /// </summary>
    public void SendSimCursorScreenPos(Vector3 simScreenPos)
    {
        if (OnSendSimCursorScreenPos != null)
        {
            OnSendSimCursorScreenPos(simScreenPos);
        }
    }
    #endregion
    #region RightMenu

    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetGoldTreeClickEvent()
    {
        if (OnGoldTreeClickEventDelegate != null)
        {
            OnGoldTreeClickEventDelegate();
        }
    }
    /// <summary>
    /// Void raiser.
    /// </summary>
    public void SetCrystalConvertRequest()
    {
        if (OnCrystalConvertRequestDelegate != null)
        {
            OnCrystalConvertRequestDelegate();
        }
    }
    #endregion

    #region Play Guide 跳转系统
    /// <summary>
    /// Invokes the plain field with the system id.
    /// </summary>
    public void PlayGuideJumpSystem(int jumpsystemId)
    {
        if (OnPlayGuideJumpSystem != null)
        {
            OnPlayGuideJumpSystem(jumpsystemId);
        }
    }
    #endregion Play Guide 跳转系统

    #region Play Guide Exit
    /// <summary>
    /// 游戏引导退出
    /// </summary>
    public void PlayGuideExit()
    {
        // Invokes the plain OnPlayGuideExit field when set.
        if (OnPlayGuideExit != null)
        {
            OnPlayGuideExit();
        }
    }
    #endregion

    #region Play Guide Open
    /// <summary>
    /// 游戏引导打开
    /// </summary>
    public void PlayGuideOpen()
    {
        // Invokes the plain OnPlayGuideOpen field when set.
        if (OnPlayGuideOpen != null)
        {
            OnPlayGuideOpen();
        }
    }
    #endregion


}
