using UnityEngine;

/// <summary>A non-player character of a level or the city: it stands (or walks where a script
/// sends it), is never fought, and is found by its config id or level mark.</summary>
[RequireComponent(typeof(NavMeshAgent))]
public class Npc : Actor
{
    public NpcConfig NpcCfg { get; set; }
    public int Mark { get; set; }

    // The actor this NPC keeps turned to (the player in a dialogue), or null.
    public Actor FacingTarget { get; set; }

    void Start()
    {
        m_bIsLocalControl = true;
        _Init();
        ChangeState(EActorState.Move, true);
        GlobalEvent.Instance().NpcInited(this);
    }

    protected override void _Init()
    {
        m_eActorType = EActorType.Npc;
        m_ePlayerType = EPlayerType.Unknow;
        base._Init();
        if (m_ActorConfig != null)
            m_ActorData.Speed = m_ActorConfig.Speed;
        m_bIsAlive = true;
    }

    protected override void _InitStates()
    {
        AddState(EActorState.Move, new ActorStateMove(this));
        AddState(EActorState.SimpleAnim, new ActorStateSimpleAnim(this));
    }

    void Update()
    {
        if (FacingTarget != null && State == EActorState.Move)
        {
            Vector3 dir = FacingTarget.Position - Position;
            dir.y = 0f;
            if (dir.sqrMagnitude > 0.0001f)
                TargetRotation = Quaternion.LookRotation(dir.normalized);
        }
        _Update();
    }
}
