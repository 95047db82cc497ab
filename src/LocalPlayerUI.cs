using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// A player model shown in a menu (role select, temple, ranks, daily tasks): an actor of its own
/// that no input drives. Whoever shows it is told through onInitEnd once the model has started.
/// </summary>
public class LocalPlayerUI : Actor
{
    /// <summary>
    /// The screen the model is shown for.
    /// </summary>
    public RoleUI.DisplayType m_DisplayType;

    private Action<Actor> m_onInitEnd;

    /// <summary>
    /// Runs once, on the frame after it is set (the actor's own start has run by then); setting
    /// null cancels it.
    /// </summary>
    public Action<Actor> onInitEnd
    {
        get { return m_onInitEnd; }
        set
        {
            m_onInitEnd = value;
            if (value != null && gameObject.activeInHierarchy)
            {
                StartCoroutine(NotifyInitEnd());
            }
        }
    }

    /// <summary>
    /// A menu's model from the moment it is made (who shows it claims it when it is created).
    /// </summary>
    void Awake()
    {
        m_ePlayerType = EPlayerType.LocalUI;
    }

    /// <summary>
    /// The model starts standing (its move state, as the city's players walk: the daily task board
    /// walks it from square to square).
    /// </summary>
    void Start()
    {
        m_bIsLocalControl = false;
        _Init();
        ChangeState(EActorState.Move);
    }

    protected override void _Init()
    {
        base._Init();
        m_eActorType = EActorType.Player;
        m_ePlayerType = EPlayerType.LocalUI;
    }

    protected override void _InitStates()
    {
        PlayerStateMove move = new PlayerStateMove(this);
        move.IsInCity = true;
        AddState(EActorState.Move, move);
    }

    void Update()
    {
        _Update();
    }

    void LateUpdate()
    {
        if (m_CurrState != null)
        {
            m_CurrState.LateUpdate();
        }
    }

    private IEnumerator NotifyInitEnd()
    {
        yield return null;
        Action<Actor> callback = m_onInitEnd;
        m_onInitEnd = null;
        if (callback != null)
        {
            callback(this);
        }
    }
}
