/*
 * Runs an actor's AI by attaching a Reactor component to the owner's GameObject and giving it a
 * Reactable loaded from the prefab cache. The constructor caches the owner's data and calls
 * InitReactable, which creates the Reactor and assigns a Reactable only when none is set yet.
 * ChangeReactable swaps the behaviour at runtime. Pausing lives entirely in the Reactor's
 * logicPause flag, which Update also sets once the owner dies.
 */
using UnityEngine;

/// <summary>
/// AI输入处理器，通过Reactor运行Actor的Reactable。
/// </summary>
public class AIInputHandler : InputHandler
{
    public AIInputHandler(Actor owner, ActorEvent actorEvent, float fTickDuration = 0.1f, int iStpesInFrame = 1)
        : base(actorEvent)
    {
        m_OwnerActor = owner;
        m_ActorData = owner.ActorData;
        m_ActorConfig = owner.ActorCfg;
        InitReactable(fTickDuration, iStpesInFrame);
    }

    /// <summary>
    /// A repeat call reuses the existing Reactor and leaves an assigned Reactable alone, so tick
    /// duration and steps per frame are applied only when a Reactable is first attached. If loading
    /// fails, the Reactor stays without a Reactable.
    /// </summary>
    public void InitReactable(float fTickDuration, int iStpesInFrame)
    {
        if (m_Reactor == null)
        {
            m_Reactor = m_OwnerActor.gameObject.AddComponent<Reactor>();
            m_Reactor.OwnerActor = m_OwnerActor;
            m_Reactor.enabled = true;
        }

        if (m_Reactor.reactable == null)
        {
            string pythonPath = m_OwnerActor.ReactableAI;
            if (m_OwnerActor.ActorType == EActorType.Pet &&
                GameInfo.Instance().LevelType == ELevelType.PetSoul)
            {
                // Pets in PetSoul levels get a "_jjc" suffix.
                pythonPath += @"_jjc";
            }

            m_Reactable = PrefabCache.Instance().LoadPrefab(pythonPath, E_LOADASSET_TYPE.REACTABLES) as Reactable;
            if (m_Reactable == null)
            {
                Logger.LogError("Failed to find Reactable:" + pythonPath);
                return;
            }

            m_Reactor.tickDuration = fTickDuration;
            m_Reactor.maxStepsInFrame = iStpesInFrame;
            m_Reactor.reactable = m_Reactable;
        }
    }

    public void ChangeReactable(string strPath, int iStepsInFrame)
    {
        // The Reactor is stopped before loading. If the load fails, the early return skips Run, so
        // it stays stopped and keeps its previous Reactable.
        m_Reactor.Stop();

        m_Reactable = PrefabCache.Instance().LoadPrefab(strPath, E_LOADASSET_TYPE.REACTABLES) as Reactable;
        if (m_Reactable == null)
        {
            Logger.LogError("Failed to find Reactable:" + strPath);
            return;
        }

        m_Reactor.maxStepsInFrame = iStepsInFrame;
        m_Reactor.reactable = m_Reactable;
        m_Reactor.Run();
    }

    public override void SetPause(bool bPause)
    {
        m_Reactor.logicPause = bPause;
    }

    public override bool IsPaused()
    {
        return m_Reactor.logicPause;
    }

    public override void Reset()
    {
        // Retries the load when an earlier initialisation found no Reactable, reusing the
        // Reactor's current tick settings.
        if (m_Reactor.reactable == null)
            InitReactable(m_Reactor.tickDuration, m_Reactor.maxStepsInFrame);

        m_Reactor.ResetTask();
    }

    /// <summary>
    /// 转移到Actor的Update区。
    /// </summary>
    public override void Update()
    {
        // This only sets the pause. This method never clears it, even if the owner becomes alive
        // again.
        if(!m_OwnerActor.IsAlive && !m_Reactor.logicPause)
            m_Reactor.logicPause = true;
    }


    private Actor m_OwnerActor;

    // 缓存
    private ActorConfig m_ActorConfig;
    private ActorData m_ActorData;

    private Reactor m_Reactor;
    private Reactable m_Reactable;

    private int m_iSkillSlot = -1;
}
