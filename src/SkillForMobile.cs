using System;

/// <summary>One learned skill as the server lists it.</summary>
public class SkillForMobile
{
    public uint skillID;
    public uint skillLevel;
    public uint attachSkillPoint;
    public bool isLock;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(SkillForMobile));
    }
}
