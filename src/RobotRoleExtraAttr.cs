using System;

/// <summary>What a robot opponent adds to its role info: the eight properties that
/// PlayerInfo.UpdateRobotProperty reads, in its order (ATK, DEF, MAX_HP, HIT, DODGE, CRI, CRI_ADD,
/// BLOCK).</summary>
public class RobotRoleExtraAttr
{
    public float[] attrs = new float[8];

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RobotRoleExtraAttr));
    }
}
