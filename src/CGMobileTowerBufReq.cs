/*
 * Builds and parses the TCP message with command 805. Its payload is the uint bufNo, which follows
 * the header.
 */
using System;


public class CGMobileTowerBufReq : MsgBase
{
    public const ushort wCmd = 805;
    public const bool isTCP = true;

    public uint bufNo;      // buf number

    public MsgHead msgHead = new MsgHead();

    public CGMobileTowerBufReq()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 24 is 20 header bytes plus the 4-byte bufNo. A field added to GetBytes and FromByteArray
        // would need this total raised to match.
        return 24;
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 805);
        msgHead.Write(bufNo);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref bufNo);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
