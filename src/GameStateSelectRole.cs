/*
 * Runs the role select and create screen. OnEnter subscribes to server results and UI events, then
 * opens the create menu when the account has no roles, or the select menu with the role last saved
 * in PlayerPrefs. Role models are kept in m_Displays, one per role id. HandlerDisplayRole builds
 * or reuses them, and dragging or the rotate buttons turn the current one. Deleting a role takes
 * three OK clicks before CGDelRole is sent, and a union-owner reply asks once more. The enter-map
 * event moves to Loading. The first role detail reply of each visit starts the game managers.
 * OnExit unsubscribes and destroys the models.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameStateSelectRole : GameStateBase
{
	private const int MAX_ROLE = 5;

	private const int DELETE_POP_COUNT = 3;

	private int m_roleIndex;

	/// <summary>
	/// The model now on screen. Gestures and rotate buttons turn it, and Update hides the loading
	/// screen once it has an actor.
	/// </summary>
	private RoleDisplay m_CurrDisplay;

	private LevelConfig m_LevelConfig;

	private bool m_bInCreateUI;

	/// <summary>
	/// Holds every model built during this visit, so moving back to a role reuses its model and
	/// does not rebuild it. ClearData empties it.
	/// </summary>
	private List<RoleDisplay> m_Displays = new List<RoleDisplay>();

	/// <summary>
	/// Guards the one-time manager setup in HandleOnRoleDetailInfo. OnEnter sets it back to false.
	/// </summary>
	private bool m_requestMark;

	/// <summary>
	/// Counts OK clicks in the current delete confirmation. HandleOnDeleteRole sets it back to 0.
	/// </summary>
	private int m_clickedDeleteCount;

	private FingerMotionDetector m_FingerMotionDetector;

	private FingerDownDetector m_FingerDownDetector;

	private FingerUpDetector m_FingerUpDetector;

	/// <summary>
	/// Last finger position during a drag. -Vector2.one marks a touch that did not start on a
	/// Player-layer object, and then moves are ignored.
	/// </summary>
	private Vector2 m_LastPos;

	/// <summary>
	/// This array and the three after it run in parallel, in BasicRoleList order. genRoleList
	/// rebuilds all four together.
	/// </summary>
	private ulong[] m_roleIDList;

	private string[] m_roleNameList;

	private int[] m_roleJobList;

	private int[] m_roleLevelList;

	/// <summary>
	/// The role waiting to be deleted. Both the normal confirmation and the union-owner
	/// confirmation read it.
	/// </summary>
	private ulong m_delRoleID;

	public override EGameState GetGameState()
	{
		return EGameState.SelectRole;
	}

	public override void OnEnter(object param)
	{
		this.HandleInitGotyeDefine();
		MyPlayerInfo.Instance().Reset();
		GlobalEvent.Instance().OnCreateRoleRst += new GlobalEvent.CreateRoleRstHandler(this.HandleOnCreateRoleRst);
		GlobalEvent.Instance().OnDelRoleRst += new GlobalEvent.DelRoleRstHandler(this.HandleOnDelRoleRst);
		GlobalEvent.Instance().OnEnterMap += new GlobalEvent.EnterMapHandler(this.HandleOnEnterMap);
		GlobalEvent.Instance().OnRoleDetailInfoRcved += new GlobalEvent.RoleDetailInfoHandler(this.HandleOnRoleDetailInfo);
		GUIGlobalEventHandler.Instance().OnEnterGame += new GUIGlobalEventHandler.EnterGameDelegate(this.HandleOnEnterGame);
		GUIGlobalEventHandler.Instance().OnCreateRole += new GUIGlobalEventHandler.CreateRoleDelegate(this.HandleOnCreateRole);
		GUIGlobalEventHandler.Instance().OnBackLogin += new GUIGlobalEventHandler.BackLoginDelegate(this.HandleOnBackLogin);
		GUIGlobalEventHandler.Instance().OnDeleteRole += new GUIGlobalEventHandler.DeleteRoleDelegate(this.HandleOnDeleteRole);
		GUIGlobalEventHandler.Instance().OnDisplayRole += new GUIGlobalEventHandler.DisplayRoleDelegate(this.HandlerDisplayRole);
		GUIGlobalEventHandler.Instance().OnEnterCreateRoleMenu += new GUIGlobalEventHandler.EnterCreateRoleMenuDelegate(this.HandleOnEnterCreateRoleMenu);
		GUIGlobalEventHandler.Instance().OnEnterSeleteRoleMenu += new GUIGlobalEventHandler.EnterSeleteRoleMenuDelegate(this.HandleOnEnterSeleteRoleMenu);
		GUIGlobalEventHandler.Instance().OnEnterNewBieGuide += new GUIGlobalEventHandler.EnterNewBieGuideDelegate(this.HandleOnEnterNewBieGuide);
		GUIGlobalEventHandler.Instance().OnRotateRole += new GUIGlobalEventHandler.RotateRoleDelegate(this.GameStateSelectRole_OnRotateRole);
		RoleUI.Ins.Show();
		this._InitFingerGestures();
		// With no roles, the UI gets null lists and the create menu.
		if (MyPlayerInfo.Instance().BasicRoleList.Count == 0)
		{
			GUIGlobalEvent.Instance().RefreshSelectRoles(null, null, null, null, 0uL);
			GUIGlobalEvent.Instance().OpenRoleMenu(RoleUI.MenuType.Create);
			this.m_bInCreateUI = true;
		}
		else
		{
			GUIGlobalEvent.Instance().OpenRoleMenu(RoleUI.MenuType.Selecte);
			ulong result = 0uL;
			// A missing or unparsable saved id leaves result at 0, so the first role is selected.
			// A saved id is passed on even if it no longer matches a listed role.
			string value = PlayerPrefs.GetString(E_LOCAL_DATA.selected_role.ToString());
			ulong.TryParse(value, out result);
			this.genRoleList();
			if (result == 0uL)
			{
				result = this.m_roleIDList[0];
			}
			GUIGlobalEvent.Instance().RefreshSelectRoles(this.m_roleIDList, this.m_roleNameList, this.m_roleJobList, this.m_roleLevelList, result);
		}
		// param must be a LevelConfig. Otherwise m_LevelConfig is null and the next line throws.
		this.m_LevelConfig = (param as LevelConfig);
		if (!string.IsNullOrEmpty(this.m_LevelConfig.BGMusic))
		{
			AudioController.PlayMusic(this.m_LevelConfig.BGMusic);
		}
		// These resets run after the menus have opened. They clear per-role state left from an
		// earlier session, so a new role entry starts clean.
		MyPlayerInfo.Instance().Reset();
		TowerInfo.Reset();
		TSingleton<ClientSpaceInfo>.Instance(true, false).Reset();
		TSingleton<GuideHandler>.Instance(true, false).Reset();
		GameInfo.Instance().Reset();
		TSingleton<VFXPool>.Instance(true, false).Clear();
		this.m_requestMark = false;
		GameInfo.Instance().EnteredGame = false;
		TencentUserManager.Ins();
	}

	/// <summary>
	/// The prefab root must carry all three detector components; otherwise GetComponent returns
	/// null and the subscription that follows throws.
	/// </summary>
	private void _InitFingerGestures()
	{
		UnityEngine.Object @object = PrefabCache.Instance().LoadPrefab("Prefabs/Misc/FingerGestures", E_LOADASSET_TYPE.UNKNOW);
		GameObject gameObject = UnityEngine.Object.Instantiate(@object) as GameObject;
		this.m_FingerMotionDetector = gameObject.GetComponent<FingerMotionDetector>();
		this.m_FingerMotionDetector.OnFingerMove += new FingerEventDetector<FingerMotionEvent>.FingerEventHandler(this.HandleOnFingerMove);
		this.m_FingerDownDetector = gameObject.GetComponent<FingerDownDetector>();
		this.m_FingerDownDetector.OnFingerDown += new FingerEventDetector<FingerDownEvent>.FingerEventHandler(this.HandleOnFingerDown);
		this.m_FingerUpDetector = gameObject.GetComponent<FingerUpDetector>();
		this.m_FingerUpDetector.OnFingerUp += new FingerEventDetector<FingerUpEvent>.FingerEventHandler(this.HandleOnFingerUp);
	}

	private void HandleOnFingerUp(FingerUpEvent eventData)
	{
	}

	private void HandleOnFingerDown(FingerDownEvent eventData)
	{
		// A drag starts only when the touch selects an object on the "Player" layer and a main
		// camera exists.
		if (!Camera.main || eventData == null || eventData.Selection == null || UnityEngine.LayerMask.LayerToName(eventData.Selection.layer) != "Player")
		{
			this.m_LastPos = -Vector2.one;
		}
		else
		{
			this.m_LastPos = eventData.Position;
		}
	}

	private void HandleOnFingerMove(FingerMotionEvent eventData)
	{
		if (this.m_CurrDisplay == null || this.m_CurrDisplay.Actor == null || this.m_LastPos == -Vector2.one)
		{
			return;
		}
		// Rotation uses the horizontal change since the last event. Moving from x = 100 to x = 140
		// gives 40, so the model turns -20° about the up axis. m_LastPos is then updated, so each
		// move adds only its own step.
		float num = eventData.Position.x - this.m_LastPos.x;
		this.m_LastPos = eventData.Position;
		Quaternion rhs = Quaternion.AngleAxis(-num * 0.5f, Vector3.up);
		this.m_CurrDisplay.Actor.Transform.rotation *= rhs;
	}

	private void GameStateSelectRole_OnRotateRole(bool direction)
	{
		if (this.m_CurrDisplay == null || this.m_CurrDisplay.Actor == null)
		{
			return;
		}
		// Each button press turns the model 2.5°: -2.5° when direction is true and +2.5° when it
		// is false.
		float angle = (!direction) ? 5f : -5f;
		Quaternion rhs = Quaternion.AngleAxis(angle * 0.5f, Vector3.up);
		this.m_CurrDisplay.Actor.Transform.rotation *= rhs;
	}

	private void HandleOnEnterSeleteRoleMenu()
	{
		if (this.m_CurrDisplay != null && this.m_CurrDisplay.Actor != null && this.m_CurrDisplay.Actor.transform != null)
		{
			GUIHelper.ShowActive(this.m_CurrDisplay.Actor.transform, false);
		}
	}

	private void HandleOnEnterCreateRoleMenu()
	{
	}

	private void HandleInitGotyeDefine()
	{
		WorldParConfig parConfig = WorldParConfigManager.Instance().getParConfig(E_WORLD_PAR.GOTYE_CHATBTN_SWITCH);
		if (parConfig != null)
		{
			// Chat is switched on only when parValue is 1. Any other value switches it off, and a
			// missing config leaves the flag as it was.
			Defines.GOTYE_OPEN_IN_CODE = (parConfig.parValue == 1u);
		}
	}

	/// <summary>
	/// Starts the newbie level for the chosen job. It marks that job as being created, switches
	/// communication to the simulated server, hides the current model and loads the Newbie level.
	/// The newbie LevelConfig lookup must return non-null.
	/// </summary>
	private void HandleOnEnterNewBieGuide(int jobType)
	{
		GameInfo.Instance().InCreatingJob = (E_JOB_TYPE)jobType;
		MComm.CommIns.UseSimServer = true;
		if (this.m_CurrDisplay != null)
		{
			this.m_CurrDisplay.Hided = true;
		}
		AudioController.StopMusic();
		LevelConfig levelConfigByLevelType = LevelConfigManager.Instance().GetLevelConfigByLevelType(ELevelType.Newbie);
		GameDirector.Instance().ChangeGameState(EGameState.Loading, levelConfigByLevelType.ID);
	}

	/// <summary>
	/// An empty BasicRoleList gives four empty arrays. OnEnter calls this only when there is at
	/// least one role, before it reads index 0.
	/// </summary>
	public void genRoleList()
	{
		int count = MyPlayerInfo.Instance().BasicRoleList.Count;
		this.m_roleIDList = new ulong[count];
		this.m_roleNameList = new string[count];
		this.m_roleJobList = new int[count];
		this.m_roleLevelList = new int[count];
		for (int i = 0; i < count; i++)
		{
			this.m_roleIDList[i] = MyPlayerInfo.Instance().BasicRoleList[i].roleID;
			this.m_roleNameList[i] = MyPlayerInfo.Instance().BasicRoleList[i].roleName;
			this.m_roleJobList[i] = MyPlayerInfo.Instance().BasicRoleList[i].roleClass;
			this.m_roleLevelList[i] = MyPlayerInfo.Instance().BasicRoleList[i].roleLevel;
		}
	}

	public override void Update()
	{
		// The loading screen stays up until the first role model has an actor, and is then hidden.
		if (LoadingUI.Ins.IsShow && this.m_CurrDisplay != null && this.m_CurrDisplay.Actor != null)
		{
			LoadingUI.Ins.Hide(true);
		}
	}

	/// <summary>
	/// Event handlers are removed before the camera is deleted and the models are destroyed, so no
	/// late event reaches a model that has been cleared.
	/// </summary>
	public override void OnExit()
	{
		GlobalEvent.Instance().OnCreateRoleRst -= new GlobalEvent.CreateRoleRstHandler(this.HandleOnCreateRoleRst);
		GlobalEvent.Instance().OnDelRoleRst -= new GlobalEvent.DelRoleRstHandler(this.HandleOnDelRoleRst);
		GlobalEvent.Instance().OnEnterMap -= new GlobalEvent.EnterMapHandler(this.HandleOnEnterMap);
		GlobalEvent.Instance().OnRoleDetailInfoRcved -= new GlobalEvent.RoleDetailInfoHandler(this.HandleOnRoleDetailInfo);
		GUIGlobalEventHandler.Instance().OnEnterGame -= new GUIGlobalEventHandler.EnterGameDelegate(this.HandleOnEnterGame);
		GUIGlobalEventHandler.Instance().OnCreateRole -= new GUIGlobalEventHandler.CreateRoleDelegate(this.HandleOnCreateRole);
		GUIGlobalEventHandler.Instance().OnBackLogin -= new GUIGlobalEventHandler.BackLoginDelegate(this.HandleOnBackLogin);
		GUIGlobalEventHandler.Instance().OnDeleteRole -= new GUIGlobalEventHandler.DeleteRoleDelegate(this.HandleOnDeleteRole);
		GUIGlobalEventHandler.Instance().OnDisplayRole -= new GUIGlobalEventHandler.DisplayRoleDelegate(this.HandlerDisplayRole);
		GUIGlobalEventHandler.Instance().OnEnterNewBieGuide -= new GUIGlobalEventHandler.EnterNewBieGuideDelegate(this.HandleOnEnterNewBieGuide);
		GUIGlobalEventHandler.Instance().OnRotateRole -= new GUIGlobalEventHandler.RotateRoleDelegate(this.GameStateSelectRole_OnRotateRole);
		this.m_FingerMotionDetector.OnFingerMove -= new FingerEventDetector<FingerMotionEvent>.FingerEventHandler(this.HandleOnFingerMove);
		this.m_FingerDownDetector.OnFingerDown -= new FingerEventDetector<FingerDownEvent>.FingerEventHandler(this.HandleOnFingerDown);
		this.m_FingerUpDetector.OnFingerUp -= new FingerEventDetector<FingerUpEvent>.FingerEventHandler(this.HandleOnFingerUp);
		LoginCameraCtrl.DeleteCamera();
		this.ClearData();
		RoleUI.Ins.Hide(true);
	}

	private void assetsExtracted()
	{
	}

	private void HandleOnBackLogin()
	{
		GameDirector.Instance().ChangeGameState(EGameState.Login, null);
	}

	private void HandleOnDeleteRole(ulong roleID)
	{
		this.m_clickedDeleteCount = 0;
		// Opens the first of the three confirmations that OnDeleteOk counts.
		Helper.ShowOpMsgWithOkAndCancel(1000004, new Action(this.OnDeleteOk), null, null);
		this.m_delRoleID = roleID;
	}

	/// <summary>
	/// Each OK adds one to the count and shows the dialog again until the third: clicks 1 and 2
	/// reopen it, and click 3 sends CGDelRole with the union flag false. Cancel passes no callback,
	/// so the count only restarts on the next delete request.
	/// </summary>
	private void OnDeleteOk()
	{
		this.m_clickedDeleteCount++;
		if (this.m_clickedDeleteCount >= 3)
		{
			CGDelRole cGDelRole = new CGDelRole();
			cGDelRole.accountName = MyPlayerInfo.Instance().Account;
			cGDelRole.roleDBID = this.m_delRoleID;
			cGDelRole.isUnionOwnerDelUnion = false;
			NetworkProxy.SendMsg(cGDelRole, true, false);
		}
		else
		{
			Helper.ShowOpMsgWithOkAndCancel(1000004, new Action(this.OnDeleteOk), null, null);
		}
	}

	/// <summary>
	/// Only sends the request and records the job. The new role is added to the list in
	/// HandleOnCreateRoleRst.
	/// </summary>
	private void HandleOnCreateRole(string name, int occupation)
	{
		CGCreateRole cGCreateRole = new CGCreateRole();
		cGCreateRole.accountName = MyPlayerInfo.Instance().Account;
		cGCreateRole.createJob = occupation;
		cGCreateRole.createRoleName = name;
		NetworkProxy.SendMsg(cGCreateRole, false, false);
		E_JOB_TYPE inCreatingJob = (E_JOB_TYPE)occupation;
		GameInfo.Instance().InCreatingJob = inCreatingJob;
	}

	private void HandleOnEnterGame(ulong roleID)
	{
		CGSelectRole cGSelectRole = new CGSelectRole();
		cGSelectRole.roleID = roleID;
		PlayerPrefs.SetString(E_LOCAL_DATA.selected_role.ToString(), roleID.ToString());
		MyPlayerInfo.Instance().RoleID = roleID;
		MyPlayerInfo.Instance().UpdateInfo();
		NetworkProxy.SendMsg(cGSelectRole, true, false);
	}

	/// <summary>
	/// A role already in the cache is shown again with its show animation. Otherwise every model is
	/// hidden first. A Create model is built from the id alone. A Selected model needs an equipment
	/// entry for the role; if the entry is missing or null, no model is built and m_CurrDisplay
	/// keeps its old value.
	/// </summary>
	private void HandlerDisplayRole(ulong actorID, RoleUI.DisplayType type)
	{
		RoleDisplay roleDisplay = this.m_Displays.Find((RoleDisplay x) => x.uid == actorID);
		if (roleDisplay == null)
		{
			this._HideAllActor();
			if (type == RoleUI.DisplayType.Create)
			{
				this.m_CurrDisplay = new RoleDisplay(actorID, type);
				this.m_Displays.Add(this.m_CurrDisplay);
			}
			else if (type == RoleUI.DisplayType.Selected)
			{
				if (!MyPlayerInfo.Instance().m_dictRoleEquips.ContainsKey(actorID))
				{
					return;
				}
				ItemInMsg_CSharp[] array = MyPlayerInfo.Instance().m_dictRoleEquips[actorID];
				if (array != null)
				{
					RoleDisplay roleDisplay2 = new RoleDisplay();
					RoleDisplayConfig roleDisplayConfig = new RoleDisplayConfig();
					// The equipment array needs at least five items, in the order weapon, head,
					// cloth, gloves and shoes, at indexes 0 to 4.
					ItemInMsg_CSharp itemInMsg_CSharp = array[0];
					roleDisplayConfig.weaponID = itemInMsg_CSharp.itemType;
					roleDisplayConfig.weaponLevel = itemInMsg_CSharp.itemLev;
					itemInMsg_CSharp = array[1];
					roleDisplayConfig.headID = itemInMsg_CSharp.itemType;
					roleDisplayConfig.headLevel = itemInMsg_CSharp.itemLev;
					itemInMsg_CSharp = array[2];
					roleDisplayConfig.clothID = itemInMsg_CSharp.itemType;
					roleDisplayConfig.clothLevel = itemInMsg_CSharp.itemLev;
					itemInMsg_CSharp = array[3];
					roleDisplayConfig.glovesID = itemInMsg_CSharp.itemType;
					roleDisplayConfig.glovesLevel = itemInMsg_CSharp.itemLev;
					itemInMsg_CSharp = array[4];
					roleDisplayConfig.shoesID = itemInMsg_CSharp.itemType;
					roleDisplayConfig.shoesLevel = itemInMsg_CSharp.itemLev;
					Dictionary<ulong, uint> dictRoleWingType = MyPlayerInfo.Instance().m_dictRoleWingType;
					if (dictRoleWingType != null && dictRoleWingType.ContainsKey(actorID))
					{
						roleDisplayConfig.wingID = (int)dictRoleWingType[actorID];
					}
					int roleClass = MyPlayerInfo.Instance().getRoleClass(actorID);
					roleDisplayConfig.WingDressID = MyPlayerInfo.Instance().getWingDressID(actorID);
					// CreateActor takes the stored role class plus one.
					roleDisplay2.CreateActor(roleClass + 1, actorID, roleDisplayConfig, type);
					this.m_Displays.Add(roleDisplay2);
					this.m_CurrDisplay = roleDisplay2;
				}
			}
		}
		else
		{
			this._HideAllActor();
			roleDisplay.Hided = false;
			this.m_CurrDisplay = roleDisplay;
			roleDisplay.PlayShowAnim(true);
		}
	}

	private void _HideAllActor()
	{
		for (int i = 0; i < this.m_Displays.Count; i++)
		{
			this.m_Displays[i].Hided = true;
			// Rotation goes back to identity, so a model that is shown again faces forward
			// whatever drags it had before.
			this.m_Displays[i].Rotation = Quaternion.identity;
		}
	}

	private void HandleOnCreateRoleRst(int createJob, string createRoleName, ulong roleID, int createRst)
	{
		ERoleCreateRst eRoleCreateRst = (ERoleCreateRst)createRst;
		// The four listed codes are ignored here. Any other code counts as success: feedback is
		// shown, the role is added at level 1, and the newest role, the last one in the list, is
		// selected.
		switch (eRoleCreateRst)
		{
		case ERoleCreateRst.MAX_ROLENUM:
			break;
		case ERoleCreateRst.NICK_DUPLICATE:
			break;
		case ERoleCreateRst.UNKNOW_ERROR:
			break;
		case ERoleCreateRst.INVALID_ROLENAME:
			break;
		default:
		{
			Helper.ShowOpFeedback(createRst);
			BasicRoleInfo_CSharp basicRoleInfo_CSharp = new BasicRoleInfo_CSharp();
			basicRoleInfo_CSharp.roleName = createRoleName;
			basicRoleInfo_CSharp.roleID = roleID;
			basicRoleInfo_CSharp.roleClass = createJob;
			basicRoleInfo_CSharp.roleLevel = 1;
			MyPlayerInfo.Instance().BasicRoleList.Add(basicRoleInfo_CSharp);
			this.genRoleList();
			GUIGlobalEvent.Instance().RefreshSelectRoles(this.m_roleIDList, this.m_roleNameList, this.m_roleJobList, this.m_roleLevelList, (this.m_roleIDList.Length <= 0) ? 0uL : this.m_roleIDList[this.m_roleIDList.Length - 1]);
			// Guide progress keys for the new role start at 0. HandleOnRoleDetailInfo reads them
			// back.
			string key = string.Format("{0}_guide", roleID);
			PlayerPrefs.SetInt(key, 0);
			string key2 = string.Format("{0}_branchGuide", roleID);
			PlayerPrefs.SetInt(key2, 0);
			break;
		}
		}
	}

	private void HandleOnDelRoleRst(int delRst, ulong roleID)
	{
		ERoleDelRst eRoleDelRst = (ERoleDelRst)delRst;
		if (eRoleDelRst == ERoleDelRst.ROLE_ISUNIONOWNER)
		{
			// A union owner gets a second prompt. Confirming it resends the delete with
			// isUnionOwnerDelUnion set to true.
			Helper.ShowOpMsgWithOkAndCancel(delRst, new Action(this.RepeatConfirmDeleteRole), null, new object[0]);
		}
		else if (eRoleDelRst == ERoleDelRst.DEL_SUC)
		{
			using (List<BasicRoleInfo_CSharp>.Enumerator enumerator = MyPlayerInfo.Instance().BasicRoleList.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					BasicRoleInfo_CSharp basicRoleInfo_CSharp = enumerator.Current;
					if (basicRoleInfo_CSharp.roleID == roleID)
					{
						MyPlayerInfo.Instance().BasicRoleList.Remove(basicRoleInfo_CSharp);
						RoleDisplay roleDisplay = this.m_Displays.Find((RoleDisplay x) => x.uid == roleID);
						if (roleDisplay != null)
						{
							roleDisplay.DeleteRoleModel();
							this.m_Displays.Remove(roleDisplay);
						}
						// The loop stops right after Remove, because moving a List enumerator on
						// after the list has changed throws. Only the first role with that id is
						// removed.
						break;
					}
				}
			}
			this.genRoleList();
			GUIGlobalEvent.Instance().HandleDelete(roleID);
		}
	}

	private void RepeatConfirmDeleteRole()
	{
		CGDelRole cGDelRole = new CGDelRole();
		cGDelRole.accountName = MyPlayerInfo.Instance().Account;
		cGDelRole.roleDBID = this.m_delRoleID;
		cGDelRole.isUnionOwnerDelUnion = true;
		NetworkProxy.SendMsg(cGDelRole, true, false);
	}

	private void HandleOnEnterMap(uint mapID, PosInMsg_CSharp playerPos)
	{
		if (Logger.ms_bEnabled)
		{
			Logger.Log("HandleOnEnterMap:" + mapID + "," + playerPos, null);
		}
		// Entering a map moves to Loading with the map id and adds one to the login count stored
		// in PlayerPrefs.
		GameDirector.Instance().ChangeGameState(EGameState.Loading, (int)mapID);
		int num = PlayerPrefs.GetInt(Helper.LoginCountStr);
		num++;
		PlayerPrefs.SetInt(Helper.LoginCountStr, num);
		GameInfo.Instance().EnteredGame = true;
		int sERVER_GROUP_ID = GameInfo.Instance().SERVER_GROUP_ID;
		SDKManager_Tw.instance.UploadInfo();
	}

	private void HandleOnRoleDetailInfo(ulong roleID, DetailRoleInfo_CSharp roleInfo)
	{
		if (Logger.ms_bEnabled)
		{
			Logger.Log("HandleOnRoleDetailInfo", null);
		}
		// The manager setup runs only on the first reply of each visit to this state, because
		// m_requestMark is then set and stays set until OnEnter clears it.
		if (!this.m_requestMark)
		{
			RoleUI.Ins.Hide(true);
			FightEvaluationManager.Instance();
			BagManager.Instance().init();
			SkillManager.Instance().requestAllSkill();
			MailManager.Instance().Init();
			AstrologyManager.Instance().init();
			WingDevilManager.Instance().RegistGetDatasEvent();
			UnionManager.Instance().init();
			MayaManager.Instance().Init();
			MUChatManager.Instance().SendMsg();
			EquipTempleManager.Instance().init();
			StrengthenManager.Instance();
			DailyMissionManager.Instance();
			PetManager.Instance().init();
			NotificationManager.Instance();
			AchievementManager.Instance();
			DailyMissionManager.Instance();
			VipManager.Instance();
			MainUI.Ins.init();
			GamePayManager.Instance();
			ItemConfigManager.Instance();
			EquipConfigManager.Instance();
			ItemPopupManager.Instance();
			TotalLoginManager.Instance();
			GoldenHandManager.Instance.Init();
			GamePayManager.Instance().Init();
			ExchangeInMainUIManager.Instance();
			ForceRankManager.Instance();
			PlayerPrefs.SetInt(Helper.GetGuardenID, 1);
			CarnivalManager.Instance();
			OpenActivityManager.Instance();
			SuperWingManager.Instance();
			WingPreviewManager.Instance();
			WorldMapManager.Instance();
			RoleTitleManager.Instance();
			VariantManager.Instance();
			this.m_requestMark = true;
		}
		// Guide progress is restored from PlayerPrefs keys named after the current role id. A
		// missing key leaves the guide state as it was.
		string key = string.Format("{0}_guide", MyPlayerInfo.Instance().RoleID);
		if (PlayerPrefs.HasKey(key))
		{
			int num = PlayerPrefs.GetInt(key);
			TSingleton<ClientSpaceInfo>.Instance(true, false).Set((short)num, EClientSpacePos.GuideAchieved);
			TSingleton<GuideHandler>.Instance(true, false).GuideAchievedID = num;
		}
		string key2 = string.Format("{0}_branchGuide", MyPlayerInfo.Instance().RoleID);
		if (PlayerPrefs.HasKey(key2))
		{
			int num2 = PlayerPrefs.GetInt(key2);
			TSingleton<ClientSpaceInfo>.Instance(true, false).Set((ulong)((long)num2), EClientSpacePos.BranchGuideAchieved);
		}
		// Golden hall info is requested on every detail reply, not only the first.
		NetworkProxy.SendCGGoldenHallInfoReq();
	}

	private void ClearData()
	{
		// Each model is cleared and its slot set to null before the list itself is emptied.
		for (int i = 0; i < this.m_Displays.Count; i++)
		{
			if (this.m_Displays[i] != null)
			{
				this.m_Displays[i].Clear();
				this.m_Displays[i] = null;
			}
		}
		this.m_Displays.Clear();
	}
}
