/*
 * Runs the client side of a two-group battle mode. OnEnter subscribes handlers to game, global and
 * GUI events, and OnExit removes each of them and clears the shared gatherable-item dictionary.
 * Players spawn at one of two level entries picked by group. Server notices then switch actor
 * states, spawn or destroy halidom and place items, and drive the score, tips, HUD indicators and
 * minimap. The fields currentHalidom, currentPlaceItem, curHalidomOwner and curHalidomInitID are
 * shared between handlers, so Update and the move-sync handler can keep the halidom's minimap
 * point on whoever carries it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePolicySacredRuins : GamePolicyBase
{
	/// <summary>
	/// ID of the halidom the local flow is gathering or carrying, with 0 meaning none. Player-info
	/// notices set it, and normal status or ResetSacredRuinsGatherableItemBtn clears it. Place-item
	/// gather requests send it as the halidom ID.
	/// </summary>
	int currentHalidom;
	/// <summary>
	/// ID of the place item the local player is near or acting on, with 0 meaning none.
	/// Show-collect and gather start set it, and hide-collect or a reset of a place item clears it.
	/// </summary>
	uint currentPlaceItem;
	/// <summary>
	/// Actor last seen in transit status; its position moves the halidom's minimap point. It is
	/// cleared when that actor's status becomes anything but transit, and on exit.
	/// </summary>
	Actor curHalidomOwner;
	/// <summary>
	/// ID of the most recently created halidom item. It keys the halidom minimap point while a
	/// carrier moves, and that point is removed when a kill rule of type 3 arrives.
	/// </summary>
	uint curHalidomInitID;
	/// <summary>
	/// Arrow effect over this group's place item; created once, then only toggled active.
	/// </summary>
	VFX m_placeItemVFX;
	/// <summary>
	/// Seconds from local death to the free rebirth request. The default 5 is replaced by the level
	/// config in _ShowMainUI.
	/// </summary>
	int relifeTime = 5;
    /// <summary>
    /// Base speed forced onto players; the config replaces it only when its speed is nonzero.
    /// </summary>
    float speed = 5.5f;
    public GamePolicySacredRuins(LevelConfig cfg) : base(cfg) { }
	/// <summary>
	/// Read from MyPlayerInfo on each use rather than cached, so a group change is picked up at
	/// once.
	/// </summary>
	ECrossBattleGroupType MyGroupType { get { return MyPlayerInfo.Instance ().SacredRuinsGroupType; } }
	
	/// <summary>
	/// Every subscription here has a matching removal in OnExit. A handler added here without its
	/// removal there would keep receiving events after the mode ends.
	/// </summary>
	public override void OnEnter (){
		base.OnEnter ();
		GamePlayEvent.Instance ().OnCrossBattleHalidomNoti += GamePolicySacredRuins_OnHalidomGatherHalidomInfo;
		GamePlayEvent.Instance ().OnCrossBattlePlayerInfoNoti+= GamePolicySacredRuins_OnRefreshPlayerInfo;
		GamePlayEvent.Instance ().OnSacredRuinsPlaceItemInfoNoti += GamePolicySacredRuins_OnRefreshPlaceItemInfo;
		GamePlayEvent.Instance ().OnSyncPlayerMove += HandleOnSyncPlayerMove;
		GlobalEvent.Instance ().OnGCCrossBattleKillInfoNoti += GamePolicySacredRuins_OnGCCrossBattleKillInfoNoti;
		GlobalEvent.Instance ().OnCrossBattleGroupInfoNoti += GamePolicySacredRuins_OnCrossBattleGroupInfoNoti;
		GlobalEvent.Instance ().OnRebirthResult += GamePolicySacredRuins_RebirthResule;
		GlobalEvent.Instance ().OnGCCrossBattleEndNoti += HandleOnGCCrossBattleEndNoti;
		GlobalEvent.Instance().OnCrossBattlePlayerKillInfoNoti += HandleOnCrossBattlePlayerKillInfoNoti;
		GlobalEvent.Instance ().OnGCCrossBattleEndPlayerInfoNoti += HandleOnGCCrossBattleEndPlayerInfoNoti;
		GUIGlobalEvent.Instance ().OnShowCollectInCrystalLandDelegate += ShowCollectInSacredRuins;
		GUIGlobalEvent.Instance ().OnHideCollectInCrystalLandDelegate += HideCollectInSacredRuins;
		GUIGlobalEventHandler.Instance().OnStartCollectCrystalLandInBattleDelegate += GamePolicyScaredRuins_OnStartCollectHalidomDelegate;
	}
	
	protected override void _ShowMainUI (){
		ComponentSingleton<MainBattleUI>.Ins.Show ();
		ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle (MainBattleUI.E_MainUIType.SacredRuins);
		ComponentSingleton<BattleHUDUI>.Ins.Show ();
		ComponentSingleton<NPCBillboardUI>.Ins.Show ();
		GUIGlobalEvent.Instance ().SetAutoBtnState (false,GameInfo.Instance().AutoFightType);
		// A zero or negative left time is clamped before the uint cast, so -3 shows 0 instead of
		// wrapping to a huge count.
		uint countDown = GameInfo.Instance().LevelLeftTime > 0?(uint)GameInfo.Instance().LevelLeftTime:0;
		GUIGlobalEvent.Instance ().ShowSacredRuinsLeftTime (countDown);
		// Starts the score display at 0:0 until the first group notice arrives.
		GUIGlobalEvent.Instance ().HandleOnSacredRuinsShowScore (0,0);
		SacredLevelConfig slc = SacredLevelConfigManager.Instance().GetSacredLevelConfig(0);
		if (slc !=null){
			relifeTime = slc.reborntime;
			// A config speed of 0 means keep the current value, 5.5 by default.
			if (slc.speed != 0) { speed = slc.speed; }
		}			
	}

	void GamePolicySacredRuins_OnCrossBattleGroupInfoNoti (CrossBattleGroupChgInfo[] chgInfoList)
	{
		// Blue entries set the blue score and any other group type sets red. If two entries map to
		// the same side, the later one wins. A side absent from the list, or an empty list, shows
		// 0.
		uint blueScore = 0;
		uint redScore = 0;
		for (int i = 0; i < chgInfoList.Length; i++) {
			var temp = chgInfoList [i];
			if (temp.groupType == (int)ECrossBattleGroupType.ECBGT_BLUE) {
				blueScore = temp.totalPoint;
			} else {
				redScore = temp.totalPoint;
			}
		}
		GUIGlobalEvent.Instance ().HandleOnSacredRuinsShowScore (blueScore, redScore);
	}

	void HandleOnCrossBattlePlayerKillInfoNoti (ulong roleUID, uint killNum)
	{
		// Kill counts for other roles are ignored; only the local role's count reaches the UI.
		if (roleUID == MyPlayerInfo.Instance ().RoleID) {
			GUIGlobalEvent.Instance ().HandleOnSacredRuinsKillCount ((int)killNum);
		}
	}

	void HandleOnGCCrossBattleEndNoti (int selfGroupResult, CrossBattleEndRewardItem[] winRewards, CrossBattleEndRewardItem[] loseRewards)
	{
		// Shows the statistic panel first, then forwards the result and both reward lists to it.
		ComponentSingleton<SacredRuinsBattleStatisticUI>.Ins.Show ();
		GUIGlobalEvent.Instance ().HandleOnSacredRuinsBattleStatistic (selfGroupResult, winRewards, loseRewards);
	}

	void HandleOnGCCrossBattleEndPlayerInfoNoti (byte num, CrossBattleEndPlayerInfo[] players)
	{
		GUIGlobalEvent.Instance ().HandleOnSacredRuinsEndPlayerInfoNoti (num, players);
	}
		
	public override void SpawnLoalPlayer(){
		// Blue goes to entry 0 and any other group to entry 1. The stored Entry is reused by the
		// rebirth handler to put the player back at the same spot.
		MyPlayerInfo.Instance().Entry = (int)MyGroupType == (int)ECrossBattleGroupType.ECBGT_BLUE ? 0 : 1;
		int entry = MyPlayerInfo.Instance().Entry;
		if(Logger.ms_bEnabled) Logger.Log("++++ Spawn local player Entry:" + entry);
		ActorHelper.CreateLocalPlayer (	MyPlayerInfo.Instance().ID
		                              	, m_LevelConfig.Entry [entry]
		            					, Quaternion.AngleAxis(m_LevelConfig.EntryYaw[entry], Vector3.up)
		                              	, "LocalPlayer");
	}
	
	public override void SpawnRemotePlayers(){
		Dictionary<uint, PlayerInfo>.ValueCollection valueCol = PlayerInfoManager.Instance().Dict.Values;
		foreach(PlayerInfo info in valueCol){			
			// Players flagged as left are skipped, so no actor is created for them.
			if(info.IsLeaved){
				if(Logger.ms_bEnabled) { Logger.Log("Player is leave:" + info.ID); }
				continue;
			}
			if(Logger.ms_bEnabled) Logger.Log("++++ Spawn remote player:" + info.ID + " Entry:" + info.SacredRuinsGroupType);
			// Same entry rule as the local player; robots get the "AIRemotePlayer" label.
			info.Entry = (int)info.SacredRuinsGroupType == (int)ECrossBattleGroupType.ECBGT_BLUE ? 0 : 1;
			ActorHelper.CreateRemotePlayer (	info.ID
			                              		, m_LevelConfig.Entry [info.Entry]
			                                	, Quaternion.AngleAxis(m_LevelConfig.EntryYaw[info.Entry], Vector3.up)
			                              		, info.IsRobot ? "AIRemotePlayer": "RemotePlayer");
		}
	}
	public override void OnLocalPlayerCreated(Actor actor, int iTeamID = -1){
		// The local player always joins team 1 whatever is passed. Remote players in the same
		// group also get 1 below, so team 1 means the local player's side.
		iTeamID = 1;
		base.OnLocalPlayerCreated (actor, iTeamID);
		PlayerInfo info = MyPlayerInfo.Instance();
		GUIGlobalEvent.Instance().SetAddSacredRuinsPlayerTag(actor.HeadTransform,info.SacredRuinsGroupType);
		//玩家的速度值还可以改变，此处先强制设定
		if(!actor.isBeFromTrans){
			info.Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE,E_PROPERTY.SPEED,speed,true);
		}
		GUIGlobalEvent.Instance ().HandleOnAddSacredRuinsMinMapPoint (actor.RoleID, MainBattleUI.E_MinMapPointType.Self, actor.transform.localPosition.x, actor.transform.localPosition.z);

		// If the local player is already in transit when created, it becomes the halidom carrier
		// so the minimap follows it.
		if (info.SacredRuinsStatusType == ECrossBattlePlayerStatusType.ECBPST_TRANSIT) {
			curHalidomOwner = actor;	
		}
	}
	public override void OnRemotePlayerCreated(Actor actor, int iTeamID = -1){
		// An actor rebuilt from a transform first loses its old PVP indicator, so the base call
		// can add a fresh one.
		if (actor.isBeFromTrans) {
			ComponentSingleton<BattleHUDUI>.Ins.RemovePVPIndicator (actor.ID);	
		}
		PlayerInfo pInfo = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
		// Without player info the actor cannot be given a group, so it is destroyed and nothing
		// else runs.
		if(pInfo == null)
		{
			Logger.LogError("Failed to find actor info:" + actor.ID);
			Object.Destroy(actor.gameObject);
			return;
		}
		// Team 1 for the local player's group and 2 for the other; a clone overwrites this below
		// with its master's team.
		iTeamID = (pInfo.SacredRuinsGroupType == MyGroupType ? 1 : 2);
		if (actor.CloneMaster == null) {
			base.OnRemotePlayerCreated (actor, iTeamID); //没有克隆体的情况，注册引用			
			ComponentSingleton<MSGBoxUI>.Ins.Hide (true);
			// Only non-clone players get their own minimap point, coloured friend or enemy by
			// team.
			GUIGlobalEvent.Instance ().HandleOnAddSacredRuinsMinMapPoint (actor.RoleID, iTeamID == 1 ? MainBattleUI.E_MinMapPointType.Friend : MainBattleUI.E_MinMapPointType.Enmy, actor.transform.localPosition.x, actor.transform.localPosition.z);
			if (pInfo.SacredRuinsStatusType == ECrossBattlePlayerStatusType.ECBPST_TRANSIT) {
				ComponentSingleton<BattleHUDUI>.Ins.ChangeIndicatorHead (actor.ID, UIEnemyIndicator.E_INDICATOR_PVP_TYPE.HALIDOM, actor.JobCfg.JobType);	
				curHalidomOwner = actor;
			}
		} else {
			//处理克隆体的逻辑，先从克隆源获取信息，然后调用父类的方法，但是不需要父类的注册引用
			PlayerInfo info = actor.CloneMaster.PlayerType == EPlayerType.Local ? MyPlayerInfo.Instance () : PlayerInfoManager.Instance ().GetPlayerInfo (actor.CloneMaster.ID);
			// The clone takes its master's group, so the player tag set below matches the master.
			pInfo.SacredRuinsGroupType = info.SacredRuinsGroupType;
			iTeamID = actor.CloneMaster.ActorData.TeamID;
			base.OnRemotePlayerCreated (actor, iTeamID);							
		}
		// Speed is forced for every remote player, clones included.
		pInfo.Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE,E_PROPERTY.SPEED,speed,true);		
		GUIGlobalEvent.Instance().SetAddSacredRuinsPlayerTag(actor.HeadTransform,pInfo.SacredRuinsGroupType);
	}
	
	public override void HandleOnPlayerDisappear(uint uiPlayerID, bool bServer){
		// Looks up the remote player first, so its minimap point can be deleted by role ID before
		// the base removes it. Unknown IDs skip the minimap step.
		RemotePlayer remotePlayer = ActorManager.Instance().GetRemotePlayer(uiPlayerID);
		if (remotePlayer != null) {
			GUIGlobalEvent.Instance ().HandleOnDeleteSacredRuinsMinMapPoint (remotePlayer.RoleID);	
		}
		base.HandleOnPlayerDisappear (uiPlayerID, bServer);
	}
    
    public override void OnPlayerVariantCreated(Actor actor, int iTeamID = -1)
	{
		base.OnPlayerVariantCreated(actor, iTeamID);
		PlayerInfo info = MyPlayerInfo.Instance();
		// A local variant becomes the halidom carrier when the local status is transit.
		if (info != null && info.SacredRuinsStatusType == ECrossBattlePlayerStatusType.ECBPST_TRANSIT) {
			curHalidomOwner = actor;			
		}		
	}
	
	public override void OnRemoteVariantCreated(Actor actor, int iTeamID = -1)
	{
		// The old indicator is removed before the base call. A variant in transit then gets the
		// halidom indicator head and becomes the carrier.
		ComponentSingleton<BattleHUDUI>.Ins.RemovePVPIndicator (actor.ID);
		base.OnRemoteVariantCreated(actor, iTeamID);
		PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
		GUIGlobalEvent.Instance().SetAddSacredRuinsPlayerTag(actor.HeadTransform,info.SacredRuinsGroupType);
		if (info.SacredRuinsStatusType == ECrossBattlePlayerStatusType.ECBPST_TRANSIT) {
			ComponentSingleton<BattleHUDUI>.Ins.ChangeIndicatorHead (actor.ID, UIEnemyIndicator.E_INDICATOR_PVP_TYPE.HALIDOM, actor.JobCfg.JobType);
			curHalidomOwner = actor;			
		}
	}

	public override void OnPlayerInited(Actor actor)
	{
		// Every player gets a PVP arrow and starts with rage at 100.
		base.OnPlayerInited(actor);
		GamePolicyPVP.AddPVPArrow(actor);		
		actor.ActorData.Rage = 100;
	}
	
	public override void OnPetInited(Actor actor)
	{
		Pet pet = actor as Pet;
		// A pet whose master is gone is removed at once, and no HUD is created for it.
		if(pet.Master == null)
		{
			//可能玩家已经离线了，要删掉这个宠物
			ActorManager.Instance().RemovePet(pet.ID);
			return;
		}
		
		// The pet joins its master's team, which sets its HUD colour.
		pet.ActorData.TeamID = pet.Master.ActorData.TeamID;
		_CreatePetHUD(pet);
	}
	
	static void _CreatePetHUD ( Pet pet ){
		// Colour index 1 for team 1 (the local side) and 0 for all others.
		GUIGlobalEvent.Instance().AddBattleHUD( Camera.main 
                                               , pet.HeadTransform
		                                       , pet.ID
		                                       , (BattleHUDUI.E_HUDColor_Type)((pet.ActorData.TeamID == 1) ? 1 : 0)
		                                       , BattleHUDUI.E_HUDFrame_Type.Pet
		                                       , pet.PetCfg.name);
	}

	/// <summary>
	/// Central status handler: it records the new status, then works on the actor if one exists. A
	/// nonzero target selects gather, transit or normal handling. A zero target resets buttons and
	/// ends gathering. Finally, a carrier whose status is no longer transit is cleared.
	/// </summary>
	void GamePolicySacredRuins_OnRefreshPlayerInfo (CrossBattlePlayerInfo msg)
	{
		Debug.Log(" 角色信息更新： ID=" + msg.playerID + "状态：" + msg.playerStatus);
		var actor = ActorManager.Instance ().FindActor (msg.playerID);
		PlayerInfo info = PlayerInfoManager.Instance().GetPlayerInfo(msg.playerID);
		if (info != null) {
			info.SacredRuinsStatusType = (ECrossBattlePlayerStatusType)msg.playerStatus;
		} else if (actor && actor.PlayerType == EPlayerType.Local) {
			info = MyPlayerInfo.Instance();
			info.SacredRuinsStatusType = (ECrossBattlePlayerStatusType)msg.playerStatus;
		}
		
		
		if (actor) {
			SacredRuinsGatherableItem item = null;
			if (msg.opTgtID != 0) {
				// For ITEM status the item is opTgtID2, otherwise opTgtID. For example, ITEM with
				// opTgtID 7 and opTgtID2 12 looks up and gathers item 12.
				uint tgetID = msg.playerStatus == (int)ECrossBattlePlayerStatusType.ECBPST_ITEM ? msg.opTgtID2 : msg.opTgtID;
				SacredRuinsGatherableItem.ms_dictGatherableItems.TryGetValue (tgetID, out item);
				if (msg.playerStatus == (int)ECrossBattlePlayerStatusType.ECBPST_GETHUO || msg.playerStatus == (int)ECrossBattlePlayerStatusType.ECBPST_ITEM) {
					currentHalidom = (int)tgetID;
					if(item){
						// opEndTime is in milliseconds, so 3000 becomes a 3.0 second gather.
						actor.ChangeState (EActorState.Gather, new ActorStateGather.GatherParam (tgetID,(float)msg.opEndTime * 0.001f,item.transform.position));
					}					
					if (actor.PlayerType == EPlayerType.Local) {
						if(item){
							item.ShowGatherCountDown ((float)msg.opEndTime * 0.001f);
						}
						// While gathering, the local arrow to the place item is hidden.
						ShowSacredRuinsPlaceItemArrow (false);
					}
					if (actor.Locomotion != null && actor.Locomotion.Agent != null) {
						// Unity's NavMeshAgent treats a lower avoidancePriority as more important.
						// A gatherer at 40 is stepped around by others at 50.
						actor.Locomotion.Agent.avoidancePriority = 40;
					}
				} else if(msg.playerStatus == (int)ECrossBattlePlayerStatusType.ECBPST_TRANSIT) {
					// Transit means this actor now carries the halidom: it returns to Move and
					// becomes curHalidomOwner.
					currentHalidom = (int)msg.opTgtID;
					actor.ChangeState (EActorState.Move);	
                    curHalidomOwner = actor;
					
					var haldinON = SacredRuinsGatherableItem.ms_dictGatherableItems.ContainsKey (msg.opTgtID);
					// The halidom on the ground is destroyed only if the looked-up item exists and
					// is of the halidom type.
					if (haldinON && item && item.type == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.HALIDOM) {
						item.DestroyMe ();
					}
					if (actor.PlayerType == EPlayerType.Local) {
						// The local carrier resets its place-item button, shows the arrow to its
						// own place item, and raises kill-rule notice 18 with no names.
						ResetSacredRuinsGatherableItemBtn(currentPlaceItem);						
						ShowSacredRuinsPlaceItemArrow (true);
						GamePolicySacredRuins_OnGCCrossBattleKillInfoNoti(string.Empty, 18, string.Empty);
					} else {
						ComponentSingleton<BattleHUDUI>.Ins.ChangeIndicatorHead (actor.ID, UIEnemyIndicator.E_INDICATOR_PVP_TYPE.HALIDOM, actor.JobCfg.JobType);
					}
					actor.Locomotion.Agent.avoidancePriority = 50;
					// A carrier in the local player's group shows the effect over the own place
					// item and the got-halidom tip. An enemy carrier shows only the enemy tip.
					if (info.SacredRuinsGroupType == MyGroupType) {	
						ShowSacredRuinsPlaceItemEffect (true);
						GUIGlobalEvent.Instance().HandleOnSacredRuinsLeftTips((int)TipsType.GetHalidom);
					} else {
						GUIGlobalEvent.Instance().HandleOnSacredRuinsLeftTips((int)TipsType.EnemyGetHalidom);
					}		
				} else if (msg.playerStatus == (int)ECrossBattlePlayerStatusType.ECBPST_NORMAL) {
					// Normal status with a target ends any action: the halidom ID is cleared and
					// the actor returns to Move.
					currentHalidom = 0;
					actor.ChangeState (EActorState.Move);					
					if (actor.PlayerType == EPlayerType.Local) {
						if(item){
							// The local player's button for that item is reset, and the place-item
							// arrow is hidden.
							ResetSacredRuinsGatherableItemBtn (item.ID);
						}
						ShowSacredRuinsPlaceItemArrow (false);
					}
				else {
						ComponentSingleton<BattleHUDUI>.Ins.ChangeIndicatorHead (actor.ID, UIEnemyIndicator.E_INDICATOR_PVP_TYPE.FRIEND, actor.JobCfg.JobType);
					}
					if (actor.Locomotion != null && actor.Locomotion.Agent != null) {
						actor.Locomotion.Agent.avoidancePriority = 50;
					}
				}
			} else {
				// No target: the local player resets both the place-item and halidom buttons. A
				// remote player returns to the friend indicator head.
				if (actor.PlayerType == EPlayerType.Local) {
					ResetSacredRuinsGatherableItemBtn (currentPlaceItem);
					ResetSacredRuinsGatherableItemBtn ((uint)currentHalidom);
					ShowSacredRuinsPlaceItemArrow (false);
				} else {
					ComponentSingleton<BattleHUDUI>.Ins.ChangeIndicatorHead (actor.ID, UIEnemyIndicator.E_INDICATOR_PVP_TYPE.FRIEND, actor.JobCfg.JobType);
				}
				// Gathering is ended only if still in progress; other states are left alone.
				if (actor.State == EActorState.Gather) {
					actor.ChangeState (EActorState.Move);
				}
				if (actor.Locomotion != null && actor.Locomotion.Agent != null) {
					actor.Locomotion.Agent.avoidancePriority = 50;
				}
			}
			// Carrier identity is compared by RoleID, so a clone or variant with the same role
			// also clears the carrier.
			if (msg.playerStatus != (int)ECrossBattlePlayerStatusType.ECBPST_TRANSIT && curHalidomOwner != null && actor.RoleID == curHalidomOwner.RoleID) {
				curHalidomOwner = null;
			}
		}
	}

	/// <summary>
	/// Nothing happens if this group has no place item. The effect is created lazily with a 9999
	/// second lifetime, and hiding only deactivates it.
	/// </summary>
	void ShowSacredRuinsPlaceItemEffect (bool isShow)
	{
		var item = GetSacredRuinsPlaceItem (MyGroupType);
		if (item != null){
			if (isShow) {
				if (m_placeItemVFX) {
					m_placeItemVFX.gameObject.SetActive (true);
				} else {
				m_placeItemVFX	= BattleHelper.PlayVFX ("Prefabs/VFX/common/jiantou_head", 9999.0f, item.transform.position, Quaternion.identity, false);
				}
			} else {
				if (m_placeItemVFX) {
					m_placeItemVFX.gameObject.SetActive (false);
				}
			}
		}
	}

	void ShowSacredRuinsPlaceItemArrow (bool isShow)
	{
		// The indicator is keyed by the place item's ID, so show and remove must refer to the same
		// item.
		var item = GetSacredRuinsPlaceItem (MyGroupType);
		if (item != null) {
			if (isShow) {
				ComponentSingleton<BattleHUDUI>.Ins.ShowPVPIndicator (Camera.main, item.ID, item.gameObject.transform, UIEnemyIndicator.E_INDICATOR_PVP_TYPE.PLACE_ITEM, E_JOB_TYPE.WARRIOR, string.Empty);
			} else {
				ComponentSingleton<BattleHUDUI>.Ins.RemovePVPIndicator(item.ID);
			}
		}
	}

	SacredRuinsGatherableItem GetSacredRuinsPlaceItem (ECrossBattleGroupType groupType)
	{
		// Linear scan of the shared dictionary that returns the first place item of the group, or
		// null; null entries are skipped.
		foreach (SacredRuinsGatherableItem item in SacredRuinsGatherableItem.ms_dictGatherableItems.Values) {
			if (item != null && item.type == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.PLACE_ITEM && item.SacredRuinsGroupType == groupType) {
				return item;
			}
		}
		return null;
	}

	void ResetSacredRuinsGatherableItemBtn (uint id)
	{
		SacredRuinsGatherableItem item = null;
		SacredRuinsGatherableItem.ms_dictGatherableItems.TryGetValue (id, out item);
		// IDs not in the dictionary, including 0 when absent, do nothing.
		if (item) {

			// The effect plays only for the current place item, and only while the local player is
			// not in transit.
			if (currentPlaceItem!=0 && currentPlaceItem == id && MyPlayerInfo.Instance().SacredRuinsStatusType != ECrossBattlePlayerStatusType.ECBPST_TRANSIT) {
				Debug.Log("play GatherableItem Effect");
				item.PlayEffectAndSound();
			}
			// The false and true calls leave the button shown.
			item.ShowGatherButton (false);
			item.ShowGatherButton (true);

			// Only the field matching the item's type is cleared.
			if (item.type == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.PLACE_ITEM) {
				currentPlaceItem = 0;				
			}
			if (item.type == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.HALIDOM) {
				currentHalidom = 0;		
			}
		}
	}

	void GamePolicySacredRuins_OnRefreshPlaceItemInfo (CrossBattlePlaceItemInfo[] placeItemInfos)
	{
		for (int i = 0; i < placeItemInfos.Length; i++) {
			CrossBattlePlaceItemInfo info = placeItemInfos [i];
			Debug.Log("GamePolicySacredRuins_OnRefreshPlaceItemInfo ID" + info.placeItemID);
			// Server positions are in hundredths, so intX 1250 becomes 12.5.
			var pos = new Vector3 (info.pos.intX * 0.01f, info.pos.intY * 0.01f, info.pos.intZ * 0.01f);
			// The place item ID also serves as its item config ID, and the server's group type is
			// kept on the item.
			CreateGatherableItem (info.placeItemID, info.placeItemID, pos, SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.PLACE_ITEM, (ECrossBattleGroupType)info.groupType);
		}
	}

	void GamePolicySacredRuins_OnHalidomGatherHalidomInfo (CrossBattleHalidomInfo info)
	{
		Debug.Log("圣物信息更新： ID=" + info.halidomID + "状态：" + info.halidomStatus);
		// GOT and DROP both create a halidom that stores its status for the later tap request. If
		// the ID is still in the dictionary, CreateGatherableItem returns early and the stored
		// status is not changed.
		if (info.halidomStatus == (int)ECrossBattleHalidomStatus.ECBHS_GOT || info.halidomStatus == (int)ECrossBattleHalidomStatus.ECBHS_DROP) {
			ShowSacredRuinsPlaceItemEffect (false);
			var pos =new Vector3 (info.pos.intX * 0.01f, info.pos.intY * 0.01f, info.pos.intZ * 0.01f);
			CreateGatherableItem (info.halidomID, info.halidomItemID, pos, SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.HALIDOM, MyGroupType, info.halidomStatus);
		} else if (info.halidomStatus == (int)ECrossBattleHalidomStatus.ECBHS_DESTROY || info.halidomStatus == (int)ECrossBattleHalidomStatus.ECBHS_DELIVER) {
			// DESTROY and DELIVER remove the item if it is still registered. Only DELIVER also
			// hides the place-item effect and deletes the minimap point.
			if (SacredRuinsGatherableItem.ms_dictGatherableItems.ContainsKey (info.halidomID)) {
				var item = SacredRuinsGatherableItem.ms_dictGatherableItems [info.halidomID];
				if (item) {
					item.DestroyMe ();
				}
			}
			if (info.halidomStatus == (int)ECrossBattleHalidomStatus.ECBHS_DELIVER) {
				ShowSacredRuinsPlaceItemEffect (false);
				GUIGlobalEvent.Instance().HandleOnDeleteSacredRuinsMinMapPoint(info.halidomID);	
			}
		}
	}

	void GamePolicySacredRuins_OnGCCrossBattleKillInfoNoti (string roleName, byte infoID, string roleName2)
	{
		// Unknown rule IDs show nothing. ArgCount picks zero, one or two names for the format
		// string.
		var notice = KillRuleConfigManager.Instance ().GetKillRuleConfig (infoID);
		if (notice != null) {
			string allTipsNotice = notice.Notice;
			if (notice.ArgCount == (uint)KillRuleConfig.ArgNum.ArgNum1) {
				allTipsNotice = string.Format (notice.Notice, roleName);
			} else if (notice.ArgCount == (uint)KillRuleConfig.ArgNum.ArgNum2) {
				allTipsNotice = string.Format (notice.Notice, roleName, roleName2);
			}
			GUIGlobalEvent.Instance().SetSacredRuinsHit(allTipsNotice,notice.Background,notice.Voice);
			if(notice.RuleType == 4u){
				//击杀敌方角色
				GUIGlobalEvent.Instance().HandleOnSacredRuinsLeftTips((int)TipsType.KillEnemy);
			}else if(notice.RuleType == 5u){
				//被击杀
				GUIGlobalEvent.Instance().HandleOnSacredRuinsLeftTips((int)TipsType.BeKilled);
			}else if (notice.RuleType == 3u){
				//丢失圣物
				GUIGlobalEvent.Instance().HandleOnSacredRuinsLeftTips((int)TipsType.LostHalidom);
				//从小地图中移除
				GUIGlobalEvent.Instance().HandleOnDeleteSacredRuinsMinMapPoint(curHalidomInitID);	
			}
		}
	}
	
	/// <summary>
	/// Duplicate IDs are ignored, and a missing config or prefab logs and stops. The item is put in
	/// the dictionary only after setup, so a failure leaves nothing registered.
	/// </summary>
	void CreateGatherableItem (uint ID, uint itemID, Vector3 pos, SacredRuinsGatherableItem.ESacredRuinsGatherableItemType subType, ECrossBattleGroupType groupType, int status = 0)
	{
		if (SacredRuinsGatherableItem.ms_dictGatherableItems.ContainsKey (ID)) {
			return;
		}
		ItemConfig cfg = ItemConfigManager.Instance ().GetItemConfigFromCSV (itemID);
		if (cfg == null) {
			Logger.LogError ("Failed to find TypeID:" + ID);
			return;
		}
		var prefab = PrefabCache.Instance ().LoadPrefab (cfg.drop_model, E_LOADASSET_TYPE.UNKNOW);
		if (!prefab) {
			Logger.LogError ("Failed to load prefab:" + cfg.drop_model);
			return;
		}
		// Each item spawns with a random yaw between 0 and 360 degrees.
		GameObject go = Object.Instantiate (prefab, pos, Quaternion.AngleAxis (Random.Range (0f, 360f), Vector3.up)) as GameObject;
		GatherableItem gatherableItem = go.GetComponent<GatherableItem> ();
		if (gatherableItem) {
			// Any GatherableItem component on the prefab is disabled, and a
			// SacredRuinsGatherableItem is added if the prefab lacks one.
			gatherableItem.enabled = false;
		}
		SacredRuinsGatherableItem item = go.GetComponent<SacredRuinsGatherableItem> ();
		if (item == null) {
			item = go.AddComponent<SacredRuinsGatherableItem> ();
		}
		item.m_Config = cfg;
		item.ID = ID;
		item.m_status = status;
		item.type = subType;		
		item.SacredRuinsGroupType = groupType;
		if (subType == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.HALIDOM) {
			// A new halidom becomes the target of curHalidomInitID, so carrier tracking and
			// kill-rule removal use this latest ID.
			curHalidomInitID = ID;
			GUIGlobalEvent.Instance ().HandleOnAddSacredRuinsMinMapPoint (item.ID, MainBattleUI.E_MinMapPointType.Halidom, pos.x, pos.z);
			ComponentSingleton<BattleHUDUI>.Ins.ShowPVPIndicator (Camera.main, ID, go.transform, UIEnemyIndicator.E_INDICATOR_PVP_TYPE.HALIDOM, E_JOB_TYPE.WARRIOR, string.Empty);
		} else if (subType == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.PLACE_ITEM) {
			if (groupType == ECrossBattleGroupType.ECBGT_BLUE) {
				GUIGlobalEvent.Instance ().HandleOnAddSacredRuinsMinMapPoint (item.ID, MainBattleUI.E_MinMapPointType.BluePlaceItem, pos.x, pos.z);
			} else {
				GUIGlobalEvent.Instance ().HandleOnAddSacredRuinsMinMapPoint (item.ID, MainBattleUI.E_MinMapPointType.RedPlaceItem, pos.x, pos.z);
			}
		}

		SacredRuinsGatherableItem.ms_dictGatherableItems [ID] = item;
	}
	
	void GamePolicyScaredRuins_OnStartCollectHalidomDelegate (Transform halidom)
	{
		// Taps count only while the local player is in Move, so taps during gathering, death or
		// relife send nothing.
		if (ActorManager.Instance ().LocalPlayer.State != EActorState.Move) {
			return;
		}
		var gatherItem = halidom.gameObject.GetComponent<SacredRuinsGatherableItem> ();
		if (gatherItem) {
			var localPlayer = ActorManager.Instance ().LocalPlayer;
			if (localPlayer) {
				if (gatherItem.type == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.HALIDOM) {
					// A halidom stored as GOT sends a DESTROY request and one stored as DROP sends
					// DELIVER; any other status sends nothing.
					if (gatherItem.m_status == (int)ECrossBattleHalidomStatus.ECBHS_GOT) {
						NetworkProxy.SendGatherHaildomReq ((int)ECrossBattleHalidomStatus.ECBHS_DESTROY, gatherItem.ID);
					} else if (gatherItem.m_status == (int)ECrossBattleHalidomStatus.ECBHS_DROP) {
						NetworkProxy.SendGatherHaildomReq ((int)ECrossBattleHalidomStatus.ECBHS_DELIVER, gatherItem.ID);
					}
				} else {
					currentPlaceItem = gatherItem.ID;					
					// A place-item tap records the item and sends DROP with currentHalidom and the
					// place item ID.
					NetworkProxy.SendGatherHaildomReq((int)ECrossBattleHalidomStatus.ECBHS_DROP,(uint)currentHalidom,gatherItem.ID);
				}
			}
		}
	}
	
	public override void OnActorDead (Actor actor)
	{
		// Pets go with their master before any other step.
		ActorManager.Instance ().RemovePetByMaster (actor);
		if (actor.PlayerType == EPlayerType.Local) {
			if (ComponentSingleton<BattleHUDUI>.Ins.IsShowAndActive ()) {
				ComponentSingleton<BattleHUDUI>.Ins.HandleTimeCountDieInUnionManor(relifeTime);
			}
			// Time slows to a third until the coroutine restores it.
			Time.timeScale = 0.33f;
			_Level.Instance ().StartCoroutine (OriginPointRelife());
		}
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so the first 1.5 s at scale 0.33 lasts about 4.5 real
	/// seconds. With relifeTime 5 the second wait is 3.5 s, so the request follows 5 scaled seconds
	/// after death. A relifeTime of 1.5 or less makes the second wait 0.
	/// </summary>
	IEnumerator OriginPointRelife(){
		yield return new WaitForSeconds(1.5f);
		Time.timeScale = 1.0f;
		float dealyTime = relifeTime - 1.5f > 0 ? relifeTime - 1.5f : 0;
		yield return new WaitForSeconds(dealyTime);
		NetworkProxy.SendRebirthRequest(ERebirthType.E_REBIRTH_FREE);		
	}
	
	void GamePolicySacredRuins_RebirthResule (uint uiActorID, bool bCoin)
	{
		var actor = ActorManager.Instance().FindActor(uiActorID);
		// Only dead actors with known player info are revived; other results are ignored.
		if (actor != null && actor.IsAlive == false) {
			PlayerInfo pInfo = null;
			if (actor.PlayerType == EPlayerType.Local) {
				pInfo = MyPlayerInfo.Instance();
			} else {
				pInfo = PlayerInfoManager.Instance().GetPlayerInfo(actor.ID);
			}
			if (pInfo != null) {
				actor.Relife (bCoin);
				actor.ChangeState (EActorState.Relife);
				// The NavMeshAgent is disabled around the teleport so the position can be set
				// directly, then re-enabled at the entry point.
				var agent = actor.gameObject.GetComponent<NavMeshAgent> ();
				if (agent) {
					agent.enabled = false;
				}
				actor.Position = m_LevelConfig.Entry [pInfo.Entry];
				if (agent) {
					agent.enabled = true;
				}
				GUISFXHelper.PlaySFX (E_SfxType.tianshi_shouhushou);
			}
		}
	}

	void ShowCollectInSacredRuins (Transform t)
	{
		// A null transform is ignored, and only place items update currentPlaceItem.
		if (t) {
			var item = t.GetComponent<SacredRuinsGatherableItem> ();
			if (item && item.type == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.PLACE_ITEM) {
				currentPlaceItem = item.ID;
			}
		}
	}

	void HideCollectInSacredRuins (Transform t)
	{
		var item = t.GetComponent<SacredRuinsGatherableItem> ();
		// Hiding clears the place item for any place-item transform, not only the recorded one.
		if (item && item.type == SacredRuinsGatherableItem.ESacredRuinsGatherableItemType.PLACE_ITEM) {
			currentPlaceItem = 0;
		}
	}
	
	public override void OnExit ()
	{
		base.OnExit ();
		
		GamePlayEvent.Instance ().OnCrossBattleHalidomNoti -= GamePolicySacredRuins_OnHalidomGatherHalidomInfo;
		GamePlayEvent.Instance ().OnCrossBattlePlayerInfoNoti -= GamePolicySacredRuins_OnRefreshPlayerInfo;
		GamePlayEvent.Instance ().OnSacredRuinsPlaceItemInfoNoti -= GamePolicySacredRuins_OnRefreshPlaceItemInfo;
		GlobalEvent.Instance ().OnGCCrossBattleKillInfoNoti -= GamePolicySacredRuins_OnGCCrossBattleKillInfoNoti;
		GamePlayEvent.Instance ().OnSyncPlayerMove -= HandleOnSyncPlayerMove;
		GlobalEvent.Instance ().OnRebirthResult -= GamePolicySacredRuins_RebirthResule;
		GlobalEvent.Instance ().OnGCCrossBattleEndNoti -= HandleOnGCCrossBattleEndNoti;
		GlobalEvent.Instance ().OnGCCrossBattleEndPlayerInfoNoti -= HandleOnGCCrossBattleEndPlayerInfoNoti;
		GlobalEvent.Instance().OnCrossBattlePlayerKillInfoNoti -= HandleOnCrossBattlePlayerKillInfoNoti;
		GUIGlobalEventHandler.Instance ().OnStartCollectCrystalLandInBattleDelegate -= GamePolicyScaredRuins_OnStartCollectHalidomDelegate;
		GlobalEvent.Instance ().OnCrossBattleGroupInfoNoti -= GamePolicySacredRuins_OnCrossBattleGroupInfoNoti;
		GUIGlobalEvent.Instance ().OnShowCollectInCrystalLandDelegate -= ShowCollectInSacredRuins;
		GUIGlobalEvent.Instance ().OnHideCollectInCrystalLandDelegate -= HideCollectInSacredRuins;
		// The dictionary is static, so clearing it stops items from carrying into the next
		// session. The carrier and local status are reset too.
		SacredRuinsGatherableItem.ms_dictGatherableItems.Clear ();
		curHalidomOwner = null;
		var info = MyPlayerInfo.Instance ();
		if (info != null) {
			info.SacredRuinsStatusType = ECrossBattlePlayerStatusType.ECBPST_NORMAL;
		}
	}
	
	void HandleOnSyncPlayerMove (uint uiPlayerID, Vector3 pos, float fYaw, float fSpeed)
	{
		// The local player's own moves are skipped; Update tracks the local actor each frame.
		if (MyPlayerInfo.Instance ().ID == uiPlayerID) {
			return;
		}
		var actor = ActorManager.Instance ().FindActor (uiPlayerID);
		if (actor) {			
			GUIGlobalEvent.Instance ().HandleOnSacredRuinsMinMapUpdate (actor.RoleID, actor.transform.localPosition.x, actor.transform.localPosition.z, Quaternion.AngleAxis (0, Vector3.back));
			//更新当前圣物持有者的位置信息
			if (curHalidomOwner != null && curHalidomOwner == actor) {
				GUIGlobalEvent.Instance ().HandleOnSacredRuinsMinMapUpdate (curHalidomInitID, curHalidomOwner.transform.localPosition.x, curHalidomOwner.transform.localPosition.z, Quaternion.AngleAxis (0, Vector3.back));
			}
		}
	}
	
	/// <summary>
	/// Each frame sends the local player's minimap position with its real rotation. If the local
	/// player carries the halidom, that point follows it as well.
	/// </summary>
	public override void Update ()
	{
		base.Update ();
		var localActor = ActorManager.Instance ().LocalPlayer;
		if (localActor) {
			GUIGlobalEvent.Instance ().HandleOnSacredRuinsMinMapUpdate (localActor.RoleID, localActor.transform.localPosition.x, localActor.transform.localPosition.z, localActor.transform.localRotation);
		}
		//更新当前圣物持有者的位置信息
		if (curHalidomOwner != null && curHalidomOwner == localActor) {			
			GUIGlobalEvent.Instance ().HandleOnSacredRuinsMinMapUpdate (curHalidomInitID, curHalidomOwner.transform.localPosition.x, curHalidomOwner.transform.localPosition.z, Quaternion.AngleAxis (0, Vector3.back));
		}
	}
}
