using System;

/// <summary>
/// Message struct carried inside messages.
/// </summary>
public class ConsignmentShopDetailInfo
{
    public ItemInMsg_CSharp[] items = new ItemInMsg_CSharp[MsgType.CONSIGNMENT_GRID_MAX_NUM];
    public uint[] prices = new uint[MsgType.CONSIGNMENT_GRID_MAX_NUM];
    public uint[] leftTimes = new uint[MsgType.CONSIGNMENT_GRID_MAX_NUM];

    public ConsignmentShopDetailInfo()
    {
        for (int i = 0; i < items.Length; i++)
            items[i] = new ItemInMsg_CSharp();
    }

    /// <summary>
    /// Wire size: its fields in declaration order, as MsgHead writes them.
    /// </summary>
    public static ushort GetMsgLen()
    {
        return MsgHead.SizeOf(typeof(ConsignmentShopDetailInfo));
    }
}
