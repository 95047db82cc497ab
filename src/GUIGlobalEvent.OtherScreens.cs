/*
 * Lets gameplay and network code drive the remaining screens without holding references to them.
 * The top of the class declares delegate signatures, and each event keeps its own invocation list.
 * Each public method checks that list and invokes it synchronously, so every handler has returned
 * before the method does. The event keyword confines raising to code inside the class, while
 * outside code can only add or remove handlers. Nothing is queued: a notification sent before a
 * screen subscribes is lost, except where ShowChatData or ShowChatDataToTeamMatch return false so
 * the sender can keep the message. The invocation lists are the only state these members touch.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// The hub's events and notifiers for the remaining screens, in the pattern of the others: a
/// screen adds a handler to an event, a sender calls the notifier, which hands its arguments on
/// unchanged to every handler, in the order they were added, and does nothing when none is
/// attached. Notifiers whose callers test the result return true when a handler ran.
/// </summary>
public partial class GUIGlobalEvent
{
    /// <summary>
    /// A handler must match one of these parameter lists exactly in types. For events typed by
    /// them, the parameter names here are the only record of what each position carries.
    /// </summary>
    public delegate void AbyssGetRewardRstDelegate(int levelIndex);
    public delegate void AbyssRefreshRstDelegate(bool rst);
    public delegate void ActiveAutoBattleBtnDelegate(bool active, int openVipLv);
    public delegate void ActiveEXButtonDelegate(bool active);
    public delegate void ActiveHPButtonDelegate(bool active);
    public delegate void ActiveLevelStarCounterDelegate(bool active);
    /// <summary>
    /// Besides the show flag, the caller hands over a plain System.Action. A handler may store it
    /// and invoke it later; the hub never calls it itself.
    /// </summary>
    public delegate void ActiveNPCDialogBtnDelegate(bool show, System.Action onDialogCallBack);
    public delegate void ActiveQualifyBtnDelegate(bool active);
    public delegate void ActiveSkillPageRstDelegate();
    /// <summary>
    /// targetName is third here, although AddBattleHUD takes it last. The notifier reorders its
    /// arguments to this signature, so handlers get camera, target, name, ID, colour type and frame
    /// type in that order.
    /// </summary>
    public delegate void AddBattleHUDDelegate(Camera gameCamera, Transform target, string targetName, uint targetID, BattleHUDUI.E_HUDColor_Type type, BattleHUDUI.E_HUDFrame_Type frameType);
    public delegate void AddBossBuffDelegate(int index, int buffId, float leftTime, bool isBuff);
    public delegate void AddBuffDelegate(int index, int buffId, float leftTime, bool isBuff);
    public delegate void AddChatBubbeDelegate(Camera gameCamera, Transform target, uint targetID, string dialog);
    public delegate void AddComoboDelegate(float decideTime);
    public delegate void AddDropHintDelegate(Camera gameCamera, Transform target, ulong targetID, bool isEquipment, E_UI_ITEMS_QUALITY quality, string msg);
    public delegate void AddItemToBagDelegate(int index, BagType type, UIItem _item);
    public delegate void AddManorPlayerHUDDelegate(bool myteam, PlayerInfo info);
    public delegate void AddMiniMapMonsterDelegate(Transform monster, MinMapCtrl.E_Actor_Type type);
    public delegate void AddNormalBagCellDelegate(int addCount);
    public delegate void AdvancedSkillDelegate(SkillInfo middleSkillInfo, SkillInfo advancedSkillInfo);
    public delegate void AlterAccountFailureDelegate();
    public delegate void ArtQualityToggleDelegate(bool on);
    public delegate void mapPreloadCompleteDelegate();
    public delegate void newMailTipDelegate(bool visible);
    public delegate void rankTipDelegate(NotificationManager.EType type, bool rankVisible, bool rewardVisible);
    public delegate void RefreshVIPInfoDelegate(uint vipLevel);
    public delegate void RefreshWipeOutDatasDelegate(List<GCMobileCopySweepRst> rst, LevelMap info);
    public delegate void RefreshWorldMapDialogRaidDataDelegate(LevelMap info);
    public delegate void RegistGiftBagDelegete(int giftType);
    /// <summary>
    /// skillCD defaults to 0 only for calls made through a variable of this delegate type that omit
    /// it. A method subscribed to such an event must still declare all three parameters.
    /// </summary>
    public delegate void RegistSkillDelegate(MainBattleUI.E_SkillSlotID slotID, int skillID, float skillCD = 0);
    public delegate void RemoveAllBossBuffDelegate();
    public delegate void RemoveAllBuffDelegate();
    public delegate void RemoveBossBuffDelegate(int index);
    public delegate void RemoveBuffDelegate(int index);
    public delegate void RemoveChatBubbeDelegate(uint targetID);
    public delegate void RemoveDropHintDelegate(ulong targetID);
    public delegate void RemoveMiniMapMonsterDelegate(Transform monster);
    public delegate void ResetComoboDelegate();
    public delegate void RoutineMissionTipDelegate(bool visible);
    /// <summary>
    /// Both reward lists are arrays, passed by reference. A handler therefore sees the sender's own
    /// arrays, and any element it changes is visible to the sender and to later handlers.
    /// </summary>
    public delegate void SacredRuinsBattleStatisticDelegate(int selfGroupResult, CrossBattleEndRewardItem[] winRewards, CrossBattleEndRewardItem[] loseRewards);
    public delegate void SacredRuinsEndPlayerInfoNotiDelegate(byte num, CrossBattleEndPlayerInfo[] players);
    public delegate void SacredRuinsKillCountDelegate(int count);
    public delegate void SacredRuinsLeftTipsDelegate(byte showId);
    public delegate void SacredRuinsMatchPlayerEndDelegate(CopyTeamInfoChg infoChg);
    public delegate void SacredRuinsMatchResultDelegate(bool success);
    public delegate void SacredRuinsMinMapAddPointDelegate(ulong ID, MainBattleUI.E_MinMapPointType type, float x, float y);
    public delegate void SacredRuinsMinMapDeletePointDelegate(ulong ID);
    /// <summary>
    /// Quaternion is a Unity struct, so each handler receives its own copy of the rotation with the
    /// point's ID and x, y position. Changing that copy affects no one else.
    /// </summary>
    public delegate void SacredRuinsMinMapUpdateDelegate(ulong ID, float x, float y, Quaternion rot);
    public delegate void SacredRuinsOpenStatusDelegate(ECrossBattleStatusType type, uint seconds);
    public delegate void SacredRuinsShowScoreDelegate(uint blueScore, uint redScore);
    public delegate void SaleNotifyChangeInBagDelegate();
    public delegate void SelectServerDelegate(int serverIndex);
    public delegate void Set1v1WinDelegate(int medal, int intergral, bool win);
    public delegate void SetAutoBtnStateDelegate(bool active, E_AutoBattle_Type curIsAuto);
    public delegate void SetBagSizeDelegate(BagUI.E_Tag bagType, int _column, int _maxCount);
    public delegate void SetBagUITypeDelegate(BagUI.E_type type);
    public delegate void SetBattleHitDelegate(string msg);
    public delegate void SetBattlePetHeadInfoStateDelegate(bool bEnable);
    /// <summary>
    /// parm is typed object, so a value-type argument is boxed on the way in. A handler has to cast
    /// it back, and a cast to the wrong type throws InvalidCastException inside that handler.
    /// </summary>
    public delegate void SetBossFairlureInfoDelegate(LevelFailureUI.EType type, object parm);
    /// <summary>
    /// The last two parameters are optional. A call through this delegate that omits them passes
    /// lastHitReward as 0 and answerReward as null, so a handler must accept a null UIItem there.
    /// </summary>
    public delegate void SetBossWinDatasDelegate(int rank, int dpsReward, int dpsExpReward, int rankReward, int comtributionReward, UIItem award, int lastHitReward = 0, UIItem answerReward = null);
    public delegate void SetDevilSquareWinAwardDelegate(int WN, LevelClearingAward[] awards);
    public delegate void SetHandleInputDelegate(bool handle);
    public delegate void SetHPCostDelegate(int cost, bool isEnough);
    public delegate void SetInputDataDelegate(string name, string pwd, string url);
    public delegate void SetLevelClearingDatasDelegate(LevelPVEClearingData pveClearingData);
    public delegate void SetLocalPvpFightEndDelegate(UIItem[] items, bool win);
    public delegate void SetLocalPvpRankEquipInfoDelegate(int idx, UIItem[] equipments, int guardianType, int wingType);
    public delegate void SetManorPlayerDeadDelegate(uint targetId, uint rebornLeftTime);
    public delegate void SetMiniMapDelegate(int levelID, Transform player);
    public delegate void SetNullStrengthenMenuDelegate();
    public delegate void SetOtherSkillActiveDelegate(bool active);
    public delegate void SetPetWinDatasDelegate(E_DragonSoulType chipType, int chipCount, string indexSprite = "");
    public delegate void SetPlayerCureDelegate(int iValue);
    public delegate void SetPlayerJobIDAndLevelDelegate(int jobID, int level);
    public delegate void SetPlayerLowMpDelegate(Camera gameCamera, Transform target);
    public delegate void SetPVPWinNoAwardDelegate();
    public delegate void SetQualifyWinDatasDelegate(int coin, int honor);
    public delegate void SetRedPointTipDelegate(bool visible, CommonUI.EButtonType buttonType);
    public delegate void SetSacredRuinsHitDelegate(string msg, string bg, string voice);
    public delegate void SetShowOrHidePlayersDelegate(bool show);
    public delegate void SetSkillCanUsedByDeBuffDelegate(MainBattleUI.E_SkillSlotID skillId, bool canUsed);
    public delegate void SetSkillEnableByMpDelegate(MainBattleUI.E_SkillSlotID slotID, bool enable);
    public delegate void SetStrenghthenProtectToggleValueDelegate(bool pretect);
    public delegate void SetTeamPlayerDelegate(int UID, string playerName, int level, string atlas, E_JOB_TYPE job, bool delete);
    /// <summary>
    /// dur is 1 for calls through this delegate type that leave it out.
    /// </summary>
    public delegate void SetUnionBuffEffectDelegate(EBuffTypeInUnion type, float dur = 1);
    public delegate void ShopBuyItemRstDelegate();
    public delegate void ShopItemOnOffRstDelegate(bool isOn, int bagType, byte slot, byte shopIdx, uint leftTime);
    public delegate void ShopItemRestartRstDelegate(byte itemIndex, uint leftTime);
    public delegate void ShowAbyssTimerNoCountDelegate(uint seconds);
    public delegate void ShowAllBattleHUDDelegate(bool show);
    public delegate void ShowAndHideSimpleBattleHUDDelegate(Transform targetid, bool show, bool bIsSneakShow);
    public delegate void ShowBattleHUDHintDelegate(Transform targetID, string msg, EHintType hintType, EActorType attackerType);
    public delegate void ShowBattleRoleDBDelegate(Camera gameCamera, Transform target, EBattleRoleDB type);
    public delegate void ShowChatDataDelegate(ChatData data);
    public delegate void ShowExpDelegate(bool visible);
    /// <summary>
    /// OnFinish travels with the timer request. Each handler decides when, or whether, to invoke
    /// it.
    /// </summary>
    public delegate void ShowLevelTimerDelegate(uint seconds, ELevelType levelType, System.Action OnFinish);
    public delegate void ShowLocalPvpRankDataDelegate(List<LocalPvpRankDataST> dataList);
    public delegate void showMapLoadingMaskDelegate(int BigMapID, bool show, int currentNumber, int count);
    public delegate void ShowMissionHUDDelegate(UIMissionData data, System.Action onMissionCallBack);
    public delegate void ShowNGUIJoystickDelegate(bool show);
    public delegate void ShowNPCButtonBtnDelegate(bool show);
    public delegate void ShowPlayerToggleDelegate(bool on);
    public delegate void ShowRegisterUIDelegate(string name, string password);
    public delegate void ShowSacredRuinsLeftTimeDelegate(uint seconds);
    public delegate void ShowTidyPackTipDelegate(bool show);
    public delegate void ShowTipMsgDelegate(string msg);
    public delegate void ShowUpdateArrowHandler(SkillInfo skillInfo);
    public delegate void ShowVictoryCountDownDelegate(uint seconds);
    public delegate void ShowWorldBossCountDownDelegate(int seconds);
    public delegate void ShowWorldBossTimerDelegate(int bossPreparingSeconds, int leftEndSeconds);
    public delegate void SimulateCursorMoveDelegate(float _x, float _y);
    public delegate void skillPointTipDelegate(int point);
    public delegate void SkillUpdateRstDelegate(bool result);
    public delegate void SoundToggleDelegate(bool on);
    public delegate void StartHeadTimeCountDownDelegate(Camera gameCamera, int targetID, Transform target, uint leftTime);
    public delegate void StopCastQuartzDelegate(int targetID);
    public delegate void StopLevelStarCounterDelegate();
    public delegate void ToggleCDDelegate(int slotID);
    public delegate void ToggleExtraSkillTipsDelegate(int skillID);
    public delegate void towerRewardTipDelegate(NotificationManager.EType type, bool visible);
    public delegate void UnionApplyRedTipDelegate(bool visible);
    public delegate void unionShopTipDelegate(bool visible);
    public delegate void UnloadSkillDelegate(int pos);
    public delegate void UnlockSkillRstDelegate(SkillInfo skillInfo, bool result);
    public delegate void UpdateMoveAndSkillDelegate();
    public delegate void VoiceToggleDelegate(bool on);
    /// <summary>
    /// Five values describe one boss HP update. This order is the order in which WorldBossHUDPop
    /// passes them on, so the two must change together.
    /// </summary>
    public delegate void WorldBossHUDPopDelegate(int change, int curHP, float percent, float frequency, int curPlayerNum);
    public delegate void worldBossTipDelegate(bool visible);

    /// <summary>
    /// Raises OnAbyssTipDelegate rather than an event named after this method, so screens that want
    /// this tip subscribe there. type and visible are passed through as given, with no check
    /// against an earlier call.
    /// </summary>
    public void SetAbyssTip(NotificationManager.EType type, bool visible)
    {
        if (OnAbyssTipDelegate != null)
        {
            OnAbyssTipDelegate(type, visible);
        }
    }

    /// <summary>
    /// Declared with event, so code outside GUIGlobalEvent can only add or remove handlers with +=
    /// and -=. Raising it is possible only inside the class, which is what ActiveDailyTask_BeginBtn
    /// does.
    /// </summary>
    public event System.Action<bool> OnActiveDailyTask_BeginBtn;
    public void ActiveDailyTask_BeginBtn(bool active)
    {
        // Inside the class, reading the event gives its combined delegate. That is null before the
        // first handler is added and again after the last one is removed. This check keeps both
        // cases from throwing NullReferenceException.
        if (OnActiveDailyTask_BeginBtn != null)
        {
            // Handlers run one after another on the caller's thread. If one throws, the handlers
            // after it are skipped and the exception reaches whoever called
            // ActiveDailyTask_BeginBtn.
            OnActiveDailyTask_BeginBtn(active);
        }
    }

    public event System.Action<bool> OnActiveExFx;

    public void ActiveHPButton(bool active)
    {
        if (OnActiveHPButton != null)
        {
            OnActiveHPButton(active);
        }
    }

    /// <summary>
    /// Carries no arguments, so handlers learn only that the call happened. Any data they need must
    /// come from elsewhere.
    /// </summary>
    public void ActiveSkillPageRst()
    {
        if (OnActiveSkillPageRst != null)
        {
            OnActiveSkillPageRst();
        }
    }

    public void SetActivityRedTip(NotificationManager.EType type, bool visible)
    {
        if (OnActivityRedTipDelegate != null)
        {
            OnActivityRedTipDelegate(type, visible);
        }
    }

    /// <summary>
    /// The only notifier in this class that reorders its arguments: targetName moves from last to
    /// third before the handlers see it. Adding a parameter means editing both orders.
    /// </summary>
    public void AddBattleHUD(Camera gameCamera, Transform target, uint targetID, BattleHUDUI.E_HUDColor_Type type, BattleHUDUI.E_HUDFrame_Type frameType, string targetName)
    {
        if (OnAddBattleHUD != null)
        {
            OnAddBattleHUD(gameCamera, target, targetName, targetID, type, frameType);
        }
    }

    public void AddChatBubbe(Camera gameCamera, Transform target, uint targetID, string dialog)
    {
        if (OnAddChatBubbe != null)
        {
            OnAddChatBubbe(gameCamera, target, targetID, dialog);
        }
    }

    /// <summary>
    /// The Action names no parameters. The member array comes first, then the job type, then
    /// memberCount and memberLimit. Both counts are int, so swapping them at either end would still
    /// compile.
    /// </summary>
    public event System.Action<UnionMemberData[], UnionMemberData.Union_Job, int, int> OnAddMyUnionMember;
    public void AddMyUnionMember(UnionMemberData[] members, UnionMemberData.Union_Job jobType, int memberCount, int memberLimit)
    {
        if (OnAddMyUnionMember != null)
        {
            OnAddMyUnionMember(members, jobType, memberCount, memberLimit);
        }
    }

    /// <summary>
    /// Three strings in a row, unionName, playerName and vipSprite, are followed by titleId.
    /// Because Action names no parameters, a handler that expects the strings in another order
    /// still compiles and silently shows the wrong text.
    /// </summary>
    public event System.Action<Camera, Transform, string, string, string, int> OnAddPlayerBillboard;
    public void AddPlayerBillboard(Camera gameCamera, Transform target, string unionName, string playerName, string vipSprite, int titleId)
    {
        if (OnAddPlayerBillboard != null)
        {
            OnAddPlayerBillboard(gameCamera, target, unionName, playerName, vipSprite, titleId);
        }
    }

    /// <summary>
    /// Raises AddPlayerCrystalTagDelegate, not a member named after this method. The Transform and
    /// ECrystalGatherMode are forwarded unchanged.
    /// </summary>
    public void SetAddPlayerCrystalTag(Transform target, ECrystalGatherMode mode)
    {
        if (AddPlayerCrystalTagDelegate != null)
        {
            AddPlayerCrystalTagDelegate(target, mode);
        }
    }

    /// <summary>
    /// Despite the Handle prefix, this method raises OnAddSacredRuinsMinMapPoint rather than
    /// handling it. The same holds for every Handle method in this class, so search by event name
    /// to find the real handlers.
    /// </summary>
    public void HandleOnAddSacredRuinsMinMapPoint(ulong ID, MainBattleUI.E_MinMapPointType type, float x, float y)
    {
        if (OnAddSacredRuinsMinMapPoint != null)
        {
            OnAddSacredRuinsMinMapPoint(ID, type, x, y);
        }
    }

    /// <summary>
    /// The player's Transform and ECrossBattleGroupType go unchanged to
    /// AddSacredRuinsPlayerTagDelegate, whose name does not follow this method's.
    /// </summary>
    public void SetAddSacredRuinsPlayerTag(Transform target, ECrossBattleGroupType groupType)
    {
        if (AddSacredRuinsPlayerTagDelegate != null)
        {
            AddSacredRuinsPlayerTagDelegate(target, groupType);
        }
    }

    /// <summary>
    /// Every handler receives the same GameObject instance. Whatever one handler does to it, such
    /// as reparenting or disabling, is what the next handler finds.
    /// </summary>
    public void AddSuperWingModle(GameObject modle)
    {
        if (OnAddSuperWingModle != null)
        {
            OnAddSuperWingModle(modle);
        }
    }

    /// <summary>
    /// This method keeps no record of earlier calls. Whatever isFirstOpenApply says is passed on
    /// exactly as the caller set it, together with the same array reference.
    /// </summary>
    public event System.Action<UnionMemberData[], bool> OnAddUnionApplyMember;
    public void AddUnionApplyMember(UnionMemberData[] applyList, bool isFirstOpenApply)
    {
        if (OnAddUnionApplyMember != null)
        {
            OnAddUnionApplyMember(applyList, isFirstOpenApply);
        }
    }

    public event System.Action<GameObject> OnAddWingDisplayModle;
    public void AddWingDisplayModle(GameObject modle)
    {
        if (OnAddWingDisplayModle != null)
        {
            OnAddWingDisplayModle(modle);
        }
    }

    public event System.Action<float[], int> OnAllSystemPowerPercentsRes;

    /// <summary>
    /// Raises OnArtQualityToggleDelegate. As with the other toggles here, the bool is not compared
    /// with any current setting, so repeated calls with the same value reach the handlers every
    /// time.
    /// </summary>
    public void ArtQualityToggle(bool on)
    {
        if (OnArtQualityToggleDelegate != null)
        {
            OnArtQualityToggleDelegate(on);
        }
    }

    /// <summary>
    /// Carries no data. A screen that subscribed the same method twice is called twice per
    /// notification, because a multicast delegate keeps duplicates.
    /// </summary>
    public event System.Action OnAutoPVPOverWantRefreshData;
    public void AutoPVPOverWantRefreshData()
    {
        if (OnAutoPVPOverWantRefreshData != null)
        {
            OnAutoPVPOverWantRefreshData();
        }
    }

    /// <summary>
    /// Raises OnBackNextAstrologyData, whose name differs from this method's. curData and nextData
    /// keep their positions, and both are AstrologyData, so a swapped pair would compile.
    /// </summary>
    public event System.Action<AstrologyData, AstrologyData> OnBackNextAstrologyData;
    public void BackAstrologyNextData(AstrologyData curData, AstrologyData nextData)
    {
        if (OnBackNextAstrologyData != null)
        {
            OnBackNextAstrologyData(curData, nextData);
        }
    }

    /// <summary>
    /// These events are typed by named delegates. Outside code can subscribe any method whose
    /// parameters match that type, but only code inside GUIGlobalEvent can raise them.
    /// </summary>
    public event BloodLevelTimeCountDownMatchDelegate OnBloodLevelTimeCountDown;

    public event BloodTimePauseDelegate OnBloodTimePause;

    public event BloodupdateAddAcquaredExpDelegate OnBloodupdateAddAcquaredExp;

    public event BloodyCastleCoffinHurtN01Delegate OnBloodyCastleCoffinHurtN01;

    public event BloodyCastleMonsterDieDelegate OnBloodyCastleMonsterDie;

    public event BloodyCastleRewardDelegate OnBloodyCastleReward;

    public event BuyLimitBtnOnClickDelegate OnBuyLimitBtnOnClick;

    /// <summary>
    /// Raises OnBuyMonthCardSuccess with no arguments. A handler added twice runs twice, and each
    /// -= removes one occurrence, the most recently added first.
    /// </summary>
    public void BuyMonthCardSuccess()
    {
        if (OnBuyMonthCardSuccess != null)
        {
            OnBuyMonthCardSuccess();
        }
    }

    public event CancelPetAutoTrainDelegate OnCancelPetAutoTrain;
    /// <summary>
    /// Cancelling is only announced. The method does not track whether auto training was running,
    /// so a call when nothing is running still reaches every handler.
    /// </summary>
    public void CancelPetAutoTrain()
    {
        if (OnCancelPetAutoTrain != null)
        {
            OnCancelPetAutoTrain();
        }
    }

    public event CancelSelectEscortRstDelegate OnCancelSelectEscortRst;

    public event CancelUIAutoAstrologyDelegate OnCancelUIAutoAstrology;
    public void CancelUIAutoAstrology()
    {
        if (OnCancelUIAutoAstrology != null)
        {
            OnCancelUIAutoAstrology();
        }
    }

    public event CarnivalRedPointDelegate OnCarnivalRedPoint;

    /// <summary>
    /// The Transform and Camera come last here, while AddChatBubbe and AddBattleHUD put the camera
    /// first. targetID is an int here rather than the uint those methods use.
    /// </summary>
    public void CastQuartz(int targetID, string targetName, float castTime, Transform _target, Camera gameCamera)
    {
        if (OnCastQuartz != null)
        {
            OnCastQuartz(targetID, targetName, castTime, _target, gameCamera);
        }
    }

    public event CGOpenValueableBoxInfoResDelegate OnCGOpenValueableBoxInfoRes;

    /// <summary>
    /// Despite the Callback in its name, this is the sending side: it raises
    /// OnCleanUpAstrologyBagCallback with no data.
    /// </summary>
    public void CleanUpAstrologyBagCallback()
    {
        if (OnCleanUpAstrologyBagCallback != null)
        {
            OnCleanUpAstrologyBagCallback();
        }
    }

    /// <summary>
    /// slotID is a MainBattleUI.E_SkillSlotID. As with any C# enum, an integer outside its named
    /// members can be cast in and will reach the handlers unchecked.
    /// </summary>
    public void ClearCD(MainBattleUI.E_SkillSlotID slotID)
    {
        if (OnClearCD != null)
        {
            OnClearCD(slotID);
        }
    }

    public event ClearingDrawSetDataDelegate OnClearingDrawSetData;

    /// <summary>
    /// Raises OnClearPoint with no data, so each handler decides on its own what to clear.
    /// </summary>
    public void ClearPoint()
    {
        if (OnClearPoint != null)
        {
            OnClearPoint();
        }
    }

    public event ClearRapidEquipAndCloseDelegate OnClearRapidEquipAndClose;

    public event ClickChatVoiceCallbackDelegate OnClickChatVoiceCallback;

    public event ClickPetUIBtnDelegate OnClickPetUIBtn;
    /// <summary>
    /// The pressed button arrives as a PetUI.EButtonType. One call fans out to every subscribed pet
    /// screen, and each receives the same value.
    /// </summary>
    public void ClickPetUIBtn(PetUI.EButtonType btn)
    {
        if (OnClickPetUIBtn != null)
        {
            OnClickPetUIBtn(btn);
        }
    }

    public event ClickUnionMenuDelegate OnClickUnionMenu;
    /// <summary>
    /// index is passed without a range check, so a negative or too-large value reaches every
    /// handler as it is.
    /// </summary>
    public void ClickUnionMenu(int index)
    {
        if (OnClickUnionMenu != null)
        {
            OnClickUnionMenu(index);
        }
    }

    /// <summary>
    /// msg reaches OnCreateNameFeedBack unchanged, null included; nothing here inspects it.
    /// </summary>
    public void CreateNameFeedBack(string msg)
    {
        if (OnCreateNameFeedBack != null)
        {
            OnCreateNameFeedBack(msg);
        }
    }

    /// <summary>
    /// Passes the GCGetBlueBuyRedCrystalInfoRst instance itself, so every handler reads the same
    /// object rather than a copy of its fields.
    /// </summary>
    public void SetCrystalConvertInfoToUI(GCGetBlueBuyRedCrystalInfoRst info)
    {
        if (OnCrystalConvertInfoToUIDelegate != null)
        {
            OnCrystalConvertInfoToUIDelegate(info);
        }
    }

    /// <summary>
    /// The List goes out by reference. A handler that clears or edits it changes what the remaining
    /// handlers and the caller see afterwards.
    /// </summary>
    public void SetCrystalConvertRst(List<GCBlueBuyRedCrystalRst> rstList)
    {
        if (OnCrystalConvertRstDelegate != null)
        {
            OnCrystalConvertRstDelegate(rstList);
        }
    }

    /// <summary>
    /// count is not checked, so zero or a negative value reaches OnCrystalLandInBattleCountDelegate
    /// together with the Transform.
    /// </summary>
    public void CrystalLandInBattleCount(Transform tsf, int count)
    {
        if (OnCrystalLandInBattleCountDelegate != null)
        {
            OnCrystalLandInBattleCountDelegate(tsf, count);
        }
    }

    /// <summary>
    /// defaultSelect is a separate argument from info. Nothing here requires it to be one of the
    /// list's entries, nor that the list is non-empty.
    /// </summary>
    public void SetCrystalLandInfo(List<stLine> info, stLine defaultSelect)
    {
        if (OnCrystalLandInfoDelegate != null)
        {
            OnCrystalLandInfoDelegate(info, defaultSelect);
        }
    }

    /// <summary>
    /// The value is named times here and the event is OnCrystalLandLeftTimesDelegate. The int
    /// passes through unchanged, negatives included.
    /// </summary>
    public void SetCrystalLandLeftTime(int times)
    {
        if (OnCrystalLandLeftTimesDelegate != null)
        {
            OnCrystalLandLeftTimesDelegate(times);
        }
    }

    public event CurrentPowerPercentResDelegate OnCurrentPowerPercentRes;

    /// <summary>
    /// Raises OnDailyMissionTip. The bool is the only payload, and repeating the same value
    /// notifies again.
    /// </summary>
    public void SetDailyMissionTip(bool visible)
    {
        if (OnDailyMissionTip != null)
        {
            OnDailyMissionTip(visible);
        }
    }

    public event DailyTasksTipDelegate OnDailyTaksTip;
    /// <summary>
    /// Raises OnDailyTaksTip, spelled differently from the method. Subscribers must use the event's
    /// exact spelling.
    /// </summary>
    public void DailyTasksTip(bool visible)
    {
        if (OnDailyTaksTip != null)
        {
            OnDailyTaksTip(visible);
        }
    }

    public event DailyTaskBoxModlePressEventDelegate OnDailyTaskBoxModlePressEvent;
    /// <summary>
    /// screenPos is a Vector2 struct, copied for each handler. position is an int forwarded without
    /// bounds checks.
    /// </summary>
    public void DailyTaskBoxModlePressEvent(Vector2 screenPos, int position)
    {
        if (OnDailyTaskBoxModlePressEvent != null)
        {
            OnDailyTaskBoxModlePressEvent(screenPos, position);
        }
    }

    public event DailyTaskGridHintPressEventDelegate OnDailyTaskGridHintPressEvent;
    /// <summary>
    /// press is forwarded as given. Nothing pairs a true with a later false, so a handler that
    /// waits for a release depends on the caller sending one.
    /// </summary>
    public void DailyTaskGridHintPressEvent(bool press)
    {
        if (OnDailyTaskGridHintPressEvent != null)
        {
            OnDailyTaskGridHintPressEvent(press);
        }
    }

    public event DailyTaksDiceCountTipDelegate OnDailyTasksDiceCountTip;
    /// <summary>
    /// The method is spelled DialyTasksDiceCountTip and its event OnDailyTasksDiceCountTip.
    /// leftDice comes before maxDice, and since both are int, a swapped pair would still compile.
    /// </summary>
    public void DialyTasksDiceCountTip(int leftDice, int maxDice)
    {
        if (OnDailyTasksDiceCountTip != null)
        {
            OnDailyTasksDiceCountTip(leftDice, maxDice);
        }
    }

    /// <summary>
    /// Handlers get both the uint ID and the Transform. Neither is checked, so a null Transform or
    /// an ID of 0 reaches them as given.
    /// </summary>
    public void DeleteBattleHUD(uint targetID, Transform targetTrans)
    {
        if (OnDeleteBattleHUD != null)
        {
            OnDeleteBattleHUD(targetID, targetTrans);
        }
    }

    /// <summary>
    /// The MailData reference goes to OnDeleteMail unchanged. If the caller passes null, every
    /// handler receives null.
    /// </summary>
    public void DeleteMail(MailData mail)
    {
        if (OnDeleteMail != null)
        {
            OnDeleteMail(mail);
        }
    }

    /// <summary>
    /// Raises OnDeleteSacredRuinsMinMapPoint with only the ulong ID. This is the same ID type
    /// HandleOnAddSacredRuinsMinMapPoint sends when a point is added.
    /// </summary>
    public void HandleOnDeleteSacredRuinsMinMapPoint(ulong ID)
    {
        if (OnDeleteSacredRuinsMinMapPoint != null)
        {
            OnDeleteSacredRuinsMinMapPoint(ID);
        }
    }

    /// <summary>
    /// fundType is an int rather than an enum, so any value the caller passes goes straight to the
    /// handlers.
    /// </summary>
    public void DepositedFundType(int fundType)
    {
        if (OnDepositedFundType != null)
        {
            OnDepositedFundType(fundType);
        }
    }

    /// <summary>
    /// resCode is an OperationActionTaskResCode. The method forwards it without reacting to success
    /// or failure and leaves all branching to the handlers.
    /// </summary>
    public void DepositFundRes(OperationActionTaskResCode resCode)
    {
        if (OnDepositFundRes != null)
        {
            OnDepositFundRes(resCode);
        }
    }

    public event DisactiveCancelTMDelegate OnDisactiveCancelTM;

    public event EnterInviteTeamMenuDelegate OnEnterinviteTeamMenu;
    /// <summary>
    /// Raises OnEnterinviteTeamMenu, whose lower-case i differs from the method's casing. C# names
    /// are case-sensitive, so a subscription must use the event's exact casing.
    /// </summary>
    public void EnterInviteTeamMenu(string copyName_big)
    {
        if (OnEnterinviteTeamMenu != null)
        {
            OnEnterinviteTeamMenu(copyName_big);
        }
    }

    /// <summary>
    /// Named Refresh, but it raises OnEquipCastByPropVsbDelegate. visible and leftTime always
    /// travel together, so a call that hides the view still delivers a leftTime.
    /// </summary>
    public void RefreshEquipCastByPropVsb(bool visible, float leftTime)
    {
        if (OnEquipCastByPropVsbDelegate != null)
        {
            OnEquipCastByPropVsbDelegate(visible, leftTime);
        }
    }

    public event System.Action<uint> OnEquipCastEndTimeDelegate;

    public event System.Action<int, int> OnEquipCastSuccessDelegate;

    /// <summary>
    /// The items array goes out by reference and reaches OnEquipDecomposeRst as provided, whether
    /// empty or null.
    /// </summary>
    public void EquipDecomposeRst(UIItem[] items)
    {
        if (OnEquipDecomposeRst != null)
        {
            OnEquipDecomposeRst(items);
        }
    }

    public event EquipGatherExerciseRstDelegate OnEquipGatherExerciseRst;
    /// <summary>
    /// setIndex comes first and rst second, while EquipGatherPickRewardRst puts rst first. Check
    /// the position when writing a handler for either.
    /// </summary>
    public void EquipGatherExerciseRst(int setIndex, bool rst)
    {
        if (OnEquipGatherExerciseRst != null)
        {
            OnEquipGatherExerciseRst(setIndex, rst);
        }
    }

    public event EquipGatherOffEquipRstDelegate OnEquipGatherOffEquipRst;
    /// <summary>
    /// The only payload is the result flag; nothing identifies which set or slot it concerns.
    /// </summary>
    public void EquipGatherOffEquipRst(bool rst)
    {
        if (OnEquipGatherOffEquipRst != null)
        {
            OnEquipGatherOffEquipRst(rst);
        }
    }

    public event EquipGatherOnEquipRstDelegate OnEquipGatherOnEquipRst;

    public event EquipGatherPickRewardRstDelegate OnEquipGatherPickRewardRst;
    /// <summary>
    /// The order is rst, setIndex, level. The result flag leads here, unlike EquipGatherExerciseRst
    /// and EquipGatherSelectSkillRst, where it comes last.
    /// </summary>
    public void EquipGatherPickRewardRst(bool rst, int setIndex, int level)
    {
        if (OnEquipGatherPickRewardRst != null)
        {
            OnEquipGatherPickRewardRst(rst, setIndex, level);
        }
    }

    public event EquipGatherSelectSkillRstDelegate OnEquipGatherSelectSkillRst;
    /// <summary>
    /// setIndex and skillId are both int and come before rst. Swapping the two ints compiles
    /// without warning.
    /// </summary>
    public void EquipGatherSelectSkillRst(int setIndex, int skillId, bool rst)
    {
        if (OnEquipGatherSelectSkillRst != null)
        {
            OnEquipGatherSelectSkillRst(setIndex, skillId, rst);
        }
    }

    /// <summary>
    /// rst comes before slot here, and both reach OnEquipSkillRst unchanged.
    /// </summary>
    public void EquipSkillRst(bool rst, int slot)
    {
        if (OnEquipSkillRst != null)
        {
            OnEquipSkillRst(rst, slot);
        }
    }

    public event EscorPolicyshowResultDelegate OnEscorPolicyshowResult;

    public event EscortObjChangeNtfDelegate OnEscortObjChangeNtf;

    public event EscortResultNtfDelegate OnEscortResultNtf;

    /// <summary>
    /// Raises OnExchangeScopeTimeDelegate with the ExchangeItemConfigBaseInfo object itself, so all
    /// handlers read the same instance.
    /// </summary>
    public void SetExchangeScopeTime(ExchangeItemConfigBaseInfo obj)
    {
        if (OnExchangeScopeTimeDelegate != null)
        {
            OnExchangeScopeTimeDelegate(obj);
        }
    }

    /// <summary>
    /// The four arguments come as source-then-destination pairs: srcSkill and srcSlotID, then
    /// destSkill and destSlotID. Both slot IDs are int, so a swap would pass the compiler
    /// unnoticed.
    /// </summary>
    public void ExchangeSkill(SkillInfo srcSkill, int srcSlotID, SkillInfo destSkill, int destSlotID)
    {
        if (OnExchangeSkill != null)
        {
            OnExchangeSkill(srcSkill, srcSlotID, destSkill, destSlotID);
        }
    }

    public event FightEvaluationOpenSystemDelegate OnFightEvaluationOpenSystem;
    /// <summary>
    /// type is an E_FIGHTEVALUATION_TYPE. The method does not map it to any screen; each handler
    /// decides whether the value concerns it.
    /// </summary>
    public void FightEvaluationOpenSystem(E_FIGHTEVALUATION_TYPE type)
    {
        if (OnFightEvaluationOpenSystem != null)
        {
            OnFightEvaluationOpenSystem(type);
        }
    }

    public event OnGainItemDispNotiDelegate OnGainItemDispNoti;

    public event System.Action<FriendRecvAPInfo> OnGameFriendRcvInfoDelegate;

    public event System.Action<List<FriendListItem>> OnGameFriendsInfoDelegate;

    public event System.Action<List<FriendInviteListItem>> OnGameInviteReqDelegate;

    public event System.Action<BranchTaskInfo> OnGetBranchTaskRst;

    public event GetCanBePlunderListRstDelegate OnGetCanBePlunderListRst;

    /// <summary>
    /// The tag list and its CarnivalSetType reach OnGetCarnivalLeftTags in one call, so a handler
    /// never sees a list without its type.
    /// </summary>
    public void GetCarnivalLeftTags(List<CarnivalTag> tags, CarnivalSetType type)
    {
        if (OnGetCarnivalLeftTags != null)
        {
            OnGetCarnivalLeftTags(tags, type);
        }
    }

    public void GetCarnivalTasksByTagID(List<CarnivalTask> tasks)
    {
        if (OnGetCarnivalTasksByTagID != null)
        {
            OnGetCarnivalTasksByTagID(tasks);
        }
    }

    /// <summary>
    /// Raises OnGethOtherShopInfoes, whose extra h the method name lacks. Subscribers must use the
    /// event's spelling.
    /// </summary>
    public void GetOtherShopInfoes(SaleShopData[] saleShopDatas)
    {
        if (OnGethOtherShopInfoes != null)
        {
            OnGethOtherShopInfoes(saleShopDatas);
        }
    }

    public event GetItemPopupDatasDelegate OnGetItemPopupDatas;
    /// <summary>
    /// An empty or null arrItem is passed on as it is. Whether a popup then appears is up to the
    /// handlers.
    /// </summary>
    public void GetItemPopupDatas(UIItem[] arrItem)
    {
        if (OnGetItemPopupDatas != null)
        {
            OnGetItemPopupDatas(arrItem);
        }
    }

    public event GetMineRankCallBackDelegate OnGetMineRankCallBack;

    public event GetNPCRectSizeDelegate OnGetNPCRectSize;

    public event OnGetOnlineRewardsRstDelegate OnGetOnlineRewardsRst;

    public event GetOpenActivityLeftTagsDelegate OnGetOpenActivityLeftTags;
    public void GetOpenActivityLeftTags(List<OpenActivityTag> dataList)
    {
        if (OnGetOpenActivityLeftTags != null)
        {
            OnGetOpenActivityLeftTags(dataList);
        }
    }

    public event GetOpenActivtyTaskDelegate OnGetOpenActivityTask;
    /// <summary>
    /// btnIndex leads and the task list follows. The list reference is shared by every handler.
    /// </summary>
    public void GetOpenActivityTask(int btnIndex,List<OpenActivityTask> taskList)
    {
        if (OnGetOpenActivityTask != null)
        {
            OnGetOpenActivityTask(btnIndex, taskList);
        }
    }

    /// <summary>
    /// resCode and activityID go to OnGetOperationActionTaskAwardRes. DepositFundRes uses the same
    /// result type, but for a different event.
    /// </summary>
    public void GetOperationActionTaskAwardRes(OperationActionTaskResCode resCode, int activityID)
    {
        if (OnGetOperationActionTaskAwardRes != null)
        {
            OnGetOperationActionTaskAwardRes(resCode, activityID);
        }
    }

    public void GetPlayerShopDetailInfo(SaleShopData shopData)
    {
        if (OnGetPlayerShopDetailInfo != null)
        {
            OnGetPlayerShopDetailInfo(shopData);
        }
    }

    public event GetPlunderEscortInfoRstDelegate OnGetPlunderEscortInfoRst;

    /// <summary>
    /// Sends the RedEnvelopeTask list by reference. RefreshRedEnvelopeTask further down sends only
    /// a tag ID instead.
    /// </summary>
    public void GetRedEnvelopeTaskRes(List<RedEnvelopeTask> redTask)
    {
        if (OnGetRedEnvelopeTaskRes != null)
        {
            OnGetRedEnvelopeTaskRes(redTask);
        }
    }

    public event GetSelfEscortInfoRstDelegate OnGetSelfEscortInfoRst;

    /// <summary>
    /// Passes the SaleItemData list itself. GetPlayerShopDetailInfo sends a single SaleShopData to
    /// its own event instead.
    /// </summary>
    public void GetShopListDetailInfo(List<SaleItemData> shopDataList)
    {
        if (OnGetShopListDetailInfo != null)
        {
            OnGetShopListDetailInfo(shopDataList);
        }
    }

    public event GetValueableBoxResDelegate OnGetValueableBoxRes;

    public event GlobalCastleDateUpdateDelegate OnGlobalCastleDateUpdate;

    public event GlobalCastleshowResultDelegate OnGlobalCastleshowResult;

    public event System.Action<uint, uint, uint, uint> OnGoldenBaiscDataDelegate;
    /// <summary>
    /// Four uints: times, maxTimes, gem and gold. The Action type names none of them, so only their
    /// order tells handlers which is which.
    /// </summary>
    public void SetGoldenBasicData(uint times, uint maxTimes, uint gem, uint gold)
    {
        if (OnGoldenBaiscDataDelegate != null)
        {
            OnGoldenBaiscDataDelegate(times, maxTimes, gem, gold);
        }
    }

    public event GoldenCastleTipDelegate OnGoldenCastleTip;

    public event System.Action OnGoldStoreSetIndexDelegate;

    /// <summary>
    /// Hands the GCMobileGetGoldTreeInfoRst object itself to OnGoldTreeBasicInfoToUIDeleagate. Note
    /// that the event name is spelled Deleagate.
    /// </summary>
    public void SetGoldTreeBasicInfoToUI(GCMobileGetGoldTreeInfoRst basicInfo)
    {
        if (OnGoldTreeBasicInfoToUIDeleagate != null)
        {
            OnGoldTreeBasicInfoToUIDeleagate(basicInfo);
        }
    }

    public event System.Action<bool, bool> OnGoldTreeIsOpenDelegate;

    /// <summary>
    /// Raises OnGoldTreeSuccessAnimationDelegate, whose spelling differs from the method name.
    /// Search by the event name when tracing handlers.
    /// </summary>
    public void SetGoldTreeSuccessAnimaion()
    {
        if (OnGoldTreeSuccessAnimationDelegate != null)
        {
            OnGoldTreeSuccessAnimationDelegate();
        }
    }

    public event System.Action<RemotePlayerInfo, UIItem[], RemotePlayerArtifactSignetList> OnGoodFriendEquipDelegate;

    /// <summary>
    /// The Handle prefix again marks a sender: this raises OnHandleUpdateWingBagList with the
    /// SuperWingData array reference.
    /// </summary>
    public void HandleUpdateWingBagList(SuperWingData[] data)
    {
        if (OnHandleUpdateWingBagList != null)
        {
            OnHandleUpdateWingBagList(data);
        }
    }

    /// <summary>
    /// Counterpart of ShowCollectInCrystalLand. Both pass only a Transform, but to separate events,
    /// so showing and hiding need two subscriptions.
    /// </summary>
    public void HideCollectInCrystalLand(Transform t)
    {
        if (OnHideCollectInCrystalLandDelegate != null)
        {
            OnHideCollectInCrystalLandDelegate(t);
        }
    }

    /// <summary>
    /// Raises OnHideConvertDataUIDeleaget with no data; the event name is spelled Deleaget.
    /// </summary>
    public void SetHideConvertDataUI()
    {
        if (OnHideConvertDataUIDeleaget != null)
        {
            OnHideConvertDataUIDeleaget();
        }
    }

    public event HideInviteChatDelegate OnHideInveiteChat;
    /// <summary>
    /// bigID and teamID are both int. A handler reading them in the other order still compiles.
    /// </summary>
    public void HideInveiteChat(int bigID, int teamID)
    {
        if (OnHideInveiteChat != null)
        {
            OnHideInveiteChat(bigID, teamID);
        }
    }

    public event HideMatchMenuDelegate OnHideMatchMenu;

    public event HideQuesWorldBossDelegate OnHideQuesWorldBoss;

    /// <summary>
    /// The datas array reference goes to OnInitAbyssLevelData. This method stores nothing, so a
    /// later call replaces nothing; handlers just receive the new array.
    /// </summary>
    public void InitAbyssLevelData(AbyssLevelData[] datas)
    {
        if (OnInitAbyssLevelData != null)
        {
            OnInitAbyssLevelData(datas);
        }
    }

    /// <summary>
    /// cnt is forwarded unchecked, so a negative refresh count reaches the handlers as it is.
    /// </summary>
    public void InitAbyssRefreshCount(int cnt)
    {
        if (OnInitAbyssRefreshCount != null)
        {
            OnInitAbyssRefreshCount(cnt);
        }
    }

    public event InitEquipDisplayDelegate OnInitEquipDisplay;
    public void InitEquipDisplay(UIItem[] equips)
    {
        if (OnInitEquipDisplay != null)
        {
            OnInitEquipDisplay(equips);
        }
    }

    public event InitEquipTempleDataDelegate OnInitEquipTempleData;
    /// <summary>
    /// Four arguments: the data array, the selected set index, then two skill IDs, selected first
    /// and default second. The three trailing ints share one type.
    /// </summary>
    public void InitEquipTempleData(EquipTempleData[] arrData, int selectSetIndex, int selectedSkillId, int defaultSkillId)
    {
        if (OnInitEquipTempleData != null)
        {
            OnInitEquipTempleData(arrData, selectSetIndex, selectedSkillId, defaultSkillId);
        }
    }

    public event InitEquipTempleNotificationDelegate OnInitEquipTempleNotification;
    /// <summary>
    /// Sends only the array to OnInitEquipTempleNotification. InitEquipTempleData sends the same
    /// array type together with selection values.
    /// </summary>
    public void InitEquipTempleNotification(EquipTempleData[] arrData)
    {
        if (OnInitEquipTempleNotification != null)
        {
            OnInitEquipTempleNotification(arrData);
        }
    }

    public event InitMallTypeDelegate OnInitMallType;
    /// <summary>
    /// mallType, subType and page go through in that order. page is an int with no bounds check
    /// here.
    /// </summary>
    public void InitMallType(E_ItemMallType mallType, E_StoreSubType subType, int page)
    {
        if (OnInitMallType != null)
        {
            OnInitMallType(mallType, subType, page);
        }
    }

    public event InitOneVOnePetDelegate OnInitOneVOnePet;

    /// <summary>
    /// The list reference goes to OnInitPetRevengeList, so changes a handler makes to it are seen
    /// by the caller.
    /// </summary>
    public void InitPetRevengeList(List<PetRevengeData> lstData)
    {
        if (OnInitPetRevengeList != null)
        {
            OnInitPetRevengeList(lstData);
        }
    }

    /// <summary>
    /// The SkillInfo array is forwarded to OnInitSkillInfo as it is, without copying.
    /// </summary>
    public void InitSkillInfo(SkillInfo[] skillInfo)
    {
        if (OnInitSkillInfo != null)
        {
            OnInitSkillInfo(skillInfo);
        }
    }

    public event InitStoreDataDelegate OnInitStoreData;
    /// <summary>
    /// lstStoreData comes first and mallType second, the reverse of InitMallType, which leads with
    /// the type.
    /// </summary>
    public void InitStoreData(List<ItemMallData> lstStoreData, E_ItemMallType mallType)
    {
        if (OnInitStoreData != null)
        {
            OnInitStoreData(lstStoreData, mallType);
        }
    }

    public event InitWorldBossDataDelegate OnInitWorldBossData;

    /// <summary>
    /// vsb goes unchanged to OnInviteFriendTipDelegate.
    /// </summary>
    public void SetInviteFriendTip(bool vsb)
    {
        if (OnInviteFriendTipDelegate != null)
        {
            OnInviteFriendTipDelegate(vsb);
        }
    }

    public event LastOrNextPetDataRstDelegate OnLastOrNextPetDataRst;
    /// <summary>
    /// Sends the DragonData reference. If the caller passes null, handlers receive null.
    /// </summary>
    public void LastOrNextPetDataRst(DragonData data)
    {
        if (OnLastOrNextPetDataRst != null)
        {
            OnLastOrNextPetDataRst(data);
        }
    }

    public event LevelUpCallBackDelegate OnLevelUpCallBack;

    public event System.Action<int> OnLookforEquipUIDepthDelegate;

    /// <summary>
    /// Typed by mapPreloadCompleteDelegate, a parameterless delegate declared at the top of this
    /// class.
    /// </summary>
    public event mapPreloadCompleteDelegate OnMapPreloadComplete;

    public event MarkEliteMemberCallBackDelegate OnMarkEliteMemberCallBack;
    /// <summary>
    /// uid is a ulong and uJob a UnionMemberData.Union_Job. Both are forwarded without looking up
    /// the member.
    /// </summary>
    public void MarkEliteMemberCallBack(ulong uid, UnionMemberData.Union_Job uJob)
    {
        if (OnMarkEliteMemberCallBack != null)
        {
            OnMarkEliteMemberCallBack(uid, uJob);
        }
    }

    public event MatchPlayerEndDelegate OnMatchPlayerEnd;

    /// <summary>
    /// The items array comes before the result flag here, while MayaUpdateQualityRst puts its flag
    /// first.
    /// </summary>
    public void MayaAttributeModifyRst(MayaAttributeItem[] items, bool result)
    {
        if (OnMayaAttributeModifyRst != null)
        {
            OnMayaAttributeModifyRst(items, result);
        }
    }

    /// <summary>
    /// MayaInitBodyData and MayaRefreshBodyData take the same array type but raise separate events.
    /// A screen that needs both must subscribe to each.
    /// </summary>
    public void MayaInitBodyData(MayaBodyPartData[] datas)
    {
        if (OnMayaInitBodyData != null)
        {
            OnMayaInitBodyData(datas);
        }
    }

    public void MayaRefreshBodyData(MayaBodyPartData[] datas)
    {
        if (OnMayaRefreshBodyData != null)
        {
            OnMayaRefreshBodyData(datas);
        }
    }

    /// <summary>
    /// partIndex then holeIdx, both int, then the attribute array. The same int pair appears last
    /// in MayaUpdateQualityRst, after its flag and colour.
    /// </summary>
    public void MayaSaveDataRst(int partIndex, int holeIdx, MayaAttributeItem[] atts)
    {
        if (OnMayaSaveDataRst != null)
        {
            OnMayaSaveDataRst(partIndex, holeIdx, atts);
        }
    }

    public void MayaUpdateQualityRst(bool rst, MayaQuality color, int partIndex, int holeIdx)
    {
        if (OnMayaUpdateQualityRst != null)
        {
            OnMayaUpdateQualityRst(rst, color, partIndex, holeIdx);
        }
    }

    public event MobileSupplicateResultDelegate OnMobileSupplicateResult;

    public event MobileSupplicationinfoDelegate OnMobileSupplicationinfo;

    /// <summary>
    /// Raises OnMusicToggleDelegate. Calling it twice with the same value notifies twice.
    /// </summary>
    public void MusicToggle(bool on)
    {
        if (OnMusicToggleDelegate != null)
        {
            OnMusicToggleDelegate(on);
        }
    }

    /// <summary>
    /// Raises OnNewMailTip with visible unchanged; nothing here counts unread mail.
    /// </summary>
    public void NewMailTip(bool visible)
    {
        if (OnNewMailTip != null)
        {
            OnNewMailTip(visible);
        }
    }

    public void NextLevelSkillInfo(SkillInfo skillInfo)
    {
        if (OnNextLevelSkillInfo != null)
        {
            OnNextLevelSkillInfo(skillInfo);
        }
    }

    public event NoticeWhichSoulChipGetDelegate OnNoticeWhichSoulChipGet;
    /// <summary>
    /// The order is type, index, count. _type is an enum, while _index and _count are both int and
    /// could be swapped unnoticed.
    /// </summary>
    public void NoticeWhichSoulChipGet(E_DragonSoulType _type, int _index, int _count)
    {
        if (OnNoticeWhichSoulChipGet != null)
        {
            OnNoticeWhichSoulChipGet(_type, _index, _count);
        }
    }

    public event OpenActivityRedPointDelegate OnOpenActivityRedPoint;

    public event System.Action OnOpenArtifactMainUI;

    public event System.Action OnOpenArtifactRankUpUI;

    public event System.Action<uint> OnOpenArtifactShowUI;

    public event OpenDungeonUIDelegate OnOpenDungeonUI;

    public event OpenEscortDartCarUIDelegate OnOpenEscortDartCarUI;

    public void OpenLastBigWorld(int id)
    {
        if (OnOpenLastBigWorld != null)
        {
            OnOpenLastBigWorld(id);
        }
    }

    /// <summary>
    /// playAnim travels with the mail. The method plays nothing itself.
    /// </summary>
    public void OpenMail(MailData mail, bool playAnim)
    {
        if (OnOpenMail != null)
        {
            OnOpenMail(mail, playAnim);
        }
    }

    public event OpenUnionMemberOptionDelegate OnOpenUnionMemberOption;
    /// <summary>
    /// The member's UI Transform, the ulong role ID and the name go out together. roleName is not
    /// checked here.
    /// </summary>
    public void OpenUnionMemberOption(Transform memberUITrans, ulong roleID, string roleName)
    {
        if (OnOpenUnionMemberOption != null)
        {
            OnOpenUnionMemberOption(memberUITrans, roleID, roleName);
        }
    }

    public event OpenValueableBoxBroadcastDelegate OnOpenValueableBoxBroadcast;

    /// <summary>
    /// The single bool is the only payload. This method keeps no pause state, so every change has
    /// to be sent by the caller.
    /// </summary>
    public void PasueLevelTimer(bool value)
    {
        if (OnPasueLevelTimer != null)
        {
            OnPasueLevelTimer(value);
        }
    }

    public event PetDieOneVOneDelegate OnPetDieOneVOne;

    public event PetDisplayModelDelegate OnPetDisplayModel;
    /// <summary>
    /// Arguments go out as type, roleID, go: an enum, an int and a GameObject reference shared by
    /// all handlers.
    /// </summary>
    public void PetDisplayModel(RoleUI.DisplayType type, int roleID, GameObject go)
    {
        if (OnPetDisplayModel != null)
        {
            OnPetDisplayModel(type, roleID, go);
        }
    }

    public event PetEvolutionRstDelegate OnPetEvolutionRst;
    public void PetEvolutionRst(DragonData data)
    {
        if (OnPetEvolutionRst != null)
        {
            OnPetEvolutionRst(data);
        }
    }

    public event PetLevelUpRstDelegate OnPetLevelUpRst;
    public void PetLevelUpRst(DragonData data)
    {
        if (OnPetLevelUpRst != null)
        {
            OnPetLevelUpRst(data);
        }
    }

    public event PetSoulCompositeRstDelegate OnPetSoulCompositeRst;
    /// <summary>
    /// Raises OnPetSoulCompositeRst, whose name differs from the method's. soulType is an int here,
    /// not E_DragonSoulType.
    /// </summary>
    public void PetCompositeRst(bool rst, int soulType)
    {
        if (OnPetSoulCompositeRst != null)
        {
            OnPetSoulCompositeRst(rst, soulType);
        }
    }

    public event PickBranchTaskRewardRstDelegate OnPickBranchTaskRewardRst;

    public event PickEscortProgressRewardRstDelegate OnPickEscortProgressRewardRst;

    /// <summary>
    /// Raises OnPickFristRechargeRewardSuccess, spelled with Frist in both names, and carries no
    /// data.
    /// </summary>
    public void PickFristRechargeRewardSuccess()
    {
        if (OnPickFristRechargeRewardSuccess != null)
        {
            OnPickFristRechargeRewardSuccess();
        }
    }

    public void PickMonthCardRewardSuccess()
    {
        if (OnPickMonthCardRewardSuccess != null)
        {
            OnPickMonthCardRewardSuccess();
        }
    }

    /// <summary>
    /// Raises OnPlayerSKillPoint, with an upper-case K. This is separate from
    /// RefreshPlayerSkillPoint, which raises OnRefreshPlayerSkillPoint.
    /// </summary>
    public void PlayerSKillPoint(int playerKillPoint)
    {
        if (OnPlayerSKillPoint != null)
        {
            OnPlayerSKillPoint(playerKillPoint);
        }
    }

    /// <summary>
    /// The parameter monsterid is a Transform, not a number.
    /// </summary>
    public void PlayEXFVXAnimation(Transform monsterid)
    {
        if (OnPlayEXFVXAnimation != null)
        {
            OnPlayEXFVXAnimation(monsterid);
        }
    }

    /// <summary>
    /// title and msg go to OnPlayLevelBeginAnim in that order. Both are strings, so a swap
    /// compiles.
    /// </summary>
    public void PlayLevelBeginAnim(string title, string msg)
    {
        if (OnPlayLevelBeginAnim != null)
        {
            OnPlayLevelBeginAnim(title, msg);
        }
    }

    public event PopupDataToUIReqDelegate OnPopupDataToUIReq;
    /// <summary>
    /// PopupDataToUI raises OnPopupDataToUIReq. datas and texts are separate arrays, and isServer
    /// is handed on as given.
    /// </summary>
    public void PopupDataToUI(PopupData[] datas, PopupDataTexture[] texts, bool isServer)
    {
        if (OnPopupDataToUIReq != null)
        {
            OnPopupDataToUIReq(datas, texts, isServer);
        }
    }

    public event PopupRedTipDelegate OnPopupRedTip;

    /// <summary>
    /// Raises OnPrivateChateTip, spelled Chate.
    /// </summary>
    public void SetPrivateChatTip(bool visible)
    {
        if (OnPrivateChateTip != null)
        {
            OnPrivateChateTip(visible);
        }
    }

    /// <summary>
    /// rankVisible and rewardVisible are adjacent bools. A call with them swapped compiles and
    /// reaches OnRankTip reversed.
    /// </summary>
    public void SetRankTip(NotificationManager.EType type, bool rankVisible, bool rewardVisible)
    {
        if (OnRankTip != null)
        {
            OnRankTip(type, rankVisible, rewardVisible);
        }
    }

    /// <summary>
    /// Despite its Set…Delegate name, this is an ordinary method. It raises
    /// OnRankToggleRefreshDelegate with the ForceRankManager.EType.
    /// </summary>
    public void SetRankToggleRefreshDelegate(ForceRankManager.EType type)
    {
        if (OnRankToggleRefreshDelegate != null)
        {
            OnRankToggleRefreshDelegate(type);
        }
    }

    public event RapidEquipEquipReqDelegate OnRapidEquipReq;
    /// <summary>
    /// RapidEquipReq, RapidEquipRst, RapidEquipSetButtonActive, RapidEquipShowNext and
    /// RapidEquipShowUI each raise their own event. A screen taking part in the whole exchange must
    /// subscribe to each one separately.
    /// </summary>
    public void RapidEquipReq(UIItem equip)
    {
        if (OnRapidEquipReq != null)
        {
            OnRapidEquipReq(equip);
        }
    }

    public event RapidEquipRstDelegate OnRapidEquipRst;
    public void RapidEquipRst(bool rst)
    {
        if (OnRapidEquipRst != null)
        {
            OnRapidEquipRst(rst);
        }
    }

    public event RapidEquipSetButtonActiveDelegae OnRapidEquipSetButtonActive;
    public void RapidEquipSetButtonActive(bool active)
    {
        if (OnRapidEquipSetButtonActive != null)
        {
            OnRapidEquipSetButtonActive(active);
        }
    }

    public event RapidEquipShowNextDelegate OnRapidEquipShowNext;
    public void RapidEquipShowNext()
    {
        if (OnRapidEquipShowNext != null)
        {
            OnRapidEquipShowNext();
        }
    }

    public event RapidEquipShowUIDelegate OnRapidEquipShowUI;
    /// <summary>
    /// showType and the EquipPower reference go out together. Nothing checks whether they agree.
    /// </summary>
    public void RapidEquipShowUI(ERapidShowType showType, EquipPower ep)
    {
        if (OnRapidEquipShowUI != null)
        {
            OnRapidEquipShowUI(showType, ep);
        }
    }

    /// <summary>
    /// read is handed on with the mail, so a call with false reaches the handlers just as a call
    /// with true does.
    /// </summary>
    public void ReadMail(MailData mail,bool read)
    {
        if (OnReadMail != null)
        {
            OnReadMail(mail, read);
        }
    }

    public event ReconnectedCallbackDelegate OnReconnnectedCallback;

    public event RefreshActivedWingInfoDelegate OnRefreshActivedWingInfo;
    /// <summary>
    /// cfg, curShowWing and init pass straight through. The two bools are adjacent, and the
    /// compiler cannot tell them apart.
    /// </summary>
    public void RefreshActivedWingInfo(WingConfig cfg, bool curShowWing, bool init)
    {
        if (OnRefreshActivedWingInfo != null)
        {
            OnRefreshActivedWingInfo(cfg, curShowWing, init);
        }
    }

    public void SetRefreshArtifact(RemotePlayerArtifactData artifactData, RemotePlayerArtifactSignetList signetList)
    {
        if (OnRefreshArtifactDelegate != null)
        {
            OnRefreshArtifactDelegate(artifactData, signetList);
        }
    }

    public event RefreshAstrologyBagCountDelegate OnRefreshAstrologyBagCount;
    /// <summary>
    /// upgrade is optional and defaults to false, so callers that omit it send false to
    /// OnRefreshAstrologyBagCount.
    /// </summary>
    public void RefreshAstrologyBagCount(int count, int chipCount, bool upgrade = false)
    {
        if (OnRefreshAstrologyBagCount != null)
        {
            OnRefreshAstrologyBagCount(count, chipCount, upgrade);
        }
    }

    public event RefreshAstrologyChirpInfoDelegate OnRefreshAstrologyChirpInfo;
    /// <summary>
    /// Raises OnRefreshAstrologyChirpInfo, a name longer than the method's, with curEquip and then
    /// allLimit.
    /// </summary>
    public void RefreshAstrologyChirp(int curEquip, int allLimit)
    {
        if (OnRefreshAstrologyChirpInfo != null)
        {
            OnRefreshAstrologyChirpInfo(curEquip, allLimit);
        }
    }

    public event RefreshAstrologyCurTowerDelegate OnRefreshAstrologyCurTower;
    /// <summary>
    /// Six arguments, two of them arrays passed by reference. cost and successProbability are plain
    /// ints, forwarded without range checks.
    /// </summary>
    public void RefreshAstrologyTowerInfo(int curLayer, int[] quality, int[] value, int cost, int successProbability, bool playFX)
    {
        if (OnRefreshAstrologyCurTower != null)
        {
            OnRefreshAstrologyCurTower(curLayer, quality, value, cost, successProbability, playFX);
        }
    }

    public event RefreshAstrologyVipInfoDelegate OnRefreshAstrologyVipInfo;
    public void RefreshAstrologyVipInfo(int vipcostlimit, int viptargetLayer)
    {
        if (OnRefreshAstrologyVipInfo != null)
        {
            OnRefreshAstrologyVipInfo(vipcostlimit, viptargetLayer);
        }
    }

    /// <summary>
    /// The datas array and curPlayerNum go to OnRefreshBattleRank. curPlayerNum is a uint, so it
    /// can never be negative.
    /// </summary>
    public void RefreshBattleRank(UnionBossRankData[] datas, uint curPlayerNum)
    {
        if (OnRefreshBattleRank != null)
        {
            OnRefreshBattleRank(datas, curPlayerNum);
        }
    }

    public event RefreshBloodCastleCanceMatchDelegate OnRefreshBloodCastleCanceMatch;

    public event RefreshBloodCastleStartMatchDelegate OnRefreshBloodCastleStartMatch;

    public event RefreshBloodyCastleMatchResultDelegate OnRefreshBloodyCastleMatchResult;

    public event RefreshBuffWorldBossDelegate OnRefreshBuffWorldBoss;
    /// <summary>
    /// result comes last, after the buff array and the cost. Each is forwarded exactly as given.
    /// </summary>
    public void RefreshBuffWorldBoss(WorldBossBuff[] buffs, WorldBossBuffCost cost, bool result)
    {
        if (OnRefreshBuffWorldBoss != null)
        {
            OnRefreshBuffWorldBoss(buffs, cost, result);
        }
    }

    public event RefreshBuyLimitDataDelegate OnRefreshBuyLimitData;

    public void RefreshCarnivalDataFromPayUI()
    {
        if (OnRefreshCarnivalDataFromPayUI != null)
        {
            OnRefreshCarnivalDataFromPayUI();
        }
    }

    /// <summary>
    /// tagID alone is sent. Handlers must work out which red point it refers to.
    /// </summary>
    public void RefreshCarnivalRedPointByTagID(int tagID)
    {
        if (OnRefreshCarnivalRedPointByTagID != null)
        {
            OnRefreshCarnivalRedPointByTagID(tagID);
        }
    }

    public event RefreshCastleDateDelegate OnRefreshCastleDate;

    public event RefreshCastleInfeDelegate OnRefreshCastleInfe;

    /// <summary>
    /// activityTagId is a ushort, so 0 to 65535. SetRefreshExchangeInMainUIInfo takes the same pair
    /// of arguments but raises a different event.
    /// </summary>
    public void SetRefreshConvertData(ushort activityTagId, List<OpenActivityManager.ConvertItemDetail> data)
    {
        if (OnRefreshConvertDataDeleaget != null)
        {
            OnRefreshConvertDataDeleaget(activityTagId, data);
        }
    }

    public event RefreshCopyLevelChallengeCountDelegate OnRefreshCopyLevelChallengeCount;

    public event RefreshDailyTask_GetRewardDelegate OnRefreshDailyTask_GetReward;
    /// <summary>
    /// task and gridID reach OnRefreshDailyTask_GetReward in that order, with gridID unchecked.
    /// </summary>
    public void RefreshDailyTask_GetReward(DailyTaskStruct task, int gridID)
    {
        if (OnRefreshDailyTask_GetReward != null)
        {
            OnRefreshDailyTask_GetReward(task, gridID);
        }
    }

    public event RefreshDailyTaskGridHintDelegate OnRefreshDailyTaskGridHint;
    /// <summary>
    /// dtgs and the screen press position go out together; the Vector2 is copied for each handler.
    /// </summary>
    public void RefreshDailyTaskGridHint(DailyTaskGridSpawn dtgs, Vector2 screenPressPos)
    {
        if (OnRefreshDailyTaskGridHint != null)
        {
            OnRefreshDailyTaskGridHint(dtgs, screenPressPos);
        }
    }

    public event RefreshDailyTasksFixedAwardDelegate OnRefreshDailyTasksFixedAward;
    /// <summary>
    /// coin comes before exp, both int. A swap compiles.
    /// </summary>
    public void RefreshDailyTasksFixedAward(int coin, int exp)
    {
        if (OnRefreshDailyTasksFixedAward != null)
        {
            OnRefreshDailyTasksFixedAward(coin, exp);
        }
    }

    public event RefreshDailyTasksStepNumDelegate OnRefreshDailyTasksStepNum;
    /// <summary>
    /// Raises OnRefreshDailyTasksStepNum. stepInfo is a string and is forwarded without parsing.
    /// </summary>
    public void RefreshDailyTasksStep(string stepInfo)
    {
        if (OnRefreshDailyTasksStepNum != null)
        {
            OnRefreshDailyTasksStepNum(stepInfo);
        }
    }

    public event RefreshDialogInfoDelegate OnRefreshDialogInfo;

    public event RefreshDialogRewardItemsDelegate OnRefreshDialogRewardItems;

    public event RefreshDisactiveWingInfoDelegate OnRefreshDisactiveWingInfo;
    /// <summary>
    /// Five values, costCount and ownCount first. All but name are int, so their order alone
    /// carries their meaning.
    /// </summary>
    public void RefreshDisactivewingInfo(int costCount, int ownCount, string name, int rank, int level)
    {
        if (OnRefreshDisactiveWingInfo != null)
        {
            OnRefreshDisactiveWingInfo(costCount, ownCount, name, rank, level);
        }
    }

    public event RefreshDragonMainInfoDelegate OnRefreshDragonMainInfo;
    public void RefreshDragonMainInfo(DragonData data)
    {
        if (OnRefreshDragonMainInfo != null)
        {
            OnRefreshDragonMainInfo(data);
        }
    }

    public event RefreshDragonPillDelegate OnRefreshDragonPill;
    /// <summary>
    /// count goes to OnRefreshDragonPill unchecked, zero and negatives included.
    /// </summary>
    public void RefreshDragonPill(int count)
    {
        if (OnRefreshDragonPill != null)
        {
            OnRefreshDragonPill(count);
        }
    }

    public event RefreshDragonSkillInfoDelegate OnRefreshDragonSkillInfo;
    public void RefreshDragonSkillInfo(DragonData data)
    {
        if (OnRefreshDragonSkillInfo != null)
        {
            OnRefreshDragonSkillInfo(data);
        }
    }

    public event RefreshDragonSoulDelegate OnRefreshDragonSoul;
    /// <summary>
    /// counts is an int array passed by reference, so handlers see the caller's array.
    /// </summary>
    public void RefreshDragonSouls(int[] counts)
    {
        if (OnRefreshDragonSoul != null)
        {
            OnRefreshDragonSoul(counts);
        }
    }

    public event RefreshDragonSoulChipLockInfoDelegate OnRefreshDragonSoulChipLockInfo;
    public void RefreshDragonSoulChipLockInfo(int type, bool _lock, int unlockLevel, int reputationLimit)
    {
        if (OnRefreshDragonSoulChipLockInfo != null)
        {
            OnRefreshDragonSoulChipLockInfo(type, _lock, unlockLevel, reputationLimit);
        }
    }

    public event RefreshDragonSoulChipsDelegate OnRefreshDragonSoulChips;
    /// <summary>
    /// The six int arrays pair each tier's chip array with its cost array: low, then middle, then
    /// high. The argument order is the only link between an array and its tier.
    /// </summary>
    public void RefreshDragonSoulChipInfos(int[] lowChip, int[] lowCostChip, int[] middleChip, int[] middleCostChip, int[] highChip, int[] highCostChip)
    {
        if (OnRefreshDragonSoulChips != null)
        {
            OnRefreshDragonSoulChips(lowChip, lowCostChip, middleChip, middleCostChip, highChip, highCostChip);
        }
    }

    public event RefreshDragonTrainDelegate OnRefreshDragonTrain;
    /// <summary>
    /// data comes before next. Both are DragonData, so a swap compiles.
    /// </summary>
    public void RefreshDragonTrain(DragonData data,DragonData next)
    {
        if (OnRefreshDragonTrain != null)
        {
            OnRefreshDragonTrain(data, next);
        }
    }

    public event System.Action<List<EquipCastConfigForUI>, List<EquipCastConfigForUI>, List<EquipCastConfigForUI>, string> OnRefreshEquipCastUIInfoDelegate;

    public event RefreshEquipTempleDataDelegate OnRefreshEquipTempleData;
    public void RefreshEquipTempleData(EquipTempleData data)
    {
        if (OnRefreshEquipTempleData != null)
        {
            OnRefreshEquipTempleData(data);
        }
    }

    /// <summary>
    /// Raises OnRefreshEquipTepmpleNotification, spelled Tepmple as shown, and carries no data.
    /// </summary>
    public void RefreshEquipTempleNotification()
    {
        if (OnRefreshEquipTepmpleNotification != null)
        {
            OnRefreshEquipTepmpleNotification();
        }
    }

    /// <summary>
    /// Same arguments as SetRefreshConvertData, but a separate event, so a screen gets only the one
    /// it subscribed to.
    /// </summary>
    public void SetRefreshExchangeInMainUIInfo(ushort activityTagId, List<OpenActivityManager.ConvertItemDetail> data)
    {
        if (OnRefreshExchangeInMainUIInfoDeleaget != null)
        {
            OnRefreshExchangeInMainUIInfoDeleaget(activityTagId, data);
        }
    }

    /// <summary>
    /// The rank list is passed by reference to OnRefreshFightingRanksDelegate.
    /// </summary>
    public void SetRefreshFightingRanks(List<FightingRankListItem> ranks)
    {
        if (OnRefreshFightingRanksDelegate != null)
        {
            OnRefreshFightingRanksDelegate(ranks);
        }
    }

    public event RefreshGuardianAutoResumeDelegate OnRefreshGuardianAutoResume;
    public void RefreshGuardianAutoResume(bool active)
    {
        if (OnRefreshGuardianAutoResume != null)
        {
            OnRefreshGuardianAutoResume(active);
        }
    }

    public event RefreshGuardianInfoDelegate OnRefreshGuardianInfo;
    /// <summary>
    /// active and type go together, so a handler receives a type even when active is false.
    /// </summary>
    public void RefreshGuardianInfo(bool active, int type)
    {
        if (OnRefreshGuardianInfo != null)
        {
            OnRefreshGuardianInfo(active, type);
        }
    }

    public event System.Action<uint, bool> OnRefreshGuardianLeftime;
    /// <summary>
    /// newLeftTime is a uint and invalid a bool. A handler can receive a left time together with
    /// invalid set to true, because this method does not clear one when the other is set.
    /// </summary>
    public void RefreshGuardianLeftTime(uint newLeftTime, bool invalid)
    {
        if (OnRefreshGuardianLeftime != null)
        {
            OnRefreshGuardianLeftime(newLeftTime, invalid);
        }
    }

    public event RefreshGuardianMenuInfoDelegate OnRefreshGuardianMenuInfo;
    public void RefreshGuardianMenuInfo(bool active, int curType)
    {
        if (OnRefreshGuardianMenuInfo != null)
        {
            OnRefreshGuardianMenuInfo(active, curType);
        }
    }

    /// <summary>
    /// Raises OnRefreshHUDHPSlider, and targetID here is a Transform. curHp and maxHp are forwarded
    /// unchecked, including a maxHp of 0.
    /// </summary>
    public void RefreshBattleHPslider(Transform targetID, int curHp, int maxHp)
    {
        if (OnRefreshHUDHPSlider != null)
        {
            OnRefreshHUDHPSlider(targetID, curHp, maxHp);
        }
    }

    /// <summary>
    /// fKnowledge is a uint and reaches OnRefreshKnowledge unchanged.
    /// </summary>
    public void RefreshKnowledge(uint fKnowledge)
    {
        if (OnRefreshKnowledge != null)
        {
            OnRefreshKnowledge(fKnowledge);
        }
    }

    public void SetRefreshLevelRank(List<LevelRankListItem> ranks)
    {
        if (OnRefreshLevelRankDelegate != null)
        {
            OnRefreshLevelRankDelegate(ranks);
        }
    }

    public event RefreshLoadingSliderDelegate OnRefreshLoadingSlider;
    /// <summary>
    /// Omitting forceID sends int.MinValue, which is -2147483648, and omitting tweening sends
    /// false. Handlers see only the final values, not whether they were defaults.
    /// </summary>
    public void RefreshLoadingSlider(float v, int forceID = int.MinValue, bool tweening = false)
    {
        if (OnRefreshLoadingSlider != null)
        {
            OnRefreshLoadingSlider(v, forceID, tweening);
        }
    }

    /// <summary>
    /// Five arguments: an array, two int counts and two bools. curCount and limitCount, like isNew
    /// and firstInit, are same-typed pairs the compiler will not tell apart.
    /// </summary>
    public void RefreshMailDatas(MailData[] datas, int curCount, int limitCount, bool isNew, bool firstInit)
    {
        if (OnRefreshMailDatas != null)
        {
            OnRefreshMailDatas(datas, curCount, limitCount, isNew, firstInit);
        }
    }

    public event RefreshMatchTeamInfosDelegate OnRefreshMatchInfos;
    /// <summary>
    /// Seven arguments: two WorldMapConfig arrays, then player data and a temporary level. myLevel,
    /// matchWaitTime and tempLevelID are all int, so their order alone separates them.
    /// </summary>
    public void RefreshMatchInfos(WorldMapConfig[] levelIds, WorldMapConfig[] openBossLevel, string myName, int myLevel, int matchWaitTime, int tempLevelID, string tempLevelname)
    {
        if (OnRefreshMatchInfos != null)
        {
            OnRefreshMatchInfos(levelIds, openBossLevel, myName, myLevel, matchWaitTime, tempLevelID, tempLevelname);
        }
    }

    /// <summary>
    /// Raises OnRefreshMayaAttrValue with the dictionary itself. A handler that adds or removes
    /// keys changes it for the caller and for later handlers.
    /// </summary>
    public void RefreshMayaAttr(Dictionary<E_PROPERTY, float> dict)
    {
        if (OnRefreshMayaAttrValue != null)
        {
            OnRefreshMayaAttrValue(dict);
        }
    }

    /// <summary>
    /// Both lastHp and curHP are forwarded. With lastHp 900 and curHP 750, a handler has the drop
    /// of 150 without storing earlier values itself.
    /// </summary>
    public void RefreshMiddleHp(uint uid, int lastHp, int curHP, int maxHP, string name, int level, EMonsterType monsterType)
    {
        if (OnRefreshMiddleHp != null)
        {
            OnRefreshMiddleHp(uid, lastHp, curHP, maxHP, name, level, monsterType);
        }
    }

    public event RefreshMineRedTipDelegate OnRefreshMineRedTip;

    public event RefreshMineUIInfoDelegate OnRefreshMineUIInfo;

    public event RefreshMyUnionInfosDelegate OnRefreshMyUnionInfos;
    /// <summary>
    /// The UnionInfoData reference is shared by all handlers of OnRefreshMyUnionInfos.
    /// </summary>
    public void RefreshMyUnionInfos(UnionInfoData data)
    {
        if (OnRefreshMyUnionInfos != null)
        {
            OnRefreshMyUnionInfos(data);
        }
    }

    /// <summary>
    /// type is a plain int here, while SetRankToggleRefreshDelegate uses ForceRankManager.EType.
    /// </summary>
    public void SetRefreshNewRank(int type, List<NewRankListItemStruct> items)
    {
        if (OnRefreshNewRankDelegate != null)
        {
            OnRefreshNewRankDelegate(type, items);
        }
    }

    public event RefreshOneVOneHpSliderDelegate OnRefreshOneVOneHpSlider;

    public event RefreshOneVOneMpSliderDelegate OnRefreshOneVOneMpSlider;

    public event OnRefreshOnlineTimeDelegate OnRefreshOnlineTime;

    public void RefreshOpenAcitivityUIDataFromPayUI()
    {
        if (OnRefreshOpenAcitivityUIDataFromPayUI != null)
        {
            OnRefreshOpenAcitivityUIDataFromPayUI();
        }
    }

    public event RefreshOpenActivityRedPointDelegate OnRefreshOpenActivityRedPoint;
    /// <summary>
    /// tagID then count, both int and unchecked.
    /// </summary>
    public void RefreshOpenActivityRedPoint(int tagID, int count)
    {
        if (OnRefreshOpenActivityRedPoint != null)
        {
            OnRefreshOpenActivityRedPoint(tagID, count);
        }
    }

    public event RefreshPetBattleSlotDelegate OnRefreshPetBattleSlot;
    /// <summary>
    /// The PetEquipItem array goes out by reference and may be empty.
    /// </summary>
    public void RefreshPetBattleSlot(PetEquipItem[] petItemList)
    {
        if (OnRefreshPetBattleSlot != null)
        {
            OnRefreshPetBattleSlot(petItemList);
        }
    }

    /// <summary>
    /// wingType is a ushort here, while SetLocalPvpRankEquipInfoDelegate declares its wingType as
    /// int.
    /// </summary>
    public void SetRefreshPlayerEquip(ulong roleId, UIItem[] equipments, int guardianType, ushort wingType, int titleId)
    {
        if (OnRefreshPlayerEquipDelegate != null)
        {
            OnRefreshPlayerEquipDelegate(roleId, equipments, guardianType, wingType, titleId);
        }
    }

    /// <summary>
    /// Raises OnRefreshPlayerSkillPoint, separate from OnPlayerSKillPoint, which PlayerSKillPoint
    /// raises.
    /// </summary>
    public void RefreshPlayerSkillPoint(int playerSkillPoint)
    {
        if (OnRefreshPlayerSkillPoint != null)
        {
            OnRefreshPlayerSkillPoint(playerSkillPoint);
        }
    }

    public event RefreshQualifyHonorDelegate OnRefreshQualifyHonor;
    public void RefreshQualifyHonor(int honor)
    {
        if (OnRefreshQualifyHonor != null)
        {
            OnRefreshQualifyHonor(honor);
        }
    }

    public event RefreshRechargePointTaskDelegate OnRefreshRechargePointTask;
    public void RefreshRechargePointTask(List<OpenActivityTask> taskList)
    {
        if (OnRefreshRechargePointTask != null)
        {
            OnRefreshRechargePointTask(taskList);
        }
    }

    /// <summary>
    /// Sends only a tag ID, unlike GetRedEnvelopeTaskRes, which sends the task list.
    /// </summary>
    public void RefreshRedEnvelopeTask(int tagID)
    {
        if (OnRefreshRedEnvelopeTask != null)
        {
            OnRefreshRedEnvelopeTask(tagID);
        }
    }

    public event RefreshRobAndLotteryCountDelegate OnRefreshRobAndLotteryCount;
    /// <summary>
    /// curLottery and allLottery are int arrays sent by reference, after the two rob counts curRob
    /// and allRob.
    /// </summary>
    public void RefreshRobAndLotteryCount(int curRob, int allRob, int[] curLottery, int[] allLottery)
    {
        if (OnRefreshRobAndLotteryCount != null)
        {
            OnRefreshRobAndLotteryCount(curRob, allRob, curLottery, allLottery);
        }
    }

    public event RefreshRobPlayerInfosDelegate OnRefreshRobPlayerInfos;
    /// <summary>
    /// Nine arguments in one call. position, playerId, level, vip and idx are all int, so
    /// misplacing one still compiles.
    /// </summary>
    public void RefreshRobPlayerInfos(int position, int playerId, string name, E_JOB_TYPE jobType, int level, int vip, E_DragonSoulType type, int idx, PetData fightingPet)
    {
        if (OnRefreshRobPlayerInfos != null)
        {
            OnRefreshRobPlayerInfos(position, playerId, name, jobType, level, vip, type, idx, fightingPet);
        }
    }

    /// <summary>
    /// position is an int forwarded with no bounds check.
    /// </summary>
    public void RefreshSkill(SkillInfo skillInfo,int position)
    {
        if (OnRefreshSkill != null)
        {
            OnRefreshSkill(skillInfo, position);
        }
    }

    public void RefreshStrengfinish()
    {
        if (OnRefreshStrengfinish != null)
        {
            OnRefreshStrengfinish();
        }
    }

    public event RefreshUnionActivtyRecordDelegate OnRefreshUnionActivtyRecord;
    public void RefreshUnionActivtyRecord(BuffOfUnionActivityRecordStruct[] recordList)
    {
        if (OnRefreshUnionActivtyRecord != null)
        {
            OnRefreshUnionActivtyRecord(recordList);
        }
    }

    public event RefreshUnionBlessingDataDelegate OnRefreshUnionBlessingData;
    public void RefreshUnionBlessingData(List<UnionBlessingData> list)
    {
        if (OnRefreshUnionBlessingData != null)
        {
            OnRefreshUnionBlessingData(list);
        }
    }

    public event RefreshUnionBossQuickEnterDelegate OnRefreshUnionBossQuickEnter;
    /// <summary>
    /// leftTime is a signed int, so a negative value can reach the handlers together with the
    /// quick-enter type.
    /// </summary>
    public void RefreshUnionBossQuickEnter(int leftTime, MainUI.E_QUICK_ENTER_TYPE type)
    {
        if (OnRefreshUnionBossQuickEnter != null)
        {
            OnRefreshUnionBossQuickEnter(leftTime, type);
        }
    }

    public event System.Action<UnionBossRankData[]> OnRefreshUnionBossRankData;
    public void RefreshUnionBossRankData(UnionBossRankData[] rankDatas)
    {
        if (OnRefreshUnionBossRankData != null)
        {
            OnRefreshUnionBossRankData(rankDatas);
        }
    }

    public event System.Action<int, int> OnRefreshUnionBotRes;
    /// <summary>
    /// unionMoney and roleContribution are both int. RefreshUnionDonateResInfo sends them too, at
    /// the first and last positions.
    /// </summary>
    public void RefreshUnionBotRes(int unionMoney, int roleContribution)
    {
        if (OnRefreshUnionBotRes != null)
        {
            OnRefreshUnionBotRes(unionMoney, roleContribution);
        }
    }

    public event System.Action<int, int, int> OnRefreshUnionCreateNeedInfo;
    public void RefreshUnionCreateNeedInfo(int needLevel, int needVipLevel, int needCrystal)
    {
        if (OnRefreshUnionCreateNeedInfo != null)
        {
            OnRefreshUnionCreateNeedInfo(needLevel, needVipLevel, needCrystal);
        }
    }

    public event System.Action<int, int, int, int, int> OnRefreshUnionDonateCFGInfo;
    /// <summary>
    /// Five ints in a row: index, gainMoney, gainContribution, donateNum and donateType. With
    /// Action&lt;int, int, int, int, int&gt;, only position separates them.
    /// </summary>
    public void RefreshUnionDonateCFGInfo(int index, int gainMoney, int gainContribution, int donateNum, int donateType)
    {
        if (OnRefreshUnionDonateCFGInfo != null)
        {
            OnRefreshUnionDonateCFGInfo(index, gainMoney, gainContribution, donateNum, donateType);
        }
    }

    public event System.Action<int, int, int, int> OnRefreshUnionDonateResInfo;
    /// <summary>
    /// Four ints: unionMoney, donateTimes, donateStep and roleContribution, in that order.
    /// </summary>
    public void RefreshUnionDonateResInfo(int unionMoney, int donateTimes, int donateStep, int roleContribution)
    {
        if (OnRefreshUnionDonateResInfo != null)
        {
            OnRefreshUnionDonateResInfo(unionMoney, donateTimes, donateStep, roleContribution);
        }
    }

    public event System.Action<int> OnRefreshUnionFightQuickEnter;
    public void RefreshUnionFightQuickEnter(int leftTime)
    {
        if (OnRefreshUnionFightQuickEnter != null)
        {
            OnRefreshUnionFightQuickEnter(leftTime);
        }
    }

    public event System.Action<UnionInfoData> OnRefreshUnionFindData;
    public void RefreshUnionFindData(UnionInfoData data)
    {
        if (OnRefreshUnionFindData != null)
        {
            OnRefreshUnionFindData(data);
        }
    }

    public event System.Action<UnionMemberData[]> OnRefreshUnionFiredMemeberList;
    public void RefreshUnionFiredMemeberList(UnionMemberData[] members)
    {
        if (OnRefreshUnionFiredMemeberList != null)
        {
            OnRefreshUnionFiredMemeberList(members);
        }
    }

    public event System.Action<int, UnionInfoData[]> OnRefreshUnionJoinDatas;
    /// <summary>
    /// pageIdx leads the array of unions. No paging state is kept here, so each call carries its
    /// own page.
    /// </summary>
    public void RefreshUnionJoinDatas(int pageIdx, UnionInfoData[] unions)
    {
        if (OnRefreshUnionJoinDatas != null)
        {
            OnRefreshUnionJoinDatas(pageIdx, unions);
        }
    }

    public event System.Action<UnionMemberData[]> OnRefreshUnionMarkEliteMemberList;
    public void RefreshUnionMarkEliteMemberList(UnionMemberData[] members)
    {
        if (OnRefreshUnionMarkEliteMemberList != null)
        {
            OnRefreshUnionMarkEliteMemberList(members);
        }
    }

    public event System.Action<UnionMemberData[]> OnRefreshUnionMemberVIP;
    public void RefreshUnionMemberVIP(UnionMemberData[] members)
    {
        if (OnRefreshUnionMemberVIP != null)
        {
            OnRefreshUnionMemberVIP(members);
        }
    }

    public void SetRefreshUnionRank(List<UnionRankListItem> ranks)
    {
        if (OnRefreshUnionRankDelegate != null)
        {
            OnRefreshUnionRankDelegate(ranks);
        }
    }

    public event System.Action<int> OnRefreshUnionSetting;
    public void RefreshUnionSetting(int applyCond)
    {
        if (OnRefreshUnionSetting != null)
        {
            OnRefreshUnionSetting(applyCond);
        }
    }

    public event System.Action<int, uint> OnRefreshUnionShopInfo;
    /// <summary>
    /// refreshTime is a uint sent after the int roleContribution.
    /// </summary>
    public void RefreshUnionShopInfo(int roleContribution, uint refreshTime)
    {
        if (OnRefreshUnionShopInfo != null)
        {
            OnRefreshUnionShopInfo(roleContribution, refreshTime);
        }
    }

    public event System.Action<UnionItem> OnRefreshUnionShopItem;
    public void RefreshUnionShopItem(UnionItem item)
    {
        if (OnRefreshUnionShopItem != null)
        {
            OnRefreshUnionShopItem(item);
        }
    }

    public event System.Action<UnionMemberData[]> OnRefreshUnionTransferList;
    public void RefreshUnionTransferList(UnionMemberData[] members)
    {
        if (OnRefreshUnionTransferList != null)
        {
            OnRefreshUnionTransferList(members);
        }
    }

    public event System.Action<uint, uint, string, bool, uint, uint> OnRefreshVipBasicInfoDelegate;
    /// <summary>
    /// Six values, including four uints (nowRecharge, maxRecharge, nowLv, nextLv), split by a
    /// string and a bool. IsMaxLv is passed as the caller set it and is not derived from the
    /// levels.
    /// </summary>
    public void RefreshVipBasicInfo(uint nowRecharge, uint maxRecharge, string des, bool IsMaxLv, uint nowLv, uint nextLv)
    {
        if (OnRefreshVipBasicInfoDelegate != null)
        {
            OnRefreshVipBasicInfoDelegate(nowRecharge, maxRecharge, des, IsMaxLv, nowLv, nextLv);
        }
    }

    public event System.Action<int, uint, uint, int> OnRefreshVipDetailDelegate;
    /// <summary>
    /// levelIdx and dailyStartVip are int, and getReward and getDailyReward are uint. All four go
    /// out in this order.
    /// </summary>
    public void RefreshVipDetail(int levelIdx, uint getReward, uint getDailyReward, int dailyStartVip)
    {
        if (OnRefreshVipDetailDelegate != null)
        {
            OnRefreshVipDetailDelegate(levelIdx, getReward, getDailyReward, dailyStartVip);
        }
    }

    public event System.Action<bool> OnRefreshWingBtnInfo;
    public void RefreshWingBtnInfo(bool active)
    {
        if (OnRefreshWingBtnInfo != null)
        {
            OnRefreshWingBtnInfo(active);
        }
    }

    public event System.Action<string[], float[], string[], float[]> OnRefreshWingProperty;
    /// <summary>
    /// Two name arrays and two value arrays. Nothing here checks that each name array matches its
    /// value array in length.
    /// </summary>
    public void RefreshWingProperty(string[] property, float[] proValues, string[] nextProperty, float[] nextValues)
    {
        if (OnRefreshWingProperty != null)
        {
            OnRefreshWingProperty(property, proValues, nextProperty, nextValues);
        }
    }

    public event System.Action<int, int, int, int, int, bool, bool, float> OnRefreshWingUpgradeInfo;
    /// <summary>
    /// Eight values: five ints in a row (failreturn, bless, upgradeMaxBless, upgradeCost,
    /// ownWingSoul), then levelUp, bPlayVfx and successRate. The Action type alone cannot catch a
    /// misplaced int.
    /// </summary>
    public void RefreshWingUpgradeInfo(int failreturn, int bless, int upgradeMaxBless, int upgradeCost, int ownWingSoul, bool levelUp, bool bPlayVfx, float successRate)
    {
        if (OnRefreshWingUpgradeInfo != null)
        {
            OnRefreshWingUpgradeInfo(failreturn, bless, upgradeMaxBless, upgradeCost, ownWingSoul, levelUp, bPlayVfx, successRate);
        }
    }

    public event System.Action<int> OnRefreshWorldBossCorrectQuestionCount;

    public event System.Action<MainBattleUI.E_SkillSlotID, int, int> OnRegisterSkillLock;

    /// <summary>
    /// Sends only the uint targetID to OnRemoveChatBubbe; no camera or Transform is needed for
    /// removal.
    /// </summary>
    public void RemoveChatBubbe(uint targetID)
    {
        if (OnRemoveChatBubbe != null)
        {
            OnRemoveChatBubbe(targetID);
        }
    }

    public event System.Action<ulong, int, int> OnRemoveMyUnionMember;
    /// <summary>
    /// kickUid is a ulong, while memberNum and memberLimit are int. The counts are forwarded as
    /// given, without comparing memberNum with memberLimit.
    /// </summary>
    public void RemoveMyUnionMember(ulong kickUid, int memberNum, int memberLimit)
    {
        if (OnRemoveMyUnionMember != null)
        {
            OnRemoveMyUnionMember(kickUid, memberNum, memberLimit);
        }
    }

    public event System.Action<ulong> OnRemoveUnionApplyMember;
    public void RemoveUnionApplyMember(ulong uid)
    {
        if (OnRemoveUnionApplyMember != null)
        {
            OnRemoveUnionApplyMember(uid);
        }
    }

    /// <summary>
    /// Raises OnRoleTitleInfoDelegate with the list and selectId. selectId is not checked against
    /// the list.
    /// </summary>
    public void SetRoleTitleInfo(List<TitleInMsg> titles, int selectId)
    {
        if (OnRoleTitleInfoDelegate != null)
        {
            OnRoleTitleInfoDelegate(titles, selectId);
        }
    }

    public event System.Action<List<RoleVipLvData>> OnRoleVipInfoRstDelegate;

    public void RoutineMissionTip(bool visible)
    {
        if (OnRoutineMissionTip != null)
        {
            OnRoutineMissionTip(visible);
        }
    }

    /// <summary>
    /// selfGroupResult is an int, followed by the win and lose reward arrays. This method does not
    /// pick one array by the result; both always go out.
    /// </summary>
    public void HandleOnSacredRuinsBattleStatistic(int selfGroupResult, CrossBattleEndRewardItem[] winRewards, CrossBattleEndRewardItem[] loseRewards)
    {
        if (OnSacredRuinsBattleStatistic != null)
        {
            OnSacredRuinsBattleStatistic(selfGroupResult, winRewards, loseRewards);
        }
    }

    /// <summary>
    /// num is a byte, so 0 to 255, and is sent next to the players array. Nothing here compares it
    /// with the array's Length.
    /// </summary>
    public void HandleOnSacredRuinsEndPlayerInfoNoti(byte num, CrossBattleEndPlayerInfo[] players)
    {
        if (OnSacredRuinsEndPlayerInfoNoti != null)
        {
            OnSacredRuinsEndPlayerInfoNoti(num, players);
        }
    }

    public void HandleOnSacredRuinsKillCount(int count)
    {
        if (OnSacredRuinsKillCount != null)
        {
            OnSacredRuinsKillCount(count);
        }
    }

    /// <summary>
    /// showId is a byte, so only values 0 to 255 can be sent.
    /// </summary>
    public void HandleOnSacredRuinsLeftTips(byte showId)
    {
        if (OnSacredRuinsLeftTips != null)
        {
            OnSacredRuinsLeftTips(showId);
        }
    }

    /// <summary>
    /// The one SacredRuins sender without On after Handle. It raises OnSacredRuinsMatchPlayerEnd.
    /// </summary>
    public void HandleSacredRuinsMatchPlayerEnd(CopyTeamInfoChg infoChg)
    {
        if (OnSacredRuinsMatchPlayerEnd != null)
        {
            OnSacredRuinsMatchPlayerEnd(infoChg);
        }
    }

    public void HandleOnSacredRuinsMatchResult(bool success)
    {
        if (OnSacredRuinsMatchResult != null)
        {
            OnSacredRuinsMatchResult(success);
        }
    }

    public void HandleOnSacredRuinsMinMapUpdate(ulong ID, float x, float y, Quaternion rot)
    {
        if (OnSacredRuinsMinMapUpdate != null)
        {
            OnSacredRuinsMinMapUpdate(ID, x, y, rot);
        }
    }

    /// <summary>
    /// seconds is unsigned, so a value sent here is never negative.
    /// </summary>
    public void HandleOnSacredRuinsOpenStatus(ECrossBattleStatusType type, uint seconds)
    {
        if (OnSacredRuinsOpenStatus != null)
        {
            OnSacredRuinsOpenStatus(type, seconds);
        }
    }

    /// <summary>
    /// Blue score comes before red. Both are uint, so a swap compiles.
    /// </summary>
    public void HandleOnSacredRuinsShowScore(uint blueScore, uint redScore)
    {
        if (OnSacredRuinsShowScore != null)
        {
            OnSacredRuinsShowScore(blueScore, redScore);
        }
    }

    public event System.Action<uint> OnSelectEscortRst;

    public event SetBossFairlureInfoDelegate OnSetBossFairlureInfo;
    /// <summary>
    /// parm is typed object, so whatever the caller passes, boxed value types included, reaches
    /// OnSetBossFairlureInfo unchanged for the handlers to cast.
    /// </summary>
    public void SetBossFairlureInfo(LevelFailureUI.EType type, object parm)
    {
        if (OnSetBossFairlureInfo != null)
        {
            OnSetBossFairlureInfo(type, parm);
        }
    }

    public event System.Action<bool> OnSetBuffBuyBtnEnable;
    public void SetBuffBuyBtnEnable(bool enable)
    {
        if (OnSetBuffBuyBtnEnable != null)
        {
            OnSetBuffBuyBtnEnable(enable);
        }
    }

    public event System.Action<int, int, System.Action> OnSetDailyTaskProgress;
    /// <summary>
    /// onFinish is optional and null when omitted. When no handler is attached, this method never
    /// invokes it, so a caller waiting for that callback is not called back.
    /// </summary>
    public void SetDailyTaskProgress(int curRewardCount, int maxRewardCount, System.Action onFinish = null)
    {
        if (OnSetDailyTaskProgress != null)
        {
            OnSetDailyTaskProgress(curRewardCount, maxRewardCount, onFinish);
        }
    }

    public event System.Action<RandGridForDailyTaskConfig, int, System.Action> OnSetDailyTaskRadomAward;
    /// <summary>
    /// Same shape as SetDailyTaskProgress: a config, a count and an optional callback that stays
    /// uncalled when nothing listens.
    /// </summary>
    public void SetDailyTaskRadomAward(RandGridForDailyTaskConfig gridCfg, int awardCount, System.Action onFinish = null)
    {
        if (OnSetDailyTaskRadomAward != null)
        {
            OnSetDailyTaskRadomAward(gridCfg, awardCount, onFinish);
        }
    }

    public event System.Action<int, int> OnSetDailyTaskRemainCount;
    public void SetDailyTaskRemainCount(int canUseCount, int maxUseCount)
    {
        if (OnSetDailyTaskRemainCount != null)
        {
            OnSetDailyTaskRemainCount(canUseCount, maxUseCount);
        }
    }

    public event System.Action<int, int, int> OnSetDevilSquareChallengeTimes;
    public void SetDevilSquareChallengeTimes(int leftTimes, int maxTimes, int defeatWave)
    {
        if (OnSetDevilSquareChallengeTimes != null)
        {
            OnSetDevilSquareChallengeTimes(leftTimes, maxTimes, defeatWave);
        }
    }

    public event System.Action<List<DevilSquareRewardInfo>, uint> OnSetDevilSquareLotteryAllRwd;
    /// <summary>
    /// defeatWaves is a uint here, while SetDevilSquareChallengeTimes sends its defeatWave as an
    /// int.
    /// </summary>
    public void SetDevilSquareLotteryAllRwd(List<DevilSquareRewardInfo> rewards, uint defeatWaves)
    {
        if (OnSetDevilSquareLotteryAllRwd != null)
        {
            OnSetDevilSquareLotteryAllRwd(rewards, defeatWaves);
        }
    }

    public event System.Action<DevilSquareLotteryUI.EType, string> OnSetDevilSquareLotteryChildUI;
    public void SetDevilSquareLotteryChildUI(DevilSquareLotteryUI.EType type, string tip)
    {
        if (OnSetDevilSquareLotteryChildUI != null)
        {
            OnSetDevilSquareLotteryChildUI(type, tip);
        }
    }

    public event System.Action<List<DevilSquareRewardInfo>, bool> OnSetDevilSquareLotteryRst;
    /// <summary>
    /// once is a bool forwarded with the rewards. The list reference is shared by all handlers.
    /// </summary>
    public void SetDevilSquareLotteryRst(List<DevilSquareRewardInfo> rewards, bool once)
    {
        if (OnSetDevilSquareLotteryRst != null)
        {
            OnSetDevilSquareLotteryRst(rewards, once);
        }
    }

    public event System.Action<List<string>> OnSetDevilSquareLotteryRstDes;
    public void SetDevilSquareLotteryRstDes(List<string> list)
    {
        if (OnSetDevilSquareLotteryRstDes != null)
        {
            OnSetDevilSquareLotteryRstDes(list);
        }
    }

    public event System.Action<string> OnSetGetItemPopupTitle;
    public void SetGetItemPopupTitle(string title)
    {
        if (OnSetGetItemPopupTitle != null)
        {
            OnSetGetItemPopupTitle(title);
        }
    }

    public event System.Action<uint, GoldenHallThunderDmgInfo[]> OnsetGoldenHallThunderInfoRst;

    public event System.Action<bool, uint, uint, uint, uint> OnSetGoldStoreBasicDataDelegate;

    public event System.Action<uint, uint, uint, uint, uint, uint, uint, uint> OnSetGoldStoreLeftTimesDelegate;

    public event System.Action<int, string, string, int> OnSetGuardianBtnInfo;
    /// <summary>
    /// The order is type, name, effectIntro, effectValue. The two strings sit side by side and can
    /// be swapped without a compile error.
    /// </summary>
    public void SetGuardianBtnInfo(int type, string name, string effectIntro, int effectValue)
    {
        if (OnSetGuardianBtnInfo != null)
        {
            OnSetGuardianBtnInfo(type, name, effectIntro, effectValue);
        }
    }

    /// <summary>
    /// isEnough is sent as the caller decided. This method does not compare it with cost.
    /// </summary>
    public void SetHPCost(int cost, bool isEnough)
    {
        if (OnSetHPCost != null)
        {
            OnSetHPCost(cost, isEnough);
        }
    }

    public event System.Action<int> OnSetMatchTeamWaitTime;

    public event System.Action OnSetMayaRedPointTipReq;

    public event System.Action<bool> OnSetNextJoinUnionBtnActive;
    public void SetNextJoinUnionBtnActive(bool active)
    {
        if (OnSetNextJoinUnionBtnActive != null)
        {
            OnSetNextJoinUnionBtnActive(active);
        }
    }

    public event System.Action<E_ONEVONE_TYPE, E_JOB_TYPE, int, string, int, ulong> OnSetOneVOneHeadInfo;

    public event System.Action<int> OnSetOneVOneTimer;

    public void SetPlayerCure(int iValue)
    {
        if (OnSetPlayerCure != null)
        {
            OnSetPlayerCure(iValue);
        }
    }

    public void SetRedPointTip(bool visible, CommonUI.EButtonType buttonType)
    {
        if (OnSetRedPointTip != null)
        {
            OnSetRedPointTip(visible, buttonType);
        }
    }

    public event System.Action<int, int> OnSetRewardBoxState;
    /// <summary>
    /// index and state are both int. state is forwarded with no check against any set of known
    /// values.
    /// </summary>
    public void SetRewardBoxState(int index, int state)
    {
        if (OnSetRewardBoxState != null)
        {
            OnSetRewardBoxState(index, state);
        }
    }

    public event System.Action OnSetRoutineTaskProgress;

    public event System.Action<string, int, bool> OnSetSecondVipInfoDelegate;
    public void SetSecondVipInfo(string title, int itemId, bool state)
    {
        if (OnSetSecondVipInfoDelegate != null)
        {
            OnSetSecondVipInfoDelegate(title, itemId, state);
        }
    }

    public event System.Action<int, AstrologyData.Region, AstrologyData, bool> OnSetStarToAstrologyZone;
    /// <summary>
    /// The order is index, the AstrologyData.Region, the data and isDec. data reaches the handlers
    /// even when null.
    /// </summary>
    public void SetStarToAstrologyZone(int index, AstrologyData.Region region, AstrologyData data, bool isDec)
    {
        if (OnSetStarToAstrologyZone != null)
        {
            OnSetStarToAstrologyZone(index, region, data, isDec);
        }
    }

    public event System.Action<List<TotalLoginConfig>, uint> OnSetTotalLoginInfo;
    /// <summary>
    /// loginNum is a uint next to the config list. Nothing here checks it against the list's Count.
    /// </summary>
    public void SetTotalLoginInfo(List<TotalLoginConfig> config, uint loginNum)
    {
        if (OnSetTotalLoginInfo != null)
        {
            OnSetTotalLoginInfo(config, loginNum);
        }
    }

    public event System.Action<bool> OnSetUnionType;
    public void SetUnionType(bool hasUnion)
    {
        if (OnSetUnionType != null)
        {
            OnSetUnionType(hasUnion);
        }
    }

    /// <summary>
    /// The lower-case setVariantBtnCD raises OnsetVariantBtnCD. cdtime and cdtype are both int, and
    /// their order is the only thing telling them apart.
    /// </summary>
    public void setVariantBtnCD(int cdtime, int cdtype)
    {
        if (OnsetVariantBtnCD != null)
        {
            OnsetVariantBtnCD(cdtime, cdtype);
        }
    }

    public void ShowAllBattleHUD(bool show)
    {
        if (OnShowAllBattleHUD != null)
        {
            OnShowAllBattleHUD(show);
        }
    }

    /// <summary>
    /// attackerType is optional and defaults to EActorType.Unknow. The method raises
    /// OnShowBattleHUDHint, not an event named after ShowHUDHint.
    /// </summary>
    public void ShowHUDHint(Transform targetID, string msg, EHintType hintType, EActorType attackerType = EActorType.Unknow)
    {
        if (OnShowBattleHUDHint != null)
        {
            OnShowBattleHUDHint(targetID, msg, hintType, attackerType);
        }
    }

    public void ShowBattleRoleDB(Camera gameCamera, Transform target, EBattleRoleDB type)
    {
        if (OnShowBattleRoleDB != null)
        {
            OnShowBattleRoleDB(gameCamera, target, type);
        }
    }

    public event System.Action<string, bool> OnshowBloodCastleLevelstate;

    public event System.Action<bool, int, Vector3> OnshowBoxRewardTip;

    public event System.Action<bool> OnShowBuyLimitBtnInMainUI;

    public event System.Action<bool, CarnivalSetType> OnShowCarnivalBtnInMainUI;

    public event ShowChatDataDelegate OnShowChatData;

    /// <summary>
    /// Returns false when no chat screen listens, so the message can wait for one.
    /// </summary>
    public bool ShowChatData(ChatData data)
    {
        // true is returned once every handler has returned, whatever they did with the data. A
        // handler that throws leaves the caller with the exception instead of a result.
        if (OnShowChatData != null)
        {
            OnShowChatData(data);
            return true;
        }
        return false;
    }

    public event System.Action<ChatData> OnShowChatDataToTeamMatch;

    // Returns false when the team match screen doesn't listen, so the invitation can wait for it.
    public bool ShowChatDataToTeamMatch(ChatData data)
    {
        // Same contract as ShowChatData but on a separate event, so a message delivered here does
        // not also reach OnShowChatData.
        if (OnShowChatDataToTeamMatch != null)
        {
            OnShowChatDataToTeamMatch(data);
            return true;
        }
        return false;
    }

    public void ShowCollectInCrystalLand(Transform t)
    {
        if (OnShowCollectInCrystalLandDelegate != null)
        {
            OnShowCollectInCrystalLandDelegate(t);
        }
    }

    /// <summary>
    /// Uses a lower-case on prefix, onShowGoldenGuardMonsterName. Subscribe with that exact casing.
    /// </summary>
    public event System.Action<Monster> onShowGoldenGuardMonsterName;

    public event System.Action<uint, uint, uint> OnShowGoldenHandSecondViewDelegate;
    /// <summary>
    /// times, gems and gold are three uints whose order alone tells them apart.
    /// </summary>
    public void ShowGoldenHandSecondView(uint times, uint gems, uint gold)
    {
        if (OnShowGoldenHandSecondViewDelegate != null)
        {
            OnShowGoldenHandSecondViewDelegate(times, gems, gold);
        }
    }

    public void ShowLevelTimer(uint seconds, ELevelType levelType, System.Action OnFinish = null)
    {
        // OnFinish defaults to null and is forwarded even then. When no handler is attached, the
        // callback is dropped without being called.
        if (OnShowLevelTimer != null)
        {
            OnShowLevelTimer(seconds, levelType, OnFinish);
        }
    }

    public event System.Action<bool> OnshowlevelUpbtnRedTip;

    public event showMapLoadingMaskDelegate OnShowMapLoadMask;

    public void ShowPlayerToggle(bool on)
    {
        if (OnShowPlayerToggleDelegate != null)
        {
            OnShowPlayerToggleDelegate(on);
        }
    }

    public event System.Action<Question, uint> OnShowQuesWorldBoss;

    public event System.Action<bool> OnshowRankUpbtnRedTip;

    public void ShowSacredRuinsLeftTime(uint seconds)
    {
        if (OnShowSacredRuinsLeftTime != null)
        {
            OnShowSacredRuinsLeftTime(seconds);
        }
    }

    /// <summary>
    /// selfRank is an int sent with the ranking type. SetShowSelfUnion sends a rank without a type.
    /// </summary>
    public void SetShowSelfInfo(int selfRank, ForceRankManager.EType selecttype)
    {
        if (OnShowSelfInfoDelegate != null)
        {
            OnShowSelfInfoDelegate(selfRank, selecttype);
        }
    }

    public void SetShowSelfUnion(int selfUnionRank)
    {
        if (OnShowSelfUnionDelegate != null)
        {
            OnShowSelfUnionDelegate(selfUnionRank);
        }
    }

    public event System.Action<bool> OnShowSkipNewbieButton;
    public void ShowSkipNewbieButton(bool show)
    {
        if (OnShowSkipNewbieButton != null)
        {
            OnShowSkipNewbieButton(show);
        }
    }

    public event System.Action<int, bool, int, int> OnShowTeamMatchLoadMask;

    public void ShowUpdateArrow(SkillInfo skillInfo)
    {
        if (OnShowUpdateArrow != null)
        {
            OnShowUpdateArrow(skillInfo);
        }
    }

    /// <summary>
    /// seconds is a uint here, while ShowWorldBossCountDown takes an int.
    /// </summary>
    public void ShowVictoryCountDown(uint seconds)
    {
        if (OnShowVictoryCountDown != null)
        {
            OnShowVictoryCountDown(seconds);
        }
    }

    /// <summary>
    /// seconds is a signed int, so a negative value can reach the handlers unchanged.
    /// </summary>
    public void ShowWorldBossCountDown(int seconds)
    {
        if (OnShowWorldBossCountDown != null)
        {
            OnShowWorldBossCountDown(seconds);
        }
    }

    public event System.Action OnSignetAddExpRst;

    /// <summary>
    /// Raises OnSkillPointTip. point is forwarded unchecked, zero included.
    /// </summary>
    public void SetSkillPointTip(int point)
    {
        if (OnSkillPointTip != null)
        {
            OnSkillPointTip(point);
        }
    }

    public void SkillUpdateRst(bool result)
    {
        if (OnSkillUpdateRst != null)
        {
            OnSkillUpdateRst(result);
        }
    }

    public void SoundToggle(bool on)
    {
        if (OnSoundToggleDelegate != null)
        {
            OnSoundToggleDelegate(on);
        }
    }

    public event System.Action<LevelMap> OnSpeedySweepRefreshData;

    public event System.Action<bool> OnStartEscortOrPlunderRst;

    /// <summary>
    /// targetID is an int here, unlike the uint IDs of the battle HUD methods. The camera comes
    /// first and leftTime, a uint, comes last.
    /// </summary>
    public void StartHeadTimeCountDown(Camera gameCamera, int targetID, Transform target, uint leftTime)
    {
        if (OnStartHeadTimeCountDown != null)
        {
            OnStartHeadTimeCountDown(gameCamera, targetID, target, leftTime);
        }
    }

    public event System.Action<E_ONEVONE_TYPE, int> OnSwitchNextPet;

    public event System.Action<List<RoleVipLvData>> OnTencentRoleVipInfoDelegate;

    public event System.Action<EasyTouchTencentData, SDKManager_Tencent.LoginTpye> OnTencetFriendsInfoDelegate;

    public event System.Action<bool, int> OnTotalLoginButtonVsbDelegate;
    /// <summary>
    /// vsb and tipNum go out together, so a call that hides the button still carries a tipNum.
    /// </summary>
    public void SetTotalLoginButtonVsb(bool vsb, int tipNum)
    {
        if (OnTotalLoginButtonVsbDelegate != null)
        {
            OnTotalLoginButtonVsbDelegate(vsb, tipNum);
        }
    }

    public event System.Action<LoginSevenDaysGiftStruct> OnTotalLoginDeliverDataToUIDelegate;
    public void SetTotalLoginDeliverDataToUI(LoginSevenDaysGiftStruct info)
    {
        if (OnTotalLoginDeliverDataToUIDelegate != null)
        {
            OnTotalLoginDeliverDataToUIDelegate(info);
        }
    }

    public void SetTowerRewardTip(NotificationManager.EType type, bool visible)
    {
        if (OnTowerRewardTip != null)
        {
            OnTowerRewardTip(type, visible);
        }
    }

    public void UIAnimationToggle(bool on)
    {
        if (OnUIAnimationToggleDelegate != null)
        {
            OnUIAnimationToggleDelegate(on);
        }
    }

    public event System.Action OnUILoadingHideCallback;
    /// <summary>
    /// Named HandleLoadingHideCallback, but it raises OnUILoadingHideCallback. Like the other
    /// Handle methods, it is a sender.
    /// </summary>
    public void HandleLoadingHideCallback()
    {
        if (OnUILoadingHideCallback != null)
        {
            OnUILoadingHideCallback();
        }
    }

    public event System.Action<bool> OnUnionImpeachCallback;
    public void UnionImpeachCallback(bool success)
    {
        if (OnUnionImpeachCallback != null)
        {
            OnUnionImpeachCallback(success);
        }
    }

    public event System.Action<bool, uint> OnUnionManorFightCanPickAward;

    public event System.Action<uint, MainUI.E_QUICK_ENTER_TYPE> OnUnionManorFightCountDownTimer;

    public void SetUnionShopTip(bool visible)
    {
        if (OnUnionShopTip != null)
        {
            OnUnionShopTip(visible);
        }
    }

    /// <summary>
    /// pos is an int slot forwarded to OnUnloadSkill unchecked, while other skill-slot methods here
    /// use MainBattleUI.E_SkillSlotID.
    /// </summary>
    public void UnloadSkill(int pos)
    {
        if (OnUnloadSkill != null)
        {
            OnUnloadSkill(pos);
        }
    }

    public event System.Action<DragonData> OnUnLockDragonRst;
    public void UnLockDragonRst(DragonData dd)
    {
        if (OnUnLockDragonRst != null)
        {
            OnUnLockDragonRst(dd);
        }
    }

    /// <summary>
    /// skillInfo comes before result, the opposite of EquipSkillRst's flag-first order.
    /// </summary>
    public void UnlockSkillRst(SkillInfo skillInfo, bool result)
    {
        if (OnUnlockSkillRst != null)
        {
            OnUnlockSkillRst(skillInfo, result);
        }
    }

    public event System.Action OnUpdateArtifactsignetStruct;

    public event System.Action<int, UIItem[]> OnUpdateCurSignetAndElementBagInfo;

    public event System.Action OnUpdateElementCells;

    public event System.Action<List<GoldenHandResStruct>> OnUseGoldenHandDelegate;
    public void SetUseGoldenHand(List<GoldenHandResStruct> obj)
    {
        if (OnUseGoldenHandDelegate != null)
        {
            OnUseGoldenHandDelegate(obj);
        }
    }

    /// <summary>
    /// RefreshVipTip raises OnVipTipVisibleDelegate. The names share little, so search by the event
    /// name when tracing handlers.
    /// </summary>
    public void RefreshVipTip(bool visible)
    {
        if (OnVipTipVisibleDelegate != null)
        {
            OnVipTipVisibleDelegate(visible);
        }
    }

    public void VoiceToggle(bool on)
    {
        if (OnVoiceToggleDelegate != null)
        {
            OnVoiceToggleDelegate(on);
        }
    }

    public event System.Action<bool> OnWingAutoUpgrade;
    /// <summary>
    /// auto is passed through as given. This method keeps no automatic-upgrade state of its own.
    /// </summary>
    public void WingAutoUpgrade(bool auto)
    {
        if (OnWingAutoUpgrade != null)
        {
            OnWingAutoUpgrade(auto);
        }
    }

    /// <summary>
    /// Five values in the order WorldBossHUDPopDelegate declares: change and curHP as int, percent
    /// and frequency as float, and curPlayerNum as int.
    /// </summary>
    public void WorldBossHUDPop(int change, int curHP, float percent, float frequency, int curPlayerNum)
    {
        if (OnWorldBossHUDPop != null)
        {
            OnWorldBossHUDPop(change, curHP, percent, frequency, curPlayerNum);
        }
    }

    /// <summary>
    /// An Action&lt;bool&gt; event; subscribers receive the single flag and nothing else.
    /// </summary>
    public event System.Action<bool> OnWorldBossQuestionResultCallback;
}
