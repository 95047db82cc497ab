/*
 * Runs the newbie level as a solo session with the AI controller flag on and a placeholder level-1
 * player, then carries the player from role creation into the real game. OnEnter subscribes a set
 * of event handlers, and OnExit removes that same set. OnEnter builds the placeholder from the job
 * picked for creation and prepares the battle, HUD and newbie panels. A successful role creation
 * appends the new role to the player's role list and sets the level blackboard's RoleCreated flag.
 * The detailed role info that follows starts the player-side managers and rebuilds the player's
 * properties. Entering a map hands control to the director's loading state, and OnExit restores
 * the login ID that _InitPlayerInfo saved.
 */
using System.Collections.Generic;
using UnityEngine;
public class GamePolicyNewbie : GamePolicyBase
{
	/// <summary>
	/// 标示角色是否已经被创建
	/// </summary>
	public bool m_bRoleSelected = false;

	/// <summary>
	/// 角色创建完成后经过的时间
	/// </summary>
	float m_fRoleCreratedElapsed = 0.0f;

	/// <summary>
	/// Points at the most recently entered newbie policy; OnEnter sets it and nothing in this class
	/// resets it.
	/// </summary>
	public static GamePolicyNewbie ms_Instance = null;

	/// <summary>
	/// ctor
	/// </summary>
	/// <param name="cfg"></param>
	public GamePolicyNewbie( LevelConfig cfg )
		: base( cfg )
	{
	}

	/// <summary>
	/// Called when enter the game policy
	/// </summary>
	/// 
	public override void OnEnter()
	{
		ms_Instance = this;

		// Each subscription here has a matching removal in OnExit; removing a freshly created
		// delegate still works because delegates compare equal by target and method.
		GamePlayEvent.Instance().OnPlayerInited += new GamePlayEvent.PlayerInitedHandler( OnPlayerInited );
		GamePlayEvent.Instance().OnUseBloodConditionRes += new GamePlayEvent.UseBloodConditionResHandler( HandleOnUseBloodConditionRes );
		GamePlayEvent.Instance().OnUseBloodBottleRes += new GamePlayEvent.UseBloodBottleResHandler( HandleOnUseBloodBottleRes );
		GamePlayEvent.Instance().OnMonsterDead += onMosterDeath;

		GUIGlobalEventHandler.Instance().OnClickHPButton += HandleOnClickHPButton;
		GlobalEvent.Instance().OnCreateRoleRst += HandleOnCreateRoleRst;
		GlobalEvent.Instance().OnRoleDetailInfoRcved += HandleOnRoleDetailInfoRcved;
		GlobalEvent.Instance().OnRoleList += HandleOnRoleList;
		GlobalEvent.Instance().OnEnterMap += HandleOnEnterMap;

		GameInfo.Instance().IsSolo = true;
		GameInfo.Instance().AIController = true;

		GUIGlobalEvent.Instance().HiddenGuadeAllSkillButtons();

		// Builds the placeholder player from the job chosen for creation, and saves the login ID
		// that OnExit restores.
		_InitPlayerInfo();

		//UI
		ComponentSingleton<MainBattleUI>.Ins.Show();
        ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle(MainBattleUI.E_MainUIType.NewBie);
		ComponentSingleton<BattleHUDUI>.Ins.Show();
        ComponentSingleton<NewbieUI>.Ins.Show();

		// The three panels are shown and then at once hidden with false, so they start out
		// prepared but not on screen.
		ComponentSingleton<BattleHUDUI>.Ins.Hide(false);
        ComponentSingleton<NewbieUI>.Ins.Hide(false);
		ComponentSingleton<MainBattleUI>.Ins.Hide(false) ;

		//清空上次副本的统计数据
		TSingleton<ClientSpaceInfo>.Instance(true, false).Reset();
		// Auto fight starts inactive on each entry to the newbie level.
		GameInfo.Instance().AutoFightType = E_AutoBattle_Type.Inacitve;
		
		// As the last step of entry, the loading screen is hidden only if it is still showing.
		if( ComponentSingleton<LoadingUI>.Ins.IsShow )
		{
			ComponentSingleton<LoadingUI>.Ins.Hide( true );
		}
	}

	private void onMosterDeath( Monster m, int iSkillIdx )
	{
		// Logs only when logging is enabled and both the monster and its config are present, so a
		// null monster or config does nothing.
		if ( null != m && null != m.MonsterCfg && Logger.ms_bEnabled )
		{
			Logger.Log( "killmonsetr m.ActorCfg : " + m.MonsterCfg.ID );
		}
	}



