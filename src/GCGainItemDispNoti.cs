/*
 * Packs a gain reason, a count and a fixed table of item records behind a MsgHead. The constructor
 * puts a fresh record in every slot. GetBytes then writes the reason, the count and the whole
 * table, and FromByteArray reads them back in that order.
 */
using System;

/// <summary>
/// Items gained, to show in a popup (GUIGlobalEvent.GainItemDispNoti); itemNum of gainedItems are valid.
/// </summary>
public class GCGainItemDispNoti : MsgBase
{
    public const ushort wCmd = MsgType.GC_MOBILE_GainItemDispNoti;
    public const bool isTCP = true;
    /// <summary>
    /// Sets both the array size and the length term in GetMsgLen, so changing it resizes the
    /// message.
    /// </summary>
    public const int MAX_ITEM_NUM = 80; // as GCGainItemDispNotiInBag

    public int gainReason;
    public ushort itemNum;
    public ItemNotiInfo[] gainedItems = new ItemNotiInfo[MAX_ITEM_NUM];

    public MsgHead msgHead = new MsgHead();

    public GCGainItemDispNoti()
    {
        for (int i = 0; i < gainedItems.Length; i++)
            gainedItems[i] = new ItemNotiInfo();
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 4 + 2 + 80 × ItemNotiInfo.GetMsgLen(). The table is counted at full size,
        // so a small itemNum does not shorten the message.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + sizeof(ushort) + MAX_ITEM_NUM * ItemNotiInfo.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(gainReason);
        msgHead.Write(itemNum);
        msgHead.Write(gainedItems);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref gainReason);
        msgHead.Read(inByteArray, inLen, ref itemNum);
        msgHead.Read(inByteArray, inLen, ref gainedItems);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
