/*
 * Gives every part of play one shared place to announce actors and fight results. Code that
 * produces an event calls a dispatcher method, and code that cares attaches a handler to the
 * matching event. Only the single object from Instance() exists, so all producers and listeners
 * meet on the same events. Handlers run synchronously on the caller's thread, so a dispatcher
 * returns only after every handler has finished.
 */
using UnityEngine;

/// <summary>
/// Hub for what happens in play: actors created, inited, appearing, dying, levelling up, and the
/// fight replies that the level logic, the policies and the screens wait for. It works like
/// GlobalEvent: a listener adds a handler to an event and removes it again; a dispatcher hands
/// its arguments on unchanged to every handler, in the order they were added, and returns true
/// only when at least one handler was attached.
/// </summary>
public partial class GamePlayEvent
{
	/// <summary>
	/// Null until the first Instance() call; from then on it holds the one object that all events
	/// live on.
	/// </summary>
	private static GamePlayEvent ms_Instance;

	/// <summary>
	/// Private, so no other code can build a second hub and split listeners from dispatchers.
	/// </summary>
	private GamePlayEvent()
	{
	}

	/// <summary>
	/// Creates the hub lazily on first use. For example, the first call finds ms_Instance null,
	/// builds the object and stores it. The second call finds it set and returns that same object,
	/// so a handler added through one call is raised by a dispatcher reached through another.
	/// </summary>
	public static GamePlayEvent Instance()
	{
		if (ms_Instance == null)
		{
			ms_Instance = new GamePlayEvent();
		}
		return ms_Instance;
	}