	/// <summary>
	/// forward DetailRoleInfo to infomanager
	/// </summary>
	void HandleOnRoleDetailInfoRcved( ulong roleID, DetailRoleInfo_CSharp detailRoleInfo )
	{
		Logger.ForceLog( "# HandleOnRoleDetailInfoRcved" );

        // Starts the player-side managers once the server's detailed role info arrives, before the
        // player's properties are rebuilt below.
        BagManager.Instance().init();
		SkillManager.Instance().requestAllSkill();
		MailManager.Instance().Init();
		AstrologyManager.Instance().init();
        PetManager.Instance().init();
        WingDevilManager.Instance().RegistGetDatasEvent();
		UnionManager.Instance().init();
        MayaManager.Instance().Init();
		MUChatManager.Instance();

		EquipTempleManager.Instance().init();

		StrengthenManager.Instance();


		// Rebuilds the player's properties from the job config for the player's JobID, replacing
		// the set that _InitPlayerInfo made from the creation job.
		JobConfig jobCfg = JobConfigManager.Instance().GetJobConfigFromCSV(MyPlayerInfo.Instance().JobID);
		if (jobCfg == null)
		{
			Logger.LogError("Failed to find JobConfig :" + MyPlayerInfo.Instance().JobID);
		}
		MyPlayerInfo.Instance().Property = new PlayerProperty(jobCfg);
        MyPlayerInfo.Instance().UpdateActorProperty();

		ActorConfig actorCfg = ActorConfigManager.Instance().GetActorConfig(jobCfg.ActorCfgID);
		if (actorCfg == null && jobCfg != null)
		{
			Logger.LogError("Failed to find ActorConfig :" + jobCfg.ActorCfgID);
		}
		// Base speed comes from the actor config that the job names, and is written as a base
		// property item.
		MyPlayerInfo.Instance().Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.SPEED, actorCfg.Speed, false);

		// IsEvaluation is true only when isFinish5Star equals 1; any other value gives false.
		MyPlayerInfo.Instance().IsEvaluation = (detailRoleInfo.isFinish5Star == 1);

