/*
 * Provides one process-wide hub that passes incoming results and notifications from the code that
 * receives them to whatever screens or systems have subscribed. Each topic uses the same pattern:
 * a delegate type, a public event (or in a few places a plain delegate field), and a raise method
 * that checks for subscribers and, if any exist, invokes them on the caller's thread with the
 * arguments unchanged. Nothing is stored or queued, so a raise made while nobody is subscribed is
 * lost; many raise methods report this by returning false. The single object comes from
 * Instance(), and a subscriber must attach to it before the raise it wants to hear happens.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every subscriber list is an instance field of one shared object. A handler attached with +=
/// stays attached until it is removed with -=, and it keeps its target object reachable for that
/// whole time. Nothing in the class clears these lists.
/// </summary>
public class GlobalEvent
{
	/// <summary>
	/// Null until Instance() first runs. Nothing in the class assigns it again, so every later call
	/// returns that first object.
	/// </summary>
	private static GlobalEvent ms_Instance;

	/// <summary>
	/// Private so that no outside code can build a second hub. A second object would carry its own
	/// empty event lists, and raises on one would never reach handlers attached to the other.
	/// </summary>
	private GlobalEvent()
	{
	}
	/// <summary>
	/// Lazy accessor: the first call constructs the hub and stores it, and every later call returns
	/// the stored reference. Subscribers and raisers need no shared setup beyond calling this. A
	/// handler only receives raises made after it has attached.
	/// </summary>
	public static GlobalEvent Instance()
	{
		if (ms_Instance == null)
		{
			ms_Instance = new GlobalEvent();
		}
		return ms_Instance;
    }


	#region Login注册登陆
	/// <summary>
	/// Delegate types for the login and role-selection flow. Each one fixes the argument list and
	/// order that the matching raise method forwards, so changing a signature here means changing
	/// the raise method and every subscriber with it.
	/// </summary>
	public delegate void RequestLoginHandler(string strUserName, string strPassWord);
	public delegate void RandomStrCheckHandler(uint uiPlayerID, byte[] randStr1, byte[] randStr2);
	public delegate void OnlineRstHandler(int onlineRst, int timeZone);
	public delegate void RoleListHandler(int roleNum, BasicRoleInfo_CSharp[] roleList);
	public delegate void RoleDetailInfoHandler(ulong roleID, DetailRoleInfo_CSharp detailRoleInfo);
	public delegate void LoginSucceededHandler(uint uiPlayerID);
	public delegate void LoginQueueHandler();
	public delegate void OnLoginAcquireActiveCodeHandler(uint reserved_data);
	public delegate void OnLoginVerifyActiveCodeHandler(int response_code);
	public delegate void RegisterAccountHandler(GCRegisterAccountRst data);
	public delegate void AlterAccountRstdelegate(bool alterpasswd, string newname, string newpasswd);
	public delegate void CreateRoleRstHandler(int createJob, string createRoleName, ulong roleID, int createRst);
	public delegate void DelRoleRstHandler(int delRst, ulong roleIndex);
	public delegate void RoleSelectRstHandler(bool selectRst, ulong roleID);
	public delegate void RoleSelectEquipsHandler(ulong roleUID, ItemInMsg_CSharp[] playerEquips, ushort wingType);

	/// <summary>
	/// These are events rather than plain fields. Outside code can only attach and detach with +=
	/// and -=, while the null test and the invocation stay inside this class, which is why each
	/// event has a raise method.
	/// </summary>
	public event RequestLoginHandler OnRequestLogin;
	public event RandomStrCheckHandler OnRandomStrCheck;
	public event OnlineRstHandler OnOnlineRst;
	public event RoleListHandler OnRoleList;
	public event RoleDetailInfoHandler OnRoleDetailInfoRcved;
	public event LoginSucceededHandler OnLoginSucceeded;
	public event LoginQueueHandler OnLoginQueue;
	public event OnLoginAcquireActiveCodeHandler OnLoginAcquireActiveCode;
	public event OnLoginVerifyActiveCodeHandler OnLoginVerifyActiveCode;
    public event RegisterAccountHandler OnRegisterAccountRst;
	public event AlterAccountRstdelegate OnAlterAccountRst;
	/// <summary>
	/// Void form of the raise pattern. Handlers run in the order they were attached. When none is
	/// attached, the data is dropped with no signal to the caller.
	/// </summary>
	public void RegisterAccountRst(GCRegisterAccountRst data)
	{
		// An event with no handlers holds null, and invoking it without this test would throw
		// NullReferenceException. Every raise method in the class guards its invocation the same
		// way.
		if (OnRegisterAccountRst != null)
		{
			OnRegisterAccountRst(data);
		}
	}
	/// <summary>
	/// Forwards the flag and both strings exactly as received. This method neither checks nor keeps
	/// them, so anything a handler needs from them must be taken during the call.
	/// </summary>
	public void AlterAccountRst(bool alterpasswd, string newname, string newpasswd)
	{
		if(OnAlterAccountRst != null)
		{
			OnAlterAccountRst(alterpasswd, newname, newpasswd);
		}
	}
	/// <summary>
	/// Bool form of the raise pattern: returns true once all attached handlers have returned, and
	/// false when none is attached. True only means that someone listened, not that the login
	/// worked. With two handlers attached, both run in attach order and the result is still just
	/// true.
	/// </summary>
	public bool RequestLogin(string strUserName, string strPassWord)
	{
		if (OnRequestLogin != null)
		{
			// If a handler throws, the exception leaves this method before the return. Later
			// handlers in the invocation list are skipped, and the caller gets the exception
			// instead of true. The same holds for every raise method in the class.
			OnRequestLogin(strUserName, strPassWord);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Raises OnGameInfoUpdateHandler, whose event is declared further down in the network fight
	/// region. C# does not depend on member order, so either part can be moved without changing
	/// behaviour.
	/// </summary>
	public void GameInfoUpdate()
	{
		if(OnGameInfoUpdateHandler != null)
		{
			OnGameInfoUpdateHandler();
		}
	}
	/// <summary>
	/// Passes the online result code and the time zone through untouched. Any interpretation of the
	/// integer codes happens in the handlers, not here.
	/// </summary>
	public bool OnlineRst(int onlineRst, int timeZone)
	{
		if (OnOnlineRst != null)
		{
			OnOnlineRst(onlineRst, timeZone);
			return true;
		}
		return false;
	}
	/// <summary>
	/// roleNum and roleList travel separately, and nothing here compares roleNum with
	/// roleList.Length. A null array is forwarded as null. Because arrays are references, every
	/// handler sees the same array object, including element changes made by an earlier handler.
	/// </summary>
	public bool RoleListRst(int roleNum, BasicRoleInfo_CSharp[] roleList)
	{
		if (OnRoleList != null)
		{
			OnRoleList(roleNum, roleList);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns false when nothing listens, which lets the caller detect that the success notice
	/// reached no handler. The player ID is not stored or retried.
	/// </summary>
	public bool LoginSucceeded(uint uiPlayerID)
	{
		if (OnLoginSucceeded != null)
		{
			OnLoginSucceeded(uiPlayerID);
			return true;
		}
		return false;
	}
	/// <summary>
	/// A parameterless signal raised as void. If no handler is attached, the call simply does
	/// nothing, and the caller cannot tell whether anything reacted.
	/// </summary>
	public void LoginQueue()
	{
		if (OnLoginQueue != null)
		{
			OnLoginQueue();
		}
	}
	/// <summary>
	/// Forwards reserved_data untouched. The result is true only when at least one handler ran; it
	/// says nothing about the value passed.
	/// </summary>
	public bool LoginAcquireActiveCode(uint reserved_data)
	{
		if (OnLoginAcquireActiveCode != null)
		{
			OnLoginAcquireActiveCode(reserved_data);
			return true;
		}
		return false;
	}
	/// <summary>
	/// response_code goes to the handlers unchanged. The boolean returned reflects whether a
	/// subscriber exists, not what the code means.
	/// </summary>
	public bool LoginVerifyActiveCode(int response_code)
	{
		if (OnLoginVerifyActiveCode != null)
		{
			OnLoginVerifyActiveCode(response_code);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnCreateRoleRst, whose event is declared right after this method. The four values are
	/// forwarded by position; createJob and createRst are both int, so the compiler would accept
	/// them swapped, and their order must stay as the delegate declares it.
	/// </summary>
	public bool CreateRoleRst(int createJob, string createRoleName, ulong roleID, int createRst)
	{
		if (OnCreateRoleRst != null)
		{
			OnCreateRoleRst(createJob, createRoleName, roleID, createRst);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Event behind CreateRoleRst. It is declared after its raise method, which C# permits.
	/// </summary>
	public event CreateRoleRstHandler OnCreateRoleRst;


	/// <summary>
	/// delRst comes first and roleIndex second, matching DelRoleRstHandler. True means a handler
	/// received the delete result, whatever delRst says.
	/// </summary>
	public bool DelRoleRst(int delRst, ulong roleIndex)
	{
		if (OnDelRoleRst != null)
		{
			OnDelRoleRst(delRst, roleIndex);
			return true;
		}
		return false;
	}

	public event DelRoleRstHandler OnDelRoleRst;

	/// <summary>
	/// Carries the selection outcome as a bool together with the role ID. With no handler attached
	/// the method returns false and the outcome is lost.
	/// </summary>
	public bool RoleSelectRst(bool selectRst, ulong roleID)
	{
		if (OnRoleSelectRst != null)
		{
			OnRoleSelectRst(selectRst, roleID);
			return true;
		}
		return false;
	}

	public event RoleSelectRstHandler OnRoleSelectRst;

	/// <summary>
	/// playerEquips is an array shared by reference among all handlers, and wingType is a ushort.
	/// Unlike most login raises this one is void, so its caller gets no sign of whether the data
	/// was delivered.
	/// </summary>
	public void RoleSelectEquips(ulong roleUID, ItemInMsg_CSharp[] playerEquips, ushort wingType)
	{
		if (OnRoleSelectEquips != null)
		{
			OnRoleSelectEquips(roleUID, playerEquips, wingType);
		}
	}

	public event RoleSelectEquipsHandler OnRoleSelectEquips;


	/// <summary>
	/// Uses OnEnterMap, which is declared in the network fight region. The map ID and player
	/// position are forwarded as given, with no check of either.
	/// </summary>
	public bool EnterMap(uint mapID, PosInMsg_CSharp playerPos)
	{
		if (OnEnterMap != null)
		{
			OnEnterMap(mapID, playerPos);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when the detailed role info reached at least one handler. A false result tells
	/// the caller that no subscriber was attached at that moment.
	/// </summary>
	public bool RoleDetailInfoRcved(ulong roleID, DetailRoleInfo_CSharp detailRoleInfo)
	{
		if (OnRoleDetailInfoRcved != null)
		{
			OnRoleDetailInfoRcved(roleID, detailRoleInfo);
			return true;
		}
		return false;
	}
	#endregion

	#region network fight

	public delegate void RequestSelectedRoleHandler(int roleIndex);
	/// <summary>
	/// Event declared with its delegate type rather than in the login event block; where a member
	/// is declared has no effect on how it is subscribed.
	/// </summary>
	public event RequestSelectedRoleHandler OnRequestSelectedRole;

	public delegate void SelectedRoleSucceedHandler();
	public event SelectedRoleSucceedHandler OnSelectedRoleSucceed;

	/// <summary>
	/// Raised from EnterMap in the login region. The handler receives the map ID and the position
	/// object unchanged.
	/// </summary>
	public delegate void EnterMapHandler(uint mapID, PosInMsg_CSharp playerPos);
	public event EnterMapHandler OnEnterMap;

	/// <summary>
	/// Vector3 is a Unity struct, so each handler gets its own copy of pos and cannot change the
	/// caller's value or the value other handlers see. fYaw is likewise passed by value.
	/// </summary>
	public bool PlayerEnter(uint uiPlayerID, int iCfgID, Vector3 pos, float fYaw)
	{
		if (OnPlayerEnter != null)
		{
			OnPlayerEnter(uiPlayerID, iCfgID, pos, fYaw);
			return true;
		}
		return false;
	}

	public delegate void PlayerEnterHandler(uint uiPlayerID, int iCfgID, Vector3 pos, float fYaw);
	public event PlayerEnterHandler OnPlayerEnter;

	/// <summary>
	/// Signals that the player with this ID left. It returns false when no handler is attached, so
	/// the caller knows the notice went nowhere.
	/// </summary>
	public bool PlayerLeave(uint uiPlayerID)
	{
		if (OnPlayerLeave != null)
		{
			OnPlayerLeave(uiPlayerID);
			return true;
		}
		return false;
	}

	public delegate void PlayerLeaveHandler(uint uiPlayerID);
	public event PlayerLeaveHandler OnPlayerLeave;

	/// <summary>
	/// Forwards the new fight number as an int. Because the method is void, an update that nobody
	/// hears is silently discarded.
	/// </summary>
	public void UpdatePlayerFightNum(int curFightNum)
	{
		if (OnUpdatePlayerFightNum != null)
		{
			OnUpdatePlayerFightNum(curFightNum);
		}
	}

	public delegate void UpdatePlayerFightNumHandler(int curFightNum);
	public event UpdatePlayerFightNumHandler OnUpdatePlayerFightNum;

	/// <summary>
	/// Passes two ulong times side by side. They are separate arguments of the same type, so their
	/// order must match the delegate's, because the compiler would not catch a swap.
	/// </summary>
	public void GetActionPointUpdateTime(ulong nextAddOnePointTime, ulong nextAddSixtyPointTime)
	{
		if (OnGetActionPointUpdateTime != null)
		{
			OnGetActionPointUpdateTime(nextAddOnePointTime, nextAddSixtyPointTime);
		}
	}

	public delegate void GetActionPointUpdateTimeHandler(ulong nextAddOnePointTime, ulong nextAddSixtyPointTime);
	public event GetActionPointUpdateTimeHandler OnGetActionPointUpdateTime;

	/// <summary>
	/// Hands a level ID to the subscribers. False means no handler was attached, so nothing acted
	/// on the ID.
	/// </summary>
	public bool SwitchLevel(int iLevelID)
	{
		if (OnSwitchLevel != null)
		{
			OnSwitchLevel(iLevelID);
			return true;
		}
		return false;
	}

	public delegate void SwitchLevelHandler(int iLevelID);
	public event SwitchLevelHandler OnSwitchLevel;

	/// <summary>
	/// Parameterless counterpart of SwitchLevel. It returns true only if some handler ran.
	/// </summary>
	public bool EnterLevel()
	{
		if (OnEnterLevel != null)
		{
			OnEnterLevel();
			return true;
		}
		return false;
	}

	public delegate void EnterLevelHandler();
	public event EnterLevelHandler OnEnterLevel;

	/// <summary>
	/// The star count travels as a byte, so only values 0 through 255 can be represented. The
	/// elapsed time is a uint passed unchanged.
	/// </summary>
	public bool TimeAndStarNotify(uint uiPastTime, byte uiStarCount)
	{
		if (OnTimeAndStarNotify != null)
		{
			OnTimeAndStarNotify(uiPastTime, uiStarCount);
			return true;
		}
		return false;
	}

	public delegate void TimeAndStarNotifyHandler(uint uiPastTime, byte uiStarCount);
	public event TimeAndStarNotifyHandler OnTimeAndStarNotify;

	/// <summary>
	/// Void acknowledgement with no arguments. When no handler is attached it has no effect at all.
	/// </summary>
	public void PlayerSceneLoadedAck()
	{
		if (OnPlayerSceneLoadedAck != null)
		{
			OnPlayerSceneLoadedAck();
		}
	}

	public delegate void PlayerSceneLoadedAckHandler();
	public event PlayerSceneLoadedAckHandler OnPlayerSceneLoadedAck;

	/// <summary>
	/// Sends both the signed change and the resulting value, for example -5 and 20. Handlers get
	/// both numbers, and this method does not check them against each other or against any earlier
	/// value.
	/// </summary>
	public void ChangeActionPoint(uint uiActorID, int iAddValue, uint uiCurrValue)
	{
		if (OnChangeActionPoint != null)
		{
			OnChangeActionPoint(uiActorID, iAddValue, uiCurrValue);
		}
	}

	/// <summary>
	/// The third parameter is named uiCurrentValue here but uiCurrValue in the raise method.
	/// Arguments bind by position, so the names do not need to match.
	/// </summary>
	public delegate void ChangeActionPointHandler(uint uiActorID, int iAddValue, uint uiCurrentValue);
	public event ChangeActionPointHandler OnChangeActionPoint;

	/// <summary>
	/// Same shape as ChangeActionPoint but a separate event, so a handler attached to one never
	/// receives the other.
	/// </summary>
	public void ChangeHonorPoint(uint uiActorID, int iAddValue, uint uiCurrValue)
	{
		if (OnChangeHonorPoint != null)
		{
			OnChangeHonorPoint(uiActorID, iAddValue, uiCurrValue);
		}
	}

	public delegate void ChangeHonorPointHandler(uint uiActorID, int iAddValue, uint uiCurrentValue);
	public event ChangeHonorPointHandler OnChangeHonorPoint;

	/// <summary>
	/// bCoin is forwarded as given together with the actor ID. The bool result only reports whether
	/// a handler existed.
	/// </summary>
	public bool RebirthResult(uint uiActorID, bool bCoin)
	{
		if (OnRebirthResult != null)
		{
			OnRebirthResult(uiActorID, bCoin);
			return true;
		}
		return false;
	}

	public delegate void RebirthResultHandler(uint uiActorID, bool bCoin);
	public event RebirthResultHandler OnRebirthResult;

	/// <summary>
	/// Raised by GameInfoUpdate in the login region. The event name ends in Handler even though it
	/// is an event, not a delegate type.
	/// </summary>
	public delegate void GameInfoUpdateHandler();
	public event GameInfoUpdateHandler OnGameInfoUpdateHandler;

	/// <summary>
	/// Delegate types for bag, level and copy messages. Several of them take int result codes whose
	/// meaning lives with the handlers.
	/// </summary>
	public delegate void ReceiveBagMarkHandler(int bagType, uint listLen, uint mark, uint unlockEndGrid_Normal);
	public delegate void ReceiveBagItemListHandler(int bagType, ItemInMsg_CSharp[] itemList, uint startPosition, uint endPosition, uint ListNumber, uint mark);
	public delegate void MoveItemResHandler(int response, int bagType, ItemInMsg_CSharp itemSrc, ItemInMsg_CSharp itemTgt, int rgnSrc, int rgnTgt, byte slotSrc, byte slotTgt);
	public delegate void BagRemoveItemHandler(int nErrorCode, ItemInMsg_CSharp equipItem, int bagType, uint gridNum);
	public delegate void UnlockBagGridHandler(int result);
	public delegate void SendBagCleanMarkHandler(int result);
	public delegate void CleanBagHandler(int result);
	public delegate void CleanBagNewResHandler(int result);
	public delegate void EndCleanBagResHandler(int result);
	public delegate void EquipReadyHandler();
	public delegate void NotifyChangeInBagHandler(UIItem changeItem);
	public delegate void NotifyEquipLevelUpHandler(UIItem changedItem);
	public delegate void NotifyHasAchievementRewardHandler(bool have);
	public delegate void GetPlayerEnergyHandler(uint energyNum, uint nextUpdateEnergyTime);
	public delegate void InitLevelInfoHandler(PlayerLevelStruct[] infos, uint packNo);
	public delegate void RefreshWipeOutDataHandler(GCMobileCopySweepRst msg);
	public delegate void GetWorldMapAwardHandler(uint worldMapId, uint awardLevel, bool result);
	public delegate void GetPlayerLevelRewardResHandler(ushort[] wroldMapRewardRecord, ushort[] worldMapLevelStarNum);
	public delegate void RefreshCopyLevelResHandler(GCCopyLevelStatusRes res);
	public delegate void AddCopyLevelResHandler(bool isSuccess);
	public delegate void ResetRaidCountHandler(GCResetSweepNumRes res);
	/// <summary>
	/// Takes its struct by ref. Every handler works on the caller's variable rather than a copy, so
	/// a change made by one handler is visible to the next one and to the caller.
	/// </summary>
	public delegate void MobileCopyScoreHandler(ref stLevelPrizeParam param);
	public delegate void MonsterInfoRefreshedHandler();

	/// <summary>
	/// Most of these events are raised by the method with the matching name below.
	/// OnInitLevelInfos, OnRefreshWipeOutData and OnGetPlayerLevelRewardRes are raised by
	/// InitLevelInfs, RefreshWipOutData and GetPlayerLevelRewardRst instead.
	/// </summary>
	public event ReceiveBagMarkHandler OnReceiveBagMark;
	public event ReceiveBagItemListHandler OnReceiveBagItemList;
	public event MoveItemResHandler OnMoveItemRes;
	public event BagRemoveItemHandler OnBagRemoveItem;
	public event UnlockBagGridHandler OnUnlockBagGrid;
	public event SendBagCleanMarkHandler OnSendBagCleanMark;
	public event CleanBagHandler OnCleanBag;
	public event CleanBagNewResHandler OnCleanBagNewRes;
	public event EndCleanBagResHandler OnEndCleanBagRes;
	public event EquipReadyHandler OnEquipReady;
	public event NotifyChangeInBagHandler OnNotifyChangeInBag;
	public event NotifyEquipLevelUpHandler OnNotifyEquipLevelUp;
	public event NotifyHasAchievementRewardHandler OnNotifyHasAchievementReward;
	public event GetPlayerEnergyHandler OnGetPlayerEnergy;
	public event InitLevelInfoHandler OnInitLevelInfos;
	public event RefreshWipeOutDataHandler OnRefreshWipeOutData;
	public event GetWorldMapAwardHandler OnGetWorldMapAward;
	public event GetPlayerLevelRewardResHandler OnGetPlayerLevelRewardRes;
	public event RefreshCopyLevelResHandler OnRefreshCopyLevelRes;
	public event AddCopyLevelResHandler OnAddCopyLevelRes;
	public event MobileCopyScoreHandler OnMobileCopyScore;
	public event MonsterInfoRefreshedHandler OnMonsterInfoRefreshed;


	/// <summary>
	/// Three of the four values are uint. The compiler cannot tell listLen, mark and
	/// unlockEndGrid_Normal apart, so their order here must follow the delegate exactly.
	/// </summary>
	public bool ReceiveBagMark(int bagType, uint listLen, uint mark, uint unlockEndGrid_Normal)
	{
		if (OnReceiveBagMark != null)
		{
			OnReceiveBagMark(bagType, listLen, mark, unlockEndGrid_Normal);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Forwards one page of items with its start and end positions, list number and mark. Nothing
	/// here checks that itemList.Length equals endPosition minus startPosition, and every handler
	/// receives the same array reference.
	/// </summary>
	public bool ReceiveBagItemList(int bagType, ItemInMsg_CSharp[] itemList, uint startPosition, uint endPosition, uint ListNumber, uint mark)
	{
		if (OnReceiveBagItemList != null)
		{
			OnReceiveBagItemList(bagType, itemList, startPosition, endPosition, ListNumber, mark);
			return true;
		}
		return false;


	}

	/// <summary>
	/// Source and target arrive in pairs of the same types, so a swapped pair would still compile.
	/// The order must be item, region, slot for the source and then for the target, as
	/// MoveItemResHandler declares.
	/// </summary>
	public bool MoveItemRes(int response, int bagType, ItemInMsg_CSharp itemSrc, ItemInMsg_CSharp itemTgt, int rgnSrc, int rgnTgt, byte slotSrc, byte slotTgt)
	{
		if (OnMoveItemRes != null)
		{
			OnMoveItemRes(response, bagType, itemSrc, itemTgt, rgnSrc, rgnTgt, slotSrc, slotTgt);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reports a removal with the error code first. True means a handler ran, whether or not
	/// nErrorCode signals a failure.
	/// </summary>
	public bool BagRemoveItem(int nErrorCode, ItemInMsg_CSharp equipItem, int bagType, uint gridNum)
	{
		if (OnBagRemoveItem != null)
		{
			// Calling Invoke explicitly is the same operation as the direct call used everywhere
			// else in the class.
			OnBagRemoveItem.Invoke(nErrorCode, equipItem, bagType, gridNum);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Forwards the unlock result code. Returns false when no handler is attached.
	/// </summary>
	public bool UnlockBagGrid(int result)
	{
		if (OnUnlockBagGrid != null)
		{
			OnUnlockBagGrid(result);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same int-result shape as CleanBag and UnlockBagGrid but a separate event, so a handler must
	/// attach to the specific event it wants.
	/// </summary>
	public bool SendBagCleanMark(int result)
	{
		if (OnSendBagCleanMark != null)
		{
			OnSendBagCleanMark(result);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Bool form, whereas CleanBagNewRes and EndCleanBagRes below are void. Only this one lets its
	/// caller learn that the result went unheard.
	/// </summary>
	public bool CleanBag(int result)
	{
		if (OnCleanBag != null)
		{
			OnCleanBag(result);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Void, so delivery cannot be checked; in this respect it differs from CleanBag above.
	/// </summary>
	public void CleanBagNewRes(int result)
	{
		if (OnCleanBagNewRes != null)
		{
			OnCleanBagNewRes(result);
		}
	}

	public void EndCleanBagRes(int result)
	{
		if (OnEndCleanBagRes != null)
		{
			OnEndCleanBagRes(result);
		}
	}

	/// <summary>
	/// Signal with no arguments. Because it is void, a raise with no subscriber is lost without
	/// trace.
	/// </summary>
	public void EquipReady()
	{
		if (OnEquipReady != null)
		{
			OnEquipReady();
		}
	}

	/// <summary>
	/// Passes the UIItem straight through. The hub keeps no reference to it after the call returns.
	/// </summary>
	public void NotifyChangeInBag(UIItem changeItem)
	{
		if (OnNotifyChangeInBag != null)
		{
			OnNotifyChangeInBag(changeItem);
		}
	}

	/// <summary>
	/// Sends the changed item to level-up listeners only. Handlers of OnNotifyChangeInBag are not
	/// called by this method.
	/// </summary>
	public void NotifyEquipLevelUp(UIItem changedItem)
	{
		if(OnNotifyEquipLevelUp != null)
		{
			OnNotifyEquipLevelUp(changedItem);
		}
	}

	/// <summary>
	/// Forwards the single flag. Raising false reaches handlers in exactly the same way as raising
	/// true.
	/// </summary>
	public void NotifyHasAchievementReward(bool have)
	{
		if (OnNotifyHasAchievementReward != null)
		{
			OnNotifyHasAchievementReward(have);
		}
	}

	/// <summary>
	/// energyNum and nextUpdateEnergyTime are both uint, so their positions must match the
	/// delegate. True only confirms that a subscriber existed.
	/// </summary>
	public bool GetPlayerEnergy(uint energyNum, uint nextUpdateEnergyTime)
	{
		if (OnGetPlayerEnergy != null)
		{
			OnGetPlayerEnergy(energyNum, nextUpdateEnergyTime);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnInitLevelInfos despite the shorter method name. packNo is forwarded with the infos
	/// array, which all handlers share by reference.
	/// </summary>
	public bool InitLevelInfs(PlayerLevelStruct[] infos, uint packNo)
	{
		if (OnInitLevelInfos != null)
		{
			OnInitLevelInfos(infos, packNo);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnRefreshWipeOutData. The message object goes through unchanged.
	/// </summary>
	public bool RefreshWipOutData(GCMobileCopySweepRst msg)
	{
		if (OnRefreshWipeOutData != null)
		{
			OnRefreshWipeOutData(msg);
			return true;
		}
		return false;
	}

	/// <summary>
	/// result is forwarded as data for the handlers. The method's own return is unrelated: it only
	/// reports whether a handler existed, so GetWorldMapAward can return true while result is
	/// false.
	/// </summary>
	public bool GetWorldMapAward(uint worldMapId, uint awardLevel, bool result)
	{
		if (OnGetWorldMapAward != null)
		{
			OnGetWorldMapAward(worldMapId, awardLevel, result);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnGetPlayerLevelRewardRes with two ushort arrays. Nothing checks their lengths
	/// against each other, and both arrays are shared by reference.
	/// </summary>
	public bool GetPlayerLevelRewardRst(ushort[] worldMapRewardRecord, ushort[] worldMapLevelStarNum)
	{
		if (OnGetPlayerLevelRewardRes != null)
		{
			OnGetPlayerLevelRewardRes(worldMapRewardRecord, worldMapLevelStarNum);
			return true;
		}
		return false;
	}

	public bool RefreshCopyLevelRes(GCCopyLevelStatusRes res)
	{
		if (OnRefreshCopyLevelRes != null)
		{
			OnRefreshCopyLevelRes(res);
			return true;
		}
		return false;
	}

	/// <summary>
	/// isSuccess is delivered as it is. As with the other bool raises, the returned value is about
	/// subscribers, not about success.
	/// </summary>
	public bool AddCopyLevelRes(bool isSuccess)
	{
		if (OnAddCopyLevelRes != null)
		{
			OnAddCopyLevelRes(isSuccess);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Void raise for OnResetRaidCount, which is declared just after it.
	/// </summary>
	public void ResetRaidCount(GCResetSweepNumRes res)
	{
		if(OnResetRaidCount != null)
		{
			OnResetRaidCount(res);
		}
	}

	public event ResetRaidCountHandler OnResetRaidCount;


	/// <summary>
	/// A value type: plain assignment or passing by value makes an independent copy, so
	/// MobileCopyScore passes it by ref to let handler changes reach the caller. A default instance
	/// has every number zero and bIsFastest false.
	/// </summary>
	public struct stLevelPrizeParam
	{
		public int iMoney;
		public int iExp;
		public int iReputation;
		public int iStar;
		public int iMaxHit;
		public int iMaxHitPrize;
		public int iMaxDamage;
		public int iMaxDamagePrize;
		public int iKillCount;
		public int iKillPrize;
		public uint timeUsed;
		public bool bIsFastest;
		public float fQteDuration;
	}
	/// <summary>
	/// With two handlers attached, both get the same variable. If the first sets iStar to 3, the
	/// second reads 3, and after the call the caller's param holds 3 as well. With no handler,
	/// param is left untouched and the result is false.
	/// </summary>
	public bool MobileCopyScore(ref stLevelPrizeParam param)
	{
		if (OnMobileCopyScore != null)
		{
			OnMobileCopyScore(ref param);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Notice with no arguments. Because it is void, there is no sign of whether a handler ran.
	/// </summary>
	public void MonsterInfoRefreshed()
	{
		if (OnMonsterInfoRefreshed != null)
		{
			OnMonsterInfoRefreshed();
		}
	}
	#endregion

	#region Item
	/// <summary>
	/// Item delegate types whose parameter orders differ. For example, rst comes first in
	/// ItemUpRstHandler but last in ItemRefineRstHandler. Since region and rst are both int, a
	/// mismatch still compiles, so each raise method must follow its own delegate.
	/// </summary>
	public delegate void ItemUpRstHandler(int rst, ItemInMsg_CSharp item, byte slot, int region);
	public delegate void ItemRefineRstHandler(ItemInMsg_CSharp item, int region, byte slot, int rst);
	public delegate void ItemRefineSaveRstHandler(ItemInMsg_CSharp item, int region, byte slot);
	public delegate void ItemBaptizeRstHandler(ItemInMsg_CSharp item, int itemRst, int region, byte slot);
	public delegate void ItemBaptizeSaveRstHandler(ItemInMsg_CSharp item, int region, byte slot);
	public delegate void ItemDecomposeRstHandler(int rst, int region, byte slot);
	public delegate void ItemStoneOperateRstHandler(ItemInMsg_CSharp item, int rst, int region, byte slot);
	public delegate void ItemInheritRstHandler(ItemInMsg_CSharp item, int rst, int destRegion, byte destSlot);
	public delegate void ItemCastRstHandler(ItemInMsg_CSharp item, int rst, int region, byte slot, ushort[] dmd);
	public delegate void ItemStoneCompositeRstHandler(ItemInMsg_CSharp item, int region, byte slot, int itemRst);
	public delegate void NewItemDecomposedHandler(ushort newItemType, uint newItemNum);

	public event ItemUpRstHandler OnItemUpRst;
	public event ItemRefineRstHandler OnItemRefineRst;
	public event ItemRefineSaveRstHandler OnItemRefineSaveRst;
	public event ItemBaptizeRstHandler OnItemBaptizeRst;
	public event ItemBaptizeSaveRstHandler OnItemBaptizeSaveRst;
	public event ItemDecomposeRstHandler OnItemDecomposeRst;
	public event ItemStoneOperateRstHandler OnItemStoneOperateRst;
	public event ItemInheritRstHandler OnItemInheritRst;
	public event ItemCastRstHandler OnItemCastRst;
	public event ItemStoneCompositeRstHandler OnItemStoneCompositeRst;
	public event NewItemDecomposedHandler OnNewItemDecomposed;

	/// <summary>
	/// The order is rst, item, slot, region, matching ItemUpRstHandler. slot is a byte and region
	/// an int.
	/// </summary>
	public bool ItemUpRst(int rst, ItemInMsg_CSharp item, byte slot, int region)
	{
		if (OnItemUpRst != null)
		{
			OnItemUpRst(rst, item, slot, region);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The order is item, region, slot, rst: the result moves to the end, unlike in ItemUpRst.
	/// </summary>
	public bool ItemRefineRst(ItemInMsg_CSharp item, int region, byte slot, int rst)
	{
		if (OnItemRefineRst != null)
		{
			OnItemRefineRst(item, region, slot, rst);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Save results carry no result code, only the item and its position.
	/// </summary>
	public bool ItemRefineSaveRst(ItemInMsg_CSharp item, int region, byte slot)
	{
		if (OnItemRefineSaveRst != null)
		{
			OnItemRefineSaveRst(item, region, slot);
			return true;
		}
		return false;
	}

	/// <summary>
	/// itemRst comes second here, unlike ItemRefineRst, where the result comes last.
	/// </summary>
	public bool ItemBaptizeRst(ItemInMsg_CSharp item, int itemRst, int region, byte slot)
	{
		if (OnItemBaptizeRst != null)
		{
			OnItemBaptizeRst(item, itemRst, region, slot);
			return true;
		}
		return false;
	}

	public bool ItemBaptizeSaveRst(ItemInMsg_CSharp item, int region, byte slot)
	{
		if (OnItemBaptizeSaveRst != null)
		{
			OnItemBaptizeSaveRst(item, region, slot);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sends only the code and the position; no item accompanies a decompose result.
	/// </summary>
	public bool ItemDecomposeRst(int rst, int region, byte slot)
	{
		if (OnItemDecomposeRst != null)
		{
			OnItemDecomposeRst(rst, region, slot);
			return true;
		}
		return false;
	}

	public bool ItemStoneOperateRst(ItemInMsg_CSharp item, int rst, int region, byte slot)
	{
		if (OnItemStoneOperateRst != null)
		{
			OnItemStoneOperateRst(item, rst, region , slot);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The region and slot here are the destination's. Nothing is sent about the source position.
	/// </summary>
	public bool ItemInheritRst(ItemInMsg_CSharp item, int rst, int destRegion, byte destSlot)
	{
		if (OnItemInheritRst != null)
		{
			OnItemInheritRst(item, rst, destRegion, destSlot);
			return true;
		}
		return false;
	}

	/// <summary>
	/// dmd is a ushort array forwarded by reference. Every handler sees the same array, including
	/// element changes made by earlier handlers.
	/// </summary>
	public bool ItemCastRst(ItemInMsg_CSharp item, int rst, int region, byte slot, ushort[] dmd)
	{
		if (OnItemCastRst != null)
		{
			OnItemCastRst(item, rst, region, slot, dmd);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Like ItemRefineRst, the result code comes after region and slot, here under the name
	/// itemRst.
	/// </summary>
	public bool ItemStoneCompositeRst(ItemInMsg_CSharp item, int region, byte slot, int itemRst)
	{
		if (OnItemStoneCompositeRst != null)
		{
			OnItemStoneCompositeRst(item, region, slot, itemRst);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Void notice with the new item type and count. Both numbers are forwarded unchanged.
	/// </summary>
	public void NewItemDecomposed(ushort newItemType, uint newItemNum)
	{
		if (OnNewItemDecomposed != null)
		{
			OnNewItemDecomposed(newItemType, newItemNum);
		}
	}
	#endregion

	#region skill
	/// <summary>
	/// Skill delegate types. Most carry an int result first, and several also carry skillPage so
	/// that handlers can tell which page an operation applied to.
	/// </summary>
	public delegate void GetPlayerAllSkillInfoHandler(int skillPage, uint[] curEquipSkills, SkillForMobile[] initiativeSkills, SkillForMobile[] passiveSkills, uint remainPoint, int result);
	public delegate void GetPlayerCurSkillPageInfoHandler(int curSkillPage, bool isSkillPage2Open);
	public delegate void ActiveSkillPageRstHandler(int result);
	public delegate void SwitchSkillPageRstHandler(int result);
	public delegate void SkillUpgradeHandler(int result);
	public delegate void EquipSkillHandler(int result, uint equipSkillPos, uint equipSkillID, int skillPage);
	public delegate void ClearSkillPointHandler(int result, uint remainPoint, int skillPage);
	public delegate void UnlockSkillHandler(int result);
	public delegate void UnequipSkillReqHandler(int result);
	public delegate void SwapSkillResHandler(int result, uint position_from, uint skillID_from, uint position_to, uint skillID_to, int skillPage);

	public event GetPlayerAllSkillInfoHandler OnGetPlayerAllSkillInfo;
	public event GetPlayerCurSkillPageInfoHandler OnGetPlayerCurSkillPageInfo;
	public event ActiveSkillPageRstHandler OnActiveSkillPageRst;
	public event SwitchSkillPageRstHandler OnSwitchSkillPageRst;
	public event SkillUpgradeHandler OnSkillUpgrade;
	public event EquipSkillHandler OnEquipSkill;
	public event ClearSkillPointHandler OnClearSkillPoint;
	public event UnlockSkillHandler OnUnlockSkill;
	public event UnequipSkillReqHandler OnUnequipSkillReq;
	public event SwapSkillResHandler OnSwapSkillRes;

	/// <summary>
	/// Forwards three arrays and three numbers. The arrays are shared by reference among handlers,
	/// and nothing checks that curEquipSkills, initiativeSkills or passiveSkills are non-null.
	/// </summary>
	public bool GetPlayerAllSkillInfo(int skillPage, uint[] curEquipSkills, SkillForMobile[] initiativeSkills, SkillForMobile[] passiveSkills, uint remainPoint, int result)
	{
		if (OnGetPlayerAllSkillInfo != null)
		{
			OnGetPlayerAllSkillInfo(skillPage, curEquipSkills, initiativeSkills, passiveSkills, remainPoint, result);
			return true;
		}
		return false;
	}

	/// <summary>
	/// isSkillPage2Open travels beside the current page number. True only confirms that a
	/// subscriber existed.
	/// </summary>
	public bool GetPlayerCurSkillPageInfo(int curSkillPage,bool isSkillPage2Open)
	{
		if(OnGetPlayerCurSkillPageInfo != null)
		{
			OnGetPlayerCurSkillPageInfo(curSkillPage,isSkillPage2Open);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Activation and switch results use separate events with the same int shape; this one only
	/// reaches activation handlers.
	/// </summary>
	public bool ActiveSkillPageRst(int result)
	{
		if(OnActiveSkillPageRst != null)
		{
			OnActiveSkillPageRst(result);
			return true;
		}
		return false;
	}
	public bool SwitchSkillPageRst(int result)
	{
		if(OnSwitchSkillPageRst != null)
		{
			OnSwitchSkillPageRst(result);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Inverse of the raise method's return value: true when no handler is attached, meaning a
	/// GetPlayerAllSkillInfo call made now would be dropped. The answer can change as soon as
	/// anyone adds or removes a handler.
	/// </summary>
	public bool checkGetPlayerAllSkillInfoNull()
	{
		if (OnGetPlayerAllSkillInfo == null)
		{
			return true;
		}
		return false;
	}

	public bool SkillUpgrade(int result)
	{
		if (OnSkillUpgrade != null)
		{
			OnSkillUpgrade(result);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Reports whether OnSkillUpgrade is empty without raising it. Like the other check methods, it
	/// answers only for the current moment.
	/// </summary>
	public  bool checkSkillUpgradeNull()
	{
		if (OnSkillUpgrade == null)
		{
			return true;
		}
		return false;
	}

	public bool EquipSkill(int result, uint equipSkillPos, uint equipSkillID, int skillPage)
	{
		if (OnEquipSkill != null)
		{
			OnEquipSkill(result,equipSkillPos, equipSkillID, skillPage);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns true exactly when EquipSkill would return false for lack of a handler.
	/// </summary>
	public bool checkEquipSkillNull()
	{
		if (OnEquipSkill == null)
		{
			return true;
		}
		return false;
	}

	public bool ClearSkillPoint(int result, uint remainPoint, int skillPage)
	{
		if (OnClearSkillPoint != null)
		{
			OnClearSkillPoint(result, remainPoint, skillPage);
			return true;
		}
		return false;
	}
	public bool checkClearSkillPointNull()
	{
		if (OnClearSkillPoint == null)
		{
			return true;
		}
		return false;
	}

	public bool UnlockSkill(int result)
	{
		if (OnUnlockSkill != null)
		{
			OnUnlockSkill(result);
			return true;
		}
		return false;
	}
	public bool checkUnlockSkillNull()
	{
		if (OnUnlockSkill == null)
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Void raise even though checkUnequipSkillReqNull exists. The caller can learn about delivery
	/// only by asking that method first.
	/// </summary>
	public void UnequipSkillReq(int result)
	{
		if (OnUnequipSkillReq != null)
		{
			OnUnequipSkillReq(result);
			
		}

	}
	public bool checkUnequipSkillReqNull()
	{
		if (OnUnequipSkillReq == null)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sends both ends of a swap, with their positions and skill IDs, plus the page. Four uint
	/// values in a row mean their order must follow SwapSkillResHandler, since the compiler cannot
	/// catch a swap.
	/// </summary>
	public void SwapSkillRes(int result, uint position_from, uint skillID_from, uint position_to, uint skillID_to, int skillPage)
	{
		if (OnSwapSkillRes != null)
		{
			OnSwapSkillRes(result, position_from, skillID_from, position_to, skillID_to,skillPage);
		}
	}
	public bool checkSwapSkillResNull()
	{
		if (OnSwapSkillRes == null)
		{
			return true;
		}
		return false;
	}

	#endregion

	#region Tower
	/// <summary>
	/// Tower delegate types. LocalTowerInfoResHandler takes its argument by ref; the rest take
	/// theirs by value.
	/// </summary>
	public delegate void TowerInfoResHandler(OccupantInfoInTower[] arrOccupantInfo, int result);
	public delegate void LocalTowerInfoResHandler(ref LocalTowerInfo info);
	public delegate void AddFullTowerEnergyResHandler();
	public delegate void CompleteFloorResHandler(uint uiFloor);
	public delegate void ChallengeTowerResHandler(int iResult, uint uiFloor, RemotePlayerInfo opponent, float fOpponentEnergy, ulong ulWinnerID);
	public delegate void CopyFightTimeLimitHandler(float fTime, float fLeftTime);

	public event TowerInfoResHandler OnTowerInfoRes;
	public event LocalTowerInfoResHandler OnLocalTowerInfoRes;
	public event AddFullTowerEnergyResHandler OnAddFullTowerEnergyRes;
	public event CompleteFloorResHandler OnCompleteFloorRes;
	public event ChallengeTowerResHandler OnChallengeTowerRes;
	public event CopyFightTimeLimitHandler OnCopyFightTimeLimit;

	/// <summary>
	/// Void raise carrying the occupant array, which all handlers share by reference, and the
	/// result code.
	/// </summary>
	public void TowerInfoRes(OccupantInfoInTower[] arrOccupantInfo, int result)
	{
		if (OnTowerInfoRes != null)
		{
			OnTowerInfoRes(arrOccupantInfo, result);
		}
	}

	/// <summary>
	/// Passes info by ref, so handlers act on the caller's variable, and any changes they make are
	/// visible after the call returns.
	/// </summary>
	public void LocalTowerInfoRes(ref LocalTowerInfo info)
	{
		if (OnLocalTowerInfoRes != null)
		{
			OnLocalTowerInfoRes(ref info);
		}
	}

	/// <summary>
	/// Carries no data at all; only the fact that it happened reaches handlers.
	/// </summary>
	public void AddFullTowerEnergyRes()
	{
		if (OnAddFullTowerEnergyRes != null)
		{
			OnAddFullTowerEnergyRes();
		}
	}

	public void CompleteFloorRes(uint uiFloor)
	{
		if (OnCompleteFloorRes != null)
		{
			OnCompleteFloorRes(uiFloor);
		}
	}

	/// <summary>
	/// Action event with no arguments, separate from OnCompleteFloorRes. A handler on one does not
	/// receive the other.
	/// </summary>
	public event Action OnTowerCompleteFloorDelegate;

	/// <summary>
	/// Carries no floor number, unlike CompleteFloorRes, which forwards uiFloor.
	/// </summary>
	public void SetTowerCompleteFloor()
	{
		if (OnTowerCompleteFloorDelegate != null)
		{
			OnTowerCompleteFloorDelegate();
		}
	}

	/// <summary>
	/// Forwards the outcome, floor, opponent, opponent energy and winner ID by position. Because it
	/// is void, a result nobody hears is dropped.
	/// </summary>
	public void ChallengeTowerRes(int iResult, uint uiFloor, RemotePlayerInfo opponent, float fOpponentEnergy, ulong ulWinnerID)
	{
		if (OnChallengeTowerRes != null)
		{
			OnChallengeTowerRes(iResult, uiFloor, opponent, fOpponentEnergy, ulWinnerID);
		}
	}

	/// <summary>
	/// Two floats, the total time and then the time left. A swap would compile, so their order must
	/// follow the delegate.
	/// </summary>
	public void CopyFightTimeLimit(float fTime, float fLeftTime)
	{
		if (OnCopyFightTimeLimit != null)
		{
			OnCopyFightTimeLimit(fTime , fLeftTime);
		}
	}

	#endregion

	#region MailRelated
	/// <summary>
	/// Mail delegate types. DeleteMailRstHandler carries a single uint even though its parameter is
	/// named mailIds.
	/// </summary>
	public delegate void RefreshMailDatasHandler(MuxMailBriefInfo[] datas, bool isLast);
	public delegate void ReadMailHander(uint mailID, MuxMail_CSharp data, bool read);
	public delegate void PickAttachmentRstHandler(uint mailID, int rst);
	public delegate void ReceiveNewMailHandler(MuxMailBriefInfo data);
	public delegate void DeleteMailRstHandler(uint mailIds, int rst);

	public event RefreshMailDatasHandler OnRefreshMailDatas;
	public event ReadMailHander OnReadMail;
	public event PickAttachmentRstHandler OnPickAttachmentRst;
	public event ReceiveNewMailHandler OnReceiveNewMail;
	public event DeleteMailRstHandler OnDeleteMailRst;

	/// <summary>
	/// isLast lets handlers know whether more mail data follows. This method adds nothing of its
	/// own and only reports whether anyone listened.
	/// </summary>
	public bool RefreshMailDatas(MuxMailBriefInfo[] datas, bool isLast)
	{
		if (OnRefreshMailDatas != null)
		{
			OnRefreshMailDatas(datas, isLast);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Forwards the mail ID, its data and the read flag unchanged.
	/// </summary>
	public bool ReadMail(uint mailID, MuxMail_CSharp data, bool read)
	{
		if (OnReadMail != null)
		{
			OnReadMail(mailID, data, read);
			return true;
		}
		return false;
	}

	public bool PickAttachmentRst(uint mailID, int rst)
	{
		if (OnPickAttachmentRst != null)
		{
			OnPickAttachmentRst(mailID, rst);
			return true;
		}
		return false;
	}

	public bool ReceiveNewMail(MuxMailBriefInfo data)
	{
		if (OnReceiveNewMail != null)
		{
			OnReceiveNewMail(data);
			return true;
		}
		return false;
	}

	/// <summary>
	/// ids is a single uint, delivered as the delegate's mailIds parameter, so each call reports on
	/// one value.
	/// </summary>
	public bool DeleteMailRst(uint ids, int rst)
	{
		if (OnDeleteMailRst != null)
		{
			OnDeleteMailRst(ids, rst);
			return true;
		}
		return false;
	}
	#endregion

	#region consignment
	/// <summary>
	/// Consignment shop delegate types. Several combine an int result with the position data that
	/// the operation touched.
	/// </summary>
	public delegate void OpenConsignmentHandler(int rst);
	public delegate void GetShopDetailInfoHandler(uint nShopId, string shopName, ConsignmentShopDetailInfo detailInfo, bool isSingleShop, bool isEnd);
	public delegate void ModifyShopNameHandler(int rst, string newName);
	public delegate void GetOtherShopListHandler(ConsignmentShopBriefInfo[] shopList, bool isSearch);
	public delegate void ShopItemOnOffHandler(int rst, bool isOn, int bagType, byte slot, byte shopIdx, uint leftTime);
	public delegate void ShopItemRestartHandler(int rst, byte itemIndex, uint leftTime);
	public delegate void ShopBuyItemHandler(int rst, uint shopId, byte itemIndex, ushort itemType, ushort itemNewNum);

	public event OpenConsignmentHandler OnOpenConsignment;
	public event GetShopDetailInfoHandler OnGetShopDetailInfo;
	public event ModifyShopNameHandler OnModifyShopName;
	public event GetOtherShopListHandler OnGetOtherShopList;
	public event ShopItemOnOffHandler OnShopItemOnOff;
	public event ShopItemRestartHandler OnShopItemRestart;
	public event ShopBuyItemHandler OnShopBuyItem;

	public bool OpenConsignment(int rst)
	{
		if (OnOpenConsignment != null)
		{
			OnOpenConsignment(rst);
			return true;
		}
		return false;
	}

	/// <summary>
	/// isSingleShop and isEnd are forwarded as flags for the handlers. This method neither buffers
	/// partial results nor waits for the end flag.
	/// </summary>
	public bool GetShopDetailInfo(uint nShopId, string shopName, ConsignmentShopDetailInfo detailInfo, bool isSingleShop, bool isEnd)
	{
		if(OnGetShopDetailInfo != null)
		{
			OnGetShopDetailInfo(nShopId,shopName, detailInfo, isSingleShop,isEnd);
			return true;
		}
		return false;
	}

	public bool ModifyShopName(int rst, string newName)
	{
		if (OnModifyShopName != null)
		{
			OnModifyShopName(rst, newName);
			return true;
		}
		return false;
	}

	/// <summary>
	/// isSearch goes to handlers beside the list, with no effect on the delivery itself.
	/// </summary>
	public bool GetOtherShopList(ConsignmentShopBriefInfo[] shopList, bool isSearch)
	{
		if (OnGetOtherShopList != null)
		{
			OnGetOtherShopList(shopList, isSearch);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Six arguments, including two bytes, slot and shopIdx. Their order must match
	/// ShopItemOnOffHandler, because the compiler would accept them swapped.
	/// </summary>
	public bool ShopItemOnOff(int rst, bool isOn, int bagType, byte slot, byte shopIdx, uint leftTime)
	{
		if (OnShopItemOnOff != null)
		{
			OnShopItemOnOff(rst, isOn, bagType, slot, shopIdx, leftTime);
			return true;
		}
		return false;
	}

	public bool ShopItemRestart(int rst, byte itemIndex, uint leftTime)
	{
		if (OnShopItemRestart != null)
		{
			OnShopItemRestart(rst, itemIndex, leftTime);
			return true;
		}
		return false;
	}

	/// <summary>
	/// itemType and itemNewNum are both ushort and would compile if swapped. True only means that a
	/// handler ran.
	/// </summary>
	public bool ShopBuyItem(int rst, uint shopId, byte itemIndex,ushort itemType, ushort itemNewNum)
	{
		if(OnShopBuyItem != null)
		{
			OnShopBuyItem(rst,shopId, itemIndex,itemType, itemNewNum);
			return true;
		}
		return false;
	}

    #endregion


    #region 星耀
    /// <summary>
    /// Delegate types for this system. Several carry a result code plus counts such as decNum, all
    /// passed through unchanged.
    /// </summary>
    public delegate void GetEquipAstrologyHandler(uint[] equipAstrologyList);
    public delegate void EnterAstrologySysHandler(int result, uint[] cacheAstrologyList, uint[] getAstrologyList, uint curFloor, uint curGetAstrology, uint decNum, bool toSixFloorFirst);
    public delegate void EnterMyGuardAstrologyHandler(int result, uint alreadyEquipAstrologyGridNum, uint decNum, uint equipAstrologyLimitGridNum);
    public delegate void AddAstrologyFloorHandler(int result, uint curGetAstrology, uint fromFloor, uint toFloor, uint curDecNum);
    public delegate void GetAstrologyCurFloorHandler(int result, uint astrologyID, int gridNumInCache, uint curFloor);
    public delegate void EquipMyAstrologyHandler(int result, uint from_Astrology, uint from_Grid, uint to_Astrology, uint to_Grid);
    public delegate void DecMyAstrologyHandler(int result, uint decNum);
    public delegate void UpgradeMyAstrologyHandler(int result, uint decNum);
    public delegate void AddEquipGridNumInAstrologyHandler(int result, uint newLimit);
    public delegate void FromCacheToBagInAstrologyHandler(int result);
    public delegate void AddAstrologyFloorVIPResHandler(int result, uint curDecNum, uint curFloor, uint curGetAstrology);
    public delegate void AddAstrologyFragmentHandler(uint addNum);
    public delegate void ClearAstrologyBagResHandler(int result);

    public event GetEquipAstrologyHandler OnGetEquipAstrology;
    public event EnterAstrologySysHandler OnEnterAstrologySys;
    public event EnterMyGuardAstrologyHandler OnEnterMyGuardAstrology;
    public event AddAstrologyFloorHandler OnAddAstrologyFloor;
    public event GetAstrologyCurFloorHandler OnGetAstrologyCurFloor;
    public event EquipMyAstrologyHandler OnEquipMyAstrology;
    public event DecMyAstrologyHandler OnDecMyAstrology;
    public event UpgradeMyAstrologyHandler OnUpgradeMyAstrology;
    public event AddEquipGridNumInAstrologyHandler OnAddEquipGridNumInAstrology;
    public event FromCacheToBagInAstrologyHandler OnFromCacheToBagInAstrology;
    public event AddAstrologyFloorVIPResHandler OnAddAstrologyFloorVIPRes;
    public event AddAstrologyFragmentHandler OnAddAstrologyFragment;
    public event ClearAstrologyBagResHandler OnClearAstrologyBagRes;

    public bool GetEquipAstrology(uint[] equipAstrologyList)
    {
        if (OnGetEquipAstrology != null)
        {
            OnGetEquipAstrology(equipAstrologyList);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Seven values go through in order, including four uint values in a row. The two arrays are
    /// shared by reference.
    /// </summary>
    public bool EnterAstrologySys(int result, uint[] cacheAstrologyList, uint[] getAstrologyList, uint curFloor, uint curGetAstrology, uint decNum, bool toSixFloorFirst)
    {
        if (OnEnterAstrologySys != null)
        {
            OnEnterAstrologySys(result, cacheAstrologyList, getAstrologyList, curFloor, curGetAstrology, decNum, toSixFloorFirst);
            return true;
        }
        return false;
    }

    public bool EnterMyGuardAstrology(int result, uint alreadyEquipAstrologyGridNum, uint decNum, uint equipAstrologyLimitGridNum)
    {
        if (OnEnterMyGuardAstrology != null)
        {
            OnEnterMyGuardAstrology(result, alreadyEquipAstrologyGridNum, decNum, equipAstrologyLimitGridNum);
            return true;
        }
        return false;
    }

    /// <summary>
    /// fromFloor and toFloor are adjacent uint values, so their order must follow
    /// AddAstrologyFloorHandler.
    /// </summary>
    public bool AddAstrologyFloor(int result, uint curGetAstrology, uint fromFloor, uint toFloor, uint curDecNum)
    {
        if (OnAddAstrologyFloor != null)
        {
            OnAddAstrologyFloor(result, curGetAstrology, fromFloor, toFloor, curDecNum);
            return true;
        }
        return false;
    }

    public bool GetAstrologyCurFloor(int result, uint astrologyID, int gridNumInCache, uint curFloor)
    {
        if (OnGetAstrologyCurFloor != null)
        {
            OnGetAstrologyCurFloor(result, astrologyID, gridNumInCache, curFloor);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Source and destination pairs, four uint values in a row, so their order must match
    /// EquipMyAstrologyHandler exactly.
    /// </summary>
    public bool EquipMyAstrology(int result, uint from_Astrology, uint from_Grid, uint to_Astrology, uint to_Grid)
    {
        if (OnEquipMyAstrology != null)
        {
            OnEquipMyAstrology(result, from_Astrology, from_Grid, to_Astrology, to_Grid);
            return true;
        }
        return false;
    }

    public bool DecMyAstrology(int result, uint decNum)
    {
        if (OnDecMyAstrology != null)
        {
            OnDecMyAstrology(result, decNum);
            return true;
        }
        return false;
    }
    
    public bool UpgradeMyAstrology(int result, uint decNum)
    {
        if (OnUpgradeMyAstrology != null)
        {
            OnUpgradeMyAstrology(result, decNum);
            return true;
        }
        return false;
    }

    public bool AddEquipGridNumInAstrology(int result, uint newLimit)
    {
        if (OnAddEquipGridNumInAstrology != null)
        {
            OnAddEquipGridNumInAstrology(result, newLimit);
            return true;
        }
        return false;
    }

    public bool FromCacheToBagInAstrology(int result)
    {
        if (OnFromCacheToBagInAstrology != null)
        {
            OnFromCacheToBagInAstrology(result);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The count, floor and astrology values are three uint values in a different order from
    /// AddAstrologyFloor's, so each raise must follow its own delegate.
    /// </summary>
    public bool AddAstrologyFloorVIPRes(int result, uint curDecNum, uint curFloor, uint curGetAstrology)
    {
        if (OnAddAstrologyFloorVIPRes != null)
        {
            OnAddAstrologyFloorVIPRes(result, curDecNum, curFloor, curGetAstrology);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Void raise. When no handler is attached, the added count is not recorded anywhere.
    /// </summary>
    public void AddAstrologyFragment(uint addNum)
    {
        if (OnAddAstrologyFragment != null)
        {
            OnAddAstrologyFragment(addNum);
            return;
        }
    }

    public void ClearAstrologyBagRes(int result)
    {
        if (OnClearAstrologyBagRes != null)
        {
            OnClearAstrologyBagRes(result);
            return;
        }
    }
    #endregion


    #region OtherPlayer
    /// <summary>
    /// Delegate types for looking up other players. GetOtherPlayerInfoMCHandler pairs two arrays.
    /// </summary>
    public delegate void GetOtherPlayerInfoMCHandler(RemotePlayerInfoForMC[] remotePlayerInfoList, int[] relationship);
    public delegate void GetOtherPlayerInfoInMCEndHandler(bool end);
    public delegate void FindUnionNameByUnionIDResHandler(FindUnionNameByUnionIDResStruct[] res);

    public event GetOtherPlayerInfoMCHandler OnGetOtherPlayerInfoMC;
    public event GetOtherPlayerInfoInMCEndHandler OnGetOtherPlayerInfoMCEnd;
    public event FindUnionNameByUnionIDResHandler OnFindUnionNameByUnionIDRes;

    /// <summary>
    /// Forwards remotePlayerInfoList and relationship together. Nothing here checks that their
    /// lengths match, and both arrays are shared by reference.
    /// </summary>
    public bool GetOtherPlayerInfoInMC(RemotePlayerInfoForMC[] remotePlayerInfoList, int[] relationship)
	{
		if (OnGetOtherPlayerInfoMC != null)
		{
			OnGetOtherPlayerInfoMC(remotePlayerInfoList,relationship);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Raises OnGetOtherPlayerInfoMCEnd, a separate event from the data event, so a handler that
	/// needs both must attach to each.
	/// </summary>
	public bool GetOtherPlayerInfoInMCEnd(bool end)
	{
		if (OnGetOtherPlayerInfoMCEnd != null)
		{
			OnGetOtherPlayerInfoMCEnd(end);
			return true;
		}
		return false;
	}
	
    public bool FindUnionNameByUnionIDRes(FindUnionNameByUnionIDResStruct[] res)
    {
        if (OnFindUnionNameByUnionIDRes != null)
        {
            OnFindUnionNameByUnionIDRes(res);
            return true;
        }
		return false;
    }
    #endregion

	#region task
	public delegate void CurrentTaskInfoHandler(MobilePlayerTaskInfo playerTaskInfo);
	public delegate void TaskStatusRefreshedHandler(uint uiTaskID, EMobileTaskRstType result);

	public event CurrentTaskInfoHandler OnCurrentTaskInfo;
	public event TaskStatusRefreshedHandler OnTaskStatusRefreshed;

	/// <summary>
	/// Braceless form of the same guard; the single statement under the if is the invocation.
	/// </summary>
	public void CurrentTaskInfo(MobilePlayerTaskInfo playerTaskInfo)
	{
		if (OnCurrentTaskInfo != null)
			OnCurrentTaskInfo(playerTaskInfo);
	}

	/// <summary>
	/// Forwards the EMobileTaskRstType value as it is, together with the task ID.
	/// </summary>
	public void TaskStatusRefreshed(uint uiTaskID, EMobileTaskRstType result)
	{
		if (OnTaskStatusRefreshed != null)
			OnTaskStatusRefreshed(uiTaskID ,result);
	}

	#endregion

	#region npc
	public delegate void NpcInitedHandler(Npc npc);
	public delegate void PathFindingToNpcHandler(uint uiNpcCfgID);

	public event NpcInitedHandler OnNpcInited;
	public event PathFindingToNpcHandler OnPathFindingToNpc;

	public void NpcInited(Npc npc)
	{
		if(OnNpcInited != null)
			OnNpcInited(npc);
	}

	/// <summary>
	/// Forwards the NPC config ID. Because it is void, a request that nobody hears is dropped
	/// without notice.
	/// </summary>
	public void PathFindingToNpc(uint uiNpcCfgID)
	{
		if(OnPathFindingToNpc != null)
			OnPathFindingToNpc(uiNpcCfgID);
	}

	#endregion

	#region pet
	/// <summary>
	/// Pet delegate types. Several place byte indices next to int codes, so argument order matters
	/// in each raise method.
	/// </summary>
	public delegate void PetInfoHandler(DBPetInfo petInfo);
	public delegate void PetNewFightingDelegate(bool petDieFlag, PetData petData, uint currHP, uint playerPetId, uint petOwnerInsId);
	public delegate void PetBaseRstHandler(int operateType, byte petIndex, byte fightingIndex, int rst, byte newEvolutionLevel);
	public delegate void PetLevelUpRstHandler(byte petIndex, int soulType, int rst, ushort newPetType, uint newSoul, uint newExp);
	public delegate void PetSoulChangeNtfHandler(ushort soul, ushort[] soulFragment, int soulType);
	public delegate void PetSoulCompositeRstHandler(int rst, int soulType);
	public delegate void PetSoulDrawRstHandler(int rst, int soulType, byte leftDrawCount);
	public delegate void PetSoulPlunderMatchRstHandler(int rst, PetSoulPlunderTargetInfo[] roleList, int soulType);
	public delegate void PetSoulPlunderRstHandler(int rst, byte roleIndex, int soulType, RemotePlayerInfo remotePlayerInfo, byte leftPlunderCount, RobotRoleExtraAttr robotExtraAttr);
	public delegate void PetSoulStartRstHandler(int rst, int soulType);
	public delegate void ActivatedPetHandler(PetOneData data);
	public delegate void CliNoticePetRelifeHandler(PetOneData data);
	public delegate void PetRevengeListRstHandler(int pageIndex, PetRevengeInfo[] revengeList, bool isLastPage);
	public delegate void PetRevengeRstHandler(bool result, int seqId, int soulFragmentId, int fragmentNum);
	public delegate void PetSoulQuickRobRstHandler(GCPetSoulQuickPlunderRst rst);

	public event PetInfoHandler OnPetInfo;
	public event PetBaseRstHandler OnPetBaseRstHandler;
	public event PetLevelUpRstHandler OnPetLevelUpRst;
	public event PetSoulChangeNtfHandler OnPetSoulChangeNtf;
	public event PetSoulCompositeRstHandler OnPetSoulCompositeRst;
	public event PetSoulDrawRstHandler OnPetSoulDrawRst;
	public event PetSoulPlunderMatchRstHandler OnPetSoulPlunderMatchRst;
	public event PetSoulPlunderRstHandler OnPetSoulPlunderRst;
	public event PetSoulStartRstHandler OnPetSoulStartRst;
	public event ActivatedPetHandler OnActivatedPet;
	public event CliNoticePetRelifeHandler OnCliNoticePetRelife;
	public event PetSoulQuickRobRstHandler OnPetSoulQuickRobRst;

	public void PetInfo(DBPetInfo petInfo)
	{
		if (OnPetInfo != null)
			OnPetInfo(petInfo);
	}

	/// <summary>
	/// Declared beside its raise method rather than with the other pet events; where it is declared
	/// has no effect.
	/// </summary>
	public event PetNewFightingDelegate OnPetNewFighting;
	public void PetNewFighting(bool petDieFlag, PetData petData, uint currHP, uint playerPetId, uint petOwnerInsId)
	{
		if (OnPetNewFighting != null)
			OnPetNewFighting(petDieFlag, petData, currHP, playerPetId, petOwnerInsId);
	}

	/// <summary>
	/// Raises OnPetBaseRstHandler. Five values go in order, three of them bytes placed around an
	/// int code.
	/// </summary>
	public void PetBaseRst(int operateType, byte petIndex, byte fightingIndex, int rst, byte newEvolutionLevel)
	{
		if (OnPetBaseRstHandler != null)
			OnPetBaseRstHandler(operateType, petIndex, fightingIndex, rst, newEvolutionLevel);
	}

	/// <summary>
	/// Six arguments. Handlers receive the new pet type, soul and experience exactly as sent, with
	/// nothing recomputed here.
	/// </summary>
	public void PetLevelUpRst(byte petIndex, int soulType, int rst, ushort newPetType, uint newSoul, uint newExp)
	{
		if (OnPetLevelUpRst != null)
			OnPetLevelUpRst(petIndex, soulType, rst, newPetType, newSoul, newExp);
	}

	/// <summary>
	/// soulFragment is an array shared by reference among handlers.
	/// </summary>
	public void PetSoulChangeNtf(ushort soul, ushort[] soulFragment, int soulType)
	{
		if (OnPetSoulChangeNtf != null)
			OnPetSoulChangeNtf(soul, soulFragment, soulType);
	}

	public void PetSoulCompositeRst(int rst, int soulType)
	{
		if (OnPetSoulCompositeRst != null)
			OnPetSoulCompositeRst(rst, soulType);
	}

	public void PetSoulDrawRst(int rst, int soulType, byte leftDrawCount)
	{
		if (OnPetSoulDrawRst != null)
			OnPetSoulDrawRst(rst, soulType, leftDrawCount);
    }

    public void PetSoulPlunderMatchRst(int rst, PetSoulPlunderTargetInfo[] roleList, int soulType)
    {
        if (OnPetSoulPlunderMatchRst != null)
            OnPetSoulPlunderMatchRst(rst, roleList, soulType);
    }

    /// <summary>
    /// robotExtraAttr is forwarded after the remote player info and the remaining plunder count;
    /// nothing here branches on it.
    /// </summary>
    public void PetSoulPlunderRst(int rst, byte roleIndex, int soulType, RemotePlayerInfo remotePlayerInfo, byte leftPlunderCount, RobotRoleExtraAttr robotExtraAttr)
	{
		if (OnPetSoulPlunderRst != null)
			OnPetSoulPlunderRst(rst, roleIndex, soulType, remotePlayerInfo, leftPlunderCount, robotExtraAttr);
	}

	public void PetSoulStartRst(int rst, int soulType)
	{
		if (OnPetSoulStartRst != null)
			OnPetSoulStartRst(rst, soulType);
	}

	public void ActivatedPet(PetOneData data)
	{
		if (OnActivatedPet != null)
			OnActivatedPet(data);
	}
	public void CliNoticePetRelife(PetOneData data)
	{
		if (OnCliNoticePetRelife != null)
			OnCliNoticePetRelife(data);
	}


	/// <summary>
	/// Raises OnPetRevengeListRst, a public delegate field rather than an event. The null test
	/// still matters because an unassigned field is null.
	/// </summary>
	public void PetRevengeList(int pageIndex, PetRevengeInfo[] revengeList, bool isLastPage)
	{
		if (OnPetRevengeListRst != null)
		{
			OnPetRevengeListRst(pageIndex, revengeList, isLastPage);
		}
	}

	public void PetRevengeRst(bool result, int seqId, int soulFragmentId, int fragmentNum)
	{
		if (OnPetRevengeRst != null)
		{
			OnPetRevengeRst(result, seqId, soulFragmentId, fragmentNum);
		}
	}

	/// <summary>
	/// A plain public field, not an event. Outside code can replace every handler with =, set it to
	/// null or invoke it directly, none of which an event allows.
	/// </summary>
	public PetRevengeListRstHandler OnPetRevengeListRst;

	/// <summary>
	/// Same plain-field form as OnPetRevengeListRst, with the same abilities for outside code.
	/// </summary>
	public PetRevengeRstHandler OnPetRevengeRst;

	/// <summary>
	/// Raises OnPetSoulQuickRobRst; the method name is spelled differently from the event.
	/// </summary>
	public void PeSoultQuickRobRst(GCPetSoulQuickPlunderRst rst)
	{
		if (OnPetSoulQuickRobRst != null)
		{
			OnPetSoulQuickRobRst(rst);
		}
	}
	#endregion

	#region copyteam
	/// <summary>
	/// Team delegate types. CopyTeamRstHandler carries an enum result plus several IDs and flags.
	/// </summary>
	public delegate void CopyTeamInfoChgHandler(uint copyTypeID, uint copyTeamID, CopyTeamInfoChg infoChg);
	public delegate void CopyTeamRstHandler(ECopyTeamRstType rst, uint uiLevelCfgID, uint uiCopyTeamID, bool bIsInvite, bool bIsAcceptInvite, uint countdownOfCopyStart);

	public event CopyTeamInfoChgHandler OnCopyTeamInfoChg;
	public event CopyTeamRstHandler OnCopyTeamRst;

	/// <summary>
	/// Forwards the copy type, team ID and change object unchanged.
	/// </summary>
	public void CopyTeamInfoChg(uint copyTypeID
		, uint copyTeamID
		, CopyTeamInfoChg infoChg
	)
	{
		if (OnCopyTeamInfoChg != null)
		{
			OnCopyTeamInfoChg(copyTypeID, copyTeamID, infoChg);
		}

	}

	/// <summary>
	/// Six arguments, including two adjacent bools. bIsInvite and bIsAcceptInvite would compile if
	/// swapped, so their order must follow CopyTeamRstHandler.
	/// </summary>
	public void CopyTeamRst(
		ECopyTeamRstType rst,
		uint uiLevelCfgID,
		uint uiCopyTeamID,
		bool bIsInvite,
		bool bIsAcceptInvite,
		uint countdownOfCopyStart
		)
	{
		if(OnCopyTeamRst != null)
		{
			OnCopyTeamRst(rst, uiLevelCfgID, uiCopyTeamID,	bIsInvite,	bIsAcceptInvite, countdownOfCopyStart);
		}
	}
	#endregion

	#region Wing 翅膀
	/// <summary>
	/// Wing and guardian delegate types. Most of them put an int result first.
	/// </summary>
	public delegate void ActiveWingRstHandler(int rst, WingData data, int wingCountdown);
	public delegate void ShowOnOffWingRstHandler(int rst, bool isOn);
	public delegate void WingLevelUpRstHandler(int rst, ushort wingType, uint bless, uint currentLevelCostCount, uint currentLevelFailCount);
	public delegate void GuardianeGuardianAutoResumeOnOffRstHandler(int rst, bool isON);
	public delegate void GuardianSelectRstHandler(int rst, ushort selectType);
	public delegate void GuardianResumeRstHandler(int rst, uint newleftTime, ushort type, bool isAuto, uint specialGuardians);
	public delegate void GetMobileWingInfoHandler(WingData data, int wingCountdown);
	public delegate void GetMobileGuardianInfoHandler(GuardianData guardianInfo, uint specialGuardians);

	public event ActiveWingRstHandler OnActiveWingRst;
	public event ShowOnOffWingRstHandler OnShowOffWingRst;
	public event WingLevelUpRstHandler OnWingLevelUpRst;
	public event GuardianeGuardianAutoResumeOnOffRstHandler OnGuardianeGuardianAutoResumeOnOffRst;
	public event GuardianSelectRstHandler OnGuardianSelectRst;
	public event GuardianResumeRstHandler OnGuardianResumeRst;
	public event GetMobileWingInfoHandler OnGetMobileWingInfo;
	public event GetMobileGuardianInfoHandler OnGetMobileGuardianInfo;

	/// <summary>
	/// Forwards the activation result, the wing data and the countdown. True only confirms that a
	/// handler existed.
	/// </summary>
	public bool ActiveWingRst(int rst, WingData wingData, int wingCountdown)
	{
		if (OnActiveWingRst != null)
		{
			OnActiveWingRst(rst, wingData, wingCountdown);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnShowOffWingRst despite the method's name.
	/// </summary>
	public bool ShowOnOffWingRst(int rst, bool isOn)
	{
		if (OnShowOffWingRst != null)
		{
			OnShowOffWingRst(rst, isOn);
			return true;
		}
		return false;
	}

	public bool WingLevelUpRst(int rst, ushort wingType, uint bless, uint currentLevelCostCount, uint currentLevelFailCount)
	{
		if (OnWingLevelUpRst != null)
		{
			OnWingLevelUpRst(rst, wingType, bless, currentLevelCostCount, currentLevelFailCount);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Raises OnGuardianeGuardianAutoResumeOnOffRst. The method name and the event name are spelled
	/// differently, so search for both when tracing.
	/// </summary>
	public bool GuardianGuardianAutoResumeOnOffRst(int rst, bool isON)
	{
		if (OnGuardianeGuardianAutoResumeOnOffRst != null)
		{
			OnGuardianeGuardianAutoResumeOnOffRst(rst, isON);
			return true;
		}
		return false;
	}

	public bool GuardianSelectRst(int rst, ushort selectType)
	{
		if (OnGuardianSelectRst != null)
		{
			OnGuardianSelectRst(rst, selectType);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Five arguments, with newleftTime and specialGuardians both uint. Their order must match
	/// GuardianResumeRstHandler.
	/// </summary>
	public bool GuardianResumeRst(int rst, uint newleftTime, ushort type, bool isAuto, uint specialGuardians)
	{
		if(OnGuardianResumeRst != null)
		{
			OnGuardianResumeRst(rst, newleftTime, type, isAuto, specialGuardians);
			return true;
		}
		return false;
	}

	public bool GetMobileWingInfo(WingData info, int wingCountdown)
	{
		if(OnGetMobileWingInfo != null)
		{
			OnGetMobileWingInfo(info, wingCountdown);
			return true;
		}
		return false;
	}

	public bool GetMobileGuardianInfo(GuardianData guardianInfo, uint specialGuardians)
	{
		if (OnGetMobileGuardianInfo != null)
		{
			OnGetMobileGuardianInfo(guardianInfo, specialGuardians);
			return true;
		}
		return false;
	}

	#endregion
	#region Union
	/// <summary>
	/// Union delegate types. Many take a single message object; the list-style ones add start
	/// indices and valid-element counts.
	/// </summary>
	public delegate void UnionManorInfoHandler(GCMobileUnionGetManorInfoRst msg);
	public delegate void UnionBidRstHandler(GCMobileUnionBidRst msg);
	public delegate void UnionGetBidListRstHandler(GCMobileUnionGetBidListRst msg);
	/// <summary>
	/// Its second parameter marks where the info came from. Within this class the event is raised
	/// only by UnionGetFightInfoRst, which always passes true.
	/// </summary>
	public delegate void UnionGetFightInfoRstHandler(GCMobileUnionGetFightInfoRst msg, bool bFromNetwork);
	public delegate void UnionJoinFightRstHandler(GCMobileUnionFightRst msg);
	public delegate void UnionFightJoinedInfoHandler(GCMobileUnionFightJoinedInfo msg);
	public delegate void UnionFightDieDataNtfHandler(GCMobileUnionFightDieDataNtf msg);
	public delegate void UnionFightEndNtfHandler(GCMobileUnionFightEndNtf msg);
	public delegate void UnionFightQuickEntryRstHandler(bool canEnter, int leftTime);
	public delegate void NotifyWingInfoHandler();
	public delegate void NotifyGuardianInfoHandler();
	public delegate void CreateUnionRstHandler(int unionCreateRst, MobileUnionCreateInfo unionCreateInfo);
	public delegate void SelfUnionInfoHandler(int selfUnionQryRst, MobileUnionDetailInfo selfUnionInfo, MobileUnionMemberDetailInfo selfMemberInfo, uint uiBidManorID);
	public delegate void UnionMemberListHandler(uint startIndex, MobileUnionMemberSimpleInfo[] unionMemberList, uint validEleNum, int memberQryRst);
	public delegate void UnionMemberListExtraInfoHandler(GCMobileUnionMemberListExtInfo rst);
	public delegate void UnionApplyListRstHandler(int applyListGetRst, uint startIndex, MobileUnionApplyInfo[] applyList, uint validEleNum);
	public delegate void UnionApplyRstHandler(int unionApplyRst, MobileUnionSimpleInfo unionToApply);
	public delegate void UnionSearchRstHandler(int unionApplyRst, MobileUnionSimpleInfo unionToApply, uint memberNum);
	public delegate void UnionGetUnionListRstHandler(bool isListStart, bool isListEnd, MobileUnionSimpleInfo[] unionList, uint validEleNum, int unionListGetRst);
	public delegate void UnionOpRstHandler(int unionOpRst, uint applyRequestID, MobileUnionMemberSimpleInfo tgtRole, int unionApplyCond, string unionDesc, uint unionID, int unionOpType);
	public delegate void UnionDonateRstHandler(int unionOpRst, uint unionID, MobileUnionMemberDetailInfo selfMemberInfo);
	public delegate void UnionShopInfoHandler(int shopQryRst, uint unionID, MobileUnionShopInfo shopInfo);
	public delegate void UnionShopBuyRstHandler(int unionOpRst, MobileUnionShopItemInfo shopItemInfo);
	public delegate void BuyIntervalLimitMeetHandler(ushort needBuyInterval);

	public event UnionManorInfoHandler OnUnionManorInfo;
	public event UnionBidRstHandler OnUnionBidRst;
	public event UnionGetBidListRstHandler OnUnionGetBidListRst;
	public event UnionGetFightInfoRstHandler OnUnionGetFightInfoRst;
	public event UnionJoinFightRstHandler OnUnionJoinFightRst;
	public event UnionFightJoinedInfoHandler OnUnionFightJoinedInfo;
	public event UnionFightDieDataNtfHandler OnUnionFightDieDataNtf;
	public event UnionFightEndNtfHandler OnUnionFightEndNtf;
	public event UnionFightQuickEntryRstHandler OnUnionFightQuickEntryRst;
	public event NotifyWingInfoHandler OnNotifyWingInfo;
	public event NotifyGuardianInfoHandler OnNotifyGuardianInfo;
	public event CreateUnionRstHandler OnCreateUnionRst;
	public event SelfUnionInfoHandler OnSelfUnionInfoHandler;
	public event UnionMemberListHandler OnUnionMemberList;
	public event UnionMemberListExtraInfoHandler OnUnionMemberListExtraInfo;
	public event UnionApplyListRstHandler OnUnionApplyListRst;
	public event UnionApplyRstHandler OnUnionApplyRstHandler;
	public event UnionSearchRstHandler OnUnionSearchRst;
	public event UnionGetUnionListRstHandler OnUnionGetUnionListRst;
	public event UnionOpRstHandler OnUnionOpRst;
	public event UnionDonateRstHandler OnUnionDonateRst;
	public event UnionShopInfoHandler OnUnionShopInfo;
	public event UnionShopBuyRstHandler OnUnionShopBuyRst;
	public event BuyIntervalLimitMeetHandler OnBuyIntervalLimitMeet;

	public void UnionManorInfo(GCMobileUnionGetManorInfoRst msg)
	{
		if(OnUnionManorInfo != null)
		{
			OnUnionManorInfo(msg);
		}
	}

	public void UnionBidRst(GCMobileUnionBidRst msg)
	{
		if(OnUnionBidRst != null)
		{
			OnUnionBidRst(msg);
		}
	}

	/// <summary>
	/// Raises OnUnionGetBidListRst, whose name ends in Rst while this method's name does not.
	/// </summary>
	public void UnionGetBidList(GCMobileUnionGetBidListRst msg)
	{
		if(OnUnionGetBidListRst != null)
		{
			OnUnionGetBidListRst(msg);
		}
	}

	/// <summary>
	/// An event can be invoked only inside its declaring class, so this is the only place
	/// OnUnionGetFightInfoRst fires, and bFromNetwork is always true here.
	/// </summary>
	public void UnionGetFightInfoRst(GCMobileUnionGetFightInfoRst msg)
	{
		if (OnUnionGetFightInfoRst != null)
		{
			OnUnionGetFightInfoRst(msg , true);
		}
	}

	public void UnionJoinFightRst(GCMobileUnionFightRst msg)
	{
		if(OnUnionJoinFightRst != null)
		{
			OnUnionJoinFightRst(msg);
		}
	}

	public void UnionFightJoinedInfo(GCMobileUnionFightJoinedInfo msg)
	{
		if(OnUnionFightJoinedInfo != null)
		{
			OnUnionFightJoinedInfo(msg);
		}
	}

	public void UnionFightDieDataNtf(GCMobileUnionFightDieDataNtf msg)
	{
		if(OnUnionFightDieDataNtf != null)
		{
			OnUnionFightDieDataNtf(msg);
		}
	}

	public void UnionFightEndNtf(GCMobileUnionFightEndNtf msg)
	{
		if(OnUnionFightEndNtf != null)
		{
			OnUnionFightEndNtf(msg);
		}
	}

	public void UnionFightQuickEntryRst(bool canEnter, int leftTime)
	{
		if(OnUnionFightQuickEntryRst != null)
		{
			OnUnionFightQuickEntryRst(canEnter, leftTime);
		}
	}

	/// <summary>
	/// Argument-free signal declared among the union events; it carries no data.
	/// </summary>
	public void NotifyWingInfo()
	{
		if(OnNotifyWingInfo != null)
		{
			OnNotifyWingInfo();
		}
	}

	public void NotifyGuardianInfo()
	{
		if(OnNotifyGuardianInfo != null)
		{
			OnNotifyGuardianInfo();
		}
	}

	public void CreateUnionRst(int unionCreateRst, MobileUnionCreateInfo unionCreateInfo)
	{
		if( OnCreateUnionRst != null )
		{
			OnCreateUnionRst(unionCreateRst, unionCreateInfo);
		}
	}

	/// <summary>
	/// Raises OnSelfUnionInfoHandler. The four values, including uiBidManorID, are forwarded
	/// unchanged.
	/// </summary>
	public void SelfUnionInfo(int selfUnionQryRst , MobileUnionDetailInfo selfUnionInfo , MobileUnionMemberDetailInfo selfMemberInfo, uint uiBidManorID)
	{
		if( OnSelfUnionInfoHandler != null )
		{
			OnSelfUnionInfoHandler(selfUnionQryRst, selfUnionInfo, selfMemberInfo, uiBidManorID);
		}
	}

	/// <summary>
	/// validEleNum travels beside the array, and nothing here reconciles it with the array's
	/// length; handlers receive both as sent.
	/// </summary>
	public void UnionMemberList(uint startIndex, MobileUnionMemberSimpleInfo[] unionMemberList, uint validEleNum, int memberQryRst)
	{
		if( OnUnionMemberList != null )
		{
			OnUnionMemberList(startIndex, unionMemberList, validEleNum, memberQryRst);
		}
	}

	public void UnionMemberListExtraInfo(GCMobileUnionMemberListExtInfo rst)
	{
		if(OnUnionMemberListExtraInfo != null)
		{
			OnUnionMemberListExtraInfo(rst);
		}
	}

	/// <summary>
	/// Same start-index and valid-count pattern as UnionMemberList.
	/// </summary>
	public void UnionApplyListRst(int applyListGetRst, uint startIndex, MobileUnionApplyInfo[] applyList, uint validEleNum)
	{
		if( OnUnionApplyListRst != null )
		{
			OnUnionApplyListRst(applyListGetRst, startIndex, applyList, validEleNum);
		}
	}
	/// <summary>
	/// Raises OnUnionApplyRstHandler. The applied-to union info is forwarded after the result code.
	/// </summary>
	public void UnionApplyRst(int unionApplyRst, MobileUnionSimpleInfo unionToApply)
	{
		if( OnUnionApplyRstHandler != null )
		{
			OnUnionApplyRstHandler(unionApplyRst, unionToApply);
		}
	}

	public void UnionSearchRst(int unionApplyRst, MobileUnionSimpleInfo unionToApply, uint memberNum)
	{
		if( OnUnionSearchRst != null )
		{
			OnUnionSearchRst(unionApplyRst, unionToApply, memberNum);
		}
	}

	/// <summary>
	/// isListStart and isListEnd let handlers assemble a list sent across several calls. This
	/// method keeps no pages itself.
	/// </summary>
	public void UnionGetUnionListRst(bool isListStart, bool isListEnd, MobileUnionSimpleInfo[] unionList, uint validEleNum, int unionListGetRst)
	{
		if (OnUnionGetUnionListRst != null)
		{
			OnUnionGetUnionListRst(isListStart, isListEnd, unionList, validEleNum, unionListGetRst);
		}
	}

	/// <summary>
	/// Seven arguments, with int and uint values interleaved and unionOpType last. Their positions
	/// must follow UnionOpRstHandler exactly.
	/// </summary>
	public void UnionOpRst(int unionOpRst, uint applyRequestID, MobileUnionMemberSimpleInfo tgtRole, int unionApplyCond , string unionDesc, uint unionID, int unionOpType)
	{
		if( OnUnionOpRst != null )
		{
			OnUnionOpRst(unionOpRst, applyRequestID, tgtRole, unionApplyCond, unionDesc, unionID, unionOpType);
		}
	}

	public void UnionDonateRst(int unionOpRst, uint unionID, MobileUnionMemberDetailInfo selfMemberInfo)
	{
		if( OnUnionDonateRst != null )
		{
			OnUnionDonateRst(unionOpRst, unionID, selfMemberInfo);
		}
	}

	public void UnionShopInfo(int shopQryRst, uint unionID, MobileUnionShopInfo shopInfo)
	{
		if( OnUnionShopInfo != null )
		{
			OnUnionShopInfo(shopQryRst, unionID, shopInfo);
		}
	}

	public void UnionShopBuyRst(int unionOpRst, MobileUnionShopItemInfo shopItemInfo)
	{
		if( OnUnionShopBuyRst != null )
		{
			OnUnionShopBuyRst(unionOpRst, shopItemInfo);
		} 
	}

	/// <summary>
	/// Forwards the required buy interval as a ushort.
	/// </summary>
	public void BuyIntervalLimitMeet(ushort needBuyInterval)
	{
		if( OnBuyIntervalLimitMeet != null )
		{
			OnBuyIntervalLimitMeet(needBuyInterval);
		}
	}
	#endregion


	#region Abyss
	/// <summary>
	/// Abyss delegate types. Every raise method for them is void.
	/// </summary>
	public delegate void AbyssLevelResHandler(AbyssSys abyssLevel);
	public delegate void PassAbyssLevelResHandler(uint uiLevel, bool bSuccess);
	public delegate void RefreshAbyssLevelResHandler();
	public delegate void EnterAbyssLevelResHandler(uint uiBuffCfgID);

	public event AbyssLevelResHandler OnAbyssLevelRes;
	public event PassAbyssLevelResHandler OnPassAbyssLevelRes;
	public event RefreshAbyssLevelResHandler OnRefreshAbyssLevelRes;
	public event EnterAbyssLevelResHandler OnEnterAbyssLevelRes;

	public void AbyssLevelRes(AbyssSys abyssLevel)
    {
        if(OnAbyssLevelRes != null)
        {
            OnAbyssLevelRes(abyssLevel);
        }
    }

    /// <summary>
    /// uiLevel then bSuccess. Because the method is void, the caller cannot tell whether anyone
    /// received the pass result.
    /// </summary>
    public void PassAbyssLevelRes(uint uiLevel, bool bSuccess)
    {
        if(OnPassAbyssLevelRes != null)
        {
            OnPassAbyssLevelRes(uiLevel,bSuccess);
        }
    }

    public void RefreshAbyssLevelRes()
    {
        if(OnRefreshAbyssLevelRes != null)
        {
            OnRefreshAbyssLevelRes();
        }
    }

    public void EnterAbyssLevelRes(uint uiBuffCfgID)
    {
        if(OnEnterAbyssLevelRes != null)
        {
            OnEnterAbyssLevelRes(uiBuffCfgID);
        }
	}
	#endregion

	#region 道具
	public delegate void UsePropsResponseHandler(int rst);
	public delegate void OnGainItemDispNotiInBagDelegate(ItemNotiInfo[] gainedItems);

	public event UsePropsResponseHandler OnUsePropsRes;
	public event OnGainItemDispNotiInBagDelegate OnGainItemDispNotiInBag;

	/// <summary>
	/// Raises OnUsePropsRes; the method is spelled UserPropsRes.
	/// </summary>
	public bool UserPropsRes(int rst)
    {
        if(OnUsePropsRes != null)
        {
            OnUsePropsRes(rst);
            return true;
        }
        return false;
    }

	/// <summary>
	/// Void raise with the gained items array, shared by reference among handlers.
	/// </summary>
	public void GainItemDIspNotiInBag(ItemNotiInfo[] gainedItems)
	{
		if(OnGainItemDispNotiInBag != null)
		{
			OnGainItemDispNotiInBag(gainedItems);
		}
	}

	#endregion



	#region Qualifying排位
	/// <summary>
	/// Ranking delegate types. Pages are keyed by a byte index in one list and a ushort index in
	/// another.
	/// </summary>
	public delegate void QualifyingPrayRstHandler(int rst, uint buffId, uint buffLeftTime, uint prayCount);
	public delegate void QualifyingRankListRstHandler(byte pageIndex, QualifyingRankListItem[] items);
	public delegate void QualifyingChallengeRecordRstHandler(ushort pageIndex, QualifyingChallengeRecord[] items);
	public delegate void QualifyingMatchChallengeTargetRstHandler(QualifyingChallengeTarget[] items);
	public delegate void QualifyingChallengeRstHandler(int rst, uint newSystemRank, RemotePlayerInfo remotePlayerInfo, RobotRoleExtraAttr robotExtraAttr);
	public delegate void QualifyingResetChallengeCDRstHandler(int rst);
	public delegate void QualifyingResetLeftCountRstHandler(int rst, byte leftCount, byte resetChallengeLeftCountTimes);
	public delegate void QualifyingBaseInfoRstHandler(int rst, QualifyingData QualifyingInfo, uint createRoleTime);
	public delegate void QualifyingPickRewardRstHandler(int rst);
	public delegate void QualifyingNewChallengeRecordNtfHandler(QualifyingChallengeRecord newRecord);
	public delegate void QualifyingRankListRoleInfoRstHandler(uint rank, RemotePlayerInfo remoteInfo, bool isranklistitem);

	public event QualifyingPrayRstHandler OnQualifyingPrayRst;
	public event QualifyingRankListRstHandler OnQualifyingRankListRst;
	public event QualifyingChallengeRecordRstHandler OnQualifyingChallengeRecordRst;
	public event QualifyingMatchChallengeTargetRstHandler OnQualifyingMatchChallengeTargetRst;
	public event QualifyingChallengeRstHandler OnQualifyingChallengeRst;
	public event QualifyingResetChallengeCDRstHandler OnQualifyingResetChallengeCDRst;
	public event QualifyingResetLeftCountRstHandler OnQualifyingResetLeftCountRst;
	public event QualifyingBaseInfoRstHandler OnQualifyingBaseInfoRst;
	public event QualifyingPickRewardRstHandler OnQualifyingPickRewardRst;
	public event QualifyingNewChallengeRecordNtfHandler OnQualifyingNewChallengeRecordNtf;
	public event QualifyingRankListRoleInfoRstHandler OnQualifyingRankListRoleInfoRst;
	/// <summary>
	/// A public Action field rather than an event. Outside code can assign it with =, replacing any
	/// earlier handler, or invoke it directly.
	/// </summary>
	public Action<uint, ulong> OnQualifyingWorshipRst;

	public void QualifyingPrayRst(int rst, uint buffId, uint buffLeftTime, uint prayCount)
	{
		if (OnQualifyingPrayRst != null)
		{
			OnQualifyingPrayRst(rst, buffId, buffLeftTime, prayCount);
		}
	}

	/// <summary>
	/// pageIndex is a byte, so this list addresses at most 256 pages, numbered 0 to 255.
	/// </summary>
	public void QualifyingRankListRst(byte pageIndex, QualifyingRankListItem[] items)
	{
		if (OnQualifyingRankListRst != null)
		{
			OnQualifyingRankListRst(pageIndex, items);
		}
	}

	/// <summary>
	/// pageIndex here is a ushort, unlike the byte used by QualifyingRankListRst.
	/// </summary>
	public void QualifyingChallengeRecordRst(ushort pageIndex, QualifyingChallengeRecord[] items)
	{
		if (OnQualifyingChallengeRecordRst != null)
		{
			OnQualifyingChallengeRecordRst(pageIndex, items);
		}
	}

	public void QualifyingMatchChallengeTargetRst(QualifyingChallengeTarget[] items)
	{
		if (OnQualifyingMatchChallengeTargetRst != null)
		{
			OnQualifyingMatchChallengeTargetRst(items);
		}
	}

	/// <summary>
	/// robotExtraAttr is forwarded with the remote player info. No branch here treats robot
	/// opponents differently.
	/// </summary>
	public void QualifyingChallengeRst(int rst, uint newSystemRank, RemotePlayerInfo remotePlayerInfo, RobotRoleExtraAttr robotExtraAttr)
	{
		if (OnQualifyingChallengeRst != null)
		{
			OnQualifyingChallengeRst(rst, newSystemRank, remotePlayerInfo, robotExtraAttr);
		}
	}

	public void QualifyingResetChallengeCDRst(int rst)
	{
		if (OnQualifyingResetChallengeCDRst != null)
		{
			OnQualifyingResetChallengeCDRst(rst);
		}
	}

	/// <summary>
	/// Two bytes, leftCount and then resetChallengeLeftCountTimes, which would compile if swapped.
	/// </summary>
	public void QualifyingResetLeftCountRst(int rst, byte leftCount, byte resetChallengeLeftCountTimes)
	{
		if (OnQualifyingResetLeftCountRst != null)
		{
			OnQualifyingResetLeftCountRst(rst, leftCount, resetChallengeLeftCountTimes);
		}
	}

	public void QualifyingBaseInfoRst(int rst, QualifyingData QualifyingInfo,uint createRoleTime)
	{
		if (OnQualifyingBaseInfoRst != null)
		{
			OnQualifyingBaseInfoRst(rst, QualifyingInfo, createRoleTime);
		}
	}

	public void QualifyingPickRewardRst(int rst)
	{
		if (OnQualifyingPickRewardRst != null)
		{
			OnQualifyingPickRewardRst(rst);
		}
	}

	public void QualifyingNewChallengeRecordNtf(QualifyingChallengeRecord newRecord)
	{
		if (OnQualifyingNewChallengeRecordNtf != null)
		{
			OnQualifyingNewChallengeRecordNtf(newRecord);
		}
	}

	/// <summary>
	/// isranklistitem goes to the handlers as given.
	/// </summary>
	public void QualifyingRankListRoleInfoRst(uint rank, RemotePlayerInfo remoteInfo, bool isranklistitem)
	{
		if (OnQualifyingRankListRoleInfoRst != null)
		{
			OnQualifyingRankListRoleInfoRst(rank, remoteInfo, isranklistitem);
		}
	}

	//排位赛膜拜
	public void QualifyingWorshipRst(uint rank, ulong roleid)
	{
		// Guards the public Action field the same way the events are guarded. Because the field
		// can be assigned from outside, a single = elsewhere replaces every handler that would run
		// here.
		if (OnQualifyingWorshipRst != null)
		{
			OnQualifyingWorshipRst(rank, roleid);
		}
	}

	#endregion

	#region 玛雅
	/// <summary>
	/// Delegate types for this system. limbGroup is int in most of them but uint in
	/// UpdateQualityResHandler.
	/// </summary>
	public delegate void GetMayaDataResHandler(int limbGroup, HoleInMayaSys[] holeList, int result, int alreadyUseNum);
	public delegate void UpdateQualityResHandler(uint limbGroup, uint holeIdx, int quality, int result);
	public delegate void UpdateMayaAttResHandler(CacheAddMayaAtt cacheAddMayaAtt, int result);
	public delegate void SaveMayaAddAttResHandler(int limbGroup, uint holeIdx, HoleAttInMayaSys[] attribute, int result);

	public event GetMayaDataResHandler OnGetMayaDataRes;
	public event UpdateQualityResHandler OnUpdateQualityRes;
	public event UpdateMayaAttResHandler OnUpdateMayaAttRes;
	public event SaveMayaAddAttResHandler OnSaveMayaAddAttRes;

	/// <summary>
	/// Forwards the hole array by reference, together with the counts.
	/// </summary>
	public bool GetMayaDataRes(int limbGroup , HoleInMayaSys[] holeList, int result, int alreadyUseNum)
	{
		if (OnGetMayaDataRes != null)
		{
			OnGetMayaDataRes(limbGroup, holeList,result, alreadyUseNum);
			return true;
		}
		return false;
	}

	/// <summary>
	/// limbGroup and holeIdx are uint here, unlike the int limbGroup in GetMayaDataRes.
	/// </summary>
	public bool UpdateQualityRes(uint limbGroup, uint holeIdx, int quality, int result)
	{
		if (OnUpdateQualityRes != null)
		{
			OnUpdateQualityRes(limbGroup, holeIdx, quality, result);
			return true;
		}
		return false;
	}

	public bool UpdateMayaAttRes(CacheAddMayaAtt cacheAddMayaAtt, int result)
	{
		if (OnUpdateMayaAttRes != null)
		{
			OnUpdateMayaAttRes(cacheAddMayaAtt, result);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The attribute array is shared by reference among handlers, and result comes last.
	/// </summary>
	public bool SaveMayaAddAttRes(int limbGroup, uint holeIdx, HoleAttInMayaSys[] attribute, int result)
	{
		if (OnSaveMayaAddAttRes != null)
		{
			OnSaveMayaAddAttRes(limbGroup, holeIdx, attribute, result);
			return true;
		}
		return false;
	}
	#endregion

	#region mall

	/// <summary>
	/// Mall delegate types: one for requests and one for results.
	/// </summary>
	public delegate void BuyMallGoodsReqDelegate(uint  goodsId,uint  goodsCount);
	public delegate void BuyMallGoodsRstDelegate(bool auto , int result, uint goodId, uint goodCount);

	public event BuyMallGoodsReqDelegate OnBuyMallGoodsReq;

	public event BuyMallGoodsRstDelegate OnBuyMallGoodsRst;

	/// <summary>
	/// Returns false when no handler exists, so the caller can tell that the goods ID and count
	/// reached nobody.
	/// </summary>
	public bool BuyMallGoodsReq(uint  goodsId,uint  goodsCount)
	{
		if(OnBuyMallGoodsReq != null)
		{
			OnBuyMallGoodsReq(goodsId,goodsCount);
			return true;
		}
		return false;
	}

	/// <summary>
	/// auto is the first of four arguments; result, goodId and goodCount follow in that order.
	/// </summary>
	public bool BuyMallGoodsRst(bool auto, int result , uint goodId, uint goodCount)
	{
		if(OnBuyMallGoodsRst != null)
		{
			OnBuyMallGoodsRst(auto, result,goodId,goodCount);
			return true;
		}
		return false;
	}
	#endregion


	#region Chat
	public delegate void ReceiveChatDataHandler(GCChat chat);
	public delegate void ReceiveSystemBroadcastHandler(GC_Mobile_SystemBroadcast systemBroadcast);

	public event ReceiveChatDataHandler OnReceiveChatData;
	public event ReceiveSystemBroadcastHandler OnReceiveSystemBroadcast;

	/// <summary>
	/// The one raise method with a precondition beyond having a subscriber: even with handlers
	/// attached, it drops the chat and returns false while the game is in one of the states listed
	/// below.
	/// </summary>
	public bool ReceiveChatData(GCChat chat)
	{
		if(OnReceiveChatData != null)
		{
			// Reads the current state from GameDirector's instance only after confirming that a
			// handler exists, so with no handler the state is never queried.
			EGameState state = GameDirector.Instance().CurGameState.GetGameState();
			// Seven excluded states, including default(EGameState), the enum's zero value. For
			// example, during Login or SelectRole the call returns false without invoking any
			// handler; in any other state it proceeds. The chat is discarded, not deferred.
			if (state == EGameState.Loading || state == EGameState.Login || state == default(EGameState) || state == EGameState.Reloading || state == EGameState.SelectRole || state == EGameState.Title || state == EGameState.Unknow)
			{
				return false;
			}
			// Reached only when a handler exists and the state is outside the excluded list.
			OnReceiveChatData(chat);
			return true;
		}
		return false;
	}
    /// <summary>
    /// Broadcasts are not filtered by game state, unlike ReceiveChatData.
    /// </summary>
    public bool ReceiveSystemBroadcast(GC_Mobile_SystemBroadcast systemBroadcast)
    {
        if(OnReceiveSystemBroadcast != null)
        {
            OnReceiveSystemBroadcast(systemBroadcast);
            return true;
        }
        return false;
    }
	public event Action<uint> OnLockChatLeftTimeDelegate;
	/// <summary>
	/// Raises the Action&lt;uint&gt; event above and returns whether any handler received the left
	/// time.
	/// </summary>
	public bool SetLockChatLeftTime(uint leftTime)
	{
		if (OnLockChatLeftTimeDelegate != null)
		{
			OnLockChatLeftTimeDelegate(leftTime);
			return true;
		}
		return false;
	}
	#endregion

	#region
	/// <summary>
	/// Delegate types for this region. Several pair a byte set index with an int result.
	/// </summary>
	public delegate void EquipGatherBaseInfoRstHandler(DBEquipGatherInfo baseInfo, int pageIndex, bool isEnd);
	public delegate void EquipGatherSelectSkillRstHandler(int rst, byte setIndex, uint skillId);
	public delegate void EquipGatherExerciseRstHandler(int rst, byte setIndex);
	public delegate void EquipGatherDataChangeRstHandler(byte setIndex, SingleEquipGatherData data);
	public delegate void EquipGatherEquipInfoRstHandler(byte setIndex, ItemInMsg_CSharp[] equipList);
	public delegate void EquipGatherPickRewardRstHandler(int rst, byte level, byte setIndex);

	public event EquipGatherBaseInfoRstHandler OnEquipGatherBaseInfoRst;
	public event EquipGatherSelectSkillRstHandler OnEquipGatherSelectSkillRst;
	public event EquipGatherExerciseRstHandler OnEquipGatherExerciseRst;
	public event EquipGatherDataChangeRstHandler OnEquipGatherDataChangeRst;
	public event EquipGatherEquipInfoRstHandler OnEquipGatherEquipInfoRst;
	public event EquipGatherPickRewardRstHandler OnEquipGatherPickRewardRst;

	/// <summary>
	/// pageIndex and isEnd let handlers assemble paged data. Nothing is buffered here.
	/// </summary>
	public void EquipGatherBaseInfoRst(DBEquipGatherInfo baseInfo, int pageIndex, bool isEnd)
	{
		if (OnEquipGatherBaseInfoRst != null)
			OnEquipGatherBaseInfoRst(baseInfo, pageIndex, isEnd);
	}

	public void EquipGatherSelectSkillRst(int rst, byte setIndex, uint skillId)
	{
		if (OnEquipGatherSelectSkillRst != null)
			OnEquipGatherSelectSkillRst(rst, setIndex, skillId);
	}

	public void EquipGatherExerciseRst(int rst, byte setIndex)
	{
		if (OnEquipGatherExerciseRst != null)
			OnEquipGatherExerciseRst(rst, setIndex);
	}

	public void EquipGatherDataChangeRst(byte setIndex, SingleEquipGatherData data)
	{
		if (OnEquipGatherDataChangeRst != null)
			OnEquipGatherDataChangeRst(setIndex, data);
	}

	public void EquipGatherEquipInfoRst(byte setIndex, ItemInMsg_CSharp[] equipList)
	{
		if (OnEquipGatherEquipInfoRst != null)
			OnEquipGatherEquipInfoRst(setIndex, equipList);
	}

	public void EquipGatherPickRewardRst(int rst, byte level, byte setIndex)
	{
		if (OnEquipGatherPickRewardRst != null)
			OnEquipGatherPickRewardRst(rst, level, setIndex);
	}
	#endregion

	#region 天降神器
	/// <summary>
	/// Two delegate types, each pairing an int with a uint event ID.
	/// </summary>
	public delegate void GlobalEventNtfHandler(int eventType, uint globalEventId);
	public delegate void PickGlobalRewardRstHandler(int rst, uint globalEventId);

	public event GlobalEventNtfHandler OnGlobalEventNtf;
	public event PickGlobalRewardRstHandler OnPickGlobalRewardRst;

	public void GlobalEventNtf(int eventType, uint globalEventId)
	{
		if(OnGlobalEventNtf != null)
		{
			OnGlobalEventNtf(eventType, globalEventId);
		}
	}

	public void PickGlobalRewardRst(int rst, uint globalEventId)
	{
		if (OnPickGlobalRewardRst != null)
		{
			OnPickGlobalRewardRst(rst, globalEventId);
		}
	}
	#endregion

	#region 黄金之手
	/// <summary>
	/// Takes a List by reference, so every handler sees the same list, and additions or removals by
	/// one handler are visible to later handlers and to the caller.
	/// </summary>
	public delegate void UseGoldenHandResDelegate(bool init, uint remainUseNum, List<GoldenHandResStruct> list);

	public event UseGoldenHandResDelegate OnUseGoldenHandRes;
	public bool SetUseGoldenHandRes(bool init, uint remainUseNum, List<GoldenHandResStruct> list)
	{
		if (OnUseGoldenHandRes != null)
		{
			OnUseGoldenHandRes(init, remainUseNum, list);
			return true;
		}
		return false;
	}
	#endregion

	#region Fighting ForceRank
	/// <summary>
	/// Action event taking a page index, the items and an end flag. Its raise method uses the Set
	/// prefix and returns whether anyone listened.
	/// </summary>
	public event Action<int, FightingRankListItem[], bool> OnFightingRankListDelegate;
	public bool SetFightingRankList(int iPageIndex, FightingRankListItem[] items, bool isEnd)
	{
		if (OnFightingRankListDelegate != null)
		{
			OnFightingRankListDelegate(iPageIndex, items, isEnd);
			return true;
		}
		return false;
	}
	/// <summary>
	/// Action event with four type arguments, one of them ForceRankManager.EType. The raise below
	/// returns whether any handler received the target info.
	/// </summary>
	public event Action<uint, RemotePlayerInfo, RemotePlayerArtifactSignetList, ForceRankManager.EType> OnFightingTargetInfoDelegate;
	public bool SetFightingTargetInfo(uint roleRank, RemotePlayerInfo info, RemotePlayerArtifactSignetList artifact, ForceRankManager.EType type)
	{
		if (OnFightingTargetInfoDelegate != null)
		{
			OnFightingTargetInfoDelegate(roleRank, info, artifact, type);
			return true;
		}
		return false;
	}

	public event Action<int> OnFightingSelfInfoDelegate;
	public bool SetFightingSelfInfo(int roleRank)
	{
		if (OnFightingSelfInfoDelegate != null)
		{
			OnFightingSelfInfoDelegate(roleRank);
			return true;
		}
		return false;
	}
	#endregion
	#region explorerank

	public event Action<int, LevelRankListItem[], bool> OnGCMobileLevelRankListRstDelegate;
	public void SetGCMobileLevelRankListRst(int pageIndex, LevelRankListItem[] data, bool isEnd)
	{
		if (OnGCMobileLevelRankListRstDelegate != null)
		{
			OnGCMobileLevelRankListRstDelegate(pageIndex, data, isEnd);
		}
	}

	public event Action<int, UnionRankListItem[], bool> OnGCMobileUnionRankListRstDelegate;
	public void SetGCMobileUnionRankListRst(int pageIndex, UnionRankListItem[] data, bool isEnd)
	{
		if (OnGCMobileUnionRankListRstDelegate != null)
		{
			OnGCMobileUnionRankListRstDelegate(pageIndex, data, isEnd);
		}
	}

	/// <summary>
	/// type comes before pageIndex, and both are int, so the order must follow the Action's type
	/// arguments.
	/// </summary>
	public event Action<int, int, NewRankListItemStruct[], bool> OnGCMobileNewRankListRstDelegate;
	public void SetGCMobileNewRankListRst(int type, int pageIndex, NewRankListItemStruct[] data, bool isEnd)
	{
		if (OnGCMobileNewRankListRstDelegate != null)
		{
			OnGCMobileNewRankListRstDelegate(type, pageIndex, data, isEnd);
		}
	}



	/// <summary>
	/// rank and rankValue are both uint, so a swap would compile.
	/// </summary>
	public event Action<int, uint, uint> OnGCMobileNewRankSelfRankRstDelegate;
	public void SetGCMobileNewRankSelfRankRst(int type, uint rank, uint rankValue)
	{
		if (OnGCMobileNewRankSelfRankRstDelegate != null)
		{
			OnGCMobileNewRankSelfRankRstDelegate(type, rank, rankValue);
		}
	}

	/// <summary>
	/// Same four-argument shape as OnFightingTargetInfoDelegate, but a separate event.
	/// </summary>
	public event System.Action<uint, RemotePlayerInfo, RemotePlayerArtifactSignetList, ForceRankManager.EType> OnGCMobileLevelRankListTargetInfoRstDelegate;
	public void SetGCMobileLevelRankListTargetInfoRst(uint roleRank, RemotePlayerInfo info, RemotePlayerArtifactSignetList artifact, ForceRankManager.EType type)
	{
		if (OnGCMobileLevelRankListTargetInfoRstDelegate != null)
		{
			OnGCMobileLevelRankListTargetInfoRstDelegate(roleRank, info, artifact, type);
		}
	}
	#endregion
	#region 世界boss
	/// <summary>
	/// Argument-free Action event. Its raise method has an Event prefix instead of a Set prefix.
	/// </summary>
	public event System.Action OnupdateWorldbossEntry;
	public void EventupdateWorldbossEntry()
	{
		if (OnupdateWorldbossEntry != null)
		{
			OnupdateWorldbossEntry();
		}
	}

	public delegate void BroadcastWorldBossStatusDelegate(uint bossID, int status, ulong time);

	public event BroadcastWorldBossStatusDelegate OnBroadcastWorldBossStatus;

	/// <summary>
	/// Forwards the boss ID, status and time. True only confirms that a subscriber existed.
	/// </summary>
	public bool BroadcastWorldBossStatus(uint bossID, int status, ulong time)
	{
		if (OnBroadcastWorldBossStatus != null)
		{
			OnBroadcastWorldBossStatus(bossID, status, time);
			return true;
		}
		return false;
	}
	#endregion

	#region
	public delegate void AddActionPointByCrystalHandler(int res);
	public event AddActionPointByCrystalHandler OnAddActionPointByCrystal;
	public void AddActionPointByCrystal(int res)
	{
		if(OnAddActionPointByCrystal != null)
		{
			OnAddActionPointByCrystal(res);
		}
	}

	public delegate void GetAddActionPointStatusResHandler(uint alreadyUseNum);
	public event GetAddActionPointStatusResHandler OnGetAddActionPointStatusRes;

	public void GetAddActionPointStatusRes(uint alreadyUseNum)
	{
		if(OnGetAddActionPointStatusRes != null)
		{
			OnGetAddActionPointStatusRes(alreadyUseNum);
		}
	}
	#endregion

	#region login 客户端 服务器 信息不一致

	/// <summary>
	/// Delegate types for a version mismatch and for a setup message with byte data and two version
	/// numbers.
	/// </summary>
	public delegate void MobileErrorVersionHandler();
	public delegate void InitCommRsaHandler(byte[] commInfo, uint srvVersion, uint protoVersion);

	public event MobileErrorVersionHandler OnMobileErrorVersion;

	public event InitCommRsaHandler OnInitCommRsa;

	public void MobileErrorVersion()
	{
		if(OnMobileErrorVersion != null)
		{
			OnMobileErrorVersion();
		}
	}

	/// <summary>
	/// commInfo is forwarded as the same byte array to every handler. This method does not copy or
	/// read it, and srvVersion and protoVersion go through unchanged.
	/// </summary>
	public void InitCommRsa(byte[] commInfo, uint srvVersion, uint protoVersion)
	{
		if (OnInitCommRsa != null)
		{
			OnInitCommRsa(commInfo, srvVersion, protoVersion);
		}
	}
	#endregion


	#region 活动
	#region 签到
	/// <summary>
	/// Action events for this activity group. Each has a Set raise method.
	/// </summary>
	public event Action<SignDailySys> OnSignDailySysInfoDelegate;

	public void SetSignDailySysInfoRes(SignDailySys data)
	{
		if (OnSignDailySysInfoDelegate != null)
		{
			OnSignDailySysInfoDelegate(data);
		}
	}

	public event Action<bool, bool, int> OnGetSignGiftResDelegate;

	/// <summary>
	/// Two bools and then an int result. The two flags would compile if swapped.
	/// </summary>
	public void SetSignGiftRes(bool alreadyReceiveBaseGift, bool alreadyReceiveVipGift, int result)
	{
		if (OnGetSignGiftResDelegate != null)
		{
			OnGetSignGiftResDelegate(alreadyReceiveBaseGift, alreadyReceiveVipGift, result);
		}
	}
	#endregion

	#region 到达等级大礼包
	public event Action<RewardToReachLevel> OnRewardToReachLevelDelegate;

	/// <summary>
	/// Returns whether the reach-level info found any handler.
	/// </summary>
	public bool SetRewardToReachLevelInfo(RewardToReachLevel info)
	{
		if (OnRewardToReachLevelDelegate != null)
		{
			OnRewardToReachLevelDelegate(info);
			return true;
		}
		return false;
	}

	public event Action<int> OnReceiveReachLevelGiftResDelegate;

	public bool SetReceiveReachLevelGiftRes(int result)
	{
		if (OnReceiveReachLevelGiftResDelegate != null)
		{
			OnReceiveReachLevelGiftResDelegate(result);
			return true;
		}
		return false;
	}
	#endregion

	#region 等级强化
	public event Action<uint> OnStrengthRewardBasicInfoDelegate;

	public bool SetStrengthRewardBasicInfo(uint info)
	{
		if (OnStrengthRewardBasicInfoDelegate != null)
		{
			OnStrengthRewardBasicInfoDelegate(info);
			return true;
		}
		return false;
	}

	public event Action<uint, int> OnStrengthRewardDelegate;

	/// <summary>
	/// id before rst, a uint and an int. The result tells the caller only about subscribers.
	/// </summary>
	public bool SetStrengthRewardRst(uint id, int rst)
	{
		if (OnStrengthRewardDelegate != null)
		{
			OnStrengthRewardDelegate(id, rst);
			return true;
		}
		return false;
	}

	#endregion

	#region 每日一豆
	public event Action<OperateOtherActionStruct> OnOperateOtherActionResDelegate;

	public void SetOperateOtherActionRes(OperateOtherActionStruct data)
	{
		if (OnOperateOtherActionResDelegate != null)
		{
			OnOperateOtherActionResDelegate(data);
		}
	}

	public event Action<EOperateActionRst> OnGetOperateOtherActionGiftResDelegate;

	/// <summary>
	/// Forwards the EOperateActionRst value unchanged.
	/// </summary>
	public void SetGetOperateOtherActionGiftRes(EOperateActionRst rst)
	{
		if (OnGetOperateOtherActionGiftResDelegate != null)
		{
			OnGetOperateOtherActionGiftResDelegate(rst);
		}
	}

	#endregion
	#region 累计登录
	public event Action<LoginSevenDaysGiftStruct> OnTotalLoginGiftInfoDelegate;

	public void SetGCGetLoginSevenGiftStatusRes(LoginSevenDaysGiftStruct result)
	{
		if (OnTotalLoginGiftInfoDelegate != null)
		{
			OnTotalLoginGiftInfoDelegate(result);
		}
	}
	public event Action<ELoginSevenDaysRst> OnRequestTotalLoginGiftRstDelegate;

	public void SetRequestTotalLoginGiftRst(ELoginSevenDaysRst rst)
	{
		if (OnRequestTotalLoginGiftRstDelegate != null)
		{
			OnRequestTotalLoginGiftRstDelegate(rst);
		}
	}

	#endregion
	#region 每日任务
	/// <summary>
	/// Daily task delegate types. Each takes a single message object.
	/// </summary>
	public delegate void GetDailyTaskListResHandler(GCGetDailyTaskListRes res);
	public delegate void DiceResHandler(GCDiceRes res);
	public delegate void GetDailyGiftForDailyTaskResHandler(GCGetTaskGiftForDailytaskRes res);
	public delegate void AbandonTaskResHandler(GCAbandonTaskRes res);
	public delegate void CompleteTaskRNResHandler(GCCompleteTaskRNRes res);
	public delegate void GetRandGridAwardResHandler(GCGetRandGridAwardRes res);
	public delegate void GetValuableBoxInDailyBoxResHandler(GCGetValuableBoxInDailyBoxRes res);
	public delegate void AddDiceCountResHandler(GCAddDiceCountRes res);
	public delegate void FightingDefeatRateRstHandler(GCMobileFightingDefeatRateRst rst);
	public delegate void NoticeCliDailyTaskCompleteRstHandler(GCNoticeCliDailyTaskCompleteRes rst);

	public event GetDailyTaskListResHandler OnGetDailyTaskListRes;

	public void GetDailyTaskList(GCGetDailyTaskListRes res)
	{
		if (OnGetDailyTaskListRes != null)
		{
			OnGetDailyTaskListRes(res);
		}
	}

	/// <summary>
	/// Action&lt;bool&gt; event declared among the daily task events; where it is declared has no
	/// effect.
	/// </summary>
	public event Action<bool> OnGetActionPointRst;
	public void GetActionPointRst(bool rst)
	{
		if (OnGetActionPointRst != null)
		{
			OnGetActionPointRst(rst);

		}
	}

	/// <summary>
	/// Carries a single ulong time, separate from the two-value OnGetActionPointUpdateTime in the
	/// network fight region.
	/// </summary>
	public event System.Action<ulong> OnGetActionPointUpdateTimePlus;
	public void GetActionPointTimePlus(ulong time)
	{
		if (OnGetActionPointUpdateTimePlus != null)
		{
			OnGetActionPointUpdateTimePlus(time);

		}
	}

	public event DiceResHandler OnDiceRes;

	public void DiceRes(GCDiceRes res)
	{
		if (OnDiceRes != null)
		{
			OnDiceRes(res);
		}
	}

	public event GetDailyGiftForDailyTaskResHandler OnGetDailyGiftForDailyTaskRes;

	public void GetDailyGiftForDailyTaskRes(GCGetTaskGiftForDailytaskRes res)
	{
		if (OnGetDailyGiftForDailyTaskRes != null)
		{
			OnGetDailyGiftForDailyTaskRes(res);
		}
	}

	public event AbandonTaskResHandler OnAbandonTaskRes;

	public void AbandonTaskRes(GCAbandonTaskRes res)
	{
		if (OnAbandonTaskRes != null)
		{
			OnAbandonTaskRes(res);
		}
	}

	public event CompleteTaskRNResHandler OnCompleteTaskRNRes;

	public void CompleteTaskRNRes(GCCompleteTaskRNRes res)
	{
		if (OnCompleteTaskRNRes != null)
		{
			OnCompleteTaskRNRes(res);
		}
	}

	public event GetRandGridAwardResHandler OnGetRandGridAwardRes;

	public void GetRandGridAwardRes(GCGetRandGridAwardRes res)
	{
		if (OnGetRandGridAwardRes != null)
		{
			OnGetRandGridAwardRes(res);
		}
	}

	public event GetValuableBoxInDailyBoxResHandler OnGetValuableBoxInDailyBoxRes;

	public void GetValuableBoxInDailyBoxRes(GCGetValuableBoxInDailyBoxRes res)
	{
		if (OnGetValuableBoxInDailyBoxRes != null)
		{
			OnGetValuableBoxInDailyBoxRes(res);
		}
	}

	public event AddDiceCountResHandler OnAddDiceCountRes;

	public void AddDiceCountRes(GCAddDiceCountRes res)
	{
		if (OnAddDiceCountRes != null)
		{
			OnAddDiceCountRes(res);
		}
	}

	public event FightingDefeatRateRstHandler OnFightingDefeatRateRst;

	public void FightingDefeatRateRst(GCMobileFightingDefeatRateRst rst)
	{
		if (OnFightingDefeatRateRst != null)
		{
			OnFightingDefeatRateRst(rst);
		}
	}

	public event NoticeCliDailyTaskCompleteRstHandler OnNoticeCliDailyTaskCompleteRst;

	public void NoticeCliDailyTaskCompleteRst(GCNoticeCliDailyTaskCompleteRes rst)
	{
		if (OnNoticeCliDailyTaskCompleteRst != null)
		{
			OnNoticeCliDailyTaskCompleteRst(rst);
		}
	}
	#endregion
	#endregion

	#region pk1v1

	/// <summary>
	/// Delegate types for this region. All but the last take one message object; the last takes a
	/// return code enum.
	/// </summary>
	public delegate void PvpInfoRstHandler(GCMobilePvpInfoRst msg);
	public delegate void PvpGetPrizeRstHandler(GCMobilePvpGetPrizeRst msg);
	public delegate void PvpRankListRstHandler(GCMobilePvpRankListRst msg);
	public delegate void PvpDoublePrizeTimeInfoHandler(GCMobilePvpDoublePrizeTimeInfo msg);
	public delegate void PvpAddChallengeNumHandler(EAddPvpChallengeNumReturnCode eReturn);

	public event PvpInfoRstHandler OnPvpInfoRst;
	public event PvpGetPrizeRstHandler OnPvpGetPrizeRst;
	public event PvpRankListRstHandler OnPvpRankListRst;
	public event PvpDoublePrizeTimeInfoHandler OnPvpDoublePrizeTimeInfo;
	public event PvpAddChallengeNumHandler OnPvpAddChallengeNum;

	public void PvpInfoRst(GCMobilePvpInfoRst msg)
	{
		if(OnPvpInfoRst!= null)
		{
			OnPvpInfoRst(msg);
		}
	}

	public void PvpGetPrizeRst(GCMobilePvpGetPrizeRst msg)
	{
		if(OnPvpGetPrizeRst != null)
		{
			OnPvpGetPrizeRst(msg);
		}
	}

	public void PvpRankListRst(GCMobilePvpRankListRst msg)
	{
		if(OnPvpRankListRst!= null)
		{
			OnPvpRankListRst(msg);
		}
	}

	public void PvpDoublePrizeTimeInfo(GCMobilePvpDoublePrizeTimeInfo msg)
	{
		if(OnPvpDoublePrizeTimeInfo != null)
		{
			OnPvpDoublePrizeTimeInfo(msg);
		}
	}

	public void PvpAddChallengeNum(EAddPvpChallengeNumReturnCode eReturn)
	{
		if(OnPvpAddChallengeNum != null)
		{
			OnPvpAddChallengeNum(eReturn);
		}
	}
	#endregion

	#region achievement
	/// <summary>
	/// Each of the two list transfers uses a begin, a data and an end delegate. Nothing in this
	/// class enforces that order, so handlers that collect pages rely on the caller raising Begin,
	/// then Data for each page, then End.
	/// </summary>
	public delegate void AchievementListPageBeginRstHandler();
	public delegate void AchievementListPageDataRstHandler(AchievementListPage page);
	public delegate void AchievementListPageEndRstHandler();
	public delegate void AchievementChangeRstHandler(int id, int isEstablished, int isRewarded);
	public delegate void AchievementGetRewardRstHandler(int reward, int rewardNum, int id, int result);
	public delegate void AchievementParamListPageBeginRstHandler();
	public delegate void AchievementParamListPageDataRstHandler(AchievementParamListPage page);
	public delegate void AchievementParamListPageEndRstHandler();
	public delegate void AchievementParamChangeRstHandler(int condition, int param);

	public event AchievementListPageBeginRstHandler OnAchievementListPageBeginRst;
	public event AchievementListPageDataRstHandler OnAchievementListPageDataRst;
	public event AchievementListPageEndRstHandler OnAchievementListPageEndRst;
	public event AchievementChangeRstHandler OnAchievementChangeRst;
	public event AchievementGetRewardRstHandler OnAchievementGetRewardRst;

	public event AchievementParamListPageBeginRstHandler OnAchievementParamListPageBeginRst;
	public event AchievementParamListPageDataRstHandler OnAchievementParamListPageDataRst;
	public event AchievementParamListPageEndRstHandler OnAchievementParamListPageEndRst;
	public event AchievementParamChangeRstHandler OnAchievementParamChangeRst;

	/// <summary>
	/// Carries no data. Because it is void, a begin signal with no listener is not recorded.
	/// </summary>
	public void AchievementListPageBeginRst()
	{
		if (OnAchievementListPageBeginRst != null)
		{
			OnAchievementListPageBeginRst();
		}
	}

	public void AchievementListPageDataRst(AchievementListPage page)
	{
		if (OnAchievementListPageDataRst != null)
		{
			OnAchievementListPageDataRst(page);
		}
	}

	public void AchievementListPageEndRst()
	{
		if (OnAchievementListPageEndRst != null)
		{
			OnAchievementListPageEndRst();
		}
	}

	/// <summary>
	/// Three ints in a row, id, isEstablished and isRewarded, so their order must match the
	/// delegate.
	/// </summary>
	public void AchievementChangeRst(int id, int isEstablished, int isRewarded)
	{
		if (OnAchievementChangeRst != null)
		{
			OnAchievementChangeRst(id, isEstablished, isRewarded);
		}
	}

	/// <summary>
	/// Four int values in a row, reward, rewardNum, id and result, so their order must match
	/// AchievementGetRewardRstHandler.
	/// </summary>
	public void AchievementGetRewardRst(int reward, int rewardNum, int id, int result)
	{
		if (OnAchievementGetRewardRst != null)
		{
			OnAchievementGetRewardRst(reward, rewardNum, id, result);
		}
	}

	public void AchievementParamListPageBeginRst()
	{
		if (OnAchievementParamListPageBeginRst != null)
		{
			OnAchievementParamListPageBeginRst();
		}
	}

	public void AchievementParamListPageDataRst(AchievementParamListPage page)
	{
		if (OnAchievementParamListPageDataRst != null)
		{
			OnAchievementParamListPageDataRst(page);
		}
	}

	public void AchievementParamListPageEndRst()
	{
		if (OnAchievementParamListPageEndRst != null)
		{
			OnAchievementParamListPageEndRst();
		}
	}

	/// <summary>
	/// condition then param, both int.
	/// </summary>
	public void AchievementParamChangeRst(int condition, int param)
	{
		if (OnAchievementParamChangeRst != null)
		{
			OnAchievementParamChangeRst(condition, param);
		}
	}

	#endregion

	#region mobile vip
	/// <summary>
	/// Action events for this region. Two of their raise methods return bool; the rest are void.
	/// </summary>
	public event Action<VipData> OnMobileVipInfoDelegate;

	public bool SetMobileVipInfo(VipData data)
	{
		if (OnMobileVipInfoDelegate != null)
		{
			OnMobileVipInfoDelegate(data);
			return true;
		}
		return false;
	}

	public event Action<byte, int, bool> OnMobileVipPickRewardRstDelegate;

	/// <summary>
	/// The int parameter is named EVipRst but is passed as a plain int.
	/// </summary>
	public bool SetMobileVipPickRewardRst(byte vipLevel, int EVipRst, bool isDaily)
	{
		if (OnMobileVipPickRewardRstDelegate != null)
		{
			OnMobileVipPickRewardRstDelegate(vipLevel, EVipRst, isDaily);
			return true;
		}
		return false;
	}

	public event Action<uint> OnVipLevelChangeDelegate;

	public void SetVipLevelChange(uint level)
	{
		if (OnVipLevelChangeDelegate != null)
		{
			OnVipLevelChangeDelegate(level);
		}
	}

	public event Action<uint> OnVipTotalChargeChangeDelegate;

	public void SetVipTotalChargeChange(uint value)
	{
		if (OnVipTotalChargeChangeDelegate != null)
		{
			OnVipTotalChargeChangeDelegate(value);
		}
	}

	public event Action<RoleVipLvData[]> OnRequestRoleVipInfoDelegate;

	/// <summary>
	/// A method whose name starts with On, like the events; it raises OnRequestRoleVipInfoDelegate.
	/// </summary>
	public void OnRequestRoleVipInfo(RoleVipLvData[] data)
	{
		if(OnRequestRoleVipInfoDelegate != null)
		{
			OnRequestRoleVipInfoDelegate(data);
		}
	}
	#endregion



	#region reconnect
	public delegate void ReconnectedCallbackDelegate();

	/// <summary>
	/// The event name has three n's, and subscribers must use that spelling.
	/// </summary>
	public event ReconnectedCallbackDelegate OnReconnnectedCallback;

	/// <summary>
	/// Void and argument-free. When nothing is attached, the notice is dropped.
	/// </summary>
	public void ReconnectedCallback()
	{
		if(OnReconnnectedCallback != null)
		{
			OnReconnnectedCallback();
		}
	}
	#endregion
	#region 挖矿
	public delegate void MineinfoUpdateDelegate(GCScoopMineSysRes info);

	public event MineinfoUpdateDelegate OnMineinfoUpdate;

	/// <summary>
	/// Forwards the message object unchanged. Because it is void, delivery cannot be checked.
	/// </summary>
	public void MineinfoUpdate(GCScoopMineSysRes info)
	{
		if(OnMineinfoUpdate != null)
		{
			OnMineinfoUpdate(info);
		}
	}

	public delegate void StartScoopMineDelegate();

	public event StartScoopMineDelegate OnStartScoopMine;

	public void StartScoopMine()
	{
		if(OnStartScoopMine != null)
		{
			OnStartScoopMine();
		}
	}

	public delegate void GetMineRewardResDelegate(CurMineStatus state);

	public event GetMineRewardResDelegate OnGetMineRewardRes;

	public void GetMineRewardRes(CurMineStatus state)
	{
		if(OnGetMineRewardRes != null)
		{
			OnGetMineRewardRes(state);
		}
	}

	#endregion
	#region 伤心桥梦魇神殿
	/// <summary>
	/// Delegate types for this region. Each takes one message object.
	/// </summary>
	public delegate void DevilSquareInfoRstDelegate(GCMobileGetDevilSquareInfoRst msg);
	public delegate void DevilSquareFightRstDelegate(GCMobileDevilSquareFightRst msg);
	public delegate void DevilSquareFightRewardRstDelegate(GCMobileDevilSquareFightRewardRst msg);
	public delegate void DevilSquareBuyTimesRstDelegate(GCMobileDevilSquareBuyTimesRst msg);

	public event DevilSquareInfoRstDelegate OnDevilSquareInfoRst;

	public event DevilSquareFightRstDelegate OnDevilSquareFightRst;

	public event DevilSquareFightRewardRstDelegate OnDevilSquareFightRewardRst;

	public event DevilSquareBuyTimesRstDelegate OnDevilSquareBuyTimesRst;

	public void DevilSquareInfoRst(GCMobileGetDevilSquareInfoRst msg)
	{
		if(OnDevilSquareInfoRst != null)
		{
			OnDevilSquareInfoRst(msg);
		}
	}

	public void DevilSquareFightRst(GCMobileDevilSquareFightRst msg)
	{
		if(OnDevilSquareFightRst!= null)
		{
			OnDevilSquareFightRst(msg);
		}
	}

	public void DevilSquareFightRewardRst(GCMobileDevilSquareFightRewardRst msg)
	{
		if(OnDevilSquareFightRewardRst != null)
		{
			OnDevilSquareFightRewardRst(msg);
		}
	}

	public void DevilSquareBuyTimesRst(GCMobileDevilSquareBuyTimesRst msg)
	{
		if(OnDevilSquareBuyTimesRst != null)
		{
			OnDevilSquareBuyTimesRst(msg);
		}
	}

	#endregion

	#region 蹋天关
	/// <summary>
	/// Delegate types. BloodCastleSwitchLevelDelegate has the same shape as SwitchLevelHandler but
	/// is a distinct type with its own event.
	/// </summary>
	public delegate void BloodCastleSwitchLevelDelegate(int iLevelID);
	public delegate void BloodCastleInfoRstDelegate(GCGetBloodyCastleInfoRst msg);
	public delegate void RefreshBloodCastleStartMatchDelegate();
	public delegate void RefreshBloodyCastleCancelMatchDelegate(GCBloodyCastleMatchResultRst msg);
	public delegate void RefreshBloodCastleCanceMatchDelegate(int cancecode);
	public delegate void BloodCasstleAcquaredExpRstDelegate(GCBloodyCastleAcquaredExpRst msg);
	public delegate void BloodCasstleCoffinRewardRstDelegate(GCBloodyCastleCoffinRewardRst msg);
	public delegate void BloodyCastleCoffinHurtInfoRstDelegate(GCBloodyCastleCoffinHurtInfoRst msg);
	public delegate void BloodyCastleRewardRstDelegate(GCBloodyCastleRewardRst msg);
	public delegate void BloodyCastleEndTimeDelegate(uint endtime);
	public delegate void BloodyCastleAddTeamByInviteHandler(GCBloodyCastleAddFromInviterRst rst);

	public event BloodCastleSwitchLevelDelegate OnBloodCastleSwitchLevel;

	public event BloodCastleInfoRstDelegate OnBloodCastleInfoRst;

	public event RefreshBloodCastleStartMatchDelegate OnBloodCastleStartMatch;

	public event BloodCasstleAcquaredExpRstDelegate OnBloodCasstleAcquaredExpRst;

	public event BloodCasstleCoffinRewardRstDelegate OnBloodCasstleCoffinRewardRst;

	public event BloodyCastleCoffinHurtInfoRstDelegate OnBloodyCastleCoffinHurtInfoRst;

	public event RefreshBloodyCastleCancelMatchDelegate OnBloodyCastleMatchResult;

	public event BloodyCastleRewardRstDelegate OnBloodyCastleRewardRst;

	public event RefreshBloodCastleCanceMatchDelegate OnBloodCastleCanceMatch;

	public event BloodyCastleEndTimeDelegate OnBloodyCastleEndTime;

	public event BloodyCastleAddTeamByInviteHandler OnBloodyCastleAddTeamByInvite;
	/// <summary>
	/// The only bool raise in this group. It uses a separate event from OnSwitchLevel, so
	/// SwitchLevel handlers do not hear it.
	/// </summary>
	public bool BloodCastleSwitchLevel(int iLevelID)
	{
		if (OnBloodCastleSwitchLevel != null)
		{
			OnBloodCastleSwitchLevel(iLevelID);
			return true;
		}
		return false;
	}

	public void BloodCastleInfoRst(GCGetBloodyCastleInfoRst msg)
	{
		if (OnBloodCastleInfoRst != null)
		{
			OnBloodCastleInfoRst(msg);
		}
	}

	public void BloodCastleStartMatch() 
	{
		if (OnBloodCastleStartMatch != null)
		{
			OnBloodCastleStartMatch();
		}
	}

	/// <summary>
	/// Raises OnBloodyCastleMatchResult, whose delegate type is
	/// RefreshBloodyCastleCancelMatchDelegate.
	/// </summary>
	public void BloodyCastleMatchResult(GCBloodyCastleMatchResultRst msg)
	{
		if (OnBloodyCastleMatchResult != null)
		{
			OnBloodyCastleMatchResult(msg);
		}
	}

	/// <summary>
	/// Forwards the cancel code as an int to OnBloodCastleCanceMatch.
	/// </summary>
	public void BloodCastleCanceMatch(int cancecode)
	{
		if (OnBloodCastleCanceMatch != null)
		{
			OnBloodCastleCanceMatch(cancecode);
		}
	}

	public void BloodCasstleAcquaredExpRst(GCBloodyCastleAcquaredExpRst msg)
	{
		if (OnBloodCasstleAcquaredExpRst != null)
		{
			OnBloodCasstleAcquaredExpRst(msg);
		}
	}

	public void BloodCasstleCoffinRewardRst(GCBloodyCastleCoffinRewardRst msg)
	{
		if (OnBloodCasstleCoffinRewardRst != null)
		{
			OnBloodCasstleCoffinRewardRst(msg);
		}
	}

	public void BloodyCastleCoffinHurtInfoRst(GCBloodyCastleCoffinHurtInfoRst msg)
	{
		if (OnBloodyCastleCoffinHurtInfoRst != null)
		{
			OnBloodyCastleCoffinHurtInfoRst(msg);
		}
	}

	public void BloodyCastleRewardRst(GCBloodyCastleRewardRst msg)
	{
		if(OnBloodyCastleRewardRst != null)
		{
			OnBloodyCastleRewardRst(msg);
		}
	}

	/// <summary>
	/// Forwards endtime as a uint, unchanged.
	/// </summary>
	public void BloodyCastleEndTime(uint endtime)
	{
		if(OnBloodyCastleEndTime != null)
		{
			OnBloodyCastleEndTime(endtime);
		}
	}

	public void BloodyCastleAddTeamByInvite(GCBloodyCastleAddFromInviterRst rst)
	{
		if (OnBloodyCastleAddTeamByInvite != null)
		{
			OnBloodyCastleAddTeamByInvite(rst);
		}
	}
	#endregion

	#region Tencent

	/// <summary>
	/// Action events for this region. Their raise methods use the Set prefix.
	/// </summary>
	public event Action<uint, ulong, string, string> OnTencentQueryTokenDelegate;
	public event Action<uint, string, ulong> OnTencentSendApRstDelegate;
	public event Action<GCRankCenterRecvHeartRst> OnTencentRcvApRstDelegate;
	
	public event Action<uint, uint> OnRcvHeartTimesDelegate;

	/// <summary>
	/// Forwards an error code, a role ID and two strings. token and url are both strings and would
	/// compile if swapped.
	/// </summary>
	public void SetTencentQueryToken(uint errorCode, ulong roleId, string token, string url)
	{
		if (OnTencentQueryTokenDelegate != null)
		{
			OnTencentQueryTokenDelegate(errorCode, roleId, token, url);
		}
	}

	/// <summary>
	/// openId sits between the error code and the role ID, matching the Action's type arguments.
	/// </summary>
	public void SetTencentSendApRst(uint errorCode, string openId, ulong roleId)
	{
		if (OnTencentSendApRstDelegate != null)
		{
			OnTencentSendApRstDelegate(errorCode, openId, roleId);
		}
	}
	
	public void SetTencentRcvApRst(GCRankCenterRecvHeartRst msg)
	{
		if (OnTencentRcvApRstDelegate != null)
		{
			OnTencentRcvApRstDelegate(msg);
		}
	}
	
	/// <summary>
	/// usedTimes and then totalTimes, both uint, so a swap would compile.
	/// </summary>
	public void SetRcvHeartTimes(uint usedTimes, uint totalTimes)
	{
		if(OnRcvHeartTimesDelegate != null)
		{
			OnRcvHeartTimesDelegate(usedTimes,totalTimes);
		}
	}

	#endregion

	#region friend
	/// <summary>
	/// Friend events, all declared as Action events with Set raise methods.
	/// </summary>
	public event Action<FriendRecvAPInfo> OnGetFriendRecvAPInfoDelegate;
	
	public event Action<int> OnGCFriendSendAPRstDelegate;

	public event Action<int, int> OnGCFriendAPRstDelegate;

	public event Action<GCGetFriendListRst> OnGCGetFriendListRstDelegate;

	public event Action<GCGetFriendInviteListRst> OnGCGetFriendInviteListRstDelegate;

	public event Action<GCAddFriendRst> OnGCAddFriendRstDelegate;

	public event Action<GCAgreeFriendRst> OnGCAgreeFriendRstDelegate;

	public event Action<GCDelFriendRst> OnGCDelFriendRstDelegate;

	public event Action<RemotePlayerInfo, RemotePlayerArtifactSignetList> OnGCGetFriendDetailInfoRstDelegate;

	public void SetGetFriendRecvAPInfo(FriendRecvAPInfo data)
	{
		if (OnGetFriendRecvAPInfoDelegate != null)
			OnGetFriendRecvAPInfoDelegate(data);
	}

	public void SetOnGCFriendSendAPRst(int rst)
	{
		if (OnGCFriendSendAPRstDelegate != null)
			OnGCFriendSendAPRstDelegate(rst);
	}

	/// <summary>
	/// getAp defaults to 0, so SetOnGCFriendAPRst(rst) delivers rst together with 0 to the
	/// handlers.
	/// </summary>
	public void SetOnGCFriendAPRst(int rst, int getAp = 0)
	{
		if(OnGCFriendAPRstDelegate != null)
		{
			OnGCFriendAPRstDelegate(rst, getAp);
		}
	}

	public void SetGCGetFriendListRst(GCGetFriendListRst rst)
	{
		if (OnGCGetFriendListRstDelegate != null)
			OnGCGetFriendListRstDelegate(rst);
	}

	public void SetGCGetFriendInviteListRst(GCGetFriendInviteListRst rst)
	{
		if (OnGCGetFriendInviteListRstDelegate != null)
			OnGCGetFriendInviteListRstDelegate(rst);
	}

	public void SetGCAddFriendRst(GCAddFriendRst rst)
	{
		if (OnGCAddFriendRstDelegate != null)
			OnGCAddFriendRstDelegate(rst);
	}

	public void SetGCAgreeFriendRst(GCAgreeFriendRst rst)
	{
		if (OnGCAgreeFriendRstDelegate != null)
			OnGCAgreeFriendRstDelegate(rst);
	}

	public void SetGCDelFriendRst(GCDelFriendRst rst)
	{
		if (OnGCDelFriendRstDelegate != null)
			OnGCDelFriendRstDelegate(rst);
	}

	/// <summary>
	/// Forwards the player info and the signet list as a pair to a single Action event.
	/// </summary>
	public void SetGCGetFriendDetailInfoRst(RemotePlayerInfo info, RemotePlayerArtifactSignetList signetList)
	{
		if (OnGCGetFriendDetailInfoRstDelegate != null)
			OnGCGetFriendDetailInfoRstDelegate(info, signetList);
	}
	#endregion

	#region Golden 金殿

	/// <summary>
	/// Action events for this region. Both raise methods are void.
	/// </summary>
	public event Action<GCMobileDrawGoldenHallBoxRst> OnGoldenHallBoxRstDelegate;

	public event Action<GCMobileGoldenHallBoxBaseInfoRst> OnGoldHallLeftTimesDelegate;

	public void SetGoldenHallBoxRst(GCMobileDrawGoldenHallBoxRst msg)
	{
		if(OnGoldenHallBoxRstDelegate != null)
		{
			OnGoldenHallBoxRstDelegate(msg);
		}
	}

	public void SetGoldHallLeftTimes(GCMobileGoldenHallBoxBaseInfoRst msg)
	{
		if(OnGoldHallLeftTimesDelegate != null)
		{
			OnGoldHallLeftTimesDelegate(msg);
		}
	}
	#endregion

	#region Recharge
	/// <summary>
	/// Three argument-free Action events.
	/// </summary>
	public event Action OnRechargeListUpdateDelegate;
	public event Action OnRechargeSysInfoRstDelegate;
	public event Action OnPickRechargeRewardCuccessful;
	/// <summary>
	/// A method whose name starts with On, like the events; it raises OnRechargeListUpdateDelegate.
	/// </summary>
	public void OnRechargeListUpdate()
	{
		if(OnRechargeListUpdateDelegate != null)
		{
			OnRechargeListUpdateDelegate();
		}
	}

    public void OnRechargeSysInfoRst()
    {
        if(OnRechargeSysInfoRstDelegate != null)
        {
            OnRechargeSysInfoRstDelegate();
        }
    }

	/// <summary>
	/// Raises OnPickRechargeRewardCuccessful, spelled as it is declared.
	/// </summary>
	public void PickRechargeRewardCuccessful()
	{
		if (OnPickRechargeRewardCuccessful != null)
			OnPickRechargeRewardCuccessful();
	}
	#endregion

	#region tss
	/// <summary>
	/// Report delegate types: one takes data with an int length, the other takes nothing.
	/// </summary>
	public delegate void TssClientReportRstHandler(TssData data, int len);
	public delegate void TssClientReportEndRstHandler();

	public event TssClientReportRstHandler OnTssClientReportRst;
	public event TssClientReportEndRstHandler OnTssClientReportEndRst;

	/// <summary>
	/// len is forwarded beside data, and this method does not compare the two.
	/// </summary>
	public void TssClientReportRst(TssData data, int len)
	{
		if (OnTssClientReportRst != null)
		{
			OnTssClientReportRst(data, len);
		}
		
	}

	public void TssClientReportEndRst()
	{
		if (OnTssClientReportEndRst != null)
		{
			OnTssClientReportEndRst();
		}
	}

	#endregion


	#region 黄金城战
	/// <summary>
	/// Delegate types for this region. One takes a string, and one pairs a count with an array.
	/// </summary>
	public delegate void GoldenHallFightEndDelegate(GCGoldenHallFightEnd msg);
	public delegate void SetCastleKingNameDelegate(string msg);

	public delegate void GoldenHallThunderInfoRstDelegate(uint canUseThunderTimes, GoldenHallThunderDmgInfo[] thunderDmgInfo);

	public event GoldenHallFightEndDelegate OnGoldenHallFightEnd;

	public event SetCastleKingNameDelegate OnSetCastleKingName;

	public event GoldenHallThunderInfoRstDelegate OnGoldenHallThunderInfoRst;

	public bool GoldenHallFightEnd(GCGoldenHallFightEnd msg)
	{
		if (OnGoldenHallFightEnd != null)
		{
			OnGoldenHallFightEnd(msg);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Passes the string through unchanged, null included.
	/// </summary>
	public bool SetCastleKingName(string msg)
	{
		if (OnSetCastleKingName != null)
		{
			OnSetCastleKingName(msg);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The damage array is shared by reference among handlers.
	/// </summary>
	public void GoldenHallThunderInfoRst(uint canUseThunderTimes, GoldenHallThunderDmgInfo[] thunderDmgInfo)
	{
		if (OnGoldenHallThunderInfoRst != null)
		{
			OnGoldenHallThunderInfoRst(canUseThunderTimes, thunderDmgInfo);
		}
	}
	#endregion

	#region Operation Action

	#region RechargePoint
	/// <summary>
	/// Action events with Set raise methods. The first pairs activity info with player info.
	/// </summary>
	public event Action<RechargePointActivityInfo, RechargePointPlayerInfo> OnGetRechargePointExchangeInfoRstDelegate;
	public event Action<RechargePointPlayerInfo> OnGetRechargePointExchangeItemRstDelegate;

	public void SetGetRechargePointExchangeInfoRst(RechargePointActivityInfo activityInfo, RechargePointPlayerInfo playerInfo)
	{
		if (OnGetRechargePointExchangeInfoRstDelegate != null)
		{
			OnGetRechargePointExchangeInfoRstDelegate(activityInfo, playerInfo);
		}
	}

	/// <summary>
	/// A method whose name ends in Delegate; it raises OnGetRechargePointExchangeItemRstDelegate.
	/// </summary>
	public void SetGetRechargePointExchangeItemRstDelegate(RechargePointPlayerInfo playerInfo)
	{
		if(OnGetRechargePointExchangeItemRstDelegate != null)
		{
			OnGetRechargePointExchangeItemRstDelegate(playerInfo);
		}
	}
	#endregion

	#region Operator
	/// <summary>
	/// Operation task delegate types. The end delegate pairs a flag with a fund type.
	/// </summary>
	public delegate void GetOperationActionTaskInfoResDelegate(OperateActionTaskStruct[] arrTasks);
	public delegate void GetOperationActionTaskInfoEndResDelegate(bool end, int depositFundType);
	public delegate void GetOperationActionTaskInfoInThePlayerResDelegate(OperateActionTaskExeInfo[] allActionTask);
	public delegate void GetOperationActionTaskInfoInConfigResDelegate(OperateActionTaskStructInConfig[] allActionTask);
	public delegate void GetOperationActionTaskAwardResDelegate(int resCode);
	public event GetOperationActionTaskInfoResDelegate OnGetOperationActionTaskInfoRes;
	public event GetOperationActionTaskInfoEndResDelegate OnGetOperationActionTaskInfoEndRes;
	public event GetOperationActionTaskInfoInThePlayerResDelegate OnGetOperationActionTaskInfoInThePlayerRes;
	public event GetOperationActionTaskInfoInConfigResDelegate OnGetOperationActionTaskInfoInConfigRes;
	public event GetOperationActionTaskAwardResDelegate OnGetOperationActionTaskAwardRes;
	public void GetOperationActionTaskInfoRes(OperateActionTaskStruct[] arrTasks)
	{
		if (OnGetOperationActionTaskInfoRes != null)
		{
			OnGetOperationActionTaskInfoRes(arrTasks);
		}
	}

	/// <summary>
	/// Pairs the end flag with a fund type. Both go to the handlers unchanged.
	/// </summary>
	public void GetOperationActionTaskInfoEndRes(bool end,int depositFundType)
	{
		if (OnGetOperationActionTaskInfoEndRes!=null)
		{
			OnGetOperationActionTaskInfoEndRes(end,depositFundType);
		}
	}

	public void GetOperationActionTaskInfoInThePlayerRes(OperateActionTaskExeInfo[] allActionTask)
	{
		if (OnGetOperationActionTaskInfoInThePlayerRes != null)
		{
			OnGetOperationActionTaskInfoInThePlayerRes(allActionTask);
		}
	}

	public void GetOperationActionTaskInfoInConfigRes(OperateActionTaskStructInConfig[] allActionTask)
	{
		if (OnGetOperationActionTaskInfoInConfigRes !=null)
		{
			OnGetOperationActionTaskInfoInConfigRes(allActionTask);
		}
	}

	public void GetOperationActionTaskAwardRes(int resCode)
	{
		if (OnGetOperationActionTaskAwardRes !=null)
		{
			OnGetOperationActionTaskAwardRes(resCode);
		}
	}
	#endregion

	#region DepositFund
	/// <summary>
	/// Single-result delegate and event.
	/// </summary>
	public delegate void DepositFundResDelegate(int resCode);
	public event DepositFundResDelegate OnDepositFundRes;

	public void DepositFundRes(int resCode)
	{
		if (OnDepositFundRes!=null)
		{
			OnDepositFundRes(resCode);
		}
	}
	#endregion

	#region RedEnvelope
	/// <summary>
	/// Red envelope delegate types. Two of them take three ints in a row.
	/// </summary>
	public delegate void GetNormalRedEnvelopeResDelegate(RedEnvelopeConfigBaseInfo[] baseInfos);
	public delegate void GetRedEnvelopeInfoInPlayerResDelegate( RedEnvelopeStructInPlayerInfo[] redEnvelopeInfos);
	public delegate void SaveRedEnvelopeResDelegate(int tagID, int redEnvelopeStatusType, int result);
	public delegate void GetRedEnvelopeRewardResDelegate(int tagID, int redEnvelopeStatusType, int result);

	public event GetNormalRedEnvelopeResDelegate OnGetNormalRedEnvelopeRes;
	public event GetRedEnvelopeInfoInPlayerResDelegate OnGetRedEnvelopeInfoInPlayerRes;
	public event SaveRedEnvelopeResDelegate OnSaveRedEnvelopeRes;
	public event GetRedEnvelopeRewardResDelegate OnGetRedEnvelopeRewardRes;

	public void GetNormalRedEnvelopeRes(RedEnvelopeConfigBaseInfo[] baseInfos)
	{
		if (OnGetNormalRedEnvelopeRes != null)
		{
			OnGetNormalRedEnvelopeRes(baseInfos);
		}
	}

	public void GetRedEnvelopeInfoInPlayerRes(RedEnvelopeStructInPlayerInfo[] redEnvelopeInfos)
	{
		if (OnGetRedEnvelopeInfoInPlayerRes != null)
		{
			OnGetRedEnvelopeInfoInPlayerRes(redEnvelopeInfos);
		}
	}

	/// <summary>
	/// tagID, status type and result are three ints in a row. A swap would compile, so the order
	/// must follow SaveRedEnvelopeResDelegate.
	/// </summary>
	public void SaveRedEnvelopeRes(int tagID,int redEnvelopeStatusType,int result)
	{
		if (OnSaveRedEnvelopeRes !=null)
		{
			OnSaveRedEnvelopeRes(tagID,redEnvelopeStatusType,result);
		}
	}

	public void GetRedEnvelopeRewardRes(int tagID,int redEnvelopeStatusType,int result)
	{
		if (OnGetRedEnvelopeRewardRes !=null)
		{
			OnGetRedEnvelopeRewardRes(tagID,redEnvelopeStatusType,result);
		}
	}
	#endregion

	#region Carnival
	/// <summary>
	/// Delegate types for this region. The first is spelled Delgate.
	/// </summary>
	public delegate void CarnivalGetTaskListRstDelgate(GCCarnivalGetTaskListRst rst);

	public delegate void CarnivalGetRoleTaskInfoRstDelegate(GCCarnivalGetRoleTaskInfoRst rst);

	public delegate void CarnivalRewardRstDelegate(GCCarnivalRewardRst msg);

	public event CarnivalGetTaskListRstDelgate OnCarnivalGetTaskListRst;

	public event CarnivalGetRoleTaskInfoRstDelegate OnCarnivalGetRoleTaskInfoRst;

	public event CarnivalRewardRstDelegate OnCarnivalRewardRst;

    public void CarnivalGetTaskListRst(GCCarnivalGetTaskListRst rst)
    {
        if(OnCarnivalGetTaskListRst != null)
        {
            OnCarnivalGetTaskListRst(rst);
        }
	}
    /// <summary>
    /// Raises OnCarnivalGetRoleTaskInfoRst, even though the method name refers to the task list.
    /// </summary>
    public void CarnivalGetTaskListInfoRst(GCCarnivalGetRoleTaskInfoRst rst)
	{
        if (OnCarnivalGetRoleTaskInfoRst != null)
		{
            OnCarnivalGetRoleTaskInfoRst(rst);
		}
	}

	public void CarnivalRewardRst(GCCarnivalRewardRst rst)
	{
		if (OnCarnivalRewardRst != null)
		{
			OnCarnivalRewardRst(rst);
		}
	}
	#endregion

	#region BranchTask

	/// <summary>
	/// Branch task delegate types. The change notice pairs an int with a ushort.
	/// </summary>
	public delegate void GetBranchTaskDelegate(BranchTaskInfo rst);

	public delegate void PickBranchTaskRewardRstDelegate(int rst);

	public delegate void BranhTaskChangeNtfDelegate(int rst, ushort newvalue);

	public event GetBranchTaskDelegate OnGetBranchTaskRst;

	public event PickBranchTaskRewardRstDelegate OnPickBranchTaskRewardRst;

	public event BranhTaskChangeNtfDelegate OnBranhTaskChangeNtf;

	public void GetBranchTaskRst(BranchTaskInfo rst)
	{
		if (OnGetBranchTaskRst != null)
		{
			OnGetBranchTaskRst(rst);
		}
	}
	public void PickBranchTaskRewardRst(int rst)
	{
		if (OnPickBranchTaskRewardRst != null)
		{
			OnPickBranchTaskRewardRst(rst);
		}
	}

	/// <summary>
	/// Raises OnBranhTaskChangeNtf, spelled as declared, with the int and the new ushort value.
	/// </summary>
	public void BranhTaskChangeNtf(int rst,ushort newvalue)
	{
		if (OnBranhTaskChangeNtf != null)
		{
			OnBranhTaskChangeNtf(rst,newvalue);
		}
	}
	#endregion

	#region Purcharse

	public delegate void GetPurcharseLimiItemDelegate(string tagName, OperateActionTaskPurcharse msg,bool isFirstDayLogIn);
	public event GetPurcharseLimiItemDelegate OnGetPurcharseLimiItem;

	/// <summary>
	/// tagName, the message and the first-login flag go through in that order.
	/// </summary>
	public void GetPurcharseLimiItem(string tagName, OperateActionTaskPurcharse msg,bool isFirstDayLogIn)
	{
		if (OnGetPurcharseLimiItem != null)
		{
			OnGetPurcharseLimiItem(tagName, msg,isFirstDayLogIn);
		}
	}
	#endregion

	#region BuyLimitTime
	public delegate void BuyLimitUseBlueCrystalRstDelegate(int rst);

	public event BuyLimitUseBlueCrystalRstDelegate OnBuyLimitUseBlueCrystalRst;

	public void BuyLimitUseBlueCrystalRst(int rst)
    {
        if (OnBuyLimitUseBlueCrystalRst != null)
        {
            OnBuyLimitUseBlueCrystalRst(rst);
        }
    }
    #endregion

    #region WeeklyGiftPackage
    public delegate void OpenLotteryBoxDelegate();
    /// <summary>
    /// A public delegate field, not an event, so outside code can reassign or invoke it.
    /// OpenLotteryBoxUI is the guarded way to invoke it from this class.
    /// </summary>
    public OpenLotteryBoxDelegate OnOpenLotteryBoxUI;

    /// <summary>
    /// A public Action field with no raise method in this class. Any caller that invokes it
    /// directly must check for null first, as every raise method here does.
    /// </summary>
    public Action OpenCrystalLandUI;

	public void OpenLotteryBoxUI()
	{
		if (OnOpenLotteryBoxUI != null)
		{
			OnOpenLotteryBoxUI();
		}
	}
    #endregion

    #region ValuableBox
    /// <summary>
    /// The first delegate pairs a uint array with a ushort array.
    /// </summary>
    public delegate void CGOpenValueableBoxInfoResDelegate(uint[] nextClickTime, ushort[] todayOpenTimes);
	public delegate void GetValueableBoxResDelegate(ItemInOpenValueableBoxReward[] itemlist);
	public delegate void OpenValueableBoxBroadcastDelegate(BroadcastInOpenValueableBox[] broadcastList);

	public event CGOpenValueableBoxInfoResDelegate OnCGOpenValueableBoxInfoRes;
	public event GetValueableBoxResDelegate OnGetValueableBoxRes;
	public event OpenValueableBoxBroadcastDelegate OnOpenValueableBoxBroadcast;

	/// <summary>
	/// The two arrays are forwarded together, and nothing here checks that their lengths match.
	/// </summary>
	public void OpenValueableBoxInfoRes(uint[] nextClickTime, ushort[] todayOpenTimes)
	{
		if (OnCGOpenValueableBoxInfoRes != null)
		{
			OnCGOpenValueableBoxInfoRes(nextClickTime, todayOpenTimes);
		}
	}
	public void GetValueableBoxRes(ItemInOpenValueableBoxReward[] itemlist)
	{
		if (OnGetValueableBoxRes != null)
		{
			OnGetValueableBoxRes(itemlist);
		}
	}

	public void OpenValueableBoxBroadcast(BroadcastInOpenValueableBox[] broadcastList)
	{
		if (OnOpenValueableBoxBroadcast != null)
		{
			OnOpenValueableBoxBroadcast(broadcastList);
		}
	}

	#endregion

	#region 镖车
	/// <summary>
	/// Escort delegate types. Several take only a flag or an ID.
	/// </summary>
	public delegate void OpenEscortDartCarUIDelegate(bool open);
	public delegate void GetSelfEscortInfoRstDelegate(EscortData data);
	public delegate void SelectEscortRstDelegate(bool isCrystal, uint escortid);
	public delegate void CancelSelectEscortRstDelegate(uint escortid);
	public delegate void GetCanBePlunderListRstDelegate(CanBePlunderEscort[] canBePlunderList);
	public delegate void GetPlunderEscortInfoRstDelegate(GCGetPlunderEscortInfoRst data);
	/// <summary>
	/// Four uint values in a row, so their order must match the delegate.
	/// </summary>
	public delegate void EscortObjChangeNtfDelegate(uint serTick, uint DurationTime, uint goblingsTotalHurt, uint carrierTotalHurt);
	public delegate void EscortResultNtfDelegate(int result, uint exp, uint gold);
	public delegate void StartEscortOrPlunderRstDelegate(bool isEscort);
	public delegate void PickEscortProgressRewardRstDelegate(uint progressId);
	public delegate void EscortUseInvincibleRstDelegate();
	public event OpenEscortDartCarUIDelegate OnOpenEscortDartCarUI;
	public event GetSelfEscortInfoRstDelegate OnGetSelfEscortInfoRst;
	public event SelectEscortRstDelegate OnSelectEscortRst;
	public event CancelSelectEscortRstDelegate OnCancelSelectEscortRst;
	public event GetCanBePlunderListRstDelegate OnGetCanBePlunderListRst;
	public event GetPlunderEscortInfoRstDelegate OnGetPlunderEscortInfoRst;
	public event EscortObjChangeNtfDelegate OnEscortObjChangeNtf;
	public event EscortResultNtfDelegate OnEscortResultNtf;
	public event StartEscortOrPlunderRstDelegate OnStartEscortOrPlunderRst;
	public event PickEscortProgressRewardRstDelegate OnPickEscortProgressRewardRst;
	public event EscortUseInvincibleRstDelegate OnEscortUseInvincibleRst;

	public void OpenEscortDartCarUI(bool open)
	{
		if(OnOpenEscortDartCarUI != null)
		{
			OnOpenEscortDartCarUI(open);
		}
	}

	public void GetSelfEscortInfoRst(EscortData data)
	{
		if (OnGetSelfEscortInfoRst != null)
		{
			OnGetSelfEscortInfoRst(data);
		}
	}

	public void SelectEscortRst(bool isCrystal, uint escortid)
	{
		if(OnSelectEscortRst != null)
		{
			OnSelectEscortRst(isCrystal, escortid);
		}
	}

	public void CancelSelectEscortRst(uint escortid)
	{
		if(OnCancelSelectEscortRst!= null)
		{
			OnCancelSelectEscortRst(escortid);
		}
	}

	public void GetCanBePlunderListRst(CanBePlunderEscort[] canBePlunderList)
	{
		if(OnGetCanBePlunderListRst != null)
		{
			OnGetCanBePlunderListRst(canBePlunderList);
		}
	}

	public void GetPlunderEscortInfoRst(GCGetPlunderEscortInfoRst data)
	{
		if(OnGetPlunderEscortInfoRst != null)
		{
			OnGetPlunderEscortInfoRst(data);
		}
	}

	/// <summary>
	/// Forwards serTick, DurationTime and the two hurt totals by position.
	/// </summary>
	public void EscortObjChangeNtf(uint serTick, uint DurationTime, uint goblingsTotalHurt, uint carrierTotalHurt)
	{
		if(OnEscortObjChangeNtf != null)
		{
			OnEscortObjChangeNtf(serTick, DurationTime,goblingsTotalHurt, carrierTotalHurt);
		}
	}

	/// <summary>
	/// Result code, then exp, then gold; exp and gold are both uint.
	/// </summary>
	public void EscortResultNtf(int result, uint exp, uint gold)
	{
		if (OnEscortResultNtf != null)
			OnEscortResultNtf(result, exp, gold);
	}

	public void StartEscortOrPlunderRst(bool isEscort)
	{
		if (OnStartEscortOrPlunderRst != null)
			OnStartEscortOrPlunderRst(isEscort);
	}

	public void PickEscortProgressRewardRst(uint progressId)
	{
		if (OnPickEscortProgressRewardRst != null)
			OnPickEscortProgressRewardRst(progressId);
	}

	public void EscortUseInvincibleRst()
	{
		if (OnEscortUseInvincibleRst != null)
			OnEscortUseInvincibleRst();
	}

	#endregion

	#region Exchange GC Add Property
	/// <summary>
	/// Public Action fields, not events. Outside code can assign them with = and discard any
	/// earlier handlers.
	/// </summary>
	public Action<GCMobileExchangeItemRes, bool> OnExchangeFromLocalDelegate;

	public Action<GCMobileExchangeItemGMRes, bool> OnExchangeFromGMDelegate;

	public Action<GCMobileExchangeInfoInPlayerRes> OnExchangeProgressDataDelegate;

	/// <summary>
	/// InMainUI is forwarded unchanged beside the exchange data.
	/// </summary>
	public void SetExchangeFromLocal(GCMobileExchangeItemRes data,bool InMainUI)
	{
		if (OnExchangeFromLocalDelegate != null)
		{
			OnExchangeFromLocalDelegate(data, InMainUI);
		}
	}

	public void SetExchangeFromGM(GCMobileExchangeItemGMRes data, bool InMainUI)
	{
		if (OnExchangeFromGMDelegate != null)
		{
			OnExchangeFromGMDelegate(data, InMainUI);
		}
	}

	public void SetExchangeProgressData(GCMobileExchangeInfoInPlayerRes data)
	{
		if (OnExchangeProgressDataDelegate != null)
		{
			OnExchangeProgressDataDelegate(data);
		}
	}

    #region 运营物品兑换
    /// <summary>
    /// Action event with a result and two ushort values; activityId comes before alreadyRcvNum.
    /// </summary>
    public event Action<OperationActionSysRst, ushort, ushort> OnGetExchangeItemRstDelegate;

	public void SetGetExchangeItemRst(OperationActionSysRst rst, ushort activityId, ushort alreadyRcvNum)
	{
        if(OnGetExchangeItemRstDelegate !=null)
        {
			OnGetExchangeItemRstDelegate(rst, activityId, alreadyRcvNum);
		}
	}
	#endregion

	#region 点金手
	public event Action<GCMobileGetGoldTreeInfoRst> OnGoldTreeBasicInfoDelegate;

	public void SetGoldTreeBasicInfo(GCMobileGetGoldTreeInfoRst basicInfo)
	{
		if (OnGoldTreeBasicInfoDelegate != null)
		{
			OnGoldTreeBasicInfoDelegate(basicInfo);
		}
	}

	public event Action<GCMobileGoldTreeBuyRst> OnGoldTreeBuyRstDelegate;

	public void SetGoldTreeBuyRst(GCMobileGoldTreeBuyRst rst)
	{
		if (OnGoldTreeBuyRstDelegate != null)
		{
			OnGoldTreeBuyRstDelegate(rst);
		}
	}
	#endregion

	#region 水晶转换
	public event Action<GCGetBlueBuyRedCrystalInfoRst> OnCrystalConvertBasicInfoDelegate;

	public void SetCrystalConvertBasicInfo(GCGetBlueBuyRedCrystalInfoRst data)
	{
		if (OnCrystalConvertBasicInfoDelegate != null)
		{
			OnCrystalConvertBasicInfoDelegate(data);
		}
	}

	/// <summary>
	/// The event name is spelled Crstal. The raise method below uses the same spelling.
	/// </summary>
	public event Action<GCBlueBuyRedCrystalRst> OnCrstalConvertBuyRstDelegate;

	public void SetCrstalConvertBuyRst(GCBlueBuyRedCrystalRst data)
	{
		if (OnCrstalConvertBuyRstDelegate != null)
		{
			OnCrstalConvertBuyRstDelegate(data);
		}
	}
	#endregion
	#endregion
	#endregion

	#region role tile
	/// <summary>
	/// Title lists arrive in three steps: a start with no data, one or more list messages, then an
	/// end message carrying a title ID. Nothing here enforces that sequence.
	/// </summary>
	public event Action OnRoleTileListStartDelegate;
	public void SetRoleTileListStart()
	{
		if (OnRoleTileListStartDelegate != null)
		{
			OnRoleTileListStartDelegate();
		}
	}
	public event Action<GCMobileRoleTitleListRst> OnRoleTitleListIngDelegate;
	public void SetRoleTitleListIng(GCMobileRoleTitleListRst data)
	{
		if(OnRoleTitleListIngDelegate!=null)
		{
			OnRoleTitleListIngDelegate(data);
		}
	}

	/// <summary>
	/// The end message carries a titleId, unlike the start message.
	/// </summary>
	public event Action<int> OnRoleTitleListEndDelegate;
	public void SetRoleTitleListEnd(int titleId)
	{
		if (OnRoleTitleListEndDelegate != null)
		{
			OnRoleTitleListEndDelegate(titleId);
		}
	}

	/// <summary>
	/// titleId then errorCode, both int, so a swap would compile.
	/// </summary>
	public event Action<int, int> OnRoleTitleActiveRstDelegate;
	public void SetRoleTitleActiveRst(int titleId, int errorCode)
	{
		if (OnRoleTitleActiveRstDelegate != null)
		{
			OnRoleTitleActiveRstDelegate(titleId, errorCode);
		}
	}

	public event Action<int> OnRoleTitleNewNotiDelegate;
	public void SetRoleTitleNewNoti(int titleId)
	{
		if(OnRoleTitleNewNotiDelegate!=null)
		{
			OnRoleTitleNewNotiDelegate(titleId);
		}
	}

	public event Action<int> OnGCTitleInvalidNotiDelegate;
	public void SetRoleTitleInvalidNoti(int titleId)
	{
		if(OnGCTitleInvalidNotiDelegate!=null)
		{
			OnGCTitleInvalidNotiDelegate(titleId);
		}
	}
	#endregion
	#region 追加倒计时活动
	/// <summary>
	/// Delegate type and event for a single message object.
	/// </summary>
	public delegate void GetGoldenBoxTimeRstDelegate(GCMobileGetGoldenBoxTimeRst rst);

	public event GetGoldenBoxTimeRstDelegate OnGetGoldenBoxTimeRst;

	public void GetGoldenBoxTimeRst(GCMobileGetGoldenBoxTimeRst rst)
    {
        if (OnGetGoldenBoxTimeRst != null)
        {
            OnGetGoldenBoxTimeRst(rst);
        }
    }
    #endregion

    #region 宝典
    /// <summary>
    /// Delegate types for this region. One takes a UI open flag, and the others take data objects.
    /// </summary>
    public delegate void OpenSupplicationUIDelegate(bool open);
	public delegate void MobileGetSupplicationDelegate(SupplicationInfo data);
	public delegate void MobileSupplicateResultDelegate(GCMobileSupplicateRst data);

	public event OpenSupplicationUIDelegate OnOpenSupplicationUI;

	public void OpenSupplicationUI(bool open)
	{
		if (OnOpenSupplicationUI != null)
		{
			OnOpenSupplicationUI(open);
		}
	}

	public event MobileGetSupplicationDelegate OnMobileGetSupplication;

	public void MobileGetSupplication(SupplicationInfo data)
	{
		if (OnMobileGetSupplication != null)
		{
			OnMobileGetSupplication(data);
		}
	}

	public event MobileSupplicateResultDelegate OnMobileSupplicateResult;
	public void MobileSupplicateResult(GCMobileSupplicateRst data)
	{
		if (OnMobileSupplicateResult != null)
		{
			OnMobileSupplicateResult(data);
		}
	}
    #endregion

    #region check download activity cfg
    /// <summary>
    /// Action&lt;string&gt; event whose name ends in Delegaet. The downloaded content string is
    /// forwarded unchanged.
    /// </summary>
    public event Action<string> OnDownloadActivityCfgEndDelegaet;
    public void SetDownloadActivityCfgEnd(string content)
    {
        if(OnDownloadActivityCfgEndDelegaet!=null)
        {
            OnDownloadActivityCfgEndDelegaet(content);
        }
    }
    #endregion

    #region Element

    /// <summary>
    /// Argument-free Action event with a void raise.
    /// </summary>
    public event Action OnElementCellsUpdate;
	public void ElementCellsUpdate()
	{
		if (OnElementCellsUpdate != null)
		{
			OnElementCellsUpdate();
		}
	}
	#endregion

	#region artifact
	/// <summary>
	/// Artifact Action events. Their raise methods use braceless guards.
	/// </summary>
	public event Action<RoleArtifactStruct> OnMobileGetArtifactInfoRst;

	public event Action<bool, bool, int, ElementGridStruct[]> OnMobileElemenBagRst;

	public event Action<uint> OnMobileArtifactUpRst;

	public event Action<int> OnMobileArtifactRankUpRst;

	public event Action<ArtifactSignetStruct> OnMobileArtifactSignetAddExpRst;

	public event Action<ElementGridStruct, ElementGridStruct, ArtifactSignetStruct, bool> OnMobileArtifactSignetEquipElementRst;

	public event Action<bool> OnMobileArtifactSignetCompoundRst;

	public void MobileGetArtifactInfoRst(RoleArtifactStruct info)
	{
		if (OnMobileGetArtifactInfoRst != null)
			OnMobileGetArtifactInfoRst(info);
	}

	/// <summary>
	/// isBegin, isEnd and eleNum frame a list sent across several calls. eleNum is not checked
	/// against Elementlist.Length.
	/// </summary>
	public void MobileElemenBagRst(bool isBegin, bool isEnd, int eleNum, ElementGridStruct[] Elementlist)
	{
		if (OnMobileElemenBagRst != null)
			OnMobileElemenBagRst(isBegin, isEnd, eleNum, Elementlist);
	}

	public void MobileArtifactUpRst(uint newArtifactId)
	{
		if (OnMobileArtifactUpRst != null)
			OnMobileArtifactUpRst(newArtifactId);
	}

    public void MobileArtifactRankUpRst(int newArtifactRank)
    {
        if (OnMobileArtifactRankUpRst != null)
            OnMobileArtifactRankUpRst(newArtifactRank);
    }

    public void MobileArtifactSignetAddExpRst(ArtifactSignetStruct Signetinfo)
	{
		if (OnMobileArtifactSignetAddExpRst != null)
			OnMobileArtifactSignetAddExpRst(Signetinfo);
	}

	/// <summary>
	/// isUnEquip tells handlers whether this is a removal or a placement. Both grids and the signet
	/// info go through unchanged.
	/// </summary>
	public void MobileArtifactSignetEquipElementRst(ElementGridStruct fromgrid, ElementGridStruct toGrid, ArtifactSignetStruct signetInfo, bool isUnEquip)
	{
		if (OnMobileArtifactSignetEquipElementRst != null)
			OnMobileArtifactSignetEquipElementRst(fromgrid, toGrid, signetInfo, isUnEquip);
	}

	public void MobileArtifactSignetCompoundRst(bool isSuccess)
	{
		if (OnMobileArtifactSignetCompoundRst != null)
			OnMobileArtifactSignetCompoundRst(isSuccess);
	}

	#endregion

	#region Union BUFF
	/// <summary>
	/// Union buff delegate types. Each takes one message object.
	/// </summary>
	public delegate void BuffInfoOfUnionResDelegate(GCBuffInfoOfUnionRes res);
	public delegate void BuffInfoOfUnionInPlayerResDelegate(GCBuffInfoOfUnionInPlayerRes res);
	public delegate void ActivityBuffOfUnionResDelegate(GCActivityBuffOfUnionRes res);
	public delegate void InventBuffOfUnionResDelegate(GCInventBuffOfUnionRes res);
	public delegate void LevelUpBuffOfUnionResDelegate(GCLevelUpBuffOfUnionRes res);
	public delegate void BuffOfUnionActivityRecordResDelegate(GCBuffOfUnionActivityRecordRes res);
	public event BuffInfoOfUnionResDelegate OnBuffInfoUnionRes;
	public event BuffInfoOfUnionInPlayerResDelegate OnBuffInfoOfUnionInPlayerRes;
	public event ActivityBuffOfUnionResDelegate OnActivityBuffOfUnionRes;
	public event InventBuffOfUnionResDelegate OnInventBuffOfUnionRes;
	public event LevelUpBuffOfUnionResDelegate OnLevelUpBuffOfUnionRes;
	public event BuffOfUnionActivityRecordResDelegate OnBuffOfUnionActivityRecordRes;

	/// <summary>
	/// Raises OnBuffInfoUnionRes, whose name drops the Of found in its delegate type.
	/// </summary>
	public void BuffInfoUnionRes(GCBuffInfoOfUnionRes res)
	{
		if (OnBuffInfoUnionRes !=null)
		{
			OnBuffInfoUnionRes(res);
		}
	}

	public void BuffInfoOfUnionInPlayerRes(GCBuffInfoOfUnionInPlayerRes res)
	{
		if (OnBuffInfoOfUnionInPlayerRes !=null)
		{
			OnBuffInfoOfUnionInPlayerRes(res);
		}
	}

	public void ActivityBuffOfUnionRes(GCActivityBuffOfUnionRes res)
	{
		if (OnActivityBuffOfUnionRes !=null)
		{
			OnActivityBuffOfUnionRes(res);
		}
	}

	public void InventBuffOfUnionRes(GCInventBuffOfUnionRes res)
	{
		if (OnInventBuffOfUnionRes !=null)
		{
			OnInventBuffOfUnionRes(res);
		}
	}

	public void LevelUpBuffOfUnionRes(GCLevelUpBuffOfUnionRes res)
	{
		if (OnLevelUpBuffOfUnionRes != null)
		{
			OnLevelUpBuffOfUnionRes(res);
		}
	}

	public void BuffOfUnionActivityRecordRes(GCBuffOfUnionActivityRecordRes res)
    {
        if(OnBuffOfUnionActivityRecordRes !=null)
        {
            OnBuffOfUnionActivityRecordRes(res);
        }
    }

	#endregion

	#region 玖结城战

	/// <summary>
	/// Delegate type and event for this region's status message.
	/// </summary>
	public delegate void IngroupPvpCurStatusRstDelegate(GCIngroupPvpCurStatusRst rst);

	public event IngroupPvpCurStatusRstDelegate OnIngroupPvpCurStatusRst;

	public void IngroupPvpCurStatusRst(GCIngroupPvpCurStatusRst rst)
	{
		if (OnIngroupPvpCurStatusRst != null)
			OnIngroupPvpCurStatusRst(rst);
	}

	public delegate void InGroupPvpInfoRcvedDelegate(RoleInGroupPvpInfo info);

	public event InGroupPvpInfoRcvedDelegate OnInGroupPvpInfoRcved;

	public void InGroupPvpInfoRcved(RoleInGroupPvpInfo info)
	{
		if (OnInGroupPvpInfoRcved != null)
		{
			OnInGroupPvpInfoRcved(info);
		}
	}
	#endregion

	#region 时装

	/// <summary>
	/// Public Action field. A later = assignment elsewhere replaces any handler that was set
	/// before.
	/// </summary>
	public Action<GCMobileDressOnoffRst> OnGCItemDressOnOffRst;

	public void GCItemDressOnOffRst(GCMobileDressOnoffRst msg)
	{
		if (OnGCItemDressOnOffRst != null)
		{
			OnGCItemDressOnOffRst(msg);
		}
	}

	public Action<GCMobileDressChangeNtf> OnGCMobileDressChangeNtf;

	/// <summary>
	/// Raises the public field OnGCMobileDressChangeNtf; the method name ends in rst.
	/// </summary>
	public void GCMobileDressChangeNtfrst(GCMobileDressChangeNtf msg)
	{
		if (OnGCMobileDressChangeNtf != null)
		{
			OnGCMobileDressChangeNtf(msg);
		}
	}

	#endregion

	#region 在线奖励

	/// <summary>
	/// Delegate types whose names begin with On, like events.
	/// </summary>
	public delegate void OnRefreshOnlineTimeDelegate(int stage, int remtime);

	public event OnRefreshOnlineTimeDelegate OnRefreshOnlineTime;

	public delegate void OnGetOnlineRewardsRstDelegate(int nErrorCode, int step, int lefttime);

	public event OnGetOnlineRewardsRstDelegate OnGetOnlineRewardsRst;

	public void RefreshOnlineTime(int stage, int remtime)
	{
		if (OnRefreshOnlineTime != null)
		{
			OnRefreshOnlineTime(stage, remtime);
		}
	}

	/// <summary>
	/// Raises OnGetOnlineRewardsRst with three ints in a row: error code, step and time left.
	/// </summary>
	public void GetOnliineRewardsRst(int nErrorCode, int step, int lefttime)
	{
		if (OnGetOnlineRewardsRst != null)
		{
			OnGetOnlineRewardsRst(nErrorCode, step, lefttime);
		}
	}
	#endregion

	#region gc recharge order rst
	/// <summary>
	/// Action event with a Set raise method.
	/// </summary>
	public event Action<GCRechargeOrderRst> OnGCRechargeOrderRstDelegate;
	public void SetGCRechargeOrderRst(GCRechargeOrderRst msg)
	{
		if(OnGCRechargeOrderRstDelegate != null)
		{
			OnGCRechargeOrderRstDelegate(msg);
		}
	}

    #region Transmigration
	/// <summary>
	/// Public Action field, invoked by SetPlayerTransInfo.
	/// </summary>
	public Action<PlayerTransInfo> OnGCPlayerTransInfo;
    public void SetPlayerTransInfo(PlayerTransInfo info)
    {
        if (OnGCPlayerTransInfo != null)
            OnGCPlayerTransInfo(info);
    }

    /// <summary>
    /// Public Action field. Its raise method is spelled SerTransOpRst.
    /// </summary>
    public Action<GCTransOpRst> OnTransOpRst;
    public void SerTransOpRst(GCTransOpRst msg)
    {
        if (OnTransOpRst != null)
            OnTransOpRst(msg);
    }
    #endregion

	#endregion

	#region 绑定手机

	/// <summary>
	/// Single-result delegate and event.
	/// </summary>
	public delegate void BindPlatformAccountNtfDelegate(int rst);

	public event BindPlatformAccountNtfDelegate OnBindPlatformAccountNtf;

	public void BindPlatformAccountNtf(int rst)
	{
		if (OnBindPlatformAccountNtf != null)
		{
			OnBindPlatformAccountNtf(rst);
		}
	}
	#endregion

	#region ModifyRoleName

	public delegate void ModifyRoleNameRstDelegate(int rst, string newName);

	public event ModifyRoleNameRstDelegate OnModifyRoleNameRst;

	/// <summary>
	/// Result code plus the new name string, forwarded as received.
	/// </summary>
	public void ModifyRoleNameRst(int rst, string newName)
	{
		if (OnModifyRoleNameRst != null)
		{
			OnModifyRoleNameRst(rst, newName);
		}
	}
	#endregion

	#region gc_cross_battle
	/// <summary>
	/// Cross battle delegates and events, each declared beside its raise method.
	/// </summary>
	public delegate void GCCrossBattleEndNotiDelegate(int selfGroupResult, CrossBattleEndRewardItem[] winRewards, CrossBattleEndRewardItem[] loseRewards);
	public event GCCrossBattleEndNotiDelegate OnGCCrossBattleEndNoti;

	public delegate void GCCrossBattleEndPlayerInfoNotiDelegate(byte num, CrossBattleEndPlayerInfo[] players);
	public event GCCrossBattleEndPlayerInfoNotiDelegate OnGCCrossBattleEndPlayerInfoNoti;

	public delegate void GCCrossBattleKillInfoNotiDelegate(string roleName, byte infoID, string roleName2);
	public event GCCrossBattleKillInfoNotiDelegate OnGCCrossBattleKillInfoNoti;
	/// <summary>
	/// Separate win and loss reward arrays, both shared by reference.
	/// </summary>
	public void CrossBattleEndNoti(int selfGroupResult, CrossBattleEndRewardItem[] winRewards, CrossBattleEndRewardItem[] loseRewards)
	{
		if (OnGCCrossBattleEndNoti != null)
		{
			OnGCCrossBattleEndNoti(selfGroupResult, winRewards, loseRewards);
		}
	}
	/// <summary>
	/// num is a byte sent beside the players array and is not checked against players.Length.
	/// </summary>
	public void CrossBattleEndPlayerInfoNoti(byte num, CrossBattleEndPlayerInfo[] players)
	{
		if (OnGCCrossBattleEndPlayerInfoNoti != null)
			OnGCCrossBattleEndPlayerInfoNoti(num, players);
	}
	/// <summary>
	/// Two role names around an info ID. The strings would compile if swapped.
	/// </summary>
	public void CrossBattleKillInfoNoti(string roleName, byte infoID, string roleName2)
	{
		if (OnGCCrossBattleKillInfoNoti != null)
			OnGCCrossBattleKillInfoNoti(roleName, infoID, roleName2);
	}
	public delegate void GCCrossBattleStatusNotiDelegate(ECrossBattleStatusType type, uint seconds);
	public event GCCrossBattleStatusNotiDelegate OnCrossBattleStatusNoti;
	/// <summary>
	/// Forwards the status enum with a count in seconds, both unchanged.
	/// </summary>
	public void CrossBattleStatusNoti(ECrossBattleStatusType type, uint seconds)
	{
		if (OnCrossBattleStatusNoti != null)
		{
			OnCrossBattleStatusNoti(type, seconds);
		}
	}
	public delegate void GCCrossBattleGroupInfoNotiDelegate(CrossBattleGroupChgInfo[] chgInfoList);
	public event GCCrossBattleGroupInfoNotiDelegate OnCrossBattleGroupInfoNoti;
	public void CrossBattleGroupInfoNoti(CrossBattleGroupChgInfo[] chgInfoList)
	{
		if (OnCrossBattleGroupInfoNoti != null)
			OnCrossBattleGroupInfoNoti(chgInfoList);
	}

	public delegate void GCCrossBattlePlayerKillInfoNotiDelegate(ulong roleUID, uint killNum);
	public event GCCrossBattlePlayerKillInfoNotiDelegate OnCrossBattlePlayerKillInfoNoti;

	/// <summary>
	/// Forwards the role UID and its kill count.
	/// </summary>
	public void CrossBattlePlayerKillInfoNoti(ulong roleUID, uint killNum)
	{
		if (OnCrossBattlePlayerKillInfoNoti != null)
			OnCrossBattlePlayerKillInfoNoti(roleUID, killNum);
	}
	#endregion


	#region 按钮跳转系统
	/// <summary>
	/// The only member that does not go through an event. It calls JumpSystemManager's shared
	/// instance directly, so what the jump does and when closemenu runs is decided there.
	/// </summary>
	public void JumpSystem(int jumpsystemId,System.Action closemenu)
	{
		ComponentSingleton<JumpSystemManager>.Ins.JumpSystem(jumpsystemId, closemenu);
	}
	#endregion

	#region 读取远程配置

	/// <summary>
	/// Public Action field invoked by EndReadRemoteConfigs.
	/// </summary>
	public Action OnEndReadRemoteConfigs;
	public void EndReadRemoteConfigs()
	{
		if (OnEndReadRemoteConfigs != null)
			OnEndReadRemoteConfigs();
	}
	#endregion

	#region UnionBoss
	/// <summary>
	/// Boss delegate types. Several pair enums or IDs with countdowns.
	/// </summary>
	public delegate void UnionBossInfoRstHandler(MobileUnionMemberBossFightInfo selfBossFightInfo, MobileUnionBossInfo unionBossInfo);

	public delegate void UnionBossFightingRstHandler(int iRst, uint uiBossTypeID);

	public delegate void UnionBossFightingBuffBuyRstHandler(int iRst, uint uiBuff1TypeID, uint uiBuff2TypeID);

	/// <summary>
	/// The second and third parameters are declared as uiTotalDamage and uiLeftHP, while
	/// UnionBossFightingNewRank names them uiBossHpMax and uiBossHpLeft. Binding is by position, so
	/// handlers receive the method's values under the delegate's names.
	/// </summary>
	public delegate void UnionBossFightingNewRankHandler(EBossFightType eBossType, uint uiTotalDamage, uint uiLeftHP, MobileFightingRankInfo selfRankInfo, MobileFightingRankInfo[] rankInfoArr,
	uint curPlayerNum);

	public delegate void NoticeOpenWorldBossHandler(uint uiBossID, int iCountDownInSec);

	public delegate void WorldBossListRstHandler(uint uiToFightBossID, EWorldBossActiveState state, int iEnterCountDown, uint[] arrWorldBoss);

	public delegate void JoinWorldBossFightRstHandler(EJoinWorldBossFightResponseCode eRst, uint uiBossID);

	public delegate void UnionBossKillRecordHandler(MobileUnionBossFastestKillInfo[] killinfos);

	public delegate void KindomBossInfoRstHandler(GCMobileKindomBossInfoRst bossInfo);

	public event UnionBossInfoRstHandler OnUnionBossInfoRst;

	public event UnionBossFightingRstHandler OnUnionBossFightingRst;

	public event UnionBossFightingBuffBuyRstHandler OnUnionBossFightingBuffBuyRst;

	public event UnionBossFightingNewRankHandler OnUnionBossFightingNewRank;

	public event NoticeOpenWorldBossHandler OnNoticeOpenWorldBoss;

	public event WorldBossListRstHandler OnWorldBossListRst;

	public event JoinWorldBossFightRstHandler OnJoinWorldBossFightRst;

	public event UnionBossKillRecordHandler OnUnionBossKillRecord;

	public event KindomBossInfoRstHandler OnKindomBossInfoRst;

	public void UnionBossInfoRst(MobileUnionMemberBossFightInfo selfBossFightInfo, MobileUnionBossInfo unionBossInfo)
	{
		if (OnUnionBossInfoRst != null)
		{
			OnUnionBossInfoRst(selfBossFightInfo, unionBossInfo);
		}
	}

	public void UnionBossFightingRst(int iRst, uint uiBossTypeID)
	{
		if (OnUnionBossFightingRst != null)
		{
			OnUnionBossFightingRst(iRst, uiBossTypeID);
		}
	}

	public void UnionBossFightingBuffBuyRst(int iRst, uint uiBuff1TypeID, uint uiBuff2TypeID)
	{
		if (OnUnionBossFightingBuffBuyRst != null)
		{
			OnUnionBossFightingBuffBuyRst(iRst, uiBuff1TypeID, uiBuff2TypeID);
		}
	}

	/// <summary>
	/// Forwards six values by position, the rank array shared by reference.
	/// </summary>
	public void UnionBossFightingNewRank(EBossFightType eBossType, uint uiBossHpMax, uint uiBossHpLeft, MobileFightingRankInfo selfRankInfo, MobileFightingRankInfo[] rankInfoArr, uint curPlayerNum)
	{
		if (OnUnionBossFightingNewRank != null)
		{
			OnUnionBossFightingNewRank(eBossType, uiBossHpMax, uiBossHpLeft, selfRankInfo, rankInfoArr, curPlayerNum);
		}
	}

	public void NoticeOpenWorldBoss(uint uiBossID, int iCountDownInSec)
	{
		if (OnNoticeOpenWorldBoss != null)
		{
			OnNoticeOpenWorldBoss(uiBossID, iCountDownInSec);
		}
	}

	/// <summary>
	/// Four values, including the state enum. arrWorldBoss is shared by reference.
	/// </summary>
	public void WorldBossListRst(uint uiToFightBossID, EWorldBossActiveState state, int iEnterCountDown, uint[] arrWorldBoss)
	{
		if (OnWorldBossListRst != null)
		{
			OnWorldBossListRst(uiToFightBossID, state, iEnterCountDown, arrWorldBoss);
		}
	}
	/// <summary>
	/// Forwards the response code enum and the boss ID.
	/// </summary>
	public void JoinWorldBossFightRst(EJoinWorldBossFightResponseCode eRst, uint uiBossID)
	{
		if (OnJoinWorldBossFightRst != null)
		{
			OnJoinWorldBossFightRst(eRst, uiBossID);
		}
	}

	/// <summary>
	/// The kill record array is shared by reference among handlers.
	/// </summary>
	public void UnionBossKillRecord(MobileUnionBossFastestKillInfo[] infos)
	{
		if (OnUnionBossKillRecord != null)
		{
			OnUnionBossKillRecord(infos);
		}
	}

	/// <summary>
	/// Raises OnKindomBossInfoRst, spelled as declared, with the message object unchanged.
	/// </summary>
	public void KindomBossInfoRst(GCMobileKindomBossInfoRst bossInfo)
	{
		if (OnKindomBossInfoRst != null)
		{
			OnKindomBossInfoRst(bossInfo);
		}
	}
	#endregion
}