	/// <summary>
	/// Each delegate fixes the arguments for one or more of the events below; a handler must match
	/// that signature exactly to be attached.
	/// </summary>
	public delegate void PlayerCreatedHandler(Actor actor, bool bLocal);
	public delegate void PlayerInitedHandler(Actor actor);
	public delegate void PetInitedHandler(Actor actor);
	public delegate void PlayerAppearHandler(RemotePlayerInfo info, PetData petData, uint uiPetInstID);
	public delegate void PlayerDisappearHandler(uint uiPlayerID, bool bServer);
	public delegate void MonsterInitedHandler(Monster m);
	public delegate void MonsterSpawnedHandler(Actor actor);
	public delegate void MonsterDeadHandler(Monster m, int iSkillIdx);
	public delegate void ActorDeadHandler(Actor actor);
	public delegate void ActorTriggerHandler(Actor actor, int iTriggerID);
	public delegate void CustomEventHandler(Actor actor, int iEventID);
	public delegate void CamAnimEventHandler(int iCamEvent);
	public delegate void DialogEndHandler(int iDialogID);
	public delegate void PlayerUsedSkillHandler(int iSkillID);
	public delegate void RegionEndRstHandler(bool bSucceed, int iRegion);
	public delegate void LocalPlayerMakeDamageHandler(Actor defender, ReactSkillConfig skill, uint uiDamage);
	public delegate void LevelUpHandler(uint uiActorID, uint uiLevel);
	public delegate void AddValueHandler(uint uiActorID, int iAddValue, uint uiCurrValue);
	public delegate void AddCrystalHandler(uint uiActorID, int iAddValue);
	public delegate void SyncMPChangeHandler(int iMPChange, uint uiTargetID);
	public delegate void ChangedEquipHandler();
	/// <summary>
	/// Seven values describe one pick: bSucceed, the source and target regions, the bag, the target
	/// slot and both items. They arrive in a single call, so handlers always get them together.
	/// </summary>
	public delegate void PickItemHandler(bool bSucceed, int iRgnSrc, int iRgnTgt, BagType bagType, byte bySlotTgt, ItemInMsg_CSharp itemSrc, ItemInMsg_CSharp itemTgt);
	public delegate void DropPickableItemsHandler(uint uiMonsterID, MobilePickableItem[] items, Vector3 pos);
	public delegate void TimeOutPickableItemsHandler(ulong[] itemIDs);
	public delegate void CopyProcDropMoneyExpHandler(uint uiMoney, uint uiExp, uint uiMonsterNum);
	public delegate void CopyMonstersHandler(MonsterInfoCliExt[] arrMonsters, bool bEnd);
	public delegate void CopyFightTimeOutHandler();
	public delegate void CopyFightBossDieTimeOutHandler(Actor killer, Actor beKilled);
	public delegate void UseBloodConditionResHandler(uint uiPrice);
	public delegate void UseBloodBottleResHandler(bool bSuccess, uint uiOrigHP);
	public delegate void SyncActorDieHandler(uint uiKillerCfgID, uint uiKillerInstID, uint uiDefenderCfgID, uint uiDefenderInstID);
	public delegate void SyncMonsterHPHandler(uint uiMonsterID, int iHPChange, uint uiHPLeft);
	public delegate void SyncPlayerMoveHandler(uint uiPlayerID, Vector3 pos, float fYaw, float fSpeed);
	/// <summary>
	/// The longest signature: configuration and instance ids, position, rotation, team, region,
	/// mark, animation flag, and current and maximum HP all arrive in one call.
	/// </summary>
	public delegate void SyncSpawnMonsterHandler(int iCfgID, uint uiInstID, Vector3 pos, Quaternion rot, int iTeam, int iRegion, int iMark, bool bSpawnAnim, int iCurrHP, int iMaxHP);
	public delegate void SyncVariantHandler(uint playerInsID, uint lastTime, TransTgtInfo tgtInfo);
	public delegate void RemotePlayerPetListHandler(PetData[] petList);
	public delegate void LevelStateChangeHandler(int iState);
	public delegate void EscortChangeCarHandler();
	public delegate void TowerCompleteFloorHandler(GCCompleteFloorRes res);
	public delegate void TowerBuffResHandler(int iResult, uint uiBuffID);
	public delegate void ClearingDrawACardRstHandler(GCMobileRandPickEvent msg);
	public delegate void GeneralRewardNtfHandler(GCMobileGeneralRewardNtf msg);
	public delegate void BuffListInWorldBossHandler(int iBuffID1, int iBuffID2);
	public delegate void WorldBossBuyBuffRstHandler(EWorldBossBuyBuffResponseCode eRet, int iBuffIdx, int iBuffID);
	public delegate void WorldBossIssueSkillHandler(uint uiActorID, uint uiSkillSlot);
	public delegate void AskWorldBossQuestionHandler(int iQuestionIdx);
	public delegate void SyncUnionBossFightingEndHandler(bool bSucceed);
	public delegate void CrystalGatherPlayerInfoHandler(GCCrystalGatherPlayerInfo msg);
	public delegate void CrystalGatherCrystalInfoHandler(GCCrystalGatherCrystalInfo msg);
	public delegate void CrystalGatherOpRstHandler(GCCrystalGatherOpRst msg);
	public delegate void CrossBattlePlayerInfoNotiHandler(CrossBattlePlayerInfo info);
	public delegate void CrossBattleHalidomNotiHandler(CrossBattleHalidomInfo info);
	public delegate void SacredRuinsPlaceItemInfoNotiHandler(CrossBattlePlaceItemInfo[] placeItemInfos);

