/*
 * Builds and parses the TCP message with command 801, which holds a signed limbGroup and an
 * unsigned holeIdx after the header.
 */
using System;

public class CGSaveMayaAddAttReq : MsgBase
{
    public const ushort wCmd = 801;
    public const bool isTCP = true;

    public Int32 limbGroup;
    public uint holeIdx;

    public MsgHead msgHead = new MsgHead();

    public CGSaveMayaAddAttReq()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // This evaluates to 4 + 4 + 20 = 28. A field added to GetBytes must also be added to this
        // sum.
        return (ushort)(sizeof(Int32) + sizeof(uint) + 20);
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 801);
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
