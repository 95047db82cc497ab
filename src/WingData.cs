using System;

/// <summary>The role's wing: its type, whether it is active and shown, and the upgrade state (soul spent, failures).</summary>
public class WingData
{
    public ushort wingType;
    public bool isActivate;
    public bool isShow;
    public uint costSoul;
    public byte currentLevelFailCount;
    public ushort currentLevelFailReturnSoul;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(WingData));
    }
}
