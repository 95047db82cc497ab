/*
 * Drives the client's lifetime as a persistent Unity component: Start registers the singleton,
 * picks quality from the landscape-normalised screen size, builds the game-state table and enters
 * Preload. Each frame Update polls the connection, starts or advances reconnection in playable
 * states, pumps the network and, when no reconnection runs, updates the current state.
 * ChangeGameState exits the old state and enters the new one, while Restart reloads scenes back to
 * Preload, deferring itself during Loading. The component also counts down level time, restarts
 * after long pauses, checks running processes on resume and posts throttled error reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum EApplicationState
{
	Running,
	Paused,
}

public class GameDirector : MonoBehaviour
{
	/// <summary>
	/// Set only by the first Start; Instance() returns null until then.
	/// </summary>
	private static GameDirector ms_Instance = null;

	GlobalEventHandler m_GlobalEventHandler = new GlobalEventHandler();
	private Dictionary<EGameState, GameStateBase> m_GameStates;
	private GameStateBase m_CurrGameState = null;
	private GlobalJoystickHandler m_GlobalJoystick = null;
	private Network m_Network = new Network();

	public bool GlobalJoystickEnabled
	{
		// Both accessors do nothing useful when Start added no joystick handler.
		get { return m_GlobalJoystick ? m_GlobalJoystick.enabled : false; }
		set { if (m_GlobalJoystick) m_GlobalJoystick.enabled = value; }
	}

	public bool JoystickSimCursor
	{
		// Reports the static sim-cursor flag only while the handler exists and is enabled; setting
		// it otherwise has no effect.
		get { return (m_GlobalJoystick && m_GlobalJoystick.enabled) ? GlobalJoystickHandler.EnableSimCursor : false; }
		set { if (m_GlobalJoystick && m_GlobalJoystick.enabled) m_GlobalJoystick.SetJoystickSimCursorEnabled(value); }
	}

	public Network Network
	{
		get { return m_Network; }
	}

	public EApplicationState AppState { get; set; }
    public static GameDirector Instance()
    {
        return ms_Instance;
    }

	public GameStateBase CurGameState
	{
		get { return m_CurrGameState; }
	}

	void Awake()
	{
	}

	void Start () 
	{
        // A second director reaching Start logs an error and leaves the first as the instance.
        if (ms_Instance != null)
        {
            Logger.LogError("Mutiple Start.", GetType());
            return;
        }

		ms_Instance = this;
		DontDestroyOnLoad(ms_Instance);

        Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;

        // Width always holds the longer side: a 720x1280 portrait screen stores 1280x720, and 1280
        // <= 1280 selects quality level 0 with half-resolution textures.
        if (Screen.width > Screen.height)
        {
            GameInfo.Instance().ScreenWidth = Screen.width;
            GameInfo.Instance().ScreenHeight = Screen.height;
        }
        else
        {
            GameInfo.Instance().ScreenWidth = Screen.height;
            GameInfo.Instance().ScreenHeight = Screen.width;
        }

        if (GameInfo.Instance().ScreenWidth <= 1280)
        {
            QualitySettings.masterTextureLimit = 1;
            QualitySettings.SetQualityLevel(0);
        }
        else
        {
            QualitySettings.masterTextureLimit = 0;
            QualitySettings.SetQualityLevel(1);
        }

		_InitGameStates();

		m_GlobalEventHandler.Init();

        // Seeds Unity's random generator with the current millisecond only, a value from 0 to 999.
        UnityEngine.Random.seed = DateTime.Now.Millisecond;

        if (JoystickConfigManager.ms_JoystickEnabled)
        {
            m_GlobalJoystick = gameObject.AddComponent<GlobalJoystickHandler>();
            GlobalJoystickEnabled = true;
        }

        // _InitGameStates must have run before this call, since ChangeGameState looks the state up
        // in that table.
        ChangeGameState(EGameState.Preload, null);

        // Set after Preload has been entered, so Preload's OnEnter still sees the earlier value.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            GameInfo.Instance().LowMemoryMode = true;
        }
	}

    /// <summary>
    /// Self-rescheduling poll: any pending invoke is cancelled first, so calling it again never
    /// leaves two chains running. Until the game is inited it retries every 60 seconds.
    /// </summary>
    public void GameInfoUpdate()
    {
        if (IsInvoking("GameInfoUpdate"))
        {
            CancelInvoke("GameInfoUpdate");
        }

        if (!GameInfo.Instance().GameInited)
        {
            Invoke("GameInfoUpdate", 60);
            return;
        }

        DateTime dateTime = GameInfo.Instance().CurrentTime;

        int iHour = dateTime.Hour;
        int iMinute = dateTime.Minute;

        // From 23:58 it polls every 5 seconds, so the midnight window is caught within seconds of
        // 00:00.
        if (iHour == 23 && iMinute >= 58)
        {
            Invoke("GameInfoUpdate", 5);
            return;
        }

        // Fires in the window 00:00:00..00:00:59. The 60-second re-poll that follows lands at or
        // after 00:01, so the event fires once per day.
        if (iHour == 0 && iMinute == 0)
        {
            GlobalEvent.Instance().GameInfoUpdate();

            Invoke("GameInfoUpdate", 60);
            return;
        }

        Invoke("GameInfoUpdate", 60);
    }

    /// <summary>
    /// Coroutine that creates config singletons in small groups, yielding a frame between groups to
    /// spread the load. StringTable is cleared before any group runs.
    /// </summary>
    public IEnumerator InitSingletons()
    {
        StringTable.Clear();
        yield return null;

        ActorConfigManager.Instance();
        LevelConfigManager.Instance();
        JobConfigManager.Instance();

        yield return null;

        MonsterConfigManager.Instance();
        BuffConfigManager.Instance();
        StringTable.Instance();

        yield return null;

        TowerConfig.Instance();
        AbyssLevelConfigManager.Instance();
        TaskConfigManager.Instance();

        yield return null;

        NpcConfigManager.Instance();
        DialogConfigManager.Instance();
        EquipConfigManager.Instance();

        yield return null;

        ItemConfigManager.Instance();
        TSingleton<GlobalBossFightInfo>.Instance();
        TSingleton<WorldBossConfigManager>.Instance();

        yield return null;

        TSingleton<WorldBossQuestionConfigManager>.Instance();
        TSingleton<SFXConfigManager>.Instance();
        TSingleton<GuideConfigManager>.Instance();

        yield return null;

        TSingleton<GuideHandler>.Instance();
        TSingleton<FuncOpeningHandler>.Instance();
        TSingleton<ClientSpaceInfo>.Instance();

        yield return null;

        GamePlayEvent.Instance();
        TSingleton<LocalLevelDropManager>.Instance();
        DailyTasksConfigManager.Instance();

        yield return null;

        TSingleton<PreloadResConfigManager>.Instance();
        TSingleton<UnionFightConfigManager>.Instance();
        FlowLightConfigManager.Instance();

        yield return null;

        GuardianConfigManager.Instance();
        PetConfigManager.Instance();
        AchievementConfigManager.Instance();

        yield return null;

        PropertyScaleConfigManager.Instance();
        RoutineTasksConfigManager.Instance();

        // World parameters are read last; a missing entry keeps the current value. The violence
        // flag is on only when the value is exactly 1.
        WorldParConfig config = WorldParConfigManager.Instance().getParConfig( E_WORLD_PAR.MAX_AP );
        if( config != null )
        {
            AssetProperty.ORIGIN_AP = (int)( config.parValue );
        }

        WorldParConfig config2 = WorldParConfigManager.Instance().getParConfig( E_WORLD_PAR.VIOLENCE_EFFECT_OPEN );
        if( config2 != null )
        {
            GamePlayConfig.VIOLENCE_EFFECT_OPEN = config2.parValue == 1 ? true : false;
        }
    }

    private void _InitGameStates()
    {
        m_GameStates = new Dictionary<EGameState, GameStateBase>();
        m_GameStates[EGameState.Preload] = new GameStatePreload();
        m_GameStates[EGameState.Login] = new GameStateLogin();
        m_GameStates[EGameState.SelectRole] = new GameStateSelectRole();
        m_GameStates[EGameState.City] = new GameStateCity();
        m_GameStates[EGameState.Loading] = new GameStateLoading();
        m_GameStates[EGameState.Play] = new GameStatePlay();

        m_GameStates[EGameState.Reloading] = new GameStateReloading();
    }

    /// <summary>
    /// Unknown states are logged and ignored. A switch from Loading to Loading for the same level
    /// ID returns early, and there param must be a boxed int because it is cast directly. When
    /// switching into Loading, the loading UI is shown before the old state's OnExit runs.
    /// </summary>
    public void ChangeGameState(EGameState eGameState, object param = null)
    {
        if (!m_GameStates.ContainsKey(eGameState))
        {
            Logger.LogError("Failed to change game state:" + eGameState, GetType());
            return;
        }

        if (m_CurrGameState != null)
        {
            // RELEASE_HACK 如果连续切换到同一个Loading State进行访问就会出错
            if (m_CurrGameState.GetGameState() == EGameState.Loading && eGameState == EGameState.Loading &&
                (m_CurrGameState as GameStateLoading).LevelConfig.ID == (int)param)
            {
                return;
            }

            if (eGameState == EGameState.Loading)
            {
                ComponentSingleton<LoadingUI>.Ins.Show();
            }

            m_CurrGameState.OnExit();
        }

        // After the new state's OnEnter, an action deferred by Restart runs once and is cleared,
        // so a restart requested during Loading happens at the next state change.
        m_CurrGameState = m_GameStates[eGameState];
        m_CurrGameState.OnEnter(param);

        if (OnEndReturnLoginDelegate != null)
        {
            OnEndReturnLoginDelegate();
            OnEndReturnLoginDelegate = null;
        }
    }

    public GameStateBase GetGameState(EGameState eState)
    {
        return m_GameStates[eState];
    }

    public uint UIPing { get { return uiPing; } }
    /// <summary>
    /// Refreshed each frame through GetConnStatus by reference; 10000 or more triggers a reconnect
    /// in Update.
    /// </summary>
    uint uiPing = 99999;
    uint uiConnTimes = 0;

    void Update()
    {
        if (MComm.CommIns != null)
        {
            MComm.EConnStatus eCS = MComm.CommIns.GetConnStatus(ref uiPing, ref uiConnTimes);
        }

        {
            // A loading UI shown for more than 5 units of showTime forces a reconnect even when
            // the link looks up.
            bool bForceReconnect = ComponentSingleton<UILoadingUI>.Ins.showTime > 5;

            if (!m_bInRestart)
            {
                // A reconnect starts only outside a restart, when the link is down, forced or at a
                // ping of 10000 or more, no reconnect or login queue is active, and the state is
                // City, Play, Loading or SelectRole.
                if (MComm.CommIns != null && (!MComm.CommIns.IsConnected() || bForceReconnect || uiPing >= 10000))
                {
                    if (!TSingleton<Reconnector>.Instance().IsInConnect() && 
                        !GameInfo.Instance().Queuing &&
                        m_CurrGameState != null )
                    {
                        if( m_CurrGameState.GetGameState() == EGameState.City || m_CurrGameState.GetGameState() == EGameState.Play ||
                            m_CurrGameState.GetGameState() == EGameState.Loading || m_CurrGameState.GetGameState() == EGameState.SelectRole )
                        {
                            TSingleton<Reconnector>.Instance().Reconnect(bForceReconnect, false);
                        }
                    }
                }
            }
        }

        // While the Reconnector is active it is advanced each frame and the game state's Update is
        // skipped, though both network layers still update.
        bool bInReconnect = false;
        if (!m_bInRestart && TSingleton<Reconnector>.Instance().IsInConnect())
        {
            TSingleton<Reconnector>.Instance().Update();

            bInReconnect = true;
        }

        NetworkProxy.Update();
        m_Network.Update();

        if (m_CurrGameState != null && !bInReconnect)
        {
            m_CurrGameState.Update();
        }

        // Reset at the end of every frame, so the VFX count covers a single frame.
        BattleHelper.ms_iVFXCount = 0;
    }

	void FixedUpdate()
	{
		// The level timer runs down in fixed steps while a play state exists and time remains, so
		// the last step can leave it just below zero, e.g. 0.01 - 0.02 = -0.01.
		if( GameStatePlay.Instance() != null && GameInfo.Instance().LevelLeftTime > 0 )
		{
			GameInfo.Instance().LevelLeftTime -= Time.fixedDeltaTime;
		}

		// Throttle for PostErrorLog: a little over 10 seconds after a send the flag clears, so
		// unforced reports go out at most once per window.
		if( m_bSend )
		{
			m_fSendElapsed += Time.fixedDeltaTime;
			if( m_fSendElapsed > 10.0f )
			{
				m_bSend = false;
				m_fSendElapsed = 0.0f;
			}
		}
	}

	void OnApplicationFocus()
	{

	}

	/// <summary>
	/// On resume, a pause longer than 1800 seconds (30 minutes) triggers Restart. The pause time is
	/// stored only on pausing; before any pause it holds the time the component was created.
	/// </summary>
	void OnApplicationPause( bool bIsPause )
	{
        Logger.ForceLog("Application Pause: " + bIsPause);

        if (bIsPause)
        {
            AppState = EApplicationState.Paused;
            if (LocalPushManager.instance != null)
            {
                LocalPushManager.instance.checkApFullNoti();
            }
        }
        else
        {
            AppState = EApplicationState.Running;
            if (LocalPushManager.instance != null)
            {
                LocalPushManager.instance.CancelEvent(LocalPushManager.OnceType.ActionPoint);
            }

            CheckBlacklistProcess();
        }

        if (bIsPause)
        {
            m_DateTime = DateTime.Now;
            if (Logger.ms_bEnabled)
            Logger.Log("Pause time:" + m_DateTime.ToString());
        }
        else
        {
            if (Logger.ms_bEnabled)
            Logger.Log("Active time:" + DateTime.Now);
            if( ( DateTime.Now - m_DateTime ).TotalSeconds > 1800 )
            {
                Restart();
            }
        }
	}

    /// <summary>
    /// Stops at the first process whose name contains one of the listed strings, shows message
    /// 1007040 and makes its OK button quit the application. Processes that throw while inspected
    /// are skipped.
    /// </summary>
    public static void CheckBlacklistProcess()
    {
        System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcesses();
        foreach (System.Diagnostics.Process p in processes)
        {
            try
            {
                if (p != null && !p.HasExited)
                {
                    if (p.ProcessName.Contains("bamen")                 ||
                        p.ProcessName.Contains("xxAssistant")             ||
                        p.ProcessName.Contains("oozhushou")             ||
                        p.ProcessName.Contains("gamecheater"))
                    {
                        Logger.LogError("Found cheat process:" + p.ProcessName);
                        Helper.showOpMsg(1007040);
                        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = () => { Application.Quit(); };
                        break;
                    }

                }
            }
            catch(Exception)
            {
                //no permission, no handle
            }
        }

    }

    /// <summary>
    /// Set by Restart while Loading runs, and invoked by ChangeGameState after the next state has
    /// been entered.
    /// </summary>
    Action OnEndReturnLoginDelegate;

    /// <summary>
    /// Needs a current game state, since its type is read first. m_bInRestart blocks the reconnect
    /// checks in Update until _Restart finishes. The Reconnector singleton is released and time
    /// scale reset before the scenes reload.
    /// </summary>
    public void Restart()
    {
        // Handle the case restart state when GameStateLoading is executing 
        if (m_CurrGameState.GetGameState() == EGameState.Loading)
        {
            OnEndReturnLoginDelegate = Restart;
            return;
        }

        var loginState = Instance().GetGameState(EGameState.Login) as GameStateLogin;
        if (loginState != null)
        {
            loginState.AutoLogin = false;
        }

        if (Logger.ms_bEnabled)
        Logger.Log("Restart");
        m_bInRestart = true;

        GlobalEventHandler.ResetAllSystem();

        TSingleton<Reconnector>.Release();

        Time.timeScale = 1.0f;

        StartCoroutine( _Restart() );
    }

    /// <summary>
    /// Loads the Empty scene, then Preload, waiting for the end of a frame after each, before
    /// entering the Preload state and clearing the restart flag.
    /// </summary>
    private IEnumerator _Restart()
    {
        MenuPlatform.Ins.CloseAllMenu();

        Application.LoadLevel("Empty");
        yield return new WaitForEndOfFrame();

        Application.LoadLevel("Preload");
        yield return new WaitForEndOfFrame();

        Instance().ChangeGameState(EGameState.Preload);

        m_bInRestart = false;
    }

    /// <summary>
    /// Runs the same AP notification check as on pause, then resets the communication statistics.
    /// </summary>
    void OnApplicationQuit()
    {
        Logger.ForceLog("Application Quit");

        if (LocalPushManager.instance != null)
        {
            LocalPushManager.instance.checkApFullNoti();
        }
        MComm.CommIns.ResetCommStat();
    }

    string m_ErrReportUrl = null;

    bool m_bSend = false;
    float m_fSendElapsed = 0.0f;
    public bool m_bInRestart = false;
    DateTime m_DateTime = DateTime.Now;

    /// <summary>
    /// Sends when no report went out in the current window, or when forced; a forced send sets the
    /// flag but leaves the window timer running.
    /// </summary>
    public void PostErrorLog(int iType, string strErrorMsg, string strStackTrace, bool bForce = false)
    {
        if( !m_bSend || bForce )
        {
            StartCoroutine( _PostErrorLog( iType, strErrorMsg, strStackTrace ) );
            m_bSend = true;
        }
    }

	private IEnumerator _PostErrorLog(int iType, string strErrorMsg, string strStackTrace )
	{
		// The form carries the saved version, the account ("unknow" when none), the error with the
		// current level ID, and the stack trace.
		WWWForm form = new WWWForm();
		int iVer = PlayerPrefs.GetInt( E_LOCAL_DATA.ver.ToString() );
		form.AddField("ver", iVer.ToString());

        string strAccount = null;

        if(MyPlayerInfo.Instance() != null)
        {
            strAccount = MyPlayerInfo.Instance().Account;
        }

        if(string.IsNullOrEmpty(strAccount))
        {
            strAccount = "unknow";
        }

        form.AddField("account", strAccount);
        form.AddField("error", strErrorMsg + " Level:" + GameInfo.Instance().LevelID);
        form.AddField("stacktrack", strStackTrace);

        // The report URL is read once from the ErrorReportUrl text resource and cached for later
        // reports.
        if( m_ErrReportUrl == null )
        {
            TextAsset ta = Resources.Load( "ErrorReportUrl" ) as TextAsset;
            m_ErrReportUrl = ta.text;
        }

		WWW www = new WWW(m_ErrReportUrl, form);
		yield return www;
		// A failed post is only logged as a warning, and only when logging is on; it is not
		// retried.
		if (!string.IsNullOrEmpty(www.error) && Logger.ms_bEnabled)
		{
            Logger.LogWarning("Failed to Post Error Log");
		}
    }
}
