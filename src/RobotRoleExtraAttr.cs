using System;

/// <summary>What a robot opponent adds to its role info: its extra properties.</summary>
public class RobotRoleExtraAttr
{
    public float[] attrs = new float[(int)E_PROPERTY.CAPACITY];

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(RobotRoleExtraAttr));
    }
}
