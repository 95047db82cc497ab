/*
 * Declares the callback signatures that GUIGlobalEvent uses as event and handler types, loosely
 * grouped by game feature in the region blocks below. Each delegate only fixes a parameter list
 * and a return type: no instances, subscriptions or invocations are declared here, so the code
 * that stores and raises these callbacks sits elsewhere in the partial class or its callers.
 * Raisers and handlers must match these signatures exactly, so changing one breaks every method
 * group or lambda bound to it at compile time. Most return void; a few return bool, int or Rect,
 * or use ref, params or optional parameters, which changes how they may be invoked.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class GUIGlobalEvent
{
    public delegate void NotifyBagItemRemovedHandler(UIItem uitem);

    /// <summary>
    /// Carries the previous and the current HP together with the maximum. With lastHp 500, curHP
    /// 320 and maxHP 1000, a handler can compute both fractions, 0.5 and 0.32, from one call
    /// without keeping its own copy of the old value.
    /// </summary>
    public delegate void RefreshMiddleHPDelegate(uint uid, int lastHp, int curHP, int maxHP, string name, int level, EMonsterType monsterType);

    /// <summary>
    /// The showExpEffect flag travels separately from the numbers, so the same curExp/maxExp pair
    /// can be delivered with or without the effect.
    /// </summary>
    public delegate void RefreshExpDelegate(int curExp, int maxExp, bool showExpEffect);
    public delegate void NextLevelSKillInfoDelegate(SkillInfo skillInfo);
    public delegate void RefreshFightForceDelegate(int force);

    // Equipment Gather
    public delegate void EquipGatherPickRewardRstDelegate(bool rst, int setIndex, int level);
    public delegate void EquipGatherOnEquipRstDelegate(bool rst);
    public delegate void EquipGatherOffEquipRstDelegate(bool rst);
    public delegate void EquipGatherSelectSkillRstDelegate(int setIndex, int skillId, bool rst);
    public delegate void EquipGatherExerciseRstDelegate(int setIndex, bool rst);
    /// <summary>
    /// The whole data array and the current selection arrive in one call. The set index and the two
    /// skill ids are plain ints next to the array, so any range check against arrData is left to
    /// the handler.
    /// </summary>
    public delegate void InitEquipTempleDataDelegate(EquipTempleData[] arrData, int selectSetIndex, int selectedSkillId, int defaultSkillId);
    public delegate void RefreshEquipTempleDataDelegate(EquipTempleData data);
    public delegate void InitEquipTempleNotificationDelegate(EquipTempleData[] arrData);
    /// <summary>
    /// Takes no arguments, so any data a handler needs for this refresh has to come from state it
    /// can already reach.
    /// </summary>
    public delegate void RefreshEquipTempleNotificationDelegate();

    public delegate void RefreshBattleMpDelegate(int curMp, int allMp);
    
    /// <summary>
    /// The parameter is typed Transform even though it is named monsterid, so handlers receive a
    /// scene object, not a numeric id.
    /// </summary>
    public delegate void PlayEXFVXAnimaionDelegate(Transform monsterid);
    /// <summary>
    /// Passes the numeric targetID and the target's Transform together with a Camera. A handler
    /// can, for example, turn _target.position into screen coordinates with
    /// gameCamera.WorldToScreenPoint without looking anything up itself.
    /// </summary>
    public delegate void CastQuartzDelegate(int targetID, string targetName, float castTime, Transform _target, Camera gameCamera);
    public delegate void CloseAllQuartzDelegate();
    
    public delegate void RefreshExFillAmountDelegate(int curEX, int maxEX);

    
    /// <summary>
    /// The three arrays are separate parameters. A handler that reads them by a shared index
    /// depends on the caller passing arrays of equal length, and selectServerIndex is only a plain
    /// int with no bound checked here.
    /// </summary>
    public delegate void RefreshServerListDelegate(string[] serverArray, string[] stateArray, bool[] maintainArray, int selectServerIndex);

    /// <summary>
    /// The job value uses the enum nested in UnionMemberData, so a handler compiles against that
    /// type's members.
    /// </summary>
    public delegate void MarkEliteMemberCallBackDelegate(ulong uid, UnionMemberData.Union_Job uJob);


    public delegate void RefreshServerForceDelegate(int force);
    /// <summary>
    /// The display mode comes from the enum nested in RoleUI. The GameObject is passed in, so the
    /// handler works on an object it did not create.
    /// </summary>
    public delegate void CreateRoleModleDelegate(RoleUI.DisplayType type, ulong roleID, GameObject go);
    public delegate void OpenRoleMenuDelegate(RoleUI.MenuType type);
    /// <summary>
    /// The coin amount arrives already as a string, so formatting happens before the call. A
    /// handler that needs a number must parse it.
    /// </summary>
    public delegate void RefreshCoinDelegate(string coin);
    public delegate void RefreshRedCrystalDelegate(string redCrystal);
    public delegate void RefreshBlueCrystalDelegate(string blueCrystal);
    /// <summary>
    /// Sends the current amount and the needed amount instead of a difference. For curCoin 30 and
    /// needCoin 50, a handler derives a shortfall of 20 itself.
    /// </summary>
    public delegate void RefreshRebornCoinDelegate(E_RebornCost costType,int curCoin, int needCoin);
    public delegate void RefreshKnowledgeDelegate(uint fKnowledge);

    public delegate void DisactiveCancelTMDelegate();

    /// <summary>
    /// Four parallel arrays describe the roles. A handler that pairs _rolesID[i] with
    /// _rolesName[i], jobs[i] and levels[i] relies on the caller keeping their lengths equal.
    /// _lastSelectedID is a role id, not an index into them.
    /// </summary>
    public delegate void RefreshSelectRolesDelegate(ulong[] _rolesID, string[] _rolesName, int[] jobs, int[] levels,ulong _lastSelectedID);
    public delegate void CreateNameFeedBackDelegate(string msg);

    /// <summary>
    /// Returns bool. If several handlers are combined into one multicast delegate, invoking it
    /// returns only the last handler's result, and earlier results are discarded.
    /// </summary>
    public delegate bool HandleDeleteRoleDelegate(ulong _roleID);
    public delegate void ReconnectedCallbackDelegate();

    public delegate void ModifyShopNameDelegate(bool rst, string newName);
    // PVP竞技
    public delegate void RefreshPVPArenaInfoDelegate(int groupid, int score, int medal, int winsession, int losesession, int chalnum, int maxchalnum, int honor = 0);
    /// <summary>
    /// score defaults to 0 when a caller invoking through this delegate leaves it out, so a handler
    /// cannot tell an omitted score from an explicit 0.
    /// </summary>
    public delegate void RefreshPVPRivalHeroInfoDelegate(E_JOB_TYPE job, string heroName, int heroLevel,int force ,int winsession,int losesession, int score = 0);
    public delegate void RefreshPVPPrizesDelegate(string season, string rankdata, UIItem[] items, RewarType type);
    public delegate void RefreshPVPCancelMatchDelegate();
    public delegate void RefreshQualifyPlayerEquipmentDelegate(uint rank, RemotePlayerInfo remoteInfo, bool isranklistitem);
    public delegate void RefreshPVPStartMatchDelegate();
    public delegate void RefreshPVPMatchEndDelegate(bool success, string roleOpenID);
    public delegate void RefreshPVPClearingTimeDelegate(int type, int time);
    public delegate void RefreshPVPMedalHandler(uint value);
    public delegate void RefreshSacredSealHandler(uint value);
    public delegate void InitPVPPlayerInfosDelegate(E_JOB_TYPE myJob, string myName, E_JOB_TYPE enemyJob, string enemyName);
    public delegate void RefreshLocalPvpSelfInfoDelegate(int winCount, int leftCount);
    /// <summary>
    /// Same parameter list and score default as RefreshPVPRivalHeroInfoDelegate, but a distinct
    /// type, so a handler written for one is assigned to the other only through a method group or
    /// lambda, not by converting the delegate instance.
    /// </summary>
    public delegate void RefreshLocalPvpRivalHeroInfoDelegate(E_JOB_TYPE job, string heroName, int heroLevel, int force, int winsession, int losesession, int score = 0);
    public delegate void LocalPvpMatchEndDelegate(bool success);
    public delegate void RefreshAstrologyChirpInfoDelegate(int curEquip, int allLimit);
    public delegate void RefreshAstrologyVipInfoDelegate(int vipcostlimit, int viptargetLayer);
    public delegate void CancelUIAutoAstrologyDelegate();
    /*********************巨龙圣殿********************************/
    public delegate void RefreshDragonMainInfoDelegate(DragonData data);
    public delegate void RefreshDragonTrainDelegate(DragonData data,DragonData next);
    public delegate void RefreshDragonTrainBlessDelegate(DragonData data);
    public delegate void RefreshDragonBattleDelegate(DragonData data);
    public delegate void RefreshDragonPillDelegate(int count);
    public delegate void RefreshDragonSkillInfoDelegate(DragonData data);
    public delegate void RefreshDragonSkillExpAndNextSkillDelegate(DragonData data,DragonSkill nextSkill);
    public delegate void RefreshDragonSoulDelegate(int[] counts);
    /// <summary>
    /// Six arrays in three pairs, one owned and one cost array for each tier. Handlers that compare
    /// an entry with its cost at the same index need each pair to have matching lengths.
    /// </summary>
    public delegate void RefreshDragonSoulChipsDelegate(int[] lowChip, int[] lowCostChip, int[] middleChip, int[] middleCostChip, int[] highChip, int[] highCostChip);
    public delegate void InitPetRevengeListDelegate(System.Collections.Generic.List<PetRevengeData> lstData);
    /// <summary>
    /// The boolean is named _lock because lock is a C# keyword and cannot be used as a plain
    /// identifier.
    /// </summary>
    public delegate void RefreshDragonSoulChipLockInfoDelegate(int type, bool _lock, int unlockLevel, int reputationLimit);
    public delegate void InitPetChipBagItemsDelegate(UIItem[] items);
    /// <summary>
    /// The upgrade default of false applies when invoking through this delegate, so callers that
    /// only refresh counts can pass two arguments.
    /// </summary>
    public delegate void RefreshAstrologyBagCountDelegate(int count, int chipCount, bool upgrade = false);
    public delegate void CleanUpAstrologyBagCallbackDelegate();
    public delegate void GoldenCastleTipDelegate(bool visible);
    public delegate void PetEvolutionRstDelegate(DragonData data);
    public delegate void PetNoticeUISkillUpdateRstDelegate(bool result);
    public delegate void LastOrNextPetDataRstDelegate(DragonData data);
    public delegate void PetSoulCompositeRstDelegate(bool rst, int soulType);
    public delegate void CancelPetAutoTrainDelegate();

    public delegate void PetLevelUpRstDelegate(DragonData data);
    /// <summary>
    /// Two attribute groups are sent side by side, each as a type, an added amount and a running
    /// total. A handler can show, for example, +5 bringing a total to 120 for the main attribute
    /// and the same for the extra one. Grade and progress values follow.
    /// </summary>
    public delegate void MobileSupplicateResultDelegate(int attrType, uint addAttr, uint totalAttr, int extraAttrType, uint addextraAttr, uint totalextraAttr, int currgrade, uint currcount, uint currgradeprogress);
    public delegate void MobileSupplicationinfoDelegate(SupplicationInfo data);

    public delegate void ExchangeSkillDelegate(SkillInfo srcSkill, int srcSlotID, SkillInfo destSkill, int destSlotID);

    /*******
     * Achievement成就系统
     *******/
    public delegate void RefreshAchievementListDelegate(AchievementItem[] items);
    public delegate void RefreshAchievementitemDelegate(AchievementItem item, int index);
    /// <summary>
    /// quality and value are parallel arrays. The cost, success probability and playFX flag apply
    /// to the whole layer.
    /// </summary>
    public delegate void RefreshAstrologyCurTowerDelegate(int curLayer, int[] quality, int[] value, int cost, int successProbability, bool playFX);
    
    public delegate void RefreshGuardianInfoDelegate(bool active, int type);
    public delegate void RefreshGuardianMenuInfoDelegate(bool active, int curType);
    /// <summary>
    /// The invalid flag arrives with the time, so a handler can act on it whatever newleftTime
    /// holds. Being uint, the time cannot be negative.
    /// </summary>
    public delegate void RefreshGuardianLeftTimeDelegate(uint newleftTime, bool invalid);
    public delegate void RefreshGuardianAutoResumeDelegate(bool active);

    public delegate void RefreshManorFightScoreDelegate(int myScore, int oppScore);
    /// <summary>
    /// A single bool selects the side, and position is an int slot on that side, so two sides share
    /// one signature.
    /// </summary>
    public delegate void RefreshManorWaitingFightPlayerDelegate(bool leftOrRight, int position, PlayerInfo player);

    public delegate void InitManorFightHUDDelegate(uint leftTime, PlayerInfo[] myTeams, PlayerInfo[] oppTeams);
    /// <summary>
    /// Both union names, both player arrays and the remaining time come in one call, so a handler
    /// can build the whole screen without further requests.
    /// </summary>
    public delegate void InitJoinManorFightUnionsDelegate(string leftUnionName, string rightUnionName, PlayerInfo[] leftPlayers, PlayerInfo[] rightPlayers, uint leftTime);
    //王城争霸
    public delegate void GlobalCastleshowResultDelegate(bool isGuardSucceed, string guardUnionName, uint UnionID);
    public delegate void GlobalCastleDateUpdateDelegate();
    public delegate void RefreshCastleDateDelegate();
    //勇士之血
    public delegate void RefreshBloodyCastleMatchResultDelegate(int count, BloodyCastleMatchPlayerInfo[] playerinfo, bool isFinal, int Counttime);
    /// <summary>
    /// The position is a UnityEngine.Vector3 value, so the handler receives a copy and cannot move
    /// anything through it.
    /// </summary>
    public delegate void BloodyCastleMonsterDieDelegate(UnityEngine.Vector3 pos);
    public delegate void BloodyCastleCoffinHurtN01Delegate(BloodyCastleCoffinHurtInfo info);
	public delegate void RefreshMineRedTipDelegate();
    /// <summary>
    /// Carries two int-to-int dictionaries and a ulong start time. The dictionaries are reference
    /// types, so changes a handler makes to them are seen by the caller and by any later handlers.
    /// </summary>
    public delegate void RefreshMineUIInfoDelegate(CurMineStatus status, int mineid, int goldcount, int expcount, int outgoldcount, int outexpcount, Dictionary<int, int> inbagrewar, Dictionary<int, int> outbagrewar, ulong startTime, int bufftime);
    public delegate void OnRefreshOnlineTimeDelegate(int stage, float remtime);
    /// <summary>
    /// The result is reported as an int error code rather than a bool, so handlers must know which
    /// codes mean success.
    /// </summary>
    public delegate void OnGetOnlineRewardsRstDelegate(int nErrorCode, int step, int lefttime);

    public delegate void RefreshAbyssClearDataDelegate();

    public delegate void MayaInitBodyDataDelegate(MayaBodyPartData[] datas);
    public delegate void MayaRefreshBodyDataDelegate(MayaBodyPartData[] datas);
    /// <summary>
    /// partIndex and holeIdx address a slot, and the attribute array carries that slot's saved
    /// contents.
    /// </summary>
    public delegate void MayaSaveDataRstDelegate(int partIndex, int holeIdx, MayaAttributeItem[] atts);
    public delegate void MayaUpdateAttRstDelegate(MayaAttributeItem[] items, bool result);
    /// <summary>
    /// Combines the success flag with the resulting MayaQuality and the slot indices, so a handler
    /// can update the one slot named by partIndex and holeIdx.
    /// </summary>
    public delegate void MayaUpdateQualityRstDelegate(bool rst, MayaQuality color, int partIndex, int holeIdx);
    /// <summary>
    /// The dictionary is keyed by E_PROPERTY with float values, so each property appears at most
    /// once per call.
    /// </summary>
    public delegate void RefreshMayaAttrValueDelegate(Dictionary<E_PROPERTY, float> dict);


    public delegate void DiceEndDelegate(int point);

    /// <summary>
    /// The list is passed by reference, so a handler that keeps it sees any later changes the
    /// caller makes.
    /// </summary>
    public delegate void GetShopListDetailInfoDelegate(System.Collections.Generic.List<SaleItemData> shopDataList);
    public delegate void GetShopDetailInfoDelegate(SaleShopData shopData);

    /// <summary>
    /// Most counts come as current/total pairs, such as currentescortcount out of allescortcount.
    /// progressreward and progressRewardId travel together as a flag and the id it relates to.
    /// </summary>
    public delegate void GetSelfEscortInfoRstDelegate(uint curescortId, int currentprogress, int currentescortcount, int allescortcount, int currentcrystalcount, int allcrystalcount, int currentplundercount, int allplundercount, bool progressreward, uint progressRewardId);
    /// <summary>
    /// Entries are keyed by ulong, so each key maps to at most one CanBePlunderEscort.
    /// </summary>
    public delegate void GetCanBePlunderListRstDelegate(System.Collections.Generic.Dictionary<ulong, CanBePlunderEscort> canBePlunderList);
    public delegate void GetPlunderEscortInfoRstDelegate(GCGetPlunderEscortInfoRst data);
    public delegate void CancelSelectEscortRstDelegate();
    public delegate void PickEscortProgressRewardRstDelegate(uint progressId);
    /// <summary>
    /// Reports a result type, the escort id, the other role's name and job, and an isLoot flag in
    /// one call.
    /// </summary>
    public delegate void EscorPolicyshowResultDelegate(EscortResultType type, uint EscortID, string tagerRoleName, E_JOB_TYPE tagerRolejob, bool isLoot);
    public delegate void EscortResultNtfDelegate(int result, uint exp, uint gold);
    public delegate void EscortObjChangeNtfDelegate(float goblingsTotalHurt, float carrierTotalHurt);
    public delegate void GetOtherShopInfoesDelegate(SaleShopData[] saleShopDatas);
    public delegate void GetPlayerShopDetailInfoDelegate(SaleShopData shopData);

    public delegate void OpenEscortDartCarUIDelegate(bool open);

    /// <summary>
    /// Rob counts are single ints, while lottery counts are parallel int arrays of current and
    /// total values.
    /// </summary>
    public delegate void RefreshRobAndLotteryCountDelegate(int curRob, int allRob, int[] curLottery, int[] allLottery);
    /// <summary>
    /// Carries a full description of one player plus a PetData and an index, all bound to the given
    /// position.
    /// </summary>
    public delegate void RefreshRobPlayerInfosDelegate(int position, int playerId, string name, E_JOB_TYPE jobType, int level, int vip, E_DragonSoulType type, int idx, PetData fightingPet);

    /// <summary>
    /// Two independent bools let one call set two indicators at once.
    /// </summary>
    public delegate void OpenActivityRedPointDelegate(bool bShow, bool bShow2);
    public delegate void CarnivalRedPointDelegate(bool bShow, CarnivalSetType type);

    public delegate void PlayerSKillPointDelegate(int playerKillPoint);
    public delegate void RefreshPlayerSKillPointDelegate(int playerSkillPoint);

    public delegate void HiddenGuadeSkillButtonsDelegate();

    public delegate void DecomposedCallbackDelegate();
    public delegate void RefreshDecomposeCountDelegate(int count);

    public delegate void NoticeACPopupDelegate(AchievementItem item);

    public delegate void BroadcastWorldBossStatusDelegate(uint bossID, int status, ulong time);
    public delegate void InitWorldBossDataDelegate(System.Collections.Generic.List<WorldBossLevelData> lstLevelData);
    public delegate void HideQuesWorldBossDelegate();
    public delegate void RefreshBloodWipeOutDatasDelegate(GCMobileCopySweepRst rst);
    public delegate void InitStoreDataDelegate(System.Collections.Generic.List<ItemMallData> lstStoreData, E_ItemMallType mallType);
    /// <summary>
    /// Combines the mall type, a sub type and a page number, so a handler can pick a tab and a page
    /// in one step.
    /// </summary>
    public delegate void InitMallTypeDelegate(E_ItemMallType mallType, E_StoreSubType subType, int page);

    public delegate void EquipSkillRstDelegate(bool rst, int slot);

    public delegate void BuyMonthCardSuccessDelegate();
    public delegate void PickMonthCardRewardSuccessDelegate();
    public delegate void PickFristRechargeRewardSuccessDelegate();
    public delegate void BuyTowerBuffFeedBackDelegate(E_UI_TOWER_BTNTYPE buff,int buffID);

    public delegate void RefreshOpenAcitivityUIDataFromPayUIDelegate();
    public delegate void GetCarnivalLeftTagsDelegate(System.Collections.Generic.List<CarnivalTag> tags, CarnivalSetType type);
    public delegate void GetOpenActivityLeftTagsDelegate(System.Collections.Generic.List<OpenActivityTag> dataList);
    public delegate void GetCarnivalTasksByTagIDDelegate(System.Collections.Generic.List<CarnivalTask> tasks);
    public delegate void GetRedEnvelopeTaskResDelegate(System.Collections.Generic.List<RedEnvelopeTask> redTask);
    public delegate void RefreshRechargePointTaskDelegate(System.Collections.Generic.List<OpenActivityTask> taskList);

    public delegate void RefreshOpenActivityRedPointDelegate(int tagID, int count);
    public delegate void RefreshCarnivalRedPointByTagIDDelegate(int tagID);
    public delegate void RefreshRedEnvelopeTaskDelegate(int tagID);
    public delegate void RefreshCarnivalDataFromPayUIDelegate();
    /// <summary>
    /// btnIndex comes with the task list, so the same signature serves every button.
    /// </summary>
    public delegate void GetOpenActivtyTaskDelegate(int btnIndex,System.Collections.Generic.List<OpenActivityTask> taskList);
    public delegate void GetOperationActionTaskAwardResDelegate(OperationActionTaskResCode resCode, int activityID);
    public delegate void DepositFundResDelegate(OperationActionTaskResCode resCode);
    public delegate void DepositedFundTypeDelegate(int fundType);

    /// <summary>
    /// The speed uses the enum nested in BattleHUDUI, and _active switches the warning on or off in
    /// the same call.
    /// </summary>
    public delegate void HpWarnningDelgate(bool _active, BattleHUDUI.E_HPWarningSpeed speed);

    public delegate void MusicToggleDelegate(bool on);

    public delegate void RefershFightResultDataDelegate(bool win,string myUnionName,int myUnionScore,string oppUnionName,int oppUnionScore);

    public delegate void ReadMailDelegate(MailData mail,bool read);
    public delegate void DeleteMailDelegate(MailData mail);
    public delegate void OpenMailDelegate(MailData mail, bool playAnim);

    public delegate void CreateBigWorldDelegate(ShowBigMap[] bigMaps);
    public delegate void OpenLastBigWorldDelegate(int id);

	/// <summary>
	/// Returns an int. With several handlers combined, only the last one's value comes back to the
	/// caller.
	/// </summary>
	public delegate int GetIssureSkillSlotIDDelegate();

    public delegate void EnterInviteTeamMenuDelegate(string copyName_big);
    public delegate void HideInviteChatDelegate(int bigID, int teamID);
    public delegate void InitNormalBagItemsDelegate(UIItem[] items);
    public delegate void InitMissionBagItemsDelagate(UIItem[] item);
    public delegate void BagMoveItemResultCallbackDelegate(bool result);

    public delegate void EquipDecomposeRstDelegate(UIItem[] items);
    public delegate void ClearPointDelegate();
    /// <summary>
    /// The button type uses the enum nested in CommonUI, and the handleClickEvent flag is passed
    /// alongside it.
    /// </summary>
    public delegate void ClickCommonBtnDelegate(CommonUI.EButtonType btn, bool handleClickEvent);
    public delegate void ClickPetUIBtnDelegate(PetUI.EButtonType btn);
    public delegate void InitEquipmentsToSlotDelegate(UIItem[] items);
    public delegate void RefreshEquipmentToSlotDelegate(UIItem _item);
    public delegate void InitEquipDisplayDelegate(UIItem[] equips);
    /// <summary>
    /// wingType is a ushort and guardianType an int, so callers converting from other numeric types
    /// may need casts.
    /// </summary>
    public delegate void OnRefreshPlayerEquipDelegatePlus(ulong roleId, UIItem[] equipments, int guardianType, ushort wingType, int titleId);
    public delegate void InitGemBagItemsDelegate(UIItem[] items);

    public delegate void RefreshAndOpenInlayGemBagDelegate(UIItem[] gems);

    public delegate void InitStrengthenSystemEquipmentsDelegate(UIItem[] equipments);
    /// <summary>
    /// Mixes int costs and owned counts with two floats, init_prob and prob_limit. A handler that
    /// shows a chance must format those floats itself.
    /// </summary>
    public delegate void RefreshStrengthenDatasDelegate(UIItem nextLevelItem, int soulCost, int blessCost, int ownSoulCount, int ownBlessCount, float init_prob, float prob_limit, int coinbaseCost, int level_down_protected_crystal_cost, int coinArg, int crystalArg);
    /// <summary>
    /// _reforgLockCost is an array while the other costs are single ints, so lock costs come as a
    /// list of values.
    /// </summary>
    public delegate void RefreshReforgDatasDelegate(int _curMaterialCount, int _materialCost, int _crystalCost, int[] _reforgLockCost, int _goldCost);
    public delegate void RefreshReforgEndDatasDelegate(UIItem item);

    public delegate void MonsterNearInfoDelegate(string strInfo);
    // 合成宝石成功
    public delegate void RefreshGemCompositeSuccessDelegate(UIItem item, bool playFX);
    //镶嵌
    public delegate void RefreshInlayPurcherCountDelegate(int count);
    //道具兑换
    public delegate void RefreshDustDelegate(int dust);
    public delegate void RefreshHornCountDelegate(int count);

    /// <summary>
    /// The message id is a long, wider than the int ids used elsewhere in this class.
    /// </summary>
    public delegate void ClickChatVoiceCallbackDelegate(long gotyemsgID);

    public delegate void ClickUnionMenuDelegate(int index);

    /// <summary>
    /// Returns bool from a parameterless call. As with every non-void multicast delegate, only the
    /// last subscriber's answer reaches the caller.
    /// </summary>
    public delegate bool GetDialogBtnIsShowDelegate();
    /// <summary>
    /// Returns a UnityEngine Rect chosen by the left flag. If several handlers are attached,
    /// earlier Rects are discarded.
    /// </summary>
    public delegate Rect GetNPCRectSizeDelegate(bool left);

    public delegate void OpenValueableBoxBroadcastDelegate(BroadcastInOpenValueableBox[] broadcastList);
    public delegate void GetValueableBoxResDelegate(ItemInOpenValueableBoxReward[] itemlist);
    public delegate void CGOpenValueableBoxInfoResDelegate(uint[] nextClickTime, ushort[] todayOpenTimes);

    /// <summary>
    /// The slot is given as MainBattleUI.E_SkillSlotID, not a raw int, so only that enum's values
    /// type-check.
    /// </summary>
    public delegate void ClearCDDelegate(MainBattleUI.E_SkillSlotID slotID);

    public delegate void RefreshStrengfinishDelegate();

	/// <summary>
	/// The ref parameter lets a handler write a direction straight into the caller's Vector3. In a
	/// multicast invocation every handler receives the same variable, so later handlers see and may
	/// overwrite earlier writes, and only the last bool is returned.
	/// </summary>
	public delegate bool GetMoveDirDelegate(ref Vector3 outMoveDir);
    public delegate void LevelUpCallBackDelegate();

    /// <summary>
    /// A current/max pair plus a separate count, kept apart rather than combined into one value.
    /// </summary>
    public delegate void RefreshActionPointDelegate(int curPoint, int maxPoint, int count);
    public delegate void NoticeActionPointTimeDelegate(uint leftTime);
    public delegate void ClearHpCountDownLabelDelegate();

    public delegate void RefreshTowerEnergyPointDelegate(int cur, int max);

    public delegate void GetMineRankCallBackDelegate();

    /// <summary>
    /// The handler receives an Action to run. Whether and when it is invoked is decided by the
    /// handler.
    /// </summary>
    public delegate void PlayBigWorldMapOpenAnimDelegate(System.Action action);
    public delegate void InitBigWorldMapOpenAnimPosDelegate();

    public delegate void PasueLevelTimerDelegate(bool value);

	#region 奖励
    public delegate void BuyLimitBtnOnClickDelegate();
    /// <summary>
    /// The items, discount percent, new price, price unit string and crystal cost arrive together
    /// for a single display.
    /// </summary>
    public delegate void RefreshBuyLimitDataDelegate(UIItem[] items, int percent, int newPrice, string priceUnit, int crystalCost);
	#endregion

    public delegate void LockMainButtonControllersDelegate(bool _lock);

    #region 血色城堡
    /// <summary>
    /// Hands an Action to the handler, which decides when to call it.
    /// </summary>
    public delegate void RefreshBloodCastleStartMatchDelegate(System.Action action);
    public delegate void RefreshBloodCastleCanceMatchDelegate();
    public delegate void PlayLevelBeginAnimDelegate(string title, string msg);
    public delegate void PopupUICloseCallbackDelegate();
    public delegate void FightingDefeatRateResDelegate(int defeatRate);
    #endregion

    public delegate void ClearingDrawSetDataDelegate(ClearingDrawData data);
    public delegate void PrivateChatTipDelegate(bool visible);

    #region 部落系统
	/// <summary>
	/// Passes the member entry's Transform together with the role id and name, so a handler can
	/// place a menu near that entry.
	/// </summary>
	public delegate void OpenUnionMemberOptionDelegate(Transform memberUITrans, ulong roleID, string roleName);
    public delegate void RefreshSimpleUnionManorDelegate(UnionManorUIData data);

    public delegate void DailyMissionTipDelegate(bool visible);
    public delegate void DailyTasksTipDelegate(bool visible);
    public delegate void DailyTaksDiceCountTipDelegate(int leftDice, int maxDice);
    #region SimpleUnionManorDetailsUI
    public delegate void RefreshCurrentManorFightInfoDelegate(string leftUnionname, int leftScore, string rightUnionname, int rightScore);
    public delegate void ManorFightingMenuDelegate(string myUnionname, int myScore, string oppUnionname, int oppScore, UnionManorFightDetail[] umfds);
    public delegate void InitUnionManorDatasDelegate(UnionManorUIData[] datas, bool elite);
    #endregion
    #endregion

    public delegate void RefreshUnionActivtyRecordDelegate(BuffOfUnionActivityRecordStruct[] recordList);

    public delegate void RefreshBigWorldStarAwardsDelegate(ShowBigMap bigMap, uint awardLevel);
    public delegate void RefreshBigWorldUnderInfoDelegate(ShowBigMap bigMap);

    public delegate void PlayPvpuiFvxDelegate(string fxname, UnityEngine.Vector3 scale, UnityEngine.Vector3 pos, float lifetime);
    /// <summary>
    /// The callback is typed EventDelegate.Callback rather than System.Action, so handlers must
    /// store or invoke it as that type.
    /// </summary>
    public delegate void FlyMissionScrollDelegate(Transform missionScroll, EventDelegate.Callback callback);

    /// <summary>
    /// The isServer flag comes with two separate arrays of popup data and textures.
    /// </summary>
    public delegate void PopupDataToUIReqDelegate(PopupData[] datas, PopupDataTexture[] texts, bool isServer);

    public delegate void NoticeWhichSoulChipGetDelegate(E_DragonSoulType _type, int _index, int _count);

    public delegate void RefreshDailyTask_TaskDelegate(DailyTaskStruct task, int gridID);
    public delegate void RefreshDailyTask_GetRewardDelegate(DailyTaskStruct task, int gridID);
    public delegate void RefreshDailyTasksStepNumDelegate(string stepInfo);
    public delegate void DailyTaskGridHintPressEventDelegate(bool press);
    /// <summary>
    /// Passes a Vector2 screen position with the grid object, so a handler can place a hint at the
    /// press point.
    /// </summary>
    public delegate void RefreshDailyTaskGridHintDelegate(DailyTaskGridSpawn dtgs, Vector2 screenPressPos);
    public delegate void RefreshDailyTasksFixedAwardDelegate(int coin, int exp);
    /// <summary>
    /// Gives both the screen position and an int position for the pressed box.
    /// </summary>
    public delegate void DailyTaskBoxModlePressEventDelegate(Vector2 screenPos, int position);

    public delegate void GetBranchTaskDelegate(BranchTaskInfo rst);
    public delegate void PickBranchTaskRewardRstDelegate(int rst);

    #region 新手引导

    /// <summary>
    /// Includes a System.Action onEndBack for the handler to call, together with both a string
    /// openid and a ulong uid for the matched role.
    /// </summary>
    public delegate void MatchPlayerEndDelegate(int position, string playerName, int level, E_JOB_TYPE job, bool matchOrInvite, System.Action onEndBack, string roleOpenID, ulong roleUID);

    #endregion

    #region 装备置换
    public delegate void RefreshInalyGemslotsViewInfoDelegate();
    /// <summary>
    /// Two indices, one for the equipment and one for the gem, name the slot in question.
    /// </summary>
    public delegate void BetterGemToEmbedHandler(int equipIdx, int gemIndex);
    #endregion

    public delegate void RapidEquipShowUIDelegate(ERapidShowType showType, EquipPower ep);
    public delegate void RapidEquipEquipReqDelegate(UIItem equip);
    public delegate void RapidEquipRstDelegate(bool rst);
    public delegate void RapidEquipShowNextDelegate();
    public delegate void RapidEquipActiveBtnDelegate(bool active);
    public delegate void RapidEquipSetButtonActiveDelegae(bool active);
    public delegate void ClearRapidEquipAndCloseDelegate();

    public delegate void FightEvaluationOpenSystemDelegate(E_FIGHTEVALUATION_TYPE type);

    public delegate void RefreshUnionBlessingDataDelegate(System.Collections.Generic.List<UnionBlessingData> list);

    #region 公会争霸赛
    /// <summary>
    /// leftTime is an int in the same call as an enum nested in MainUI, so the handler picks the
    /// entry type and the countdown together.
    /// </summary>
    public delegate void RefreshUnionBossQuickEnterDelegate(int leftTime, MainUI.E_QUICK_ENTER_TYPE type);
    #endregion
    /// <summary>
    /// Two flags, curShowWing and init, go with the config, so a first-time setup and a later
    /// refresh share this signature.
    /// </summary>
    public delegate void RefreshActivedWingInfoDelegate(WingConfig cfg, bool curShowWing, bool init);
    public delegate void RefreshDisactiveWingInfoDelegate(int costCount, int ownCount, string name, int rank, int level);
    public delegate void GetItemPopupDatasDelegate(UIItem[] arrItem);

    #region 部落攻城战
    public delegate void RefreshUnionBossBuffDelegate(UnionBossBuff buff1, UnionBossBuff buff2);
    /// <summary>
    /// remainTime is a uint and the boss is passed as a UnionBossUI object.
    /// </summary>
    public delegate void RefreshUnionBossFightingDelegate(UnionBossUI boss,uint remainTime);

    public delegate void RefreshUnionBossKillFastestDelegate( MobileUnionBossFastestKillInfo[] killinfos);
    public delegate void RefreshUnionBossMenuInfoDelegate(string unionName, int curkill, int maxkill, int unionMoney);
    #endregion

   #region 部落突袭
    public delegate void RefreshBattlePlayerRankDelegate(UnionBossRankData data);
    public delegate void RefreshMyUnionInfosDelegate(UnionInfoData data);
    /// <summary>
    /// The rank array and curPlayerNum are separate, so the player count need not equal
    /// datas.Length.
    /// </summary>
    public delegate void RefreshBattleRankDelegate(UnionBossRankData[] datas, uint curPlayerNum);
    #endregion

    #region 新的常驻血条和技能图标
    public delegate void RefreshBattleHpDelegate(int curHp, int allHp);
    /// <summary>
    /// One delegate serves two bars: the hp flag tells the handler whether curValue and allValue
    /// describe HP or MP for the player identified by UID.
    /// </summary>
    public delegate void RefreshTeamPlayerHPOrMPDelegate(bool hp, int UID, int curValue, int allValue);

    #endregion

    #region 编组界面，宠物设置拖拽
    public delegate void RefreshPetBattleSlotDelegate(PetEquipItem[] petItemList);
    #endregion


    #region 宠物窥觌
    public delegate void RefreshBattlePetHeadInfoDelegate();
    #endregion

    #region 王城血战
    public delegate void RefreshQualifyChallengePlayersDelegate(QualifyChallengePlayer[] players);
    public delegate void RefreshQualifyAwardLeftTimeDelegate(uint leftTime);
    public delegate void RefreshQualifyPrayBuffDelegate(QualifyPrayStatus type, uint cost, uint leftTime, uint buffId);
    public delegate void RefreshQualifyMyRankDelegate(int rank);
    #endregion


    #region 单挑玩法
    /// <summary>
    /// The E_ONEVONE_TYPE argument, used across this group, selects the side each call applies to.
    /// </summary>
    public delegate void InitOneVOnePetDelegate(E_ONEVONE_TYPE type, PetOneData[] petList);
    public delegate void RefreshOneVOneHpSliderDelegate(E_ONEVONE_TYPE type, int curHp, int maxHp);
    public delegate void RefreshOneVOneMpSliderDelegate(E_ONEVONE_TYPE type, int curMp, int maxMp);
    /// <summary>
    /// curIndex is an int position within that side's pet list.
    /// </summary>
    public delegate void PetDieOneVOneDelegate(E_ONEVONE_TYPE type, int curIndex);
    #endregion


    public delegate void RefreshHeroInfoDelegate(E_JOB_TYPE job, string heroName, int heroLevel);
    public delegate void RefreshHeroLightInfoDelegate(string heroName, int heroLevel);
    public delegate void PopupRedTipDelegate(bool bShow);
    public delegate void RefreshQualifyRankPlayersDelegate(QualifyRankPlayer[] players);
    public delegate void RefreshQualifyRecordsDelegate(QualifyRecord[] records);
    public delegate void RefreshQualifyMyInfosDelegate(E_JOB_TYPE job, int force, string name, uint worshiptimes);
    public delegate void RefreshQualifyHonorDelegate(int honor);
    /// <summary>
    /// Remaining and total counts come with a timer and two costs, so one call refreshes the whole
    /// counter area.
    /// </summary>
    public delegate void RefreshQualifyRemainCountAndAgainTimeDelegate(int curRemain, int allCount, uint againTime, int revertCost, int buyCountCost);
    public delegate void RefreshQualifyDetailDelegate(int coin, int honor, int nextCoin, int nextHonor, string nextDes);


    public delegate void RefreshMailStateDelegate(bool hasNew);
    /// <summary>
    /// curCount and limitCount are separate from datas, so the shown count need not equal the array
    /// length. isNew and firstInit are independent flags.
    /// </summary>
    public delegate void RefreshMailDatasDelegate( MailData[] datas, int curCount, int limitCount, bool isNew, bool firstInit);

    public delegate void RefreshBuffWorldBossDelegate(WorldBossBuff[] buffs, WorldBossBuffCost cost, bool result);
    public delegate void RefreshBuffDropDelegate(UIItem item, Vector3 pos);

    public delegate void HideMatchMenuDelegate();
    public delegate void RefreshMatchTeamInfosDelegate(WorldMapConfig[] levelIds, WorldMapConfig[] openBossLevel, string myName, int myLevel, int matchWaitTime, int tempLevelID, string tempLevelname);
    public delegate void InitLevelMapDelegate(LevelMap[] levelMaps);
    public delegate void OpenLevelMapDelegate(LevelMap levelMap);
    /// <summary>
    /// A level is identified by the pair bigID and levelID. starCount is the value to show for it.
    /// </summary>
    public delegate void RefreshLevelMapStarDelegate(int bigID, int levelID, int starCount);
    public delegate void MarkMissionLevelMapDelegate(int bigId, int levelId, bool mark, bool isMission);
    public delegate void RefreshLevelStarCounterDelegate(float dur);

    public delegate void RefreshHUDHPSliderDelegate(Transform targetID, int curHp, int maxHp);

    /// <summary>
    /// Carries a difficulty enum nested in WorldMapManager, two configs, a force value and reward
    /// items for one dialog.
    /// </summary>
    public delegate void RefreshLevelDialogDelegate(WorldMapManager.ELevelNandu nandu, WorldMapConfig config, int force, SimpleUIItem[] awards,LevelMap info,LevelConfig level);


    /// <summary>
    /// Declared with params, so code invoking through this delegate may pass any number of strings
    /// or one array. Passing none gives the handler an empty array, while an explicit null gives
    /// null.
    /// </summary>
    public delegate void RefreshRoleAttributeInfoDelegate(params string[] _info);

	public delegate void RefreshCastleInfeDelegate(int challengnum, int maxchallengnum,  uint maxScore);

    public delegate void InitTowerLayersDelegate();
    public delegate void InitSkillInfoDelegate(SkillInfo[] skillInfo);


    public delegate void RefreshBattleHpAlphaDelegate(bool visible);

    /// <summary>
    /// The float v is sent with a forceID and a tweening flag, so a handler can either jump to v or
    /// move to it.
    /// </summary>
    public delegate void RefreshLoadingSliderDelegate(float v, int forceID, bool tweening);

    public delegate void RefreshCopyLevelChallengeCountDelegate(uint challengeCount, int starCount);

    public delegate void InitAbyssRefreshCountDelegate(int cnt);

    /// <summary>
    /// isLast defaults to false when invoking through this delegate, so only the final call has to
    /// pass it.
    /// </summary>
    public delegate void RefreshCurTowerlayerDelegate(int curLayer, int wave,bool isLast = false);
    public delegate void CurrentPowerPercentResDelegate(float powerPercent);
    public delegate void RefreshTowerDatasDelegate(UITowerData data);
    /// <summary>
    /// The onTimeOver Action is handed over with the remaining time, so a handler can run it when
    /// its own countdown ends.
    /// </summary>
    public delegate void RefreshTowerStartInfoDelegate(float remainTime, string winCondition, System.Action onTimeOver);
    /// <summary>
    /// itemids and counts are parallel arrays. A handler that pairs them by index needs equal
    /// lengths.
    /// </summary>
    public delegate void RefreshTowerEndInfoDelegate(bool victor, int coin, int exp, int[] itemids, int[] counts);
    public delegate void InitAbyssLevelDataDelegate(AbyssLevelData[] datas);

    public delegate void RefreshTowerOwnDataPVEDelegate(int curLayer, int lastLayer, int coin, int exp);
    /// <summary>
    /// Mixes a ulong remaining time with uint counters, so arithmetic between them needs explicit
    /// conversions.
    /// </summary>
    public delegate void RefreshTowerOwnDataPVPDelegate(int layr, ulong remainTime, uint challengeTimes, uint protectTime, int itemID, int count);
    public delegate void RefreshTowerVIPBtnsDelegate(int vipLevel, int pve_double_cost, int pve_three_cost);
    public delegate void RefreshChallengeSaleCountDelegate(int left, int max);

    /// <summary>
    /// waitTime is a float and perChar an int. writerEffect defaults to false when invoking through
    /// this delegate.
    /// </summary>
    public delegate void RefreshDialogInfoDelegate(DialogSection dialog, bool isEND, float waitTime, int perChar, bool writerEffect = false);
    /// <summary>
    /// onGetReward is an Action for the handler to call once the reward is taken.
    /// </summary>
    public delegate void RefreshDialogRewardItemsDelegate(UIItem[] items, System.Action onGetReward);

    public delegate void HandleCloseUIWhenGotoCleanBagDelegate();
    public delegate void RefreshAddBagCellCostDelegate(int crystal);

    #region 精灵技能  宝石合成  强化相关
    public delegate void RefreshSkillDelegate(SkillInfo skillInfo,int position);
    public delegate void RefreshNextSkillDelegate(SkillInfo skillInfo);
    
    public delegate void RefreshStrenghtenProtectCostValueDelegate(uint itemID, int strLevel, int costcount, int allCount);
    #endregion

    #region 精灵（培养系统）
    public delegate void PetDisplayModelDelegate(RoleUI.DisplayType type, int roleID, GameObject go);
    #endregion

    #region 背包相关
    /// <summary>
    /// itemNum is a ushort sent next to the array, so it is not necessarily gainedItems.Length.
    /// </summary>
    public delegate void OnGainItemDispNotiDelegate(int gainReson, ushort itemNum, ItemNotiInfo[] gainedItems);
    #endregion

    #region 军团争霸赛
    public delegate void RefreshManorPlayerBloodSliderDelegate(uint targetID, int maxHp, int curHp);
    public delegate void DeleteManorPlayerHUDDelegate(uint playerID);
    /// <summary>
    /// Identifies the target both by a uint id and by its Transform, so a handler can use either to
    /// find its HUD entry.
    /// </summary>
    public delegate void DeleteBattleHUDDelegate(uint targetID, Transform targetTrans);
    public delegate void DeleteNpcBillboardDelegate(int targetID);
    #endregion

    #region 活动

    public delegate void BloodTimePauseDelegate(bool pause);
    /// <summary>
    /// Passes a countdown with an EventDelegate.Callback, so a handler holds the cancel action as
    /// that type.
    /// </summary>
    public delegate void BloodLevelTimeCountDownMatchDelegate(uint leftTime, EventDelegate.Callback cantelbtncallback);
    public delegate void BloodupdateAddAcquaredExpDelegate(int AllExp, int LevelMonstersExpSum);
	/// <summary>
	/// Besides scalar totals, exps, golds, items, itemNums and flipCardIndices are uint arrays. A
	/// handler that reads them by a shared index relies on equal lengths.
	/// </summary>
	public delegate void BloodyCastleRewardDelegate(int[] monstercount, int exp, int gradeexp, int gradenum, int tuincount, int grades, uint[] exps, uint[] golds, uint[] items, uint[] itemNums, uint[] flipCardIndices);

    // 部落试炼副本
    public delegate void OpenDungeonUIDelegate(bool isUnionOnwer, int selfUnionID, int ownerUnionID, string ownerUnionName, bool isInFighting, System.Collections.Generic.List<DungeonBossData> bossList, bool isUnionBoss, int selfUnionMoney);
    public delegate void RefreshUnionBidBoxDelegate(int allUnionMoney);
    public delegate void CloseUnionBidBoxDelegate();

    #endregion
}
