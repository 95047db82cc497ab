using UnityEngine;

/// <summary>What a skill request carries: the slot (or skill id), the target and the force flag.</summary>
public class UseSkillParam
{
    public int iSlotID;
    public int iSkillID;
    public Actor Target;
    public float fDelay;
    public bool bForce;
    public Vector3 Direction;

    public UseSkillParam(int slotID, Actor target, float delay, bool force)
    {
        iSlotID = slotID;
        iSkillID = -1;
        Target = target;
        fDelay = delay;
        bForce = force;
    }
}
