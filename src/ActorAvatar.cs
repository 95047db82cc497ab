/*
 * Stores the owning actor for appearance handling; Update has no body.
 */
using UnityEngine;

/// <summary>
/// Actor的外貌。负责装备/时装/坐骑/翅膀等。
/// </summary>
public class ActorAvatar
{
    public ActorAvatar(Actor owner)
    {
        m_OwnerActor = owner;
    }


    void Update() { }

    protected Actor m_OwnerActor;
};