		if (Logger.ms_bEnabled)
		{
			Logger.Log( detailRoleInfo.isFinish5Star + "/" + MyPlayerInfo.Instance().IsEvaluation );
		}
	}

	/// <summary>
	/// handle enter map
	/// </summary>
	void HandleOnEnterMap(uint mapID, PosInMsg_CSharp playerPos)
	{
		// Entering a map switches the director to the loading state, with the map ID as its
		// argument.
		GameDirector.Instance().ChangeGameState(EGameState.Loading, (int)mapID);
	}

	/// <summary>
	/// init newbie player info
	/// </summary>
	// The player's ID from the login, kept while the newbie level uses its own.
	uint m_uiPlayerID;

	void _InitPlayerInfo()
	{
		// The job is first found by the type chosen for creation, then reloaded below by its JobID
		// from the CSV table for the property set.
		JobConfig jobCfg = JobConfigManager.Instance().GetJobConfigByType(GameInfo.Instance().InCreatingJob);

		//basic info field
		BasicRoleInfo_CSharp brole = new BasicRoleInfo_CSharp();
		// The placeholder role has ID 0 and level 1 and is the only entry of a fresh role list;
		// HandleOnCreateRoleRst later appends the created role after it.
		brole.roleID = (ulong)0;
		brole.roleLevel = 1;
		brole.roleClass = (int)GameInfo.Instance().InCreatingJob;

		MyPlayerInfo.Instance().BasicRoleList = new List<BasicRoleInfo_CSharp>();
		MyPlayerInfo.Instance().BasicRoleList.Add(brole);

		//player info field
		MyPlayerInfo.Instance().RoleID = (ulong)0;
		MyPlayerInfo.Instance().Name = "Newbie";
		// This read must come before the next line overwrites the ID, or OnExit would restore the
		// newbie ID instead.
		m_uiPlayerID = MyPlayerInfo.Instance().ID;
		MyPlayerInfo.Instance().ID = (268435440);
		MyPlayerInfo.Instance().Level = 1;
		MyPlayerInfo.Instance().JobID = jobCfg.JobID;
		MyPlayerInfo.Instance().JobType = (int)jobCfg.JobType;
		MyPlayerInfo.Instance().TeamID = 1;

		JobConfig cfg = JobConfigManager.Instance().GetJobConfigFromCSV(jobCfg.JobID);
		MyPlayerInfo.Instance().Property = new PlayerProperty(cfg);
		ActorConfig actorCfg = ActorConfigManager.Instance().GetActorConfig(cfg.ActorCfgID);
		MyPlayerInfo.Instance().Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE, E_PROPERTY.SPEED, actorCfg.Speed, false);

		// GameInfo's LevelID is set to this policy's level, so later lookups by LevelID find this
		// level.
		GameInfo.Instance().LevelID = m_LevelConfig.ID;

        //Asset Info
		DetailRoleInfo_CSharp dri = new DetailRoleInfo_CSharp();
		// Assets are built from a new, empty detail info, since the placeholder role has no server
		// data.
		MyPlayerInfo.Instance().MyAssetProperty = new AssetProperty(dri);

		BagManager.Instance();
		GlobalEvent.Instance().ReceiveBagMark(3, 0, 0, 64);

	}

	/// <summary>
	/// spawn local player - do nothing
	/// </summary>
	public override void SpawnLoalPlayer()
	{

	}

	/// <summary>
	/// handle role created - callback to put the generated role name on the list and create sucess
	/// </summary>
	/// 

	void HandleOnCreateRoleRst( int createJob,string createRoleName, ulong roleID, int createRst)
	{
		Logger.ForceLog("#HandleOnCreateRoleRst");

		// Any result other than CREATE_SUC shows the string-table text indexed by that result code
		// and leaves the role list and RoleID untouched.
		ERoleCreateRst rst = (ERoleCreateRst)createRst;
		if ( rst != ERoleCreateRst.CREATE_SUC )
		{
			string failMsg = StringTable.GetString(EStrCategory.OperationFeedback, (int)rst);
			GUIGlobalEvent.Instance().CreateNameFeedBack(failMsg);
			return ;
		}

		BasicRoleInfo_CSharp brole = new BasicRoleInfo_CSharp();
		brole.roleName = createRoleName;
		brole.roleID = roleID;
		brole.roleClass = createJob;
		// The created role enters the list at level 5, unlike the level-1 placeholder added in
		// _InitPlayerInfo.
		brole.roleLevel =5;
		MyPlayerInfo.Instance().BasicRoleList.Add(brole);
		MyPlayerInfo.Instance().RoleID = roleID;
		MyPlayerInfo.Instance().UpdateInfo();

		ComponentSingleton<CreateNameUI>.Ins.Hide(true);

		// The RoleCreated flag is added only if absent, so a repeated success does not add it a
		// second time.
		if ( !_Level.Instance().BlackBoard.HaveBoolValue( "RoleCreated" ) )
		{
			_Level.Instance().BlackBoard.AddBoolValue( "RoleCreated", true );
		}

		int serverID = GameInfo.Instance().SERVER_GROUP_ID;
		SDKManager_Tw.instance.UploadInfo();

		if (KoreaTrackingTool.Instance != null)
		{
			KoreaTrackingTool.Instance.UpgradeLevelAdbrix(MyPlayerInfo.Instance().Level);
		}
	}

	/// <summary>
	/// forward the role list to the info manager
	/// </summary>
	void HandleOnRoleList(int roleNum, BasicRoleInfo_CSharp[] roleList)
	{
		Logger.ForceLog("#HandleOnRoleLis select role:" + MyPlayerInfo.Instance().RoleID);
	}

	/// <summary>
	/// call level update
	/// </summary>
	public override void Update()
	{
		base.Update();

		// The timer runs only while m_bRoleSelected is true; at 60 frames per second it passes 5.0
		// after about 300 frames, and the director restart follows.
		if ( m_bRoleSelected )
		{
			m_fRoleCreratedElapsed += Time.deltaTime;

			if ( m_fRoleCreratedElapsed > 5.0f )
			{
				GameDirector.Instance().Restart();
			}
		}
	}

	/// <summary>
	/// Called when exit the game policy - 
	/// unregister the event handlers
	/// </summary>
	public override void OnExit()
	{
		// Removes exactly the handlers OnEnter added, so the global event singletons keep no
		// reference to this policy after exit.
		GamePlayEvent.Instance().OnPlayerInited -= new GamePlayEvent.PlayerInitedHandler( OnPlayerInited );
		GamePlayEvent.Instance().OnUseBloodConditionRes -= new GamePlayEvent.UseBloodConditionResHandler( HandleOnUseBloodConditionRes );
		GamePlayEvent.Instance().OnUseBloodBottleRes -= new GamePlayEvent.UseBloodBottleResHandler( HandleOnUseBloodBottleRes );
		GamePlayEvent.Instance().OnMonsterDead -= onMosterDeath;

		GUIGlobalEventHandler.Instance().OnClickHPButton -= HandleOnClickHPButton;
        GlobalEvent.Instance().OnCreateRoleRst -= HandleOnCreateRoleRst;
		GlobalEvent.Instance().OnRoleDetailInfoRcved -= HandleOnRoleDetailInfoRcved;
		GlobalEvent.Instance().OnRoleList -= HandleOnRoleList;
		GlobalEvent.Instance().OnEnterMap -= HandleOnEnterMap;

		MyPlayerInfo.Instance().wingData = null ;
		// The player goes on as the one the game server knows from the login.
		MyPlayerInfo.Instance().SetID(m_uiPlayerID);
	}
}
