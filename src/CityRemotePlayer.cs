/*
 * Drives another player's avatar in the city. It is never locally controlled, reads its name,
 * union, VIP level, title, level, properties and skills from CityRemotePlayerInfoManager by ID,
 * and gets its movement from a SynchronizerReceiver input handler. Start runs _Init and then
 * enters the Move state, which is flagged as a city move so that city animations are used. Update
 * and FixedUpdate forward to the Actor's _Update and _FixedUpdate.
 */
using UnityEngine;

[RequireComponent(typeof(NavMeshAgent))]
public class CityRemotePlayer : Actor
{
    public bool IsTeammate
    {
        get;
        set;
    }

    void Start()
    {
        m_bIsLocalControl = false;
        m_bIsLocalControlDead = false;
        _Init();
        ChangeState(EActorState.Move);

       
    } 

	protected override void _Init()
    {
        base._Init();
        m_eActorType = EActorType.Player;
        m_ePlayerType = EPlayerType.Remote;
        // The billboard is added only when info for this ID exists, and updatePlayerBillboard
        // repeats the same call later to refresh it.
        CityRemotePlayerInfo info = CityRemotePlayerInfoManager.Instance().GetPlayerInfo(ID);

        if (info != null)
        {
            GUIGlobalEvent.Instance().AddPlayerBillboard(Camera.main,
                                                          HeadTransform,
                                                          info.unionName,
                                                          info.Name,
                                                          GUIHelper.ConvertVipSpriteNames(info.vipLv),
                                                          info.TitleId);
        }

        NavMeshAgent agent = GetComponent("NavMeshAgent") as NavMeshAgent;
        if (agent != null)
        {
            // In Unity, 99 is the lowest avoidance priority, and with avoidance off the agent does
            // not steer around other agents.
            agent.avoidancePriority = 99;
            agent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;
        }
    }

    public void updatePlayerBillboard()
    {
        CityRemotePlayerInfo info = CityRemotePlayerInfoManager.Instance().GetPlayerInfo(ID);
        if (info != null)
        {
            GUIGlobalEvent.Instance().AddPlayerBillboard(Camera.main,
                                                          HeadTransform,
                                                          info.unionName,
                                                          info.Name,
                                                          GUIHelper.ConvertVipSpriteNames(info.vipLv),
                                                          info.TitleId);
        }
    }
    
    protected override InputHandler _CreateInputHandler()
    {
        return new SynchronizerReceiver(this,transform);
    }

    protected override void _InitStates()
    {
        AddState(EActorState.Move, new PlayerStateMove(this));

        m_ReactSkillState = new ActorStateReactSkill(this);
        AddState(EActorState.Skill, m_ReactSkillState);

        AddState(EActorState.Hit, new ActorStateHit(this));
        AddState(EActorState.HitFly, new ActorStateHitFly(this));
        AddState(EActorState.Die, new ActorStateDie(this));

        AddState(EActorState.Born, new ActorStateBorn(this));

        // IsInCity makes the move state choose CityIdleAnims and CityMoveAnim and skip move-end
        // animations.
        PlayerStateMove moveState = m_dictStates[EActorState.Move] as PlayerStateMove;
        moveState.IsInCity = true;
    }
    
	protected override void _InitProperty()
    {
        CityRemotePlayerInfo info = CityRemotePlayerInfoManager.Instance().GetPlayerInfo(ID);
		m_Property = info.Property;
    }

    protected override void _InitActorData()
    {
        CityRemotePlayerInfo info = CityRemotePlayerInfoManager.Instance().GetPlayerInfo(ID);
        m_ActorData.Level = info.Level;
		
		if(ActorCfg != null)
		{
			m_Property.setProperty(
				E_PROPERTY_ITEM_TYPE.BASE,
				E_PROPERTY.SPEED,
				ActorCfg.Speed,
				true);
		}
		
		// Slot 0 always holds the job's normal attack, and the info's skills fill the slots from 1
		// on, so three skills land in slots 1 to 3.
		m_ActorData.SkillSlots[0] = GamePlayConfig.GetNormalAktSkill(m_JobCfg.JobType);
		
		for (int i = 0; i < info.Skills.Length; i++)
		{
			m_ActorData.SkillSlots[i + 1] = info.Skills[i];
		}

        // Base initialisation runs only after the level, speed and skill slots are set.
        base._InitActorData();
    }

    void Update()
    {
        _Update();
    }

    void FixedUpdate()
    {
        _FixedUpdate();
    }
}
