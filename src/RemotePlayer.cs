/*
 * Represents another player's actor on this client. It is built from the PlayerInfo found by ID
 * and driven by a SynchronizerReceiver input handler instead of local input. Start marks it
 * non-local and initialises it, picks Born or Move as the first state from the level type,
 * announces it through GamePlayEvent, and unregisters it if actor data could not be set up. The HP
 * and MP overrides forward every change to the team panel when IsTeammate is set. Teleports also
 * carry along its living pet and, for the AI controller, the AIRemote companions.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UnityEngine.NavMeshAgent))]
public class RemotePlayer : Actor
{
    /// <summary>
    /// Set by _InitActorData when PlayerInfo is missing. Start checks it only after PlayerInited
    /// has fired, and then removes the player from ActorManager.
    /// </summary>
    private bool m_bInitFailed;

    void Start()
    {
        m_bIsLocalControl		 = false;
        m_bIsLocalControlDead	 = false;

        _Init();

        if(GameStatePlay.Instance() != null) {
            // PVE, PVP and LocalPvp levels start in Born. Every other level type, or a missing
            // GameStatePlay instance, starts directly in Move.
            if(GameStatePlay.Instance().GetLevelType() == ELevelType.PVE || GameStatePlay.Instance().GetLevelType() == ELevelType.PVP||GameStatePlay.Instance().GetLevelType()==ELevelType.LocalPvp)
                ChangeState(EActorState.Born, true);
            else ChangeState(EActorState.Move, true);
        }else ChangeState(EActorState.Move, true);

        GamePlayEvent.Instance().PlayerInited(this);

        if (m_bInitFailed)
            ActorManager.Instance().RemoveRemotePlayer(ID);

        // A player arriving with exactly zero HP goes to Die right after its first state is set.
        if(m_ActorData.HP==0)
            ChangeState(EActorState.Die);
    }

    protected override void _Init()
    {
        m_eActorType=EActorType.Player;
        m_ePlayerType=EPlayerType.Remote;

        // The type fields are assigned before base._Init runs, so any read of them during base
        // initialisation sees Player and Remote.
        base._Init();

        UnityEngine.NavMeshAgent _NavMeshAgent=GetComponent(typeof(UnityEngine.NavMeshAgent)) as  UnityEngine.NavMeshAgent;
        if(_NavMeshAgent!=null) {
            // The agent radius is 30% of the configured actor radius; for example, a radius of 2
            // gives 0.6.
            _NavMeshAgent.radius=m_ActorConfig.Radius*0.3f;
        }
    }

    protected override InputHandler _CreateInputHandler()
    {
        return new SynchronizerReceiver(this,this.transform);
    }

    protected override void _InitStates()
    {
        AddState(EActorState.Move, new PlayerStateMove(this));

        m_ReactSkillState=new ActorStateReactSkill(this);
        AddState(EActorState.Skill, m_ReactSkillState);

        AddState(EActorState.Hit, new ActorStateHit(this));
        AddState(EActorState.HitFly, new ActorStateHitFly(this));
        AddState(EActorState.Die, new ActorStateDie( this));

        AddState(EActorState.Born, new ActorStateBorn(this));
        AddState(EActorState.Relife, new ActorStateRelife(this));

        AddState(EActorState.Patrol, new ActorStatePatrol(this));

        AddState(EActorState.Gather,new ActorStateGather(this));
    }

    protected override  void _InitProperty()
    {
        PlayerInfo _PlayerInfo=PlayerInfoManager.Instance().GetPlayerInfo(ID);
        if(_PlayerInfo == null) {
            // With no PlayerInfo, removal and destruction are put off to the end of the frame by a
            // coroutine instead of happening during initialisation.
            StartCoroutine(_RemoveMe());
            return;
        }

        m_Property=_PlayerInfo.Property;
        // Fills the final HP and MP to their maximum values.
        m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL,E_PROPERTY.HP, m_Property.getFinalProperty(E_PROPERTY.MAX_HP));
        m_Property.setProperty(E_PROPERTY_ITEM_TYPE.FINAL,E_PROPERTY.MP, m_Property.getFinalProperty(E_PROPERTY.MAX_MP));

    }

    IEnumerator _RemoveMe()
    {
        yield return new WaitForEndOfFrame();
        ActorManager.Instance().RemoveRemotePlayer(ID);
        if(gameObject) {
            DestroyImmediate(gameObject);
        }
    }

    protected override void _InitActorData()
    {
        PlayerInfo _PlayerInfo=PlayerInfoManager.Instance().GetPlayerInfo(ID);
        if(_PlayerInfo==null) {
            Logger.LogError("RemotePlayer init failed. Failed to find PlayerInfo:"+ID);
            m_bInitFailed=true;
            return;
        }

        name=_PlayerInfo.Name;
        m_ActorData.Level=_PlayerInfo.Level;

        if(ActorCfg!=null)
        {
            m_Property.setProperty(E_PROPERTY_ITEM_TYPE.BASE,E_PROPERTY.SPEED, ActorCfg.Speed);
        }

        // Slot 0 always holds the job's normal attack. PlayerInfo skill i goes into slot i+1, so
        // SkillSlots needs at least Skills.Length + 1 entries.
        m_ActorData.SkillSlots[0]=GamePlayConfig.GetNormalAktSkill(m_JobCfg.JobType);

        for(int i=0;i<_PlayerInfo.Skills.Length;i++)
            m_ActorData.SkillSlots[i+1]=_PlayerInfo.Skills[i];

        m_Property.setProperty(E_PROPERTY_ITEM_TYPE.STATIC,E_PROPERTY.MAX_HP, (float)_PlayerInfo.MaxHP);
        base._InitActorData();

        // These synced current and max values are written after base._InitActorData, so they
        // replace anything the base wrote to the same fields.
        m_ActorData.HP=(int)_PlayerInfo.CurrHP;
        m_ActorData.MaxHP=(int)_PlayerInfo.MaxHP;

        m_ActorData.MP=(int)_PlayerInfo.CurrMP;
        m_ActorData.MaxMP=(int)_PlayerInfo.MaxMP;
    }

    void Update()
    {
        _Update();
    }

    void FixedUpdate()
    {
        _FixedUpdate();
    }

    public override void ResetMoveState()
    {
        ActorStateBase actorState=null;
        // Resets only when a Move state is registered and it is a PlayerStateMove; otherwise this
        // does nothing.
        if(m_dictStates.TryGetValue(EActorState.Move, out actorState)) {
            PlayerStateMove playerMoveState=actorState as PlayerStateMove;
            if(playerMoveState!=null) {
                playerMoveState.Reset();
            }
        }
    }

    public override void SubtractHP(Actor attacker,int iDamage, int iHP = -1, ECriticalType eCrit = ECriticalType.None)
    {
        base.SubtractHP(attacker,iDamage, iHP, eCrit);
        // Teammates mirror their HP on the team panel. The first argument is true for HP updates
        // and false for the MP updates below.
        if (IsTeammate)
        {
            GUIGlobalEvent.Instance().RefreshTeamPlayerHPOrMP(true, (int)ID, ActorData.HP, ActorData.MaxHP);
        }
    }

    public override void SubtractHPSync(Actor attacker,int iDamage, int iHP=-1, ECriticalType eCrit=ECriticalType.None)
    {
        base.SubtractHPSync(attacker,iDamage, iHP, eCrit);
        if (IsTeammate)
        {
            GUIGlobalEvent.Instance().RefreshTeamPlayerHPOrMP(true, (int)ID, ActorData.HP, ActorData.MaxHP);
        }
    }

    public override void AddHP(int iHP)
    {
        base.AddHP(iHP);
        if (IsTeammate)
        {
            GUIGlobalEvent.Instance().RefreshTeamPlayerHPOrMP(true, (int)ID, ActorData.HP, ActorData.MaxHP);
        }
    }

    public override void AddMP(int iMP)
    {
        base.AddMP(iMP);
        if (IsTeammate)
        {
            GUIGlobalEvent.Instance().RefreshTeamPlayerHPOrMP(false, (int)ID, ActorData.MP, ActorData.MaxMP);
        }
    }

    public override void SubtractMP(int iMP, int iCurrMP=-1)
    {
        base.SubtractMP(iMP, iCurrMP);
        if (IsTeammate)
        {
            GUIGlobalEvent.Instance().RefreshTeamPlayerHPOrMP(false, (int)ID, ActorData.MP, ActorData.MaxMP);
        }
    }


    public override void OnTeleport(Vector3 position)
    {
        base.OnTeleport(position);

        // Only the first living pet whose master is this player is teleported; the loop then
        // stops.
        foreach (Pet pet in ActorManager.Instance().Pets.Values)
        {
            if (pet.IsAlive && pet.Master==this)
            {
                pet.OnTeleport(position);
                break;
            }
        }


        // 【伙伴】
        if (ID == GameInfo.Instance().AIControllerID)
        {
            // When this player's ID is the AI controller ID, every living AIRemote player is
            // teleported to the same position.
            foreach (RemotePlayer remotePlayer in ActorManager.Instance().RemotePlayers.Values)
            {
                if (remotePlayer.PlayerType == EPlayerType.AIRemote && remotePlayer.IsAlive)
                {
                    remotePlayer.OnTeleport(position);
                }
            }
        }

        // Every teleport ends by switching this player into Born.
        ChangeState(EActorState.Born);
    }

    public bool IsTeammate { get; set; }
}
