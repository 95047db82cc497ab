using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using React;

public class _Level : MonoBehaviour
{
    private LevelConfig m_LevelCfg;
    private Reactor m_Reactor;
    private Reactable m_Reactable;
    private BlackBoard m_BlackBoard = new BlackBoard();
    private Queue m_DeadQueue = new Queue();
    private Queue m_PlayerTriggerQueue = new Queue();
    private Queue m_MonsterTriggerQueue = new Queue();
    private Queue m_CustomEventQueue = new Queue();
    private Reactor m_AIReactor;
    private Reactable m_AIReactable;
    private Dictionary<GameObject, int> m_CreatedGameObj = new Dictionary<GameObject, int>();
    private float m_fTimeScaleDuration;
    private int m_iCurrentRegion;
    private int m_iReactSetRegion;
    private bool m_bLevelDone;
    private float m_fLevelDoneElapsed = -1.0f;
    private bool m_bRequestLeave;
    private Animator m_CamAnimator;
    private float m_fTime;
    private Dictionary<int, int> m_RegionMonsterSpawned = new Dictionary<int, int>();
    private Dictionary<int, int> m_MarkMonsterSpawned = new Dictionary<int, int>();
    private float m_fTimeUsed;
    private static _Level ms_Instance;
    public bool IsStartCall;
    private int m_iSpawnedRegionNotInController = -1;
    public bool m_bAutoMonsterSpawned;
    private bool m_bInEndRegionReq;
    private bool m_bLocalSpawned;
    private float m_InitFOV;
    private Queue m_CamAnimEventQueue = new Queue();
    private int m_iEndDialog = -1;
    private int m_iUsedSkill = -1;
    private EWorldBossEvent m_WorldBossEvent;

    static public _Level Instance()
    {
        return ms_Instance;
    }

    public bool IsLevelDone { get { return m_bLevelDone; } set { m_bLevelDone = value; } }

    public LevelConfig LevelCfg
    {
        get
        {
            return m_LevelCfg;
        }
    }

    public BlackBoard BlackBoard
    {
        get { return m_BlackBoard; }
    }

    public LevelConfig Config
    {
        get { return m_LevelCfg; }
        set { m_LevelCfg = value; }
    }

    public enum EValueType
    {
        Bool,
        Int,
        Float,
        String
    }

    public enum ETriggerEventType
    {
        Enter,
        Leave
    }

    public enum EWorldBossEvent
    {
        Unknow,
        Battle,
        Question,
        Judge
    }


    void Start()
    {
        if( null == m_LevelCfg )
        {
            Logger.LogError( "LevelConfig can not be null." );
            return;
        }

        if( null != m_LevelCfg.Reactable )
        {
            m_Reactor = this.gameObject.AddComponent<Reactor>();
            m_Reactable = PrefabCache.Instance().LoadPrefab( m_LevelCfg.Reactable, E_LOADASSET_TYPE.REACTABLES ) as Reactable;
            if ( null == m_Reactable )
            {
                if ( Logger.ms_bEnabled )
                {
                    Logger.LogError( "Failed to find Reactable:" + m_LevelCfg.Reactable );
                }

                return;
            }

            m_Reactable.CacheRoot = false;

            m_Reactor.tickDuration = 0.0f;
            m_Reactor.maxStepsInFrame = 3;
            m_Reactor.reactable = m_Reactable;
            m_Reactor.logicPause = true;
        }

        this.gameObject.AddComponent<LevelStatistics>();

        GamePlayEvent.Instance().OnMonsterSpawned += HandleOnMonsterSpawned;
        GamePlayEvent.Instance().OnMonsterDead += HandleOnMonsterDead;
        GamePlayEvent.Instance().OnActorEnterTrigger += HandleOnActorEnterTrigger;
        GamePlayEvent.Instance().OnActorLeaveTrigger += HandleOnActorLeaveTrigger;
        GamePlayEvent.Instance().OnCustomEvent += HandleOnCustomEvent;
        GamePlayEvent.Instance().OnCamAnimEvent += HandleOnCamAnimEvent;
        GamePlayEvent.Instance().OnDialogEnd += HandleOnDialogEnd;
        GamePlayEvent.Instance().OnPlayerUsedSkill += HandleOnPlayerUsedSkill;
        GamePlayEvent.Instance().OnRegionEndRst += HandleOnRegionEndRst;

        GUIGlobalEventHandler.Instance().OnClickSkipNewbie += _Level_OnClickSkipNewbie;

        ms_Instance = this;

        if ( null != Camera.main )
        {
            if (Camera.main.nearClipPlane < 0.5f )
            {
                Camera.main.nearClipPlane = 0.5f;
            }
        }

        if ( !string.IsNullOrEmpty( m_LevelCfg.GroupAIReactable ) )
        {
            m_AIReactor = this.gameObject.AddComponent<Reactor>();
            m_AIReactable = AssetBundleHelper.getReactAsset( m_LevelCfg.GroupAIReactable ) as Reactable;
            if ( null == m_AIReactable )
            {
                Logger.LogError( "Failed to find Reactable:" + m_LevelCfg.GroupAIReactable );
                return;
            }

            m_AIReactable.CacheRoot = false;

            m_AIReactor.tickDuration = 0.0f;
            m_AIReactor.maxStepsInFrame = 3;
            m_AIReactor.reactable = m_AIReactable;
            m_AIReactor.logicPause = true;
        }

        IsStartCall = true;
    }

    public void RunReactor()
    {
        m_Reactor.logicPause = false;
        if ( null != m_AIReactor )
        {
            m_AIReactor.logicPause = false;
        }
    }

    public void StopReactor()
    {
        if ( null != m_Reactor )
        {
            m_Reactor.Stop();
        }

        if ( null != m_AIReactor )
        {
            m_AIReactor.Stop();
        }
    }

    public void SetReactorPause( bool bPause )
    {
        if ( null != m_Reactor )
        {
            m_Reactor.logicPause = bPause;
        }

        if ( null != m_AIReactor )
        {
            m_AIReactor.logicPause = bPause;
        }
    }

    public bool IsLevelStart()
    {
        return GameDirector.Instance().CurGameState.GetGameState() == EGameState.Play;
    }


    void HandleOnMonsterSpawned( Actor actor )
    {
        Monster monster = actor as Monster;

        int iRegion = monster.Region;
        m_RegionMonsterSpawned[iRegion] = iRegion;
        m_MarkMonsterSpawned[monster.Mark] = monster.Mark;
    }

    void HandleOnMonsterDead( Monster m, int iSkillIdx )
    {
        if ( m_DeadQueue.Count > 0 )
        {
            MonsterDead first = m_DeadQueue.Peek() as MonsterDead;
            if ( null != first && first.m_ID == m.ID && first.m_Mark == m.Mark )
            {
                return;
            }
        }

        MonsterDead md = new MonsterDead( m );
        md.m_SkillIdx = iSkillIdx;

        if ( Logger.ms_bEnabled )
        {
            string t = string.Format( " _Level HandleOnMonsterDead. type:{0}, id:{1}", m.MonsterCfg.ID, m.ID );
            if ( Logger.ms_bEnabled )
            {
                Logger.Log( t );
            }
        }

        m_DeadQueue.Enqueue( md );
    }

    IEnumerator _DelayEnqueue( MonsterDead md )
    {
        yield return new WaitForSeconds( 3.0f );
        if ( null != _Level.Instance() )
        {
            m_DeadQueue.Enqueue( md );
        }
    }

    void OnDestroy()
    {
        GamePlayEvent.Instance().OnMonsterSpawned -= HandleOnMonsterSpawned;
        GamePlayEvent.Instance().OnMonsterDead -= HandleOnMonsterDead;
        GamePlayEvent.Instance().OnActorEnterTrigger -= HandleOnActorEnterTrigger;
        GamePlayEvent.Instance().OnActorLeaveTrigger -= HandleOnActorLeaveTrigger;
        GamePlayEvent.Instance().OnCustomEvent -= HandleOnCustomEvent;
        GamePlayEvent.Instance().OnCamAnimEvent -= HandleOnCamAnimEvent;
        GamePlayEvent.Instance().OnDialogEnd -= HandleOnDialogEnd;
        GamePlayEvent.Instance().OnPlayerUsedSkill -= HandleOnPlayerUsedSkill;
        GamePlayEvent.Instance().OnRegionEndRst -= HandleOnRegionEndRst;

        GUIGlobalEventHandler.Instance().OnClickSkipNewbie -= _Level_OnClickSkipNewbie;
        GUIGlobalEventHandler.Instance().OnCreateName -= HandleOnCreateName;

        ms_Instance = null;
    }

    void HandleOnPlayerUsedSkill( int iSkillID )
    {
        m_iUsedSkill = iSkillID;
    }

    void HandleOnDialogEnd( int iDialogID )
    {
        m_iEndDialog = iDialogID;
    }

    void HandleOnCamAnimEvent( int iCamEvent )
    {
        CamAnimEvent ev = new CamAnimEvent( iCamEvent );
        m_CamAnimEventQueue.Enqueue( ev );
    }

    public void BeginLeaveLevelCountDown()
    {
        m_fLevelDoneElapsed = 0.0f;
        GUIGlobalEvent.Instance().ShowVictoryCountDown( 30 );
    }

    void Update()
    {
        if ( m_fTimeScaleDuration > 0.0f )
        {
            m_fTimeScaleDuration -= Time.unscaledDeltaTime;
            if ( m_fTimeScaleDuration <= 0.0f )
            {
                Time.timeScale = 1.0f;
            }
        }

        if ( m_bLevelDone && m_fLevelDoneElapsed >= 0.0f )
        {
            m_fLevelDoneElapsed += Time.deltaTime;
            if ( !m_bRequestLeave && m_fLevelDoneElapsed > 30.0f )
            {
                NetworkProxy.SendLeaveCopyRequest();
                m_bRequestLeave = true;
            }
        }
    }

    void FixedUpdate()
    {
        if ( m_fLevelDoneElapsed > 0.0f && null == LevelObjectManager.ArtWorks )
        {
            return;
        }
        
        m_fTime += Time.fixedDeltaTime;
        m_fTimeUsed += Time.fixedDeltaTime;
    }

    void HandleOnCustomEvent( Actor actor, int iEventID )
    {
        CustomEvent ev = new CustomEvent( actor.ID, iEventID );
        m_CustomEventQueue.Enqueue( ev );
    }

    void HandleOnActorEnterTrigger( Actor actor, int iTriggerID )
    {
        if ( actor.ActorType == EActorType.Player )
        {
            PlayerTriggerEvent ev = new PlayerTriggerEvent( actor.ID, actor.ActorData.TeamID, iTriggerID, ETriggerEventType.Enter );
            m_PlayerTriggerQueue.Enqueue( ev );
        }
        else if ( actor.ActorType == EActorType.Monster )
        {
            Monster m = actor as Monster;
            MonsterTriggerEvent ev = new MonsterTriggerEvent( actor.ID, m.Mark, iTriggerID, ETriggerEventType.Enter );
            m_MonsterTriggerQueue.Enqueue( ev );
        }
    }

    void HandleOnActorLeaveTrigger( Actor actor, int iTriggerID )
    {
        if ( !actor.LocalControl )
        {
            return;
        }

        if ( actor.ActorType == EActorType.Player )
        {
            PlayerTriggerEvent ev = new PlayerTriggerEvent( actor.ID, actor.ActorData.TeamID, iTriggerID, ETriggerEventType.Leave );
            m_PlayerTriggerQueue.Enqueue( ev );
        }
        if ( actor.ActorType == EActorType.Monster )
        {
            Monster m = actor as Monster;
            MonsterTriggerEvent ev = new MonsterTriggerEvent( actor.ID, m.Mark, iTriggerID, ETriggerEventType.Leave );
            m_MonsterTriggerQueue.Enqueue( ev );
        }        
    }

    void OnDisable()
    {
        GamePlayEvent.Instance().OnMonsterDead -= HandleOnMonsterDead;
        GamePlayEvent.Instance().OnActorEnterTrigger -= HandleOnActorEnterTrigger;
        GamePlayEvent.Instance().OnActorLeaveTrigger -= HandleOnActorLeaveTrigger;
        GamePlayEvent.Instance().OnCustomEvent -= HandleOnCustomEvent;
        GamePlayEvent.Instance().OnCamAnimEvent -= HandleOnCamAnimEvent;
        GamePlayEvent.Instance().OnDialogEnd -= HandleOnDialogEnd;
        GamePlayEvent.Instance().OnPlayerUsedSkill -= HandleOnPlayerUsedSkill;

        TManager<MonsterSpawner, Monster>.Instance().Clear();
    }
    
    public IEnumerator<NodeResult> AddIntValue( string strName, int iValue )
    {
        if ( m_BlackBoard.AddIntValue( strName, iValue ) )
        {
            yield return NodeResult.Success;
        }
        else
        {
            yield return NodeResult.Failure;
        }
    }

    public int GetIntValue( string strName )
    {
        return m_BlackBoard.GetIntValue( strName );
    }