	/// <summary>
	/// As C# events, these can be raised only from inside GamePlayEvent; outside code can only add
	/// or remove handlers, which is why each event has a dispatcher method. Adding the same handler
	/// twice makes it run twice per dispatch, and it must then be removed twice.
	/// </summary>
	public event PlayerCreatedHandler OnPlayerCreated;
	/// <summary>
	/// Shares PlayerCreatedHandler with OnPlayerCreated but is a separate event, so a handler on
	/// one is not called for the other.
	/// </summary>
	public event PlayerCreatedHandler OnPlayerVariantCreated;
	public event PlayerInitedHandler OnPlayerInited;
	public event PetInitedHandler OnPetInited;
	public event PlayerAppearHandler OnPlayerAppear;
	public event PlayerDisappearHandler OnPlayerDisappear;
	public event MonsterInitedHandler OnMonsterInited;
	public event MonsterSpawnedHandler OnMonsterSpawned;
	public event MonsterDeadHandler OnMonsterDead;
	public event ActorDeadHandler OnActorDead;
	public event ActorTriggerHandler OnActorEnterTrigger;
	public event ActorTriggerHandler OnActorLeaveTrigger;
	public event CustomEventHandler OnCustomEvent;
	public event CamAnimEventHandler OnCamAnimEvent;
	public event DialogEndHandler OnDialogEnd;
	public event PlayerUsedSkillHandler OnPlayerUsedSkill;
	public event RegionEndRstHandler OnRegionEndRst;
	public event LocalPlayerMakeDamageHandler OnLocalPlayerMakeDamage;
	public event LevelUpHandler OnLevelUp;
	/// <summary>
	/// OnAddExp, OnAddMoney and OnAddKnowledge share AddValueHandler. One method can be attached to
	/// all three, but it gets no sign of which event called it.
	/// </summary>
	public event AddValueHandler OnAddExp;
	public event AddValueHandler OnAddMoney;
	public event AddValueHandler OnAddKnowledge;
	/// <summary>
	/// The two crystal events and OnRefreshReviveCoin share AddCrystalHandler, which carries only
	/// the actor and the change, with no current total.
	/// </summary>
	public event AddCrystalHandler OnAddRedCrystal;
	public event AddCrystalHandler OnAddBlueCrystal;
	public event AddCrystalHandler OnRefreshReviveCoin;
	public event SyncMPChangeHandler OnSyncMPChange;
	public event ChangedEquipHandler OnChangedEquip;
	public event PickItemHandler OnPickItem;
	public event DropPickableItemsHandler OnDropPickableItems;
	public event TimeOutPickableItemsHandler OnTimeOutPickableItems;
	public event CopyProcDropMoneyExpHandler OnCopyProcDropMoneyExp;
	public event CopyMonstersHandler OnCopyMonsters;
	public event CopyFightTimeOutHandler OnCopyFightTimeOut;
	public event CopyFightBossDieTimeOutHandler OnCopyFightBossDieTimeOut;
	public event UseBloodConditionResHandler OnUseBloodConditionRes;
	public event UseBloodBottleResHandler OnUseBloodBottleRes;
	public event SyncActorDieHandler OnSyncActorDie;
	public event SyncMonsterHPHandler OnSyncMonsterHP;
	public event SyncPlayerMoveHandler OnSyncPlayerMove;
	public event SyncSpawnMonsterHandler OnSyncSpawnMonster;
	public event SyncVariantHandler OnSyncVariant;
	public event RemotePlayerPetListHandler OnRemotePlayerPetList;
	public event LevelStateChangeHandler OnLevelStateChange;
	public event EscortChangeCarHandler OnEscortChangeCar;
	public event TowerCompleteFloorHandler OnTowerCompleteFloor;
	public event TowerBuffResHandler OnTowerBuffRes;
	public event ClearingDrawACardRstHandler OnClearingDrawACardRst;
	public event GeneralRewardNtfHandler OnGeneralRewardNtf;
	public event BuffListInWorldBossHandler OnBuffListInWorldBoss;
	public event WorldBossBuyBuffRstHandler OnWorldBossBuyBuffRst;
	public event WorldBossIssueSkillHandler OnWorldBossIssueSkill;
	public event AskWorldBossQuestionHandler OnAskWorldBossQuestion;
	public event SyncUnionBossFightingEndHandler OnSyncUnionBossFightingEnd;
	public event CrystalGatherPlayerInfoHandler OnCrystalGatherPlayerInfo;
	public event CrystalGatherCrystalInfoHandler OnCrystalGatherCrystalInfo;
	public event CrystalGatherOpRstHandler OnCrystalGatherOpRst;
	public event CrossBattlePlayerInfoNotiHandler OnCrossBattlePlayerInfoNoti;
	public event CrossBattleHalidomNotiHandler OnCrossBattleHalidomNoti;
	public event SacredRuinsPlaceItemInfoNotiHandler OnSacredRuinsPlaceItemInfoNoti;

