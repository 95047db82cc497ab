using System;

/// <summary>An item a QTE finish can give: item id and count.</summary>
public class PlayerQteReward
{
    public uint itemID;
    public uint itemNum;

    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(PlayerQteReward));
    }
}
