/*
 * Runs an actor's spawn. On entry it picks a spawn or idle animation, attaches a login effect,
 * plays a spawn sound, makes the actor unbeatable for the born time and enables its NavMeshAgent.
 * Update counts the state time and switches to Move once the born time has passed, and
 * CanChangeToState refuses other changes until then. For a local player outside PVP, LocalPvp and
 * TowerPVE levels, a coroutine zooms the camera in and back out.
 */
using UnityEngine;
using System.Collections;

public class PlayerStateBorn : ActorStateBase
{
    private float m_fStateElapsed = 0f;
    /// <summary>
    /// This is only 0.1 until OnEnter replaces it with the played animation's length or 1.0.
    /// </summary>
    private float m_fSpawnAnimLen = 0.1f;

    public PlayerStateBorn(Actor owner) : base(owner)
    {

    }

    public override EActorState GetActorState()
    {
        return EActorState.Born;
    }

    public override bool CanChangeToState(EActorState eState, object param)
    {
		// Records the requested state in m_eFromState before answering.
		m_eFromState = eState;
        return m_fStateElapsed >= m_fSpawnAnimLen;
    }

    public override void OnEnter(object param)
    {
        bool bForce = false;
        if (param != null)
        {
            // When param is given, it must be a boxed bool; true allows the configured spawn
            // animation when the actor has none of its own.
            bForce = (bool)param;
        }

        if (!string.IsNullOrEmpty(m_OwnerActor.SpawnAnim))
        {
            m_AnimProxy.PlayAnimation(m_OwnerActor.SpawnAnim, true, 0.0f);
            m_fSpawnAnimLen = m_AnimProxy.GetAnimLength();
        }
        else if (bForce && !string.IsNullOrEmpty(m_ActorCfg.SpawnAnim))
        {
            m_AnimProxy.PlayAnimation(m_ActorCfg.SpawnAnim, true, 0.0f);
            m_fSpawnAnimLen = m_AnimProxy.GetAnimLength();
        }
        else
        {
            m_AnimProxy.PlayAnimation(m_ActorCfg.IdleAnims[0], false, 0.3f);
            // The idle fallback gets a fixed born time of 1.0 second instead of the animation's
            // length.
            m_fSpawnAnimLen = 1.0f;
        }

        VFX vfx = BattleHelper.PlayVFX("Prefabs/VFX/common/login", 3.0f, m_OwnerActor.Position, m_OwnerActor.Rotation, true);
        if (vfx != null)
        {
            vfx.Transform.parent = m_OwnerActor.Transform;
            vfx.gameObject.name = "vfx";
        }

        if (!string.IsNullOrEmpty(m_OwnerActor.ActorCfg.SpawnSFX))
        {
            BattleHelper.PlaySFX(m_OwnerActor.ActorCfg.SpawnSFX, m_OwnerActor.Position, null, m_OwnerActor.PlayerType);
        }

        m_fStateElapsed = 0.0f;
        m_OwnerActor.Unbeatable = true;
        m_OwnerActor.UnbeatableElapsed = m_fSpawnAnimLen;

        NavMeshAgent agent = m_OwnerActor.GetComponent("NavMeshAgent") as NavMeshAgent;
        if (agent)
        {
            agent.enabled = true;
        }

		ActorHelper.OpenShadow(m_OwnerActor.Transform);
        if (m_OwnerActor.PlayerType == EPlayerType.Local
            && GameInfo.Instance().LevelType != ELevelType.PVP
			&& GameInfo.Instance().LevelType != ELevelType.LocalPvp
			&& GameInfo.Instance().LevelType != ELevelType.TowerPVE
            && _Level.Instance() != null)
		{
            if (CheckAnimatorEnabledWhenTransform())
                return;

            m_OwnerActor.StartCoroutine(_CameraFocusAnim());
        }
    }

    private IEnumerator _CameraFocusAnim()
    {
        // Snaps to the normal offset with zero time, zooms in by BORN_ZOOM_IN_DIST, waits, then
        // zooms back out. The transfer check after each wait stops the sequence and leaves the
        // camera where it is.
        _Level.Instance().SetCameraTarget(m_OwnerActor.Transform, GamePlayConfig.PlayerCameraOffset, 0f);		
		yield return new WaitForSeconds(GamePlayConfig.BORN_ZOOM_DELAY);
		
		if (CheckAnimatorEnabledWhenTransform())
            yield break;
        
        _Level.Instance().SetCameraTarget(m_OwnerActor.Transform, GamePlayConfig.PlayerCameraOffset * GamePlayConfig.BORN_ZOOM_IN_DIST, GamePlayConfig.BORN_ZOOM_IN_TIME);
		yield return new WaitForSeconds(GamePlayConfig.BORN_ZOOM_IN_STAY_TIME);
		
		if (CheckAnimatorEnabledWhenTransform())
            yield break;
        
        _Level.Instance().SetCameraTarget(m_OwnerActor.Transform, GamePlayConfig.PlayerCameraOffset, GamePlayConfig.BORN_ZOOM_OUT_TIME);
	
	}
    
    /// <summary> 
    /// 因特殊传送导致动画状态生效  且无法走出生效果  当不符合出生条件时返回true; 
    /// </summary>
    /// <returns></returns>
    public bool CheckAnimatorEnabledWhenTransform()
    {
        Animator animator = (Animator)(Camera.main.GetComponent("Animator"));
        // A missing or disabled camera Animator, or an actor not flagged isBeFromTrans, returns
        // false and lets the camera intro run.
        if (animator != null && animator.enabled && m_OwnerActor.isBeFromTrans)
        {
            return true;
        }
        return false;
    }

    public override void OnExit()
    {

    }

    public override void Update()
    {
        m_fStateElapsed += m_OwnerActor.DeltaTime;

        if (m_fStateElapsed >= m_fSpawnAnimLen)
        {
            ChangeState(EActorState.Move);
        }
    }
}