    public IEnumerator<NodeResult> SetIntValue( string strName, int iValue )
    {
        m_BlackBoard.SetIntValue( strName, iValue );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> IncIntValue( string strName )
    {
        m_BlackBoard.IncIntValue( strName );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> DecIntValue( string strName )
    {
        m_BlackBoard.DecIntValue( strName );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> AddBoolValue( string strName, bool bValue )
    {
        if ( m_BlackBoard.AddBoolValue( strName, bValue ) )
        {
            yield return NodeResult.Success;
        }
        else
        {
            yield return NodeResult.Failure;
        }
    }

    public bool GetBoolValue( string strName )
    {
        return m_BlackBoard.GetBoolValue( strName );
    }

    public IEnumerator<NodeResult> SetBoolValue( string strName, bool bValue )
    {
        m_BlackBoard.SetBoolValue( strName, bValue );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> AddFloatValue( string strName, float fValue )
    {
        if ( m_BlackBoard.AddFloatValue( strName, fValue ) )
        {
            yield return NodeResult.Success;
        }
        else
        {
            yield return NodeResult.Failure;
        }
    }

    public float GetFloatValue( string strName )
    {
        return m_BlackBoard.GetFloatValue( strName );
    }

    public IEnumerator<NodeResult> SetFloatValue( string strName, float fValue )
    {
        m_BlackBoard.SetFloatValue( strName, fValue );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> AddStringValue( string strName, string strValue )
    {
        if ( m_BlackBoard.AddStringValue( strName, strValue ) )
        {
            yield return NodeResult.Success;
        }
        else
        {
            yield return NodeResult.Failure;
        }
    }

    public string GetStringValue( string strName )
    {
        return m_BlackBoard.GetStringValue( strName );
    }

    public IEnumerator<NodeResult> SetStringValue( string strName, string strValue )
    {
        m_BlackBoard.SetStringValue( strName, strValue );

        yield return NodeResult.Success;
    }

	public bool HaveValue( EValueType eType, string strName )
	{
		if( EValueType.Bool == eType )
		{
			return m_BlackBoard.HaveBoolValue( strName );
		}
		else if( EValueType.Int == eType )
		{
			return m_BlackBoard.HaveIntValue( strName );
		}
		else if( EValueType.Float == eType )
		{
			return m_BlackBoard.HaveFloatValue( strName );
		}
		else if( EValueType.String == eType )
		{
			return m_BlackBoard.HaveStringValue( strName );
		}

		return false;
	}

    public IEnumerator<NodeResult> SpawnMonster( int iMark )
    {
        List<MonsterSpawner> spawners = new List<MonsterSpawner>();
        foreach ( MonsterSpawner s in TManager<MonsterSpawner, Monster>.Instance().Dict.Keys )
        {
            if ( !s.IsSpawned && s.m_Mark == iMark )
            {
                spawners.Add( s );
            }
        }

        for ( int i = 0; i < spawners.Count; i++ )
        {
            spawners[i].Spawn();
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SpawnMonsterByRegion( int iRegion, float fInterval )
    {
        if ( GameInfo.Instance().IsServerControl && AutoRegionMonster )
        {
            yield return NodeResult.Success;
        }

        _DoSpawnMonsterByRegion( iRegion, fInterval );

        yield return NodeResult.Success;
    }

    void _DoSpawnMonsterByRegion( int iRegion, float fInterval )
    {
        if ( GameInfo.Instance().AIController ||
            AutoRegionMonster )
        {
            List<MonsterSpawner> spawners = new List<MonsterSpawner>();

            foreach ( MonsterSpawner s in TManager<MonsterSpawner, Monster>.Instance().Dict.Keys )
            {
                if ( !s.IsSpawned && s.m_Region == iRegion )
                {
                    spawners.Add( s );
                }
            }

            StartCoroutine( _DelaySpawnMonsters( spawners, fInterval ) );
        }
        else
        {
            m_iSpawnedRegionNotInController = iRegion;
        }
    }

    IEnumerator _DelaySpawnMonsters( List<MonsterSpawner> spawners, float fInterval )
    {
        for ( int i = 0; i < spawners.Count; i++ )
        {
            while ( TSingleton<Reconnector>.Instance().IsInConnect() && ( GameInfo.Instance().IsServerControl || AutoRegionMonster ) )
            {
                yield return new WaitForSeconds( 0.05f );
            }

            spawners[i].Spawn();

            yield return new WaitForSeconds( fInterval );
        }
    }

    public bool IsAllMonsterDeadByMark( int iMark )
    {
        if ( TSingleton<Reconnector>.Instance().IsInConnect() )
        {
            return false;
        }

        if ( !m_MarkMonsterSpawned.ContainsKey( iMark ) )
        {
            return false;
        }

        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( m.Mark == iMark && m.IsAlive )
            {
                return false;
            }
        }

        return true;
    }

    public bool IsRegionMonsterSpawned( int iRegion )
    {
        if ( m_RegionMonsterSpawned.ContainsKey( iRegion ) )
        {
            return true;
        }

        return false;
    }

    public bool IsAllMonsterDeadByRegion( int iRegion )
    {
        if ( TSingleton<Reconnector>.Instance().IsInConnect() )
        {
            return false;
        }

        if ( !m_RegionMonsterSpawned.ContainsKey( iRegion ) )
        {
            return false;
        }

        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( m.Region == iRegion && m.IsAlive )
            {
                return false;
            }
        }

        return true;
    }

    void HandleOnRegionEndRst( bool bSucceed, int iRegion )
    {
        if ( null == GameStatePlay.Instance() )
        {
            return;
        }

        if ( bSucceed )
        {
            m_iCurrentRegion = iRegion + 1;
            if ( null != RegionObjectManager.ms_Instance )
            {
                RegionObjectManager.ms_Instance.OnRegion( m_iCurrentRegion );
            }

            if ( GameInfo.Instance().AIController )
            {
                if ( null != GameStatePlay.Instance().GamePolicy )
                {
                    if ( !m_bAutoMonsterSpawned )
                    {
                        GameStatePlay.Instance().GamePolicy.DoSpawnMonsters();
                        m_bAutoMonsterSpawned = true;
                        NetworkProxy.SendSyncAutoSpawnedMonster();
                    }                    
                }
            }

            if ( GameInfo.Instance().IsServerControl )
            {
                if ( AutoRegionMonster )
                {
                    _DoSpawnMonsterByRegion( m_iCurrentRegion, 0.1f );
                }
                else
                {
                    if ( m_iSpawnedRegionNotInController == m_iCurrentRegion )
                    {
                        _DoSpawnMonsterByRegion( m_iCurrentRegion, 0.1f );
                    }
                }
            }
        }
        else if(!m_bLevelDone)
        {
			Logger.LogError( "[Region] SetRegionEndFailed:" + iRegion );
        }

        m_bInEndRegionReq = false;

        m_Reactor.logicPause = false;

        if ( Logger.ms_bEnabled )
        {
            Logger.Log( "[Region] +++++ HandleOnRegionEndRst:" + iRegion + " Succeed:" + bSucceed );
        }
    }

    public IEnumerator<NodeResult> SetCurrentRegion( int iRegion )
    {
        if ( iRegion != m_iCurrentRegion )
        {
            // not new user
            if ( m_LevelCfg.Type != ELevelType.Newbie )
            {
                m_iReactSetRegion = iRegion;
                if ( GameInfo.Instance().IsServerControl &&
                    GameInfo.Instance().AIController
                    && !m_bInEndRegionReq )
                {
                    if ( iRegion == ( m_iCurrentRegion + 1 ) )
                    {
                        m_Reactor.logicPause = true;

                        if ( Logger.ms_bEnabled )
                        {
                            Logger.Log( "[Region] +++++ SendRegionEndReq:" + m_iCurrentRegion );
                        }

                        m_bInEndRegionReq = true;
                        NetworkProxy.SendRegionEnd( (ushort)m_iCurrentRegion );
                    }
                    else if ( iRegion != m_iCurrentRegion )
                    {
						Logger.LogError( "[Region] +++++ Failed to set current Region:" + m_iCurrentRegion + " to " + iRegion );
                    }
                }
                else if ( !GameInfo.Instance().IsServerControl )
                {
                    if ( iRegion == ( m_iCurrentRegion + 1 ) )
                    {
                        HandleOnRegionEndRst( true, m_iCurrentRegion );
                    }
                    else
                    {
                        Logger.LogError( "Wrong region order." );
                    }
                }
            }
            else
            {
                m_iCurrentRegion = iRegion - 1;
                HandleOnRegionEndRst( true, m_iCurrentRegion );
            }
        }

        yield return NodeResult.Success;
    }

    public int GetCurrentRegion()
    {
        return m_iCurrentRegion;
    }

    public void OnSetAIController( bool bController )
    {
        if ( bController )
        {
            if ( m_iCurrentRegion < m_iReactSetRegion )
            {
                StartCoroutine( SetCurrentRegion( m_iCurrentRegion + 1 ) );
            }

            if (GameInfo.Instance().LevelType == ELevelType.PVE ||
                GameInfo.Instance().LevelType == ELevelType.BloodCastle )
            {
                foreach ( KeyValuePair<uint, Monster> mp in ActorManager.Instance().Monsters )
                {
                    mp.Value.LocalControl = true;
                }

                foreach ( KeyValuePair<uint, RemotePlayer> rp in ActorManager.Instance().RemotePlayers )
                {
                    if ( rp.Value.PlayerType == EPlayerType.AIRemote )
                    {
                        // 如果是分身直接所有权属于主控角色
                        if ( null == rp.Value.CloneMaster )
                        {
                            rp.Value.LocalControl = true;
                        }
                    }
                }

                LocalPlayer lp = ActorManager.Instance().LocalPlayer;
                if ( null != lp )
                {
                    if ( lp.m_bIsInTrigger )
                    {
                        if ( null != lp.m_TriggerCollider )
                        {
                            TriggerPoint trigger = lp.m_TriggerCollider.gameObject.GetComponent( "TriggerPoint" ) as TriggerPoint;
                            if ( null != trigger )
                            {
                                trigger.OnTriggerEnter( lp.collider );
                            }
                        }
                    }
                }

                if ( m_iSpawnedRegionNotInController == m_iCurrentRegion )
                {
                    StartCoroutine( SpawnMonsterByRegion( m_iSpawnedRegionNotInController, 0.2f ) );
                }
            }
        }
        else
        {
            if ( GameInfo.Instance().LevelType == ELevelType.PVE ||
                GameInfo.Instance().LevelType == ELevelType.BloodCastle )
            {
                foreach ( KeyValuePair<uint, Monster> mp in ActorManager.Instance().Monsters )
                {
                    mp.Value.LocalControl = false;
                }

                foreach ( KeyValuePair<uint, RemotePlayer> rp in ActorManager.Instance().RemotePlayers )
                {
                    if ( rp.Value.PlayerType == EPlayerType.AIRemote )
                    {
                        if ( null == rp.Value.CloneMaster )
                        {
                            rp.Value.LocalControl = false;
                        }                        
                    }
                }
            }
        }
    }

    public bool HaveMonsterDeadEvent()
    {
        return m_DeadQueue.Count > 0;
    }

    public int GetDeadMonsterMark()
    {
        if ( m_DeadQueue.Count > 0 )
        {
            MonsterDead first = m_DeadQueue.Peek() as MonsterDead;
            if ( null != first )
            {
                return first.m_Mark;
            }
        }

        return -1;
    }

    public int GetDeadMonstarSkillIdx()
    {
        if ( m_DeadQueue.Count > 0 )
        {
            MonsterDead first = m_DeadQueue.Peek() as MonsterDead;
            if ( null != first )
            {
                return first.m_SkillIdx;
            }
        }

        return -1;
    }

    public IEnumerator<NodeResult> PopMonsterDeadEvent()
    {
        if ( m_DeadQueue.Count > 0 )
        {
            m_DeadQueue.Dequeue();
        }

        yield return NodeResult.Success;
    }

    public bool HavePlayerEnterTriggerEvent()
    {
        if ( m_PlayerTriggerQueue.Count > 0 )
        {
            PlayerTriggerEvent ev = m_PlayerTriggerQueue.Peek() as PlayerTriggerEvent;
            return ev.m_eEventType == ETriggerEventType.Enter;
        }

        return false;
    }

    public bool HavePlayerLeaveTriggerEvent()
    {
        if ( m_PlayerTriggerQueue.Count > 0 )
        {
            PlayerTriggerEvent ev = m_PlayerTriggerQueue.Peek() as PlayerTriggerEvent;
            return ev.m_eEventType == ETriggerEventType.Leave;
        }

        return false;
    }

    public int GetTriggerEventPlayerTeam()
    {
        PlayerTriggerEvent ev = m_PlayerTriggerQueue.Peek() as PlayerTriggerEvent;
        return ev.m_iTeam;
    }

    public int GetPlayerTriggerEventTriggerID()
    {
        PlayerTriggerEvent ev = m_PlayerTriggerQueue.Peek() as PlayerTriggerEvent;
        return ev.m_iTriggerID;
    }

    public IEnumerator<NodeResult> PopPlayerTriggerEvent()
    {
        if ( m_PlayerTriggerQueue.Count > 0 )
        {
            m_PlayerTriggerQueue.Dequeue();
        }

        yield return NodeResult.Success;
    }

    public bool HaveMonsterEnterTriggerEvent()
    {        
        if ( m_MonsterTriggerQueue.Count > 0 )
        {
            MonsterTriggerEvent ev = m_MonsterTriggerQueue.Peek() as MonsterTriggerEvent;
            return ev.m_eEventType == ETriggerEventType.Enter;
        }

        return false;
    }

    public bool HaveMonsterLeaveTriggerEvent()
    {
        if ( m_MonsterTriggerQueue.Count > 0 )
        {
            MonsterTriggerEvent ev = m_MonsterTriggerQueue.Peek() as MonsterTriggerEvent;
            return ev.m_eEventType == ETriggerEventType.Leave;
        }

        return false;
    }

    public int GetTriggerEventMonsterMark()
    {
        MonsterTriggerEvent ev = m_MonsterTriggerQueue.Peek() as MonsterTriggerEvent;
        return ev.m_iMark;
    }

    public int GetMonsterTriggerEventTriggerID()
    {
        MonsterTriggerEvent ev = m_MonsterTriggerQueue.Peek() as MonsterTriggerEvent;
        return ev.m_iTriggerID;
    }

    public IEnumerator<NodeResult> PopMonsterTriggerEvent()
    {
        m_MonsterTriggerQueue.Dequeue();

        yield return NodeResult.Success;
    }
    
    public bool HaveCustomEvent()
    {
        return m_CustomEventQueue.Count > 0;
    }

    public int GetCustomEventActorID()
    {
        CustomEvent ev = m_CustomEventQueue.Peek() as CustomEvent;
        return (int)ev.m_uiActorID;
    }

    public int GetCustomEventID()
    {
        CustomEvent ev = m_CustomEventQueue.Peek() as CustomEvent;
        return ev.m_iEventID;
    }

    public IEnumerator<NodeResult> PopCustomEvent()
    {
        m_CustomEventQueue.Dequeue();
        
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SetTriggerPointEnabled( int iID, bool bEnabled )
    {
        bool bFind = false;
        List<TriggerPoint> triggerList = TriggerPoint.TriggerPointList;
        for ( int i = 0; i < triggerList.Count; i++ )
        {
            if ( triggerList[i].m_TriggerID == iID )
            {
                triggerList[i].m_IsEnabled = bEnabled;
                bFind = true;
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RelifeDeadMonster()
    {
        MonsterDead md = m_DeadQueue.Peek() as MonsterDead;
        if ( null == md )
        {
            yield return NodeResult.Failure;
        }

        Actor act = ActorManager.Instance().GetMonster( md.m_ID );
        if ( null == act )
        {
            yield return NodeResult.Failure;
        }

        act.Relife( false );
        act.ChangeState( EActorState.Born );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> KillMonster( int iMark )
    {
        if ( !GameInfo.Instance().IsServerControl )
        {
            foreach ( KeyValuePair<uint, Monster> kv in TManager<uint, Monster>.Instance().Dict )
            {
                if ( kv.Value.Mark == iMark &&
                    null != kv.Value &&
                    kv.Value.IsAlive )
                {
                    kv.Value.SubtractHP( null, kv.Value.ActorData.HP, -1, ECriticalType.None );
                    kv.Value.ChangeState( EActorState.Die );
                    GamePlayEvent.Instance().MonsterDead( kv.Value, 0 );

                    LevelStatistics.Instance().AddMonsterToKillMonsterInfo( kv.Value );
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RemoveMonster( int iMark )
    {         
        List<Actor> monsters = new List<Actor>();
        foreach ( KeyValuePair<uint, Monster> kv in TManager<uint, Monster>.Instance().Dict )
        {
            if ( kv.Value.Mark == iMark &&
                null != kv.Value )
            {
                monsters.Add( kv.Value );
            }
        }

        for ( int i = 0; i < monsters.Count; i++ )
        {
            if ( monsters[i].IsAlive )
            {
                LevelStatistics.Instance().AddMonsterToKillMonsterInfo( monsters[i] as Monster );
            }
            monsters[i].IsAlive = false;
            monsters[i].gameObject.SetActive( false );
            ActorManager.Instance().RemoveMonster( monsters[i].ID );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> KillMonsterByRegion( int iRegion )
    {
        if ( !GameInfo.Instance().IsServerControl )
        {
            foreach ( KeyValuePair<uint, Monster> kv in TManager<uint, Monster>.Instance().Dict )
            {
                if ( kv.Value.Region == iRegion &&
                null != kv.Value &&
                kv.Value.IsAlive )
                {
                    kv.Value.SubtractHP( null, kv.Value.ActorData.HP, -1, ECriticalType.None );
                    kv.Value.IsAlive = false;
                    kv.Value.ChangeState( EActorState.Die );
                    GamePlayEvent.Instance().MonsterDead( kv.Value, -1 );

                    LevelStatistics.Instance().AddMonsterToKillMonsterInfo( kv.Value );
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> KillAllMonsters()
    {
        if ( !GameInfo.Instance().IsServerControl )
        {
            foreach ( Monster m in ActorManager.Instance().Monsters.Values )
            {
                if ( m.IsAlive )
                {
                    m.SubtractHP( null, m.ActorData.HP, -1, ECriticalType.None );
                    m.IsAlive = false;
                    m.ChangeState( EActorState.Die );
                    GamePlayEvent.Instance().MonsterDead( m, -1 );

                    LevelStatistics.Instance().AddMonsterToKillMonsterInfo( m );
                }
            }            
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RemoveMonsterByRegion( int iRegion )
    {        
        List<Actor> monsters = new List<Actor>();
        foreach ( KeyValuePair<uint, Monster> kv in TManager<uint, Monster>.Instance().Dict )
        {
            if ( kv.Value.Region == iRegion &&
                null != kv.Value )
            {
                monsters.Add( kv.Value );
            }
        }

        for ( int i = 0; i < monsters.Count; i++ )
        {
            if ( monsters[i].IsAlive )
            {
                LevelStatistics.Instance().AddMonsterToKillMonsterInfo( monsters[i] as Monster );
            }

            monsters[i].IsAlive = false;
            monsters[i].gameObject.SetActive( false );
            ActorManager.Instance().RemoveMonster( monsters[i].ID );
        }

        System.GC.Collect();

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RemoveMonsterByRegionWithVFX( int iRegion, string strVFX, float fDuration )
    {
        List<Actor> monsters = new List<Actor>();
        foreach ( KeyValuePair<uint, Monster> kv in TManager<uint, Monster>.Instance().Dict )
        {
            if ( kv.Value.Region == iRegion &&
                null != kv.Value )
            {
                monsters.Add( kv.Value );
            }
        }

        for ( int i = 0; i < monsters.Count; i++ )
        {
            if ( monsters[i].IsAlive )
            {
                LevelStatistics.Instance().AddMonsterToKillMonsterInfo( monsters[i] as Monster );
            }
            monsters[i].IsAlive = false;
            monsters[i].gameObject.SetActive( false );

            Transform t = monsters[i].Transform;
            if ( null != t )
            {
                BattleHelper.PlayVFX( strVFX, fDuration, t.position, t.rotation );
            }

            ActorManager.Instance().RemoveMonster( monsters[i].ID );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowVFX( string strVFX, float fDuration, float x, float y, float z, float fYaw )
    {
        BattleHelper.PlayVFX( strVFX, fDuration, new Vector3( x, y, z ), Quaternion.AngleAxis( fYaw, Vector3.up ) );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayVFXOnMonster( int iMark, string strVFX, float fDuration )
    {
        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( m.Mark == iMark && m.IsAlive )
            {
                VFX go = BattleHelper.PlayVFX( strVFX, fDuration, m.Position, m.Rotation );
                if(null != go)
                {
                    go.Transform.parent = m.Transform;
                    go.gameObject.name = "vfx";
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RemoveVFXOnMonster( int iMark )
    {
        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( m.Mark == iMark )
            {
                _RemoveVFX( m.Transform );
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayVFXOnMonsterBone( int iMark, string strBone, string strVFX, float fDuration )
    {
        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( m.Mark == iMark && m.IsAlive )
            {
                Transform bone = ActorHelper.FindChild( m.Transform, strBone );
                if ( null != bone )
                {
                    VFX go = BattleHelper.PlayVFX( strVFX, fDuration, bone.position, bone.rotation );
                    if ( null != go )
                    {
                        go.Transform.parent = bone;
                        go.gameObject.name = "vfx";
                    }
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> CreateGameObject( string strPrefab, int iMark, float x, float y, float z, float fYaw )
    {
        Object prefab = Resources.Load( strPrefab );
        if ( null == prefab )
        {
            yield return NodeResult.Failure;
        }

        GameObject go = Instantiate( prefab,  new Vector3( x, y, z ), Quaternion.AngleAxis( fYaw, Vector3.up ) ) as GameObject;
        m_CreatedGameObj.Add( go, iMark );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RemoveGameObject( int iMark )
    {
        List<GameObject> listRemove = new List<GameObject>();
        foreach ( KeyValuePair<GameObject, int> kv in m_CreatedGameObj )
        {
            if ( kv.Value == iMark )
            {
                listRemove.Add( kv.Key );
            }
        }

        foreach ( GameObject go in listRemove )
        {
            m_CreatedGameObj.Remove( go );
            DestroyImmediate( go );
        }

        if ( GameInfo.Instance().IsServerControl && GameInfo.Instance().AIController )
        {
            NetworkProxy.SendSyncRemoveGameObject( null, (uint)iMark );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RemoveGameObjectByName( string strName )
    { 
        GameObject go = LevelObjectManager.Find( strName );
        if ( null != go )
        {
            LevelObjectManager.Remove( go );

            Vector3 pos = go.transform.position;
            pos.y = -500.0f;
            go.transform.position = pos;
            StartCoroutine( _DelayRemoveObject( go ) );
        }

        if ( GameInfo.Instance().IsServerControl && GameInfo.Instance().AIController )
        {
            NetworkProxy.SendSyncRemoveGameObject( strName, uint.MaxValue );
        }

        yield return NodeResult.Success;
    }

    IEnumerator _DelayRemoveObject( Object obj )
    {
        yield return new WaitForEndOfFrame();
        DestroyImmediate( obj );
    }

    public IEnumerator<NodeResult> RemoveGameObjectByNameWithVFX( string strName, string strVFX, float fDuration )
    {
        GameObject go = LevelObjectManager.Find( strName );
        if ( null != go )
        {
            Transform t = go.transform;
            BattleHelper.PlayVFX( strVFX, fDuration, t.position, t.rotation );
            DestroyImmediate( go );
        }

        if ( GameInfo.Instance().IsServerControl && GameInfo.Instance().AIController )
        {
            NetworkProxy.SendSyncRemoveGameObject( strName, uint.MaxValue );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SummonMonster( int iMonsterCfgID, int iMark, int iTeam, float fX, float fY, float fZ, float fYaw, bool bAdaptByPower, bool bSpawnAnim )
    {
        if ( GameInfo.Instance().AIController &&
            !m_bLevelDone )
        {
            Vector3 pos = new Vector3( fX, fY, fZ );
            Quaternion rot = Quaternion.AngleAxis( fYaw, Vector3.up );
            Monster m = MonsterSpawner.SpawnMonster( iMonsterCfgID, MonsterSpawner.GenMonsterID(), pos, rot, iTeam, m_iCurrentRegion, iMark, bSpawnAnim );
            if ( null == m )
            {
                yield return NodeResult.Failure;
            }
            else
            {
                m.AdaptByPower = bAdaptByPower;
                m.FirstVisibled();

                NetworkProxy.SendSyncSpawnMonster( iMonsterCfgID, m.ID, pos, rot, iTeam, m_iCurrentRegion, iMark, bSpawnAnim );
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SummonMonsterEx( int iMonsterCfgID, int iMark, int iTeam, float fX, float fY, float fZ, float fYaw, float fRandR, bool bAdaptPower, bool bSpawnAnim )
    {
        if ( GameInfo.Instance().AIController &&
            !m_bLevelDone )
        {
            if ( _DoSummonMonsterEX( iMonsterCfgID, iMark, iTeam, fX, fY, fZ, fYaw, fRandR, bAdaptPower, bSpawnAnim ) )
            {
                yield return NodeResult.Success;
            }
            else
            {
                yield return NodeResult.Failure;
            }
        }
        else
        {
            yield return NodeResult.Success;
        }
    }

    protected bool _DoSummonMonsterEX( int iMonsterCfgID, int iMark, int iTeam, float fX, float fY, float fZ, float fYaw, float fRandR, bool bAdaptPower, bool bSpawnAnim )
    {
        if ( m_bLevelDone )
        {
            return true;
        }

        float fAddedX = fRandR * Random.Range( -1.0f, 1.0f );
        float fAddedZ = fRandR * Random.Range( -1.0f, 1.0f );
        Vector3 pos = new Vector3( fX, fY, fZ ) + new Vector3( fAddedX, 0.0f, fAddedZ );
        Quaternion rot = Quaternion.AngleAxis( fYaw, Vector3.up );

        Monster m = MonsterSpawner.SpawnMonster( iMonsterCfgID, MonsterSpawner.GenMonsterID(), pos, rot, iTeam, m_iCurrentRegion, iMark, bSpawnAnim );
        if ( null == m )
        {
            return false;
        }
        m.AdaptByPower = bAdaptPower;
        m.FirstVisibled();

        NetworkProxy.SendSyncSpawnMonster( iMonsterCfgID, m.ID, pos, rot, iTeam, m_iCurrentRegion, iMark, bSpawnAnim );

        return true;
    }

    public IEnumerator<NodeResult> DelaySummonMonsterEx( float fDelay, int iMonsterCfgID, int iMark, int iTeam, float fX, float fY, float fZ, float fYaw, float fRandR, bool bAdaptPower, bool bSpawnAnim )
    {
        if ( GameInfo.Instance().AIController && !m_bLevelDone )
        {
            StartCoroutine( _DelaySummonMonster( fDelay, iMonsterCfgID, iMark, iTeam, fX, fY, fZ, fYaw, fRandR, bAdaptPower, bSpawnAnim ) );
        }

        yield return NodeResult.Success;
    }

    IEnumerator _DelaySummonMonster( float fDelay, int iMonsterCfgID, int iMark, int iTeam, float fX, float fY, float fZ, float fYaw, float fRandR, bool bAdaptPower, bool bSpawnAnim )
    {
        yield return new WaitForSeconds( fDelay );
        _DoSummonMonsterEX( iMonsterCfgID, iMark, iTeam, fX, fY, fZ, fYaw, fRandR, bAdaptPower, bSpawnAnim );
    }

    public IEnumerator<NodeResult> SummonOnTarget( int iMonsterCfgID, int iMark, int iTeam, int iTargetMonsterMark,
        float fOffsetX, float fOffsetZ, bool bAdaptByPower, bool bSpawnAnim )
    {
        if ( GameInfo.Instance().AIController )
        {
            MonsterConfig monsterCfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV( iMonsterCfgID );
            if ( monsterCfg == null )
            {
                if ( Logger.ms_bEnabled )
                {
                    Logger.LogWarning( "Failed to find monster config:" + iMonsterCfgID );
                }

                yield return NodeResult.Failure;
            }

            int iRegion = 0;
            Transform trans = ActorManager.Instance().FindMonsterTransformByMark( iTargetMonsterMark, out iRegion );
            if ( null == trans )
            {
                yield return NodeResult.Failure;
            }

            Vector3 pos = trans.position + new Vector3( fOffsetX, 0.0f, fOffsetZ );
            Quaternion rot = trans.rotation;
            Monster m = MonsterSpawner.SpawnMonster( iMonsterCfgID, MonsterSpawner.GenMonsterID(), pos, rot, iTeam, m_iCurrentRegion, iMark, bSpawnAnim );
            if ( null == m )
            {
                yield return NodeResult.Failure;
            }
            else
            {
                m.AdaptByPower = bAdaptByPower;
                m.FirstVisibled();

                NetworkProxy.SendSyncSpawnMonster( iMonsterCfgID, m.ID, pos, rot, iTeam, m_iCurrentRegion, iMark, bSpawnAnim );
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SetTeleporterEnabled( int iMark, bool bEnable )
    {
        Teleporter t = Teleporter.FindTeleporter( iMark );
        if ( null != t )
        {
            t.gameObject.SetActive( bEnable );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SetTeleporterEnabledInTime( int iMark, float fTime )
    {
        Teleporter t = Teleporter.FindTeleporter( iMark );
        if ( null != t )
        {
            t.gameObject.SetActive( true );
            t.SetTriggerEnableCountDown( fTime );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowString( int iID )
    {
        string strValue = StringTable.GetString( EStrCategory.LevelHint, iID );
        if ( null != strValue )
        {
            GUIGlobalEvent.Instance().SetBattleHit( strValue );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ChangeTimeScale( float fScale, float fDuration )
    {
        Time.timeScale = fScale;
        m_fTimeScaleDuration = fDuration;

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> MakeMonsterFlash( int iMark, float fDuration )
    {
        Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
        if ( null != m )
        {
            m.HitHandler.SetEmissive( fDuration );
        }

        yield return NodeResult.Success;
    }

    TargetFollowCamera _GetTargetFollowCamera()
    {
        GameObject go = LevelObjectManager.Find( "TargetFollowCameraNode" );
        if ( null == go )
        {
            return null;
        }

        return go.GetComponent<TargetFollowCamera>();
    }

    public IEnumerator<NodeResult> CameraFocusToMonster( int iMonsterMark, float fInterpolateTime )
    {
        Monster m = ActorManager.Instance().FindMonsterActorByMark( iMonsterMark );
        if ( null == m )
        {
            yield return NodeResult.Success;
        }
        else
        {
            _DoSetCameraTarget( m.CamFocus, GamePlayConfig.PlayerCameraOffset, fInterpolateTime );

            yield return NodeResult.Success;
        }
    }

    public IEnumerator<NodeResult> CameraFocusToMonsterWithOffset( int iMonsterMark, float fInterpolateTime, float fOffsetX, float fOffsetY, float fOffsetZ )
    {
        Monster m = ActorManager.Instance().FindMonsterActorByMark( iMonsterMark );
        if ( null != m )
        {
            _DoSetCameraTarget( m.CamFocus, new Vector3( fOffsetX, fOffsetY, fOffsetZ ), fInterpolateTime );
        }

        yield return NodeResult.Success;
    }

    Actor _FindLocalActor()
    {
        if ( null != ActorManager.Instance().LocalPlayer )
        {
            return ActorManager.Instance().LocalPlayer;
        }

        Actor act = null;
        for ( int i = 0; i < ActorManager.Instance().Actors.Count; ++i )
        {
            act = ActorManager.Instance().Actors[i];
            if ( null != act.m_LocalActorProxy )
            {
                return act;
            }
        }

        return null;
    }

    public IEnumerator<NodeResult> CameraFocusToLocalPlayer( float fInterpolateTime )
    {
        Actor actor = _FindLocalActor();
        if ( null != actor && !actor.MeshHided )
        {
            Transform t = actor.CamFocus;
            _DoSetCameraTarget( t, null == GameStateCity.Instance() ? GamePlayConfig.PlayerCameraOffset : GamePlayConfig.CityCameraOffset, fInterpolateTime );
        }
        else
        {
            StartCoroutine( Repeatingcametarg( fInterpolateTime ) );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator Repeatingcametarg( float fInterpolateTime )
    {
        yield return new WaitForSeconds( 0.2f );
        StartCoroutine( CameraFocusToLocalPlayer( fInterpolateTime ) );
    }

    public IEnumerator CameraFocusToLocalPlayerDelay( float fDelay, float fInterpolateTime )
    {
        yield return new WaitForSeconds( fDelay );

        Actor actor = _FindLocalActor();
        if ( null != Instance() && null != actor )
        {
            Transform t = actor.CamFocus;
            _DoSetCameraTarget( t, null == GameStateCity.Instance() ? GamePlayConfig.PlayerCameraOffset : GamePlayConfig.CityCameraOffset, fInterpolateTime );
        }

        yield return NodeResult.Success;
    }

    public void SetCameraTarget( Transform target, Vector3 offset, float fInterpolateTime)
    {
        _DoSetCameraTarget(target, offset, fInterpolateTime);
    }

    void _DoSetCameraTarget( Transform target, Vector3 offset, float fInterpolateTime )
    {
        TargetFollowCamera tc = _GetTargetFollowCamera();
        if ( null != tc )
        {
            tc.enabled = true;
            Transform ct = tc.transform;
            ct.position = Camera.main.transform.position;
            ct.rotation = Camera.main.transform.rotation;
            Camera.main.transform.parent = ct;
            Animator animator = Camera.main.GetComponent( "Animator" ) as Animator;
            if ( null != animator )
            {
                animator.enabled = false;
            }
            tc.SetTarget( target, offset, fInterpolateTime );
        }
    }

    public IEnumerator<NodeResult> CameraFocusToLocalPlayerWithOffset( float fInterpolateTime, float fOffsetX, float fOffsetY, float fOffsetZ )
    {
        Actor actor = _FindLocalActor();
        if ( null != actor )
        {
            Transform t = actor.CamFocus;
            _DoSetCameraTarget( t, new Vector3( fOffsetX, fOffsetY, fOffsetZ ), fInterpolateTime );
            yield return NodeResult.Success;
        }
        else
        {
            yield return NodeResult.Failure;
        }
    }

    public IEnumerator<NodeResult> CameraFocusToLocalPlayerWithOffsetAndHeight( float fInterpolateTime, float fOffsetX, float fOffsetY, float fOffsetZ, float fHeight )
    {
        Actor actor = _FindLocalActor();
        if ( null != actor )
        {
            Transform t = actor.CamFocus;
            t.position = actor.Position + new Vector3( 0.0f, fHeight, 0.0f );
            _DoSetCameraTarget( t, new Vector3( fOffsetX, fOffsetY, fOffsetZ ), fInterpolateTime );
            yield return NodeResult.Success;
        }
        else
        {
            yield return NodeResult.Failure;
        }
    }

    public IEnumerator<NodeResult> CameraFocusToLocalPlayerBoneWithOffset( float fInterpolateTime,
        string strBone, float fOffsetX, float fOffsetY, float fOffsetZ )
    {
        Actor actor = _FindLocalActor();
        if ( null != actor )
        {
            Transform t = ActorHelper.FindChild( actor.Transform, strBone );
            if ( t )
            {
                _DoSetCameraTarget( t, new Vector3( fOffsetX, fOffsetY, fOffsetZ ), fInterpolateTime );
            }
            else
            {
                Logger.LogError( "Failed to find Bone:" + strBone );
            }

            yield return NodeResult.Success;
        }
        else
        {
            yield return NodeResult.Failure;
        }
    }

    public IEnumerator<NodeResult> PlayDialog( int iDialogID, float fWaitTime, int iPerChar, bool bWriterEffect )
    {
        TSingleton<TaskHandler>.Instance().BeginDialog( (uint)iDialogID, ENpcDlgType.Normal, fWaitTime, iPerChar, bWriterEffect );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowGuideArraw( string strPrefab, int iMonsterMark )
    {
        Object prefab = PrefabCache.Instance().LoadPrefab( strPrefab, E_LOADASSET_TYPE.UNKNOW );

        if ( null == prefab )
        {
            yield return NodeResult.Success;
        }
        else
        {
            LocalPlayer player = ActorManager.Instance().LocalPlayer;
            int iRegion = 0;
            Transform monster = ActorManager.Instance().FindMonsterTransformByMark( iMonsterMark, out iRegion );
            if ( null != player && null != monster )
            {
                GameObject go = Instantiate( prefab, player.Position, player.Rotation ) as GameObject;
                go.name = "GuideArrow";
                go.AddComponent<GuideArrow>();
                go.GetComponent<GuideArrow>().PointToMonster( monster );
            }

            yield return NodeResult.Success;
        }
    }

    public IEnumerator<NodeResult> ShowGuideArrow( string strPrefab, float fX, float fY, float fZ )
    {
        Object prefab = PrefabCache.Instance().LoadPrefab( strPrefab, E_LOADASSET_TYPE.UNKNOW );

        if ( null == prefab )
        {
            yield return NodeResult.Success;
        }
        else
        {
            LocalPlayer player = ActorManager.Instance().LocalPlayer;
            if ( null != player )
            {
                GameObject go = Instantiate( prefab, player.Position, player.Rotation ) as GameObject;
                go.name = "GuideArrow";
                go.AddComponent<GuideArrow>();
                go.GetComponent<GuideArrow>().PointToPosition( new Vector3( fX, fY, fZ ) );
            }

            yield return NodeResult.Success;
        }
    }

    public IEnumerator<NodeResult> HideGuideArrow()
    {
        if ( null != GuideArrow.Instance() )
        {
            Destroy( GuideArrow.Instance().gameObject );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> HideMonster( int iMark, bool bHide )
    {
        Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
        if ( null != m )
        {
            if ( bHide )
            {
                m.IsAlive = false;
                m.gameObject.SetActive( false );
            }
            else
            {
                m.IsAlive = m.ActorData.HP > 0;
                m.gameObject.SetActive( true );
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> LevelDone()
    {
        if ( !m_bLevelDone )
        {
            if ( null != GameDirector.Instance() )
            {
                GameStatePlay gsp = GameDirector.Instance().GetGameState( EGameState.Play ) as GameStatePlay;
                NetworkProxy.SendCopyFightEnd(
                    LevelStatistics.Instance().MaxDamage,
                    LevelStatistics.Instance().MaxHit,
                    LevelStatistics.Instance().KillCount,
                    (uint)gsp.TimeElapsed,
                    LevelStatistics.Instance().HurtAccumulate );
                gsp.LeveDone();
            }
            
            Time.timeScale = 1.0f;
            m_bLevelDone = true;
            foreach ( Actor a in ActorManager.Instance().Actors )
            {
                a.SetInputPaused( true, false );
                a.ActorEvent.RequestStop();
            }
            LocalPlayer p = ActorManager.Instance().LocalPlayer;
            if ( null != p )
            {
                if ( !p.IsAlive )
                {
                    p.Relife( false );
                    p.ChangeState( EActorState.Relife );
                }

                ActorManager.Instance().LocalPlayer.Immortal = true;
                ActorManager.Instance().LocalPlayer.Unbeatable = true;
                ActorManager.Instance().LocalPlayer.SwitchCtrlType( ELocalCtrlType.Manual );
                
                if ( ComponentSingleton<RebornUI>.Ins.IsShowAndActive() )
                {
                    ComponentSingleton<RebornUI>.Ins.Hide( false );
                }
            }           
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShakeCamera( float fMin, float fMax, float fDamping )
    {
        WHCameraShake ws = Camera.main.GetComponent( "WHCameraShake" ) as WHCameraShake;
        if ( null != ws )
        {
            ws.doRandomShake( fMin, fMax, fDamping );
        }

        yield return NodeResult.Success;
    }

    public bool CondationRandom( float fValue )
    {
        return Random.value < fValue;
    }

    public IEnumerator<NodeResult> CallReactable( string strReactable )
    {
        m_Reactor.Stop();

        m_Reactable = AssetBundleHelper.getReactAsset( strReactable ) as Reactable;
        if ( null == m_Reactable )
        {
            Logger.LogError( "Failed to find Reactable:" + strReactable );
            yield return NodeResult.Failure;
        }
        else
        {
            m_Reactor.reactable = m_Reactable;
            m_Reactor.Run();
            yield return NodeResult.Success;
        }
    }

    public IEnumerator<NodeResult> SetPlayerPaused( bool bPaused )
    {
        if ( ActorManager.Instance().LocalPlayer )
        {
            ActorManager.Instance().LocalPlayer.SetInputPaused( bPaused, false );

            foreach ( Pet p in ActorManager.Instance().Pets.Values )
            {
                if ( p.Master == ActorManager.Instance().LocalPlayer )
                {
                    p.SetInputPaused( bPaused, false );
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SceneObjectPlayAnim( string strName, string strAnim, float fFadeLen )
    {
        if ( Logger.ms_bEnabled )
        {
            Logger.Log( "SceneObjectPlayAnim:" + strName + ", " + strAnim );
        }        

        GameObject go = LevelObjectManager.Find( strName );
        if ( null != go )
        {
            if ( null != go.animation )
            {
                go.animation.CrossFade( strAnim, fFadeLen );
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ChangeTeam( int iMark, int iTeam )
    {
        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( m.Mark == iMark )
            {
                m.ActorData.Enemy = null;
                m.ActorData.TeamID = iTeam;
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayBGMusic( string strMusic )
    {
        BattleHelper.PlayBGMusic( strMusic );
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> StopBGMusic( float fFadeTime )
    {
        BattleHelper.StopBGMusic( fFadeTime );
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ResumeBGMusic()
    {
        if ( !string.IsNullOrEmpty( m_LevelCfg.BGMusic ) )
        {
            BattleHelper.PlayBGMusic( m_LevelCfg.BGMusic );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlaySoundFX( string strSound )
    {
        BattleHelper.PlaySFX( strSound );
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlaySoundFXOnObject( string strSound, string strObject )
    {
        GameObject go = LevelObjectManager.Find( strObject );
        if ( null == go )
        {
            yield return NodeResult.Failure;
        }
        else
        {
            BattleHelper.PlaySFX( strSound, go.transform.position, go.transform, EPlayerType.Unknow );

            yield return NodeResult.Success;
        }
    }

    public IEnumerator<NodeResult> ResetLevel()
    {
        m_BlackBoard = new BlackBoard();
        m_iCurrentRegion = 0; 
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SpawnLocalPlayer( int iEntry, float fYaw, bool bCameraFocus, string strSpawnAnim )
    {
        if ( !m_bLocalSpawned && null == ActorManager.Instance().LocalPlayer &&
            GameInfo.Instance().LevelType != ELevelType.PetSoul && GameInfo.Instance().LevelType != ELevelType.UnionFight )
        {
            LocalPlayer.ms_ActiveTargetFollwoCamera = bCameraFocus;
            if (GameInfo.Instance().LevelType != ELevelType.PVP && GameInfo.Instance().LevelType != ELevelType.LocalPvp)
            {
                Quaternion rot = Quaternion.AngleAxis( fYaw, Vector3.up );            
                ActorHelper.CreateLocalPlayer( MyPlayerInfo.Instance().ID, m_LevelCfg.Entry[iEntry], rot, "LocalPlayer", strSpawnAnim );
            }
            else
            {
                GamePolicyPVP policy = GameStatePlay.Instance().GamePolicy as GamePolicyPVP;
                if(null != policy)
                {
                    policy.SpawnPVPLocalPlayer(strSpawnAnim);
                }
            }
            m_bLocalSpawned = true;
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SpawnOpponentPlayer( int iEntry, float fYaw, string strSpawnAnim )
    {
        if ( Logger.ms_bEnabled )
        {
            Logger.Log( "SpawnOpponentPlayer" );
        }

        if ( GameInfo.Instance().PVPOpponentID > 0 &&
            null == ActorManager.Instance().GetRemotePlayer( GameInfo.Instance().PVPOpponentID ) &&
            GameInfo.Instance().LevelType != ELevelType.UnionFight )
        {
            if(GameInfo.Instance().LevelType == ELevelType.AutoPVP)
            {
                Quaternion rot = Quaternion.AngleAxis( fYaw, Vector3.up );
                Logger.LogError( "pvp 不显示对方玩家角色测试 ：createRemotePlayerID" + GameInfo.Instance().PVPOpponentID );
                ActorHelper.CreateRemotePlayer( GameInfo.Instance().PVPOpponentID, m_LevelCfg.Entry[1], rot, "AIRemotePlayer", strSpawnAnim );
            }
            else if (GameInfo.Instance().LevelType != ELevelType.PVP && GameInfo.Instance().LevelType != ELevelType.LocalPvp)
            {
                Quaternion rot = Quaternion.AngleAxis( fYaw, Vector3.up );
                ActorHelper.CreateRemotePlayer( GameInfo.Instance().PVPOpponentID, m_LevelCfg.Entry[iEntry], rot, "RemotePlayer", strSpawnAnim );
            }
            else
            {
                GamePolicyPVP policy = GameStatePlay.Instance().GamePolicy as GamePolicyPVP;
                if(null != policy)
                {
                    policy.SpawnPVPRemotePlayer(strSpawnAnim);
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowOpeningCountDown( int iTime )
    {
        GUIGlobalEvent.Instance().ShowWorldBossCountDown( iTime );
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> BeginFight()
    {
        foreach ( Actor actor in ActorManager.Instance().Actors )
        {
            actor.SetInputPaused( false, false );
        }

		GamePolicyPVP policy = GameStatePlay.Instance().GamePolicy as GamePolicyPVP;
		if( null != policy )
		{
			policy.FightBegin = true;
		}
		else
		{
			GamePolicyAutoPVP policyAutoPVP = GameStatePlay.Instance().GamePolicy as GamePolicyAutoPVP;
			if(null != policyAutoPVP)
			{
				policyAutoPVP.FightBegin = true;
			}
		}

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> MonsterPlayAnim( int iMark, string strAnim )
    {
        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( m.Mark == iMark )
            {
                m.ChangeState( EActorState.SimpleAnim, strAnim );
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> MonsterPlayAnimAndStay( int iMark, string strAnim )
    {
        ActorStateSimpleAnim.SimplaAnimParam param = new ActorStateSimpleAnim.SimplaAnimParam();
        param.m_bLoop = true;
        param.m_strAnim = strAnim;

        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( m.Mark == iMark )
            {
                m.ChangeState( EActorState.SimpleAnim, param );
            }
        }

        yield return NodeResult.Success;
    }

	public IEnumerator<NodeResult> MonsterPlayPlayLoopAnim( int iMark, string strAnim )
	{
		ActorStateSimpleAnim.SimplaAnimParam param = new ActorStateSimpleAnim.SimplaAnimParam();
		param.m_strAnim = strAnim;
		param.m_bLoop = true;
		foreach ( Monster m in ActorManager.Instance().Monsters.Values )
		{
			if ( m.Mark == iMark )
			{
				m.ChangeState( EActorState.SimpleAnim, param );
			}
		}
		
		yield return NodeResult.Success;
	}

    public IEnumerator<NodeResult> MonsterMoveToPosition( int iMark, float fX, float fY, float fZ, int iCustomEventID )
    {
        Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
        if ( null != m )
        {
            m.ActorEvent.RequestMoveToTarget( new Vector3( fX, fY, fZ ), m.ActorData.Speed, iCustomEventID );
        }

        yield return NodeResult.Success;
    }
	
	public IEnumerator<NodeResult> MonsterFacingTo( int iMark, float fYaw )
	{
		Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
		if ( null != m )
		{	
				m.TargetRotation = Quaternion.AngleAxis( fYaw, Vector3.up );
		}
		
		yield return NodeResult.Success;
	}

    public IEnumerator<NodeResult> PauseMonsterAI( int iMark, bool bPause )
    {
        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( null != m && m.IsAlive && m.IsInitialized && m.Mark == iMark )
            {
                m.SetInputPaused( bPause, false );

                ActorStateReactSkill skillState = m.GetState( EActorState.Skill ) as ActorStateReactSkill;
                if ( null != skillState && skillState.IsActived )
                {
                    skillState.CanBreakByMove = true;
                    m.ChangeState( EActorState.Move );
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PauseAndResetMonsterAI( int iMark, bool bPause, bool bReset )
    {
        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            if ( null != m && m.IsAlive && m.IsInitialized && m.Mark == iMark )
            {
                m.SetInputPaused( bPause, bReset );

                ActorStateReactSkill skillState = m.GetState( EActorState.Skill ) as ActorStateReactSkill;
                if ( null != skillState && skillState.IsActived )
                {
                    skillState.CanBreakByMove = true;
                    m.ChangeState( EActorState.Move );
                }
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowMonsterChatBubble( int iMark, int iLevelHintStrID, float fDuration )
    {
        Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
        if ( null != m )
        {
            string strChat = StringTable.GetString( EStrCategory.LevelHint, iLevelHintStrID );
            if ( null == strChat )
            {
                strChat = "No Chat";
            }

            GUIGlobalEvent.Instance().AddChatBubbe( Camera.main, m.HeadTransform, m.ID, strChat );
            StartCoroutine( _RemoveChatBubble( m.ID, fDuration ) );

            yield return NodeResult.Success;
        }
        else
        {
            yield return NodeResult.Failure;
        }
    }

    IEnumerator _RemoveChatBubble( uint uiMonsterID, float fDuration )
    {
        yield return new WaitForSeconds( fDuration );
        GUIGlobalEvent.Instance().RemoveChatBubbe( uiMonsterID );
    }

    public IEnumerator<NodeResult> ShowBossName( int iMark, float fDuration )
    { 
        Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
        if (m)
        {
            // 战斗血条UI显示
            if (!ComponentSingleton<BattleHUDUI>.Ins.IsShow)
            {
                ComponentSingleton<BattleHUDUI>.Ins.Show();
            }

            ComponentSingleton<BattleHUDUI>.Ins.ShowBossName(m.MonsterCfg.Name, fDuration);
        }        

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> Teleport( float fX, float fY, float fZ )
    {
        if ( Logger.ms_bEnabled )
        {
            Logger.LogWarning( "将玩家传送到某个位置" + fX + "-" + fY + "-" + fZ );
        }

        if ( null != ActorManager.Instance().LocalPlayer )
        {
            ActorManager.Instance().LocalPlayer.OnTeleport( new Vector3( fX, fY, fZ ) );
            StartCoroutine( PlayerisTeleportSou( fX, fY, fZ ) );
        }
        else
        {
            StartCoroutine( PlayerTeleport( fX, fY, fZ ) );
        }

        yield return NodeResult.Success;
    }

    IEnumerator PlayerisTeleportSou( float fX, float fY, float fZ )
    {
        yield return new WaitForFixedUpdate();

        Vector3 newpos = new Vector3( fX, fY, fZ );
        if ( null != ActorManager.Instance().LocalPlayer )
        {
            yield return new WaitForFixedUpdate();

            if ( Vector3.Distance( ActorManager.Instance().LocalPlayer.transform.position, newpos ) > 20.0f )
            {
                ActorManager.Instance().LocalPlayer.OnTeleport( new Vector3( fX, fY, fZ ) );
            }
        }
    }

    IEnumerator PlayerTeleport( float fX, float fY, float fZ )
    {
        Vector3 newpos = new Vector3( fX, fY, fZ );
        while ( true )
        {
            if ( null != ActorManager.Instance().LocalPlayer )
            {
                ActorManager.Instance().LocalPlayer.OnTeleport( newpos );
                StartCoroutine( PlayerisTeleportSou( newpos.x, newpos.y, newpos.z ) );
                break;
            }

            yield return new WaitForSeconds( 0.1f );
        }
    }

    public IEnumerator<NodeResult> ChangeLevelColor ( float fR, float fG, float fB, float fScale, bool bScene, bool bFog, bool bAmbient )
    {
        Color color = new Color( fR, fG, fB );
        BattleHelper.ChangeLevelColorOffset( color, fScale, bScene, bFog, bAmbient );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowSafetyBox( bool bShow )
    {
        ComponentSingleton<FadingUI>.Ins.ShowSafetyBox( bShow );
        
        yield return NodeResult.Success;
    }

	public IEnumerator<NodeResult> ShowMainUI(bool bShow, MainBattleUI.E_MainUIType eType)
	{
		if( bShow )
		{
            ComponentSingleton<MainBattleUI>.Ins.Show();
			ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle( eType );

            // 战斗血条UI显示
            ComponentSingleton<BattleHUDUI>.Ins.Show();

            GUIGlobalEvent.Instance().ShowAllBattleHUD(true);

			if( ELevelType.Abyss == m_LevelCfg.Type && GameInfo.Instance().AbyssLevelCfg.Time > 0 )
			{
				GUIGlobalEvent.Instance().ShowLevelTimer( (uint)( GameInfo.Instance().LevelLeftTime ), ELevelType.Abyss );
				GUIGlobalEvent.Instance().PasueLevelTimer( false );
			}
            else if (ELevelType.PVP == m_LevelCfg.Type || ELevelType.LocalPvp == m_LevelCfg.Type)
			{
				GUIGlobalEvent.Instance().RefreshEXFillAmount( 100, 100 );
			}
		}
		else
		{
            ComponentSingleton<MainBattleUI>.Ins.Hide(false);
            GUIGlobalEvent.Instance().ShowAllBattleHUD(false);
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> BeginAbyssCountDown ()
	{
		GUIGlobalEvent.Instance().ShowLevelTimer( (uint)( GameInfo.Instance().LevelLeftTime ), ELevelType.Abyss );
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> PasueAbysslevelTime( bool pasue )
	{
		GUIGlobalEvent.Instance().PasueLevelTimer( pasue );
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> ChangeCamFOV( float fToFov, float fTime )
	{
		if( m_InitFOV == 0.0f )
		{
			m_InitFOV = Camera.main.fieldOfView;
		}
		
		StartCoroutine( _DoChangeFOV( fToFov, fTime ) );
		
		yield return NodeResult.Success;
	}

	IEnumerator _DoChangeFOV( float fToFov, float fTime )
	{
		float fOrigFOV = m_InitFOV;
		float fDelta = fToFov - fOrigFOV;
		float fElapsed =  0.0f;
		while ( fElapsed < fTime )
		{
			yield return new WaitForSeconds( 0.0f );
			
			fElapsed += Time.deltaTime;
			float fFov = fOrigFOV + fDelta * Mathf.Sin( fElapsed / fTime * Mathf.PI * 0.5f );
			Camera.main.fieldOfView = fFov;
		}
		
		Camera.main.fieldOfView = fToFov;
	}

	public IEnumerator<NodeResult> DisableMonster ( int iMark )
	{
		foreach( KeyValuePair<uint, Monster> kv in TManager<uint, Monster>.Instance().Dict )
		{
			if( null != kv.Value && kv.Value.Mark == iMark )
			{
                ComponentSingleton<BattleHUDUI>.Ins.RemoveEnemyIndicator( kv.Value.ID );
                kv.Value.gameObject.SetActive( false );
			}
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> DisableMonsterByRegion( int iRegion )
	{
		foreach( KeyValuePair<uint, Monster> kv in TManager<uint, Monster>.Instance().Dict )
		{
			if( null != kv.Value && kv.Value.Region == iRegion )
			{
                ComponentSingleton<BattleHUDUI>.Ins.RemoveEnemyIndicator( kv.Value.ID );
                kv.Value.gameObject.SetActive( false );
			}
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> ChangeAbyssBossPowerFactor ( float fFactor )
	{
		foreach( Monster m in ActorManager.Instance().Monsters.Values )
		{
			if( m.AdaptByPower && EMonsterType.Boss == m.MonsterType )
			{
				m.ResetPower( fFactor );
			}
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> CloseLoadingUI ()
    {
        if (ComponentSingleton<LoadingUI>.Ins.IsShow)
        {
            ComponentSingleton<LoadingUI>.Ins.Hide(true);            
        }

        yield return NodeResult.Success;
	}
	
	public IEnumerator<NodeResult> ResetTimer()
	{
		m_fTime = 0.0f;
		yield return NodeResult.Success;
	}
	
	public float GetTimer()
	{
		return m_fTime;
	}
	
	public IEnumerator<NodeResult> SetMonsterRimLightAndScale( int iMark, float fR, float fG, float fB, float fBreath, float fScale )
	{
		Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
		if( null != m )
		{                        
            m.Transform.localScale = new Vector3( fScale, fScale, fScale );

			Renderer[] arrRenderer = m.gameObject.GetComponentsInChildren<Renderer>();
			for( int i = 0; i < arrRenderer.Length; ++i )
			{
				for( int j = 0; j < arrRenderer[i].materials.Length; ++j )
				{
					Material mat = arrRenderer[i].materials[j];
					if( mat.HasProperty( "_RimLightColor" ) )
					{
						mat.SetVector( "_RimLightColor", new Vector4( fR, fG, fB, fBreath ) );
					}
				}
			}
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> SetFogStarEnd( bool bEnable, float fStar, float fEnd )
	{
		RenderSettings.fog = bEnable;
		RenderSettings.fogMode = FogMode.Linear;
        RenderSettings.fogStartDistance = fStar;
        RenderSettings.fogEndDistance = fEnd;
        Camera.main.farClipPlane = fEnd;

		TargetFollowCamera cam = _GetTargetFollowCamera();
		if( null != cam )
		{
			cam.SetFogStartEnd( fStar, fEnd );
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> SetNpcFacing( int iNpcMark, ENpcFacingType eType, int iTargetMark )
	{
		Npc n = ActorManager.Instance().FindNpcActorByMark( iNpcMark );
		if( null != n )
		{
			if( ENpcFacingType.Unknow == eType )
			{
				n.FacingTarget = null;
			}
			else if( ENpcFacingType.LocalPlayer == eType )
			{
				n.FacingTarget = ActorManager.Instance().LocalPlayer;
			}
			else if( ENpcFacingType.Monster == eType )
			{
				Monster m = ActorManager.Instance().FindMonsterActorByMark( iTargetMark );
				n.FacingTarget = m;
			}
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> AddBoolValueToMonster( int iMark, string strName, bool bInitValue )
	{
		Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
		if( null != m )
		{
			StartCoroutine( m.AI_AddBoolValue( strName, bInitValue ) );
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> SetBoolValueToMonster( int iMark, string strName, bool bValue )
	{
		Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
		if( null != m )
		{
			StartCoroutine( m.AI_SetBoolValue( strName, bValue ) );
		}
		
		yield return NodeResult.Success;
	}

	public bool GetBoolValueFromMonster( int iMark, string strName )
	{
		Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
		if( null != m )
		{
			return m.AI_GetBoolValue( strName );
		}
		
		return false;
	}

	public IEnumerator<NodeResult> AddIntValueToMonster( int iMark, string strName, int iInitValue )
	{
		Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
		if( null != m )
		{
			StartCoroutine( m.AI_AddIntValue( strName, iInitValue ) );
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> SetIntValueToMonster( int iMark, string strName, int iValue )
	{
		Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
		if( null != m )
		{
			StartCoroutine( m.AI_SetIntValue( strName, iValue ) );
		}
		
		yield return NodeResult.Success;
	}

	public int GetIntValueFromMonster( int iMark, string strName )
	{
		Monster m = ActorManager.Instance().FindMonsterActorByMark( iMark );
		if( null != m )
		{
			return m.AI_GetIntValue( strName );
		}
		
		return -1;
	}

	public IEnumerator<NodeResult> ShowVFXOnUI( string strName, float fX, float fY, float fZ, float fScale, float fLifeTime )
	{
        ComponentSingleton<ArenaFVXUI>.Ins.Show();
        GUIGlobalEvent.Instance().PlayPvpuiFvx( strName, new Vector3( fScale, fScale, fScale ), new Vector3( fX, fY, fZ ), fLifeTime );

		yield return NodeResult.Success;
	}

	public uint DeadPlayerID		{ get; set; }

	public bool HavePlayerDieEvent()
	{
		return DeadPlayerID != 0;
	}

	public IEnumerator<NodeResult> CameraFocusToDeadPlayer( float fX, float fY, float fZ, float fInterpolateTime )
	{
		Actor actor = ActorManager.Instance().FindActor( DeadPlayerID );
		if( null != actor )
		{
			_DoSetCameraTarget( actor.CamFocus, new Vector3( fX, fY, fZ ), fInterpolateTime );
		}
		
		yield return NodeResult.Success;
	}

	public IEnumerator<NodeResult> PopPlayerDieEvent()
	{
		DeadPlayerID = 0;
		yield return NodeResult.Success;
	}

	public bool IsPVPWin			{ get; set; }

	public bool PVPWinOrLose()
	{
		return IsPVPWin;
	}

    public IEnumerator<NodeResult> PrintAllValue()
    {
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayOpeningAnim( int uiLevelID )
    {
        WorldMapConfig config = WorldMapConfigManager.Instance().GetWorldMapConfig( uiLevelID );
        if (config != null)
        {
            string title = GUIHelper.ParseStringTable( 1012015, GUIHelper.ParseNumToChinese( (uint)config.BigWorldID ) );
            GUIGlobalEvent.Instance().PlayLevelBeginAnim( title, config.Name );            
        }

        yield return NodeResult.Success;
    }


    public void uSequencerPlayEnd(string strName, bool bValue)
    {
        if (!Instance().BlackBoard.HaveBoolValue(strName))
        {
            m_BlackBoard.AddBoolValue(strName, bValue);
        }
        else
        {
            m_BlackBoard.SetBoolValue(strName, bValue);
        }
    }

    /// <summary>
    /// 播放剧情
    /// </summary>
    public IEnumerator<NodeResult> PlaySequence(string SequenceName)
    {
        GameObject go = GameObject.Find(SequenceName);
        if (go != null) 
        {
            go.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
        }
        
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PauseSequence(string SequenceName)
    {
        GameObject go = GameObject.Find(SequenceName);
        if (go != null) 
        {
            go.SendMessage("Pause", SendMessageOptions.DontRequireReceiver);
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> StopSequence(string SequenceName)
    {
        GameObject go = GameObject.Find(SequenceName);
        if (go != null) 
        {
            go.SendMessage("Stop", SendMessageOptions.DontRequireReceiver);
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> changeLeveLstate( int state )
    {
        GamePlayEvent.Instance().changeLeveLstate( state );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> EndDialog()
    {
        TSingleton<TaskHandler>.Instance().EndDialog();

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> Vibrate()
    {
		#if !UNITY_EDITOR && !UNITY_STANDALONE
		Handheld.Vibrate();
		#endif
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowAutoBattleUI(bool show)
    {		
		GUIGlobalEvent.Instance().SetAutoBtnState(show,GameInfo.Instance().AutoFightType );
        yield return NodeResult.Success;
    }

    static int ms_iItemID = 1;
    public IEnumerator<NodeResult> DropBuffItem( float fX, float fY, float fZ, string strItemID )
    {
        int iItemID = m_BlackBoard.GetIntValue( strItemID );

        MobilePickableItem item = new MobilePickableItem();
        item.resItemInfo = new ItemInMsg_CSharp();
        item.resItemInfo.itemDurableOrNum = 1;
        item.resItemInfo.itemType = (ushort)iItemID;
        item.resItemInfo.itemUID = (ulong)ms_iItemID++;
        
        GamePlayEvent.Instance().DropPickableItems( 0, new MobilePickableItem[]{ item }, new Vector3( fX, fY, fZ ) );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SaveHalidom( int groupType )
    {
        yield return NodeResult.Success;
    }

    private static bool m_bAutoRegionMonster = true;
    public static bool AutoRegionMonster
    {
        get
        {
            if ((GameInfo.Instance().LevelType == ELevelType.Abyss) ||
                (GameInfo.Instance().LevelType == ELevelType.UnionBoss) ||
                (GameInfo.Instance().LevelType == ELevelType.WorldBoss) ||
                (GameInfo.Instance().LevelType == ELevelType.DungeonBoss) ||
                (GameInfo.Instance().LevelType == ELevelType.GoldenCastle))
            {
                return false;
            }

            return m_bAutoRegionMonster;
        }

        set
        {
            m_bAutoRegionMonster = value;

        }
    }

    public IEnumerator<NodeResult> LocalPlayerLeaveTransState()
    {
        VariantManager.Instance().RemoveVariant(ActorManager.Instance().LocalPlayer.ID);  
        
        yield return NodeResult.Success;
    }

    public bool HaveCamAnimEvent()
    {
        return m_CamAnimEventQueue.Count > 0;
    }

    public bool IsCamAnimEvent(int iEventID)
    {
        CamAnimEvent ev = m_CamAnimEventQueue.Peek() as CamAnimEvent;
        return ev.m_iCamEvent == iEventID;
    }

    public int GetCamAnimEvent()
    {
        CamAnimEvent ev = m_CamAnimEventQueue.Peek() as CamAnimEvent;
        return ev.m_iCamEvent;
    }

    public IEnumerator<NodeResult> PopCamAnimEvent()
    {
        m_CamAnimEventQueue.Dequeue();

        yield return NodeResult.Success;
    }

    public bool HaveDialogEndEvent()
    {
        return m_iEndDialog > -1;
    }

    public bool IsDialogEndEvent(int iDialogID)
    {
        return iDialogID == m_iEndDialog;
    }

    public IEnumerator<NodeResult> PopDialogEndEvent()
    {
        m_iEndDialog = -1;

        yield return NodeResult.Success;
    }

    public bool HaveUsedSkillEvent()
    {
        return m_iUsedSkill > -1;
    }

    public bool IsUsedSkillID(int iSkillID)
    {
        return iSkillID == m_iUsedSkill;
    }

    public IEnumerator<NodeResult> PopUsedSkillEvent()
    {
        m_iUsedSkill = -1;

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayCamAnim( string strAnim,float fDelay )
    {
        if(null == m_CamAnimator)
        {
            m_CamAnimator = Camera.main.GetComponent("Animator") as Animator;
        }

        StartCoroutine(_DelayPlayCamAnim(fDelay , strAnim));

        yield return NodeResult.Success;
    }

    private IEnumerator _DelayPlayCamAnim(float fDelay , string strAnim )
    {
        yield return new WaitForSeconds(fDelay);

        GameObject targetFollowNode = GameObject.Find("TargetFollowCameraNode");
        if ( targetFollowNode != null )
        {
            targetFollowNode.transform.DetachChildren();

            TargetFollowCamera tfc = targetFollowNode.GetComponent<TargetFollowCamera>();
            tfc.enabled = false;

            Camera.main.transform.parent = null;
            Camera.main.transform.position = Vector3.zero;
            Camera.main.transform.rotation =  Quaternion.identity;
            Camera.main.transform.localPosition = Vector3.zero;
            Camera.main.transform.localRotation = Quaternion.identity;
        }
        
        m_CamAnimator.enabled = true;
        m_CamAnimator.Play(strAnim);
    }

    public IEnumerator<NodeResult> SetPlayerModelEnable( bool bEnable )
    {
        if(null != ActorManager.Instance().LocalPlayer)
        {
            ActorManager.Instance().LocalPlayer.SetInputPaused( !bEnable, false );
            ActorManager.Instance().LocalPlayer.HideMeshes(!bEnable);
        }

        foreach ( RemotePlayer player in ActorManager.Instance().RemotePlayers.Values )
        {
            player.SetInputPaused(!bEnable, false);
            player.HideMeshes(!bEnable);
        }

        foreach ( Pet pet in ActorManager.Instance().Pets.Values )
        {
            pet.SetInputPaused( !bEnable, false );
            pet.HideMeshes( !bEnable );
        }

        if (bEnable)
        {            
            VariantManager.Instance().DetectionWaitintLocalPlayerendtran();   
            VariantManager.Instance().DetectionWaitintTrans(ActorManager.Instance().LocalPlayer.ID);
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> FadeOutAndIn( bool blackOrWhite,float fOut, float fBlack, float fIn, int iStrID, 
        int iFont, bool useEffect, float effectSize, int rColor, int gColor, int bColor, int aColor, int spacingX, int spacingY )
    {
        string strValue = StringTable.GetString( EStrCategory.LevelHint, iStrID );
        
        FadingFontTypeParm parm = new FadingFontTypeParm();
        parm.useEffect = useEffect;
        parm.msg = strValue;
        parm.effectFontSize = effectSize;
       
        parm.fontColor = new Color((float)rColor ,(float)gColor,(float)bColor,(float)aColor);
        parm.spacingX = spacingX;
        parm.spacingY = spacingY;

        ComponentSingleton<FadingUI>.Ins.FadeOutIn( blackOrWhite,fOut, fIn, fBlack, parm, iFont );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> FadeOutCutScene( float fOut, float fBlack, int iStrID, int iFont,
        bool useEffect, float effectSize, int rColor, int gColor, int bColor, int aColor )
    {
        string strValue = StringTable.GetString( EStrCategory.LevelHint, iStrID );

        FadingFontTypeParm parm = new FadingFontTypeParm();
        parm.useEffect = useEffect;
        parm.msg = strValue;
        parm.effectFontSize = effectSize;
        parm.fontColor = new Color((float)rColor ,(float)gColor,(float)bColor,(float)aColor);

        ComponentSingleton<FadingUI>.Ins.ShowCutSceneBG( fOut, fBlack, parm, iFont );
        
        yield return NodeResult.Success;
    }
    
    public IEnumerator<NodeResult> ScaleCutSceneBG( float from, float to, float dur )
    {
        if (ComponentSingleton<FadingUI>.Ins.IsShowAndActive())
        {
            ComponentSingleton<FadingUI>.Ins.ScaleCutSceneBG( new Vector3( from, from, from),
                                                              new Vector3( to, to, to ), dur );            
        }
      
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowNewbieSkillUI()
    {
        if (!ComponentSingleton<NewbieSkillAnimUI>.Ins.IsShow)
        {
            ComponentSingleton<NewbieSkillAnimUI>.Ins.Show();

            GUIGlobalEvent.Instance().SkillNewbieUIinit( (E_JOB_TYPE)MyPlayerInfo.Instance().JobType );
        }
   
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SpawnPlayerNewbie(string strSpawnAnim)
    {
        if ( null == ActorManager.Instance().LocalPlayer )
        {
            LocalPlayer.ms_ActiveTargetFollwoCamera = false;
            ActorHelper.CreateLocalPlayer( MyPlayerInfo.Instance().ID, m_LevelCfg.Entry[0], Quaternion.AngleAxis( 180.0f, Vector3.up ), 
                "LocalPlayerNewbieUnequiped", strSpawnAnim );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowMainUINewbie(bool bShow)
    {
        if ( bShow )
        {
            ComponentSingleton<MainBattleUI>.Ins.Show();
            ComponentSingleton<MainBattleUI>.Ins.SetCityOrBattle(MainBattleUI.E_MainUIType.NewBie);
            GUIGlobalEvent.Instance().HiddenGuadeAllSkillButtons();

            ComponentSingleton<BattleHUDUI>.Ins.Show();            
            LocalPlayer lp = ActorManager.Instance().LocalPlayer;
            GUIGlobalEvent.Instance().RefreshHeroInfo(GameInfo.Instance().InCreatingJob, string.Empty, MyPlayerInfo.Instance().Level);
            GUIGlobalEvent.Instance().RefreshExp(0, ActorHelper.CalcLevelExp(1));

            if ( null != lp && null != lp.ActorData )
            {
                GUIGlobalEvent.Instance().RefreshBattleHp( lp.ActorData.HP, lp.ActorData.MaxHP );
                GUIGlobalEvent.Instance().RefreshBattleMp( lp.ActorData.MP, lp.ActorData.MaxMP );
            }
        }
        else
        {
            ComponentSingleton<MainBattleUI>.Ins.Hide(false);
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowGuideUI(string strGuide)
    { 
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> setSkillNewBieState(bool open)
    {
        LocalPlayer lp = ActorManager.Instance().LocalPlayer;
        if (null != lp)
        {
            lp.isSkillNewbie = open;
            yield return NodeResult.Success;
        }
        yield return NodeResult.Failure;
    }

    public bool getSkillNewBieState()
    {
        LocalPlayer lp = ActorManager.Instance().LocalPlayer;
        if (null != lp)
        {
            return lp.isSkillNewbie;
        }

        return false;
    }

    public IEnumerator<NodeResult> PlayerPlayAnim( string strAnim )
    {
        ActorManager.Instance().LocalPlayer.ChangeState( EActorState.SimpleAnim, strAnim );      
 
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayerPlayLoopAnim(string strAnim)
    {
        ActorStateSimpleAnim.SimplaAnimParam param = new ActorStateSimpleAnim.SimplaAnimParam();
        param.m_strAnim = strAnim;
        param.m_bLoop = true;

        ActorManager.Instance().LocalPlayer.ChangeState(EActorState.SimpleAnim, param);

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> CreateLinkEffectPlayerToMonster( string strVFX, string strStartBone, int iTargetMark, string strTargetBone, float fElapsed )
    {
        StartCoroutine( ActorManager.Instance().LocalPlayer.SK_CreateLinkVFX(strVFX, strStartBone, iTargetMark, strTargetBone, fElapsed) );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayVFXOnPlayer(string strVFX, float fDuration, bool bAttach )
    {
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        VFX vfx = BattleHelper.PlayVFX(strVFX, fDuration, player.Position, player.Rotation );
        if (bAttach)
        {
            vfx.Transform.parent = player.Transform;
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> SetPlayerPosition( float fX, float fY, float fZ, float fYaw )
    {
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        NavMeshAgent agent = player.GetComponent<NavMeshAgent>();
        agent.enabled = false;
        player.Transform.position = new Vector3( fX, fY, fZ );
        player.Transform.rotation = Quaternion.AngleAxis( fYaw, Vector3.up );
        agent.enabled = true;

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayerMoveToPosition( float fX, float fY, float fZ, int iCustomEventID )
    {
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        if ( null != player )
        {
            player.ActorEvent.RequestMoveToTarget( new Vector3( fX, fY, fZ ), player.ActorData.Speed, iCustomEventID );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayerFacingTo( float fYaw )
    {
        LocalPlayer player = ActorManager.Instance().LocalPlayer;
        if(null != player)
        {
            player.TargetRotation = Quaternion.AngleAxis( fYaw, Vector3.up );            
        }
        
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayerChangeToIdleState()
    {      
        LocalPlayer player = ActorManager.Instance().LocalPlayer;

        if ( null != player )
        {
            player.ChangeState( EActorState.Move, true );
            player.ActorEvent.RequestMove( Vector3.zero, 0.0f);
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> NPCMoveToPosition( int iMark, float fX, float fY, float fZ, int iCustomEventID )
    {
        Npc n = ActorManager.Instance().FindNpcActorByMark( iMark );
        if ( null != n )
        {
            n.ActorEvent.RequestMoveToTarget( new Vector3( fX, fY, fZ ), n.ActorData.Speed, iCustomEventID );
        }
        else
        {
            Logger.LogError( "Failed to find NPC by mark:" + iMark );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> NPCChangeToIdleState( int iMark )
    {
        Npc n = ActorManager.Instance().FindNpcActorByMark( iMark );
        if ( null != n )
        {
            n.ActorEvent.RequestMove( Vector3.zero, 0.0f );
        }
        else
        {
            Logger.LogError( "Failed to find NPC by mark:" + iMark );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> PlayVFXOnNpc( int iNpcMark, string strVFX, float fDuration, bool bAttach )
    {
        Npc player = ActorManager.Instance().FindNpcActorByMark( iNpcMark );
        VFX vfx = BattleHelper.PlayVFX( strVFX, fDuration, player.Position, player.Rotation );
        if ( null != vfx )
        {
            vfx.gameObject.name = "vfx";
            if ( bAttach )
            {
                vfx.Transform.parent = player.Transform;
            }
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RemoveVFXOnNpc( int iNpcMark )
    {
        Npc n = ActorManager.Instance().FindNpcActorByMark( iNpcMark );
        _RemoveVFX(n.Transform);
        yield return NodeResult.Success;
    }

    private void _RemoveVFX( Transform t )
    {
        ActorHelper.RemoveVFXChild( t );
    }

    public IEnumerator<NodeResult> NpcPlayAnim( int iMark, string strAnim )
    {
        Npc n = ActorManager.Instance().FindNpcActorByMark( iMark );
        
        n.ChangeState( EActorState.SimpleAnim, strAnim );
        
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> CameraFocusToNpcWithOffset( int iNpcMark, float fInterpolateTime, float fOffsetX, float fOffsetY, float fOffsetZ )
    {
        Npc n = ActorManager.Instance().FindNpcActorByMark( iNpcMark );
        if ( null == n )
        {
            yield return NodeResult.Failure;
        }
        else
        {
            TargetFollowCamera cam = _GetTargetFollowCamera();
            if ( null != cam )
            {
                Vector3 offset = new Vector3( fOffsetX, fOffsetY, fOffsetZ );
                cam.SetTarget( n.Transform, offset, fInterpolateTime );
                yield return NodeResult.Success;
            }
            else
            {
                yield return NodeResult.Failure;
            }
        }
    }

    public IEnumerator<NodeResult> CameraFocusToGameObject( string strName, float fOffsetX, float fOffsetY, float fOffsetZ, float fTime )
    {
        GameObject go = LevelObjectManager.Find( strName );
        if ( null == go )
        {
            Logger.LogError( "Failed to find game object:" + strName );
        }
        else
        {
            TargetFollowCamera cam = _GetTargetFollowCamera();
            if ( null != cam )
            {
                Vector3 offset = new Vector3( fOffsetX, fOffsetY, fOffsetZ );
                cam.SetTarget(go.transform, offset, fTime);
            }
        }

        yield return NodeResult.Success;
    }
  
    public IEnumerator<NodeResult> AddNewbieEquipToPlayer(string strAnim)
    {
        ushort usStartItemType = 7931;
        uint uiWingID = 901;
        if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.ARCHER)
        {
            usStartItemType = 7831;
            uiWingID = 903;
        }
        else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.MAGICIAN)
        {
            usStartItemType = 7731;
            uiWingID = 902;
        }
        else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.CIKE)
        {
            usStartItemType = 7631;
            uiWingID = 904;
        }

        ItemInMsg_CSharp[] items = new ItemInMsg_CSharp[5];
        for (int i = 0; i < 5; ++i )
        {
            items[i] = new ItemInMsg_CSharp();
            items[i].itemUID = (ulong)(10000 + i);
            items[i].itemLev = 11;
            items[i].itemType = (ushort)(usStartItemType + i);
        }

        for( int i = 0; i < 5; ++i )
        {
            BagManager.Instance().addItemToBag( BagType.EquipBlob, (uint)( i + 1 ), items[i] );
        }

        MyPlayerInfo.Instance().wingData = new WingClientData();        
        MyPlayerInfo.Instance().wingData.cfg = GuardianConfigManager.Instance().GetWingCFG( (int)uiWingID );
        MyPlayerInfo.Instance().wingData.refWingData = new WingData();        
        MyPlayerInfo.Instance().wingData.refWingData.isActivate = true;
        MyPlayerInfo.Instance().wingData.refWingData.isShow = true;        
        MyPlayerInfo.Instance().wingData.refWingData.wingType = (ushort)uiWingID;
        
        MyPlayerInfo.Instance().Energy = 1.0f;
        MyPlayerInfo.Instance().SuperWingID = 0;
        MyPlayerInfo.Instance().RoleArtifactId = 0;
        MyPlayerInfo.Instance().UpdateActorProperty();        
        MyPlayerInfo.Instance().MaxHP = MyPlayerInfo.Instance().CurrHP = (uint)MyPlayerInfo.Instance().Property.getFinalProperty( E_PROPERTY.MAX_HP );
        MyPlayerInfo.Instance().MaxMP = MyPlayerInfo.Instance().CurrMP = (uint)MyPlayerInfo.Instance().Property.getFinalProperty( E_PROPERTY.MAX_MP );

        Vector3 pos = Config.Entry[0];
        Quaternion rot = Quaternion.AngleAxis( Config.EntryYaw[0], Vector3.up );
        if ( null != ActorManager.Instance().LocalPlayer )
        {
            Destroy( ActorManager.Instance().LocalPlayer.gameObject );
        }
        ActorManager.Instance().LocalPlayer = null;
        StartCoroutine( _DelayCreateLocalPlayer( MyPlayerInfo.Instance().ID, pos, rot, "LocalPlayerNewbie", strAnim ) );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> RemoveNewbieEquipFromPlayer( string strAnim )
    {
        for ( int i = 0; i < 5; ++i )
        {
            BagManager.Instance().addItemToBag( BagType.EquipBlob, (uint)( i + 1 ), BagManager.Instance().m_emptyItemInMsg );
        }

        MyPlayerInfo.Instance().wingData = null;

        Vector3 pos = ActorManager.Instance().LocalPlayer.Position;
        Quaternion rot = ActorManager.Instance().LocalPlayer.Rotation;
        Destroy( ActorManager.Instance().LocalPlayer.gameObject );
        ActorManager.Instance().LocalPlayer = null;
        StartCoroutine( _DelayCreateLocalPlayer( MyPlayerInfo.Instance().ID, pos, rot, "LocalPlayerNewbieUnequiped", strAnim ) );

        yield return NodeResult.Success;
    }

    IEnumerator _DelayCreateLocalPlayer( uint uiID, Vector3 pos, Quaternion rot, string strComp, string strAnim )
    {
        yield return new WaitForSeconds(0.1f);
        ActorHelper.CreateLocalPlayer( uiID, pos, rot, strComp, strAnim );
    }

    public IEnumerator<NodeResult> FrozenPlayer( bool bFrozen )
    {
        LocalPlayer lp = ActorManager.Instance().LocalPlayer;
        if ( null != lp )
        {
            lp.SetInputPaused( bFrozen, false );
        }

        foreach ( RemotePlayer p in ActorManager.Instance().RemotePlayers.Values )
        {
            if ( p.PlayerType == EPlayerType.AIRemote )
            {
                p.SetInputPaused( bFrozen, false );
            }
        }

        foreach ( Pet p in ActorManager.Instance().Pets.Values )
        {
            p.SetInputPaused( bFrozen, false );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ReducePlayerHP( int iAttackerMark, int iSkillID, int iHP )
    {
        Monster attacker = ActorManager.Instance().FindMonsterActorByMark( iAttackerMark );
        LocalPlayer lp = ActorManager.Instance().LocalPlayer;
        ReactSkillConfig skill = SkillConfigManager.Instance().GetSkillConfig( (uint)iSkillID );
        lp.BeAttacked( attacker, skill, (uint)iHP, ECriticalType.None, false, false );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> AddPlayerExp( int iExp )
    {
        NetworkProxy.SendReqAddExp( iExp );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> Flickering( float fInterval, float fDuration, int iCount )
    {
        ComponentSingleton<FadingUI>.Ins.Flickering( fInterval, fDuration, iCount );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> NewbieLevelDone()
    {
        GUIGlobalEventHandler.Instance().OnCreateName += HandleOnCreateName;

        if ( null != ActorManager.Instance().LocalPlayer )
        {
            ActorManager.Instance().LocalPlayer.SetInputPaused( true, false );
        }

        MenuPlatform.Ins.CloseAndCacheMenus( true );       
        ComponentSingleton<LevelClearingUI>.Ins.Show();

        Instance().SetReactorPause( true );

		LevelStatistics stat = LevelStatistics.Instance();
		LevelPVEClearingData clearingData = new LevelPVEClearingData();
		clearingData.levelName = m_LevelCfg.Name;
		clearingData.clearedTime = (uint)m_fTimeUsed;
		clearingData.starCount = 3;
		clearingData.maxHit = (int)stat.MaxHit;
		clearingData.maxHurt = (int)stat.MaxDamage;
		clearingData.killmonstCount = (int)stat.KillCount;
		clearingData.coin = 500;
		clearingData.exp = 1200;
		clearingData.type = LevelClearingUI.E_LevelType.PVE;
		
		GUIGlobalEvent.Instance().SetLevelClearingDatas( clearingData );
        BattleHelper.ShowFightEndAnim( true, true );

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> ShowCreateNameUI()
    {
        ComponentSingleton<CreateNameUI>.Ins.Show();
        MComm.CommIns.UseSimServer = false;

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> NewbieGotoCity()
    {
        if(MyPlayerInfo.Instance().RoleID != 0)
        {
            NetworkProxy.SendSelectRole(MyPlayerInfo.Instance().RoleID);
        }
        else
        {
            Logger.LogError("RoleID is 0.");
        }

        if ( null != GamePolicyNewbie.ms_Instance )
        {
            GamePolicyNewbie.ms_Instance.m_bRoleSelected = true;
        }

        yield return NodeResult.Success;
    }

    private void HandleOnCreateName( string name )
    {
        Logger.ForceLog( "#HandleOnCreateName:" + name );

        if ( !ForbidenWordsConfigManager.Instance().Filter( name ) )
        {
            return;
        }

        if ( !ForbidenWordsConfigManager.Instance().SetLimitLength( name ) )
        {
            return;
        }

        NetworkProxy.SendCreateRole( name, GameInfo.Instance().InCreatingJob );
    }

    string _GetJobPrefix()
    {
        if ( GameInfo.Instance().InCreatingJob == E_JOB_TYPE.WARRIOR )
        {
            return "W_";
        }
        else if ( GameInfo.Instance().InCreatingJob == E_JOB_TYPE.MAGICIAN )
        {
            return "M_";
        }
        else if ( GameInfo.Instance().InCreatingJob == E_JOB_TYPE.ARCHER )
        {
            return "A_";
        }
        else if ( GameInfo.Instance().InCreatingJob == E_JOB_TYPE.CIKE )
        {
            return "C_";
        }
        else
        {
            return string.Empty;
        }
    }

    public IEnumerator<NodeResult> FlyIconWithPos( MainBattleUI.E_SkillSlotID eSkillType, float fOffsetX, float fOffsetY, float fStartX, float fStartY, float fEndX, float fEndY, float fDuration )
    { 
        string strIcon = _GetJobPrefix() + eSkillType.ToString();
        if ( eSkillType == MainBattleUI.E_SkillSlotID.HP )
        {
            strIcon = eSkillType.ToString();
        }

        ComponentSingleton<NewbieUI>.Ins.CreateMoving( eSkillType, strIcon, new Vector3( fOffsetX, fOffsetY, 0.0f), new Vector3( fStartX, fStartY, 0.0f ), new Vector3( fEndX, fEndY, 0.0f ), FlyIconEnd, fDuration );
        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> UI_FlyIconWithName( MainBattleUI.E_SkillSlotID eSkillType, float fStartX, float fStartY, string strTarget, float fDuration )
    {
        string strIcon = _GetJobPrefix() + eSkillType.ToString();
        if ( eSkillType == MainBattleUI.E_SkillSlotID.HP || eSkillType == MainBattleUI.E_SkillSlotID.EX )
        {
            strIcon = eSkillType.ToString();
        }

        ComponentSingleton<NewbieUI>.Ins.CreateMoving( eSkillType, strIcon, strTarget,
            new Vector3( fStartX, fStartY, 0.0f ),
            FlyIconEnd, fDuration );
        yield return NodeResult.Success;
    }

    float _GetSkillCD( uint uiSkillID )
    {
        ReactSkillConfig cfg = SkillConfigManager.Instance().GetSkillConfig( uiSkillID );
        if ( null != cfg )
        {
            return cfg.CDTime;
        }

        return 0.0f;
    }   

    void FlyIconEnd( MainBattleUI.E_SkillSlotID eSkillType )
    {
        if ( eSkillType == MainBattleUI.E_SkillSlotID.Skill_1 )
        {
            uint uiSkillID = 47822;
            if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.MAGICIAN)
            {
                uiSkillID = 47828;
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.ARCHER)
            {
                uiSkillID = 47825;
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.CIKE)
            {
                uiSkillID = 47831;
            }
            GUIGlobalEvent.Instance().RegistSkill( MainBattleUI.E_SkillSlotID.Skill_1, (int)uiSkillID, _GetSkillCD( uiSkillID ) );
            
            LocalPlayer lp = ActorManager.Instance().LocalPlayer;
            lp.ActorData.SkillSlots[1] = (uint)uiSkillID;
        }
        else if ( eSkillType == MainBattleUI.E_SkillSlotID.Skill_2 )
        {
            uint uiSkillID = 47823;
            if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.MAGICIAN)
            {
                uiSkillID = 47829;
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.ARCHER)
            {
                uiSkillID = 47826;
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.CIKE)
            {
                uiSkillID = 47832;
            }
            GUIGlobalEvent.Instance().RegistSkill( MainBattleUI.E_SkillSlotID.Skill_2, (int)uiSkillID, _GetSkillCD( uiSkillID ) );

            LocalPlayer lp = ActorManager.Instance().LocalPlayer;
            lp.ActorData.SkillSlots[2] = (uint)uiSkillID;
        }
        else if ( eSkillType == MainBattleUI.E_SkillSlotID.Skill_3 )
        {
            uint uiSkillID = 47824;
            if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.MAGICIAN)
            {
                uiSkillID = 47830;
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.ARCHER)
            {
                uiSkillID = 47827;
            }
            else if (GameInfo.Instance().InCreatingJob == E_JOB_TYPE.CIKE)
            {
                uiSkillID = 47833;
            }
            GUIGlobalEvent.Instance().RegistSkill( MainBattleUI.E_SkillSlotID.Skill_3, (int)uiSkillID, _GetSkillCD( uiSkillID ) );

            LocalPlayer lp = ActorManager.Instance().LocalPlayer;
            lp.ActorData.SkillSlots[3] = (uint)uiSkillID;
        }
        else if ( eSkillType == MainBattleUI.E_SkillSlotID.EX )
        {
            int iSkillID = 30000;                // 直接填写大招ID
            GUIGlobalEvent.Instance().RegistSkill( MainBattleUI.E_SkillSlotID.EX, iSkillID, 0.0f );

            LocalPlayer lp = ActorManager.Instance().LocalPlayer;
            lp.ActorData.Rage = 100;
            GUIGlobalEvent.Instance().RefreshEXFillAmount( 100, 100 );
        }
        else if ( eSkillType == MainBattleUI.E_SkillSlotID.HP )
        {
            GUIGlobalEvent.Instance().RegistSkill( MainBattleUI.E_SkillSlotID.HP, 0, 0 );
        }
    }

    public IEnumerator<NodeResult> SpawnNPC( int iMark )
    {
        List<NpcSpawner> spawners = new List<NpcSpawner>();
        foreach ( NpcSpawner s in TManager<NpcSpawner,Npc>.Instance().Dict.Keys )
        {
            if ( !s.IsSpawned && s.m_Mark == iMark )
            {
                spawners.Add( s );
            }
        }

        for ( int i = 0; i < spawners.Count; i++ )
        {
            spawners[i].Spawn();
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> UI_CreateArrowBox( string strTarget, NewbieUI.E_ClickType eClickType,
         NewbieUI.E_OperationMode eMode, NewbieUI.E_ArrowDir eDir, string strMsg, float fWidth, float fHeight )
    {
        NewbieParms parms = new NewbieParms();
        parms.targetName = strTarget;
        parms.clickType = eClickType;
        parms.operaionMode = eMode;
        parms.dir = eDir;
        parms.msg = strMsg;
        parms.size = new Vector2( fWidth, fHeight );
        parms._offset = Vector2.zero;
        parms.frameOffset = Vector2.zero;
        parms.callback = _ArrowCallBack;

        if ( !ComponentSingleton<NewbieUI>.Ins.CreateArrowBox( parms ) )
        {
            StartCoroutine( _ContinueCreateArrowBox( parms ) );
        }

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> UI_CreateArrowBoxWithID( string strTarget, NewbieUI.E_ClickType eClickType,
        NewbieUI.E_OperationMode eMode, NewbieUI.E_ArrowDir eDir, int iMsgID, float fWidth, float fHeight,float lifeTime = 0)
    {
        string strMsg = StringTable.GetString( EStrCategory.LevelHint, iMsgID );
        if ( string.IsNullOrEmpty( strMsg ) )
        {
            strMsg = "Not fount in LevelHint";
        }

        NewbieParms parms = new NewbieParms();
        parms.targetName = strTarget;
        parms.clickType = eClickType;
        parms.operaionMode = eMode;
        parms.dir = eDir;
        parms.msg = strMsg;
        parms.size = new Vector2( fWidth, fHeight );
        parms._offset = Vector2.zero;
        parms.frameOffset = Vector2.zero;
        parms.callback = _ArrowCallBack;

        if (lifeTime > 0)
        {
            Invoke("_ArrowCallBack", lifeTime);
        }

        if ( !ComponentSingleton<NewbieUI>.Ins.CreateArrowBox( parms ) )
        {
            StartCoroutine( _ContinueCreateArrowBox( parms ) );
        }
        
        yield return NodeResult.Success;
    }

    IEnumerator _ContinueCreateArrowBox(NewbieParms param)
    {
        yield return null;

        while ( !ComponentSingleton<NewbieUI>.Ins.CreateArrowBox( param ) )
        {
            if ( Logger.ms_bEnabled )
            {
                Logger.Log( "Failed to NewbieUI.Ins.CreateArrowBox(parms). continue try." );
            }
            yield return new WaitForSeconds( 0.05f );
        }
    }

    void _ArrowCallBack()
    {
        ComponentSingleton<NewbieUI>.Ins.Hide( true );
    }

    public IEnumerator<NodeResult> HideNewbieUI()
    {
        _ArrowCallBack();

        yield return NodeResult.Success;
    }

    public IEnumerator<NodeResult> UI_ShowSkipNewbieButton( bool bShow )
    {
        GUIGlobalEvent.Instance().ShowSkipNewbieButton( bShow );
        yield return NodeResult.Success;
    }

    void _Level_OnClickSkipNewbie()
    {
        string strText = StringTable.GetString( EStrCategory.OperationFeedback, 1007021 );
        if ( null == strText )
        {
            strText = "Skip Newbie guide?";
        }

        ComponentSingleton<MSGBoxUI>.Ins.CreateMsgBox( MSGBoxUI.MSGTYPE.OK_AND_CANCEL, strText );
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnOK = _OnSkipNewbieOk;
        ComponentSingleton<MSGBoxUI>.Ins.delegateOnCancel = _OnSkipNewbieCancel;

        m_Reactor.logicPause = true;
    }

    void _OnSkipNewbieOk()
    {
        ComponentSingleton<MSGBoxUI>.Ins.Hide( true );

        foreach ( Monster m in ActorManager.Instance().Monsters.Values )
        {
            m.gameObject.SetActive( false );
        }

        ComponentSingleton<CreateNameUI>.Ins.Show();
        GUIGlobalEventHandler.Instance().OnCreateName += HandleOnCreateName;

        MComm.CommIns.UseSimServer = false;
    }

    void _OnSkipNewbieCancel()
    {
        ComponentSingleton<MSGBoxUI>.Ins.Hide( true );

        GUIGlobalEventHandler.Instance().OnCreateName -= HandleOnCreateName;

        m_Reactor.logicPause = false;
    }

    public IEnumerator<NodeResult> ActiveUICamera()
    {
        MenuPlatform.Ins.ActiveUICamera();

        yield return NodeResult.Success;
    }
	
	public IEnumerator<NodeResult> PlayVoice( string strVoice )
	{
		BattleHelper.PlayVoice(strVoice);
		
		yield return NodeResult.Success;
	}

    public EWorldBossEvent WorldBossEvent { get { return m_WorldBossEvent; } set { m_WorldBossEvent = value; } }

    public bool HaveWorldBossEvent()
    {
        return m_WorldBossEvent != EWorldBossEvent.Unknow;
    }

    public int GetWorldBossEvent()
    {
        return (int)m_WorldBossEvent;
    }

    public IEnumerator<NodeResult> PopWorldBossEvent()
    {
        m_WorldBossEvent = EWorldBossEvent.Unknow;

        yield return NodeResult.Success;
    }

    public bool IsWorldBossFirstTimeSpawn()
    {
        return GameInfo.Instance().IsWorldBossFirstSpawn;
    }

    public bool CanSpawnWorldBoss()
    {
        WorldBossConfig wbc = TSingleton<WorldBossConfigManager>.Instance().GetWorldBossConfig( GameInfo.Instance().WorldBossID );
        if ( null == wbc )
        {
            return false;
        }

        foreach ( BasicMonsterInfo bmi in MonsterSpawner.ms_dictBasicMonsterInfo.Values )
        {
            int iMonsterID = (int)bmi.monsterTypeID;
            if ( iMonsterID != wbc.BossMonsterID )
            {
                continue;
            }

            MonsterConfig monsterCfg = MonsterConfigManager.Instance().GetMonsterConfigFromCSV( iMonsterID );
            if ( null != monsterCfg && monsterCfg.MonsterType == EMonsterType.WorldBoss )
            {
                return true;
            }
        }

        return false;
    }

    public IEnumerator<NodeResult> SpawnWorldBoss( int iMark, int iTeam, float fX, float fY, float fZ, float fYaw, bool bAdaptByPower, bool bSpawnAnim )
    {
        WorldBossConfig worldBossCfg = TSingleton<WorldBossConfigManager>.Instance().GetWorldBossConfig( GameInfo.Instance().WorldBossID );
        if ( null == worldBossCfg )
        {
            Logger.LogError( "Failed to spawn world boss." );
            yield return NodeResult.Failure;
        }
        else
        {
            if ( GameInfo.Instance().AIController &&
                !m_bLevelDone )
            {
                int iMonsterCfgID = worldBossCfg.BossMonsterID;
                Vector3 pos = new Vector3( fX, fY, fZ );
                Quaternion rot = Quaternion.AngleAxis( fYaw, Vector3.up );
                Monster m = MonsterSpawner.SpawnMonster( iMonsterCfgID, MonsterSpawner.GenMonsterID(), pos, rot, iTeam, m_iCurrentRegion, iMark, bSpawnAnim );
                if ( null == m )
                {
                    yield return NodeResult.Failure;
                }
                else
                {
                    m.AdaptByPower = bAdaptByPower;
                    m.FirstVisibled();

                    yield return NodeResult.Success;
                }
            }
        }
    }

    private class MonsterDead
    {
        public uint m_ID;
        public int m_Mark;
        public Vector3 m_Position;
        public Quaternion m_Rotation;
        public int m_SkillIdx;

        public MonsterDead( Monster m )
        {
            m_ID = m.ID;
            m_Mark = m.Mark;
            m_Position = m.Position;
            m_Rotation = m.Rotation;
        }
    }

    private class PlayerTriggerEvent
    {
        public uint m_uiID;
        public int m_iTeam;
        public int m_iTriggerID;
        public ETriggerEventType m_eEventType;

        public PlayerTriggerEvent( uint uiID, int iTeam, int iTriggerID, ETriggerEventType eEventType )
        {
            m_uiID = uiID;
            m_iTeam = iTeam;
            m_iTriggerID = iTriggerID;
            m_eEventType = eEventType;
        }
    }

    private class MonsterTriggerEvent
    {
        public uint m_uiID;
        public int m_iMark;
        public int m_iTriggerID;
        public ETriggerEventType m_eEventType;

        public MonsterTriggerEvent( uint uiID, int iMark, int iTriggerID, ETriggerEventType eEventType )
        {
            m_uiID = uiID;
            m_iMark = iMark;
            m_iTriggerID = iTriggerID;
            m_eEventType = eEventType;
        }
    }

    private class CustomEvent
    {
        public uint m_uiActorID;
        public int m_iEventID;

        public CustomEvent( uint uiActorID, int iEventID )
        {
            m_uiActorID = uiActorID;
            m_iEventID = iEventID;
        }
    }

    private class CamAnimEvent
    {
        public int m_iCamEvent;

        public CamAnimEvent( int iCamEvent )
        {
            m_iCamEvent = iCamEvent;
        }
    }
}