	/// <summary>
	/// Handlers added or removed while this call's handlers run take effect only from the next
	/// dispatch. The delegate being called keeps the list of targets it had when it was read.
	/// </summary>
	public bool PlayerCreated(Actor actor, bool bLocal)
	{
		if (OnPlayerCreated != null)
		{
			// If a handler throws, the exception leaves this method, the handlers after it are not
			// called and no value is returned.
			OnPlayerCreated(actor, bLocal);
			return true;
		}
		return false;
	}

	public bool PlayerVariantCreated(Actor actor, bool bLocal)
	{
		if (OnPlayerVariantCreated != null)
		{
			OnPlayerVariantCreated(actor, bLocal);
			return true;
		}
		return false;
	}

	public bool PlayerInited(Actor actor)
	{
		if (OnPlayerInited != null)
		{
			OnPlayerInited(actor);
			return true;
		}
		return false;
	}

	/// <summary>
	/// bServer defaults to false, so a caller that passes only the id sends handlers false. The
	/// dispatcher does not act on it itself.
	/// </summary>
	public bool PlayerDisappear(uint uiPlayerID, bool bServer = false)
	{
		if (OnPlayerDisappear != null)
		{
			OnPlayerDisappear(uiPlayerID, bServer);
			return true;
		}
		return false;
	}

	public bool PetInited(Actor actor)
	{
		if (OnPetInited != null)
		{
			OnPetInited(actor);
			return true;
		}
		return false;
	}

	public bool MonsterInited(Monster m)
	{
		if (OnMonsterInited != null)
		{
			OnMonsterInited(m);
			return true;
		}
		return false;
	}

	public bool MonsterSpawned(Actor actor)
	{
		if (OnMonsterSpawned != null)
		{
			OnMonsterSpawned(actor);
			return true;
		}
		return false;
	}

	/// <summary>
	/// iSkillIdx defaults to -1, so a death reported without a skill index reaches handlers with
	/// -1. Handlers, not this method, decide what that value means.
	/// </summary>
	public bool MonsterDead(Monster m, int iSkillIdx = -1)
	{
		if (OnMonsterDead != null)
		{
			OnMonsterDead(m, iSkillIdx);
			return true;
		}
		return false;
	}

	public bool ActorDead(Actor actor)
	{
		if (OnActorDead != null)
		{
			OnActorDead(actor);
			return true;
		}
		return false;
	}

	public bool ActorEnterTrigger(Actor actor, int iTriggerID)
	{
		if (OnActorEnterTrigger != null)
		{
			OnActorEnterTrigger(actor, iTriggerID);
			return true;
		}
		return false;
	}

