/*
 * Builds and parses the TCP message with command 1150: a canEnter bool, then a uint
 * unionFightEndTime, both after the header.
 */
using System;

public class GCMobileUnionFightQuickEntryRst : MsgBase
{
    public const ushort wCmd = 1150;
    public const bool isTCP = true;

    public bool canEnter;
    public uint unionFightEndTime;

    public MsgHead msgHead = new MsgHead();

    public GCMobileUnionFightQuickEntryRst()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 25 = 20 header bytes + 1 for the bool + 4 for the uint. The bool is written first, so
        // reading must also take it first.
        return 25;
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 1150);
        msgHead.Write(canEnter);
        msgHead.Write(unionFightEndTime);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref canEnter);
        msgHead.Read(inByteArray, inLen, ref unionFightEndTime);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
