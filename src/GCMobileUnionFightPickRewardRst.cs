/*
 * Builds and parses the TCP message with command 1147, which carries a one-byte manorId followed
 * by an Int32 rst.
 */
using System;

public class GCMobileUnionFightPickRewardRst : MsgBase
{
    public const ushort wCmd = 1147;
    public const bool isTCP = true;

    public byte manorId;
    public Int32 rst;

    public MsgHead msgHead = new MsgHead();

    public GCMobileUnionFightPickRewardRst()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 25 = 20 header bytes + 1 for manorId + 4 for rst. manorId is a byte rather than a uint,
        // which is what gives the odd total.
        return 25;
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 1147);
        msgHead.Write(manorId);
        msgHead.Write(rst);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref manorId);
        msgHead.Read(inByteArray, inLen, ref rst);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