	public bool ActorLeaveTrigger(Actor actor, int iTriggerID)
	{
		if (OnActorLeaveTrigger != null)
		{
			OnActorLeaveTrigger(actor, iTriggerID);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnCustomEvent. Tracing a custom event means finding the callers of CustomEvnet and
	/// the handlers of OnCustomEvent.
	/// </summary>
	public bool CustomEvnet(Actor actor, int iEventID)
	{
		if (OnCustomEvent != null)
		{
			OnCustomEvent(actor, iEventID);
			return true;
		}
		return false;
	}

	public bool LocalPlayerMakeDamage(Actor defender, ReactSkillConfig skill, uint uiDamage)
	{
		if (OnLocalPlayerMakeDamage != null)
		{
			OnLocalPlayerMakeDamage(defender, skill, uiDamage);
			return true;
		}
		return false;
	}

	public bool LevelUp(uint uiActorID, uint uiLevel)
	{
		if (OnLevelUp != null)
		{
			OnLevelUp(uiActorID, uiLevel);
			return true;
		}
		return false;
	}

	/// <summary>
	/// For example, AddExp(7, 50, 1200) calls each handler with 7, 50 and 1200 as given; the
	/// dispatcher updates no total itself. iAddValue is signed, so a loss arrives as a negative
	/// number beside the unsigned current value.
	/// </summary>
	public bool AddExp(uint uiActorID, int iAddValue, uint uiCurrValue)
	{
		if (OnAddExp != null)
		{
			OnAddExp(uiActorID, iAddValue, uiCurrValue);
			return true;
		}
		return false;
	}

	public bool AddMoney(uint uiActorID, int iAddValue, uint uiCurrValue)
	{
		if (OnAddMoney != null)
		{
			OnAddMoney(uiActorID, iAddValue, uiCurrValue);
			return true;
		}
		return false;
	}

	public bool AddKnowledge(uint uiActorID, int iAddValue, uint uiCurrValue)
	{
		if (OnAddKnowledge != null)
		{
			OnAddKnowledge(uiActorID, iAddValue, uiCurrValue);
			return true;
		}
		return false;
	}

	public bool AddRedCrystal(uint uiActorID, int iAddValue)
	{
		if (OnAddRedCrystal != null)
		{
			OnAddRedCrystal(uiActorID, iAddValue);
			return true;
		}
		return false;
	}

	public bool AddBlueCrystal(uint uiActorID, int iAddValue)
	{
		if (OnAddBlueCrystal != null)
		{
			OnAddBlueCrystal(uiActorID, iAddValue);
			return true;
		}
		return false;
	}

	public bool RefreshReviveCoin(uint uiActorID, int iAddValue)
	{
		if (OnRefreshReviveCoin != null)
		{
			OnRefreshReviveCoin(uiActorID, iAddValue);
			return true;
		}
		return false;
	}

	public bool SyncMPChange(int iMPChange, uint uiTargetID)
	{
		if (OnSyncMPChange != null)
		{
			OnSyncMPChange(iMPChange, uiTargetID);
			return true;
		}
		return false;
	}

	public bool ChangedEquip()
	{
		if (OnChangedEquip != null)
		{
			OnChangedEquip();
			return true;
		}
		return false;
	}

	/// <summary>
	/// A failed pick is sent too, with bSucceed false, so handlers must check it before using the
	/// items.
	/// </summary>
	public bool PickItem(bool bSucceed, int iRgnSrc, int iRgnTgt, BagType bagType, byte bySlotTgt, ItemInMsg_CSharp itemSrc, ItemInMsg_CSharp itemTgt)
	{
		if (OnPickItem != null)
		{
			OnPickItem(bSucceed, iRgnSrc, iRgnTgt, bagType, bySlotTgt, itemSrc, itemTgt);
			return true;
		}
		return false;
	}

	/// <summary>
	/// items and pos go to handlers as given; an empty or null items array is not filtered out
	/// here.
	/// </summary>
	public bool DropPickableItems(uint uiMonsterID, MobilePickableItem[] items, Vector3 pos)
	{
		if (OnDropPickableItems != null)
		{
			OnDropPickableItems(uiMonsterID, items, pos);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Carries only the ids of the items that timed out, so handlers must match them to the drops
	/// they track.
	/// </summary>
	public bool TimeOutPickableItems(ulong[] itemIDs)
	{
		if (OnTimeOutPickableItems != null)
		{
			OnTimeOutPickableItems(itemIDs);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The ten spawn values are forwarded in one call; an iCurrHP above iMaxHP or below zero is not
	/// rejected here.
	/// </summary>
	public bool SyncSpawnMonster(int iCfgID, uint uiInstID, Vector3 pos, Quaternion rot, int iTeam, int iRegion, int iMark, bool bSpawnAnim, int iCurrHP, int iMaxHP)
	{
		if (OnSyncSpawnMonster != null)
		{
			OnSyncSpawnMonster(iCfgID, uiInstID, pos, rot, iTeam, iRegion, iMark, bSpawnAnim, iCurrHP, iMaxHP);
			return true;
		}
		return false;
	}

	public bool SyncVariant(uint playerInsID, uint lastTime, TransTgtInfo tgtInfo)
	{
		if (OnSyncVariant != null)
		{
			OnSyncVariant(playerInsID, lastTime, tgtInfo);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnLevelStateChange: producers call changeLeveLstate, and listeners attach to
	/// OnLevelStateChange.
	/// </summary>
	public bool changeLeveLstate(int iState)
	{
		if (OnLevelStateChange != null)
		{
			OnLevelStateChange(iState);
			return true;
		}
		return false;
	}

	public bool EscortChangeCar()
	{
		if (OnEscortChangeCar != null)
		{
			OnEscortChangeCar();
			return true;
		}
		return false;
	}

	public bool TowerCompleteFloor(GCCompleteFloorRes res)
	{
		if (OnTowerCompleteFloor != null)
		{
			OnTowerCompleteFloor(res);
			return true;
		}
		return false;
	}

	/// <summary>
	/// iResult is forwarded unread, so handlers see every result and decide between success and
	/// failure themselves.
	/// </summary>
	public bool TowerBuffRes(int iResult, uint uiBuffID)
	{
		if (OnTowerBuffRes != null)
		{
			OnTowerBuffRes(iResult, uiBuffID);
			return true;
		}
		return false;
	}

	public bool ClearingDrawACardRst(GCMobileRandPickEvent msg)
	{
		if (OnClearingDrawACardRst != null)
		{
			OnClearingDrawACardRst(msg);
			return true;
		}
		return false;
	}

	/// <summary>
	/// uiSkillSlot is passed on as is; nothing here checks it against the actor's skills.
	/// </summary>
	public bool WorldBossIssueSkill(uint uiActorID, uint uiSkillSlot)
	{
		if (OnWorldBossIssueSkill != null)
		{
			OnWorldBossIssueSkill(uiActorID, uiSkillSlot);
			return true;
		}
		return false;
	}

	public bool AskWorldBossQuestion(int iQuestionIdx)
	{
		if (OnAskWorldBossQuestion != null)
		{
			OnAskWorldBossQuestion(iQuestionIdx);
			return true;
		}
		return false;
	}

	public bool CrystalGatherPlayerInfo(GCCrystalGatherPlayerInfo msg)
	{
		if (OnCrystalGatherPlayerInfo != null)
		{
			OnCrystalGatherPlayerInfo(msg);
			return true;
		}
		return false;
	}

	public bool CrystalGatherCrystalInfo(GCCrystalGatherCrystalInfo msg)
	{
		if (OnCrystalGatherCrystalInfo != null)
		{
			OnCrystalGatherCrystalInfo(msg);
			return true;
		}
		return false;
	}

	public bool CrystalGatherOpRst(GCCrystalGatherOpRst msg)
	{
		if (OnCrystalGatherOpRst != null)
		{
			OnCrystalGatherOpRst(msg);
			return true;
		}
		return false;
	}

	public bool CrossBattlePlayerInfoNoti(CrossBattlePlayerInfo info)
	{
		if (OnCrossBattlePlayerInfoNoti != null)
		{
			OnCrossBattlePlayerInfoNoti(info);
			return true;
		}
		return false;
	}

	/// <summary>
	/// info goes to handlers as received; the dispatcher does not read it.
	/// </summary>
	public bool CrossBattleHalidomNoti(CrossBattleHalidomInfo info)
	{
		if (OnCrossBattleHalidomNoti != null)
		{
			OnCrossBattleHalidomNoti(info);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnSacredRuinsPlaceItemInfoNoti, not an event named after this method, so a listener
	/// for this data must attach there.
	/// </summary>
	public bool CrossBattlePlaceItemInfoNoti(CrossBattlePlaceItemInfo[] placeItemInfos)
	{
		if (OnSacredRuinsPlaceItemInfoNoti != null)
		{
			OnSacredRuinsPlaceItemInfoNoti(placeItemInfos);
			return true;
		}
		return false;
	}
}
