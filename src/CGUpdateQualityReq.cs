/*
 * Builds and parses the TCP message with command 697. Its body is the same limbGroup and holeIdx
 * pair that command 801 carries, written in the same order.
 */
using System;

public class CGUpdateQualityReq : MsgBase
{
    public const ushort wCmd = 697;
    public const bool isTCP = true;

    public Int32 limbGroup;
    public uint holeIdx;

    public MsgHead msgHead = new MsgHead();

    public CGUpdateQualityReq()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // sizeof(Int32) and sizeof(uint) are both 4, so the total is 28 bytes including the 20
        // header bytes.
        return (ushort)(sizeof(Int32) + sizeof(uint) + 20);
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 697);
        msgHead.Write(limbGroup);
        msgHead.Write(holeIdx);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref limbGroup);
        msgHead.Read(inByteArray, inLen, ref holeIdx);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
