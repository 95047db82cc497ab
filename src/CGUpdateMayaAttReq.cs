/*
 * Builds and parses the TCP message with command 699. It carries limbGroup, holeIdx and area in
 * that order after the header, and FromByteArray mirrors GetBytes field for field.
 */
using System;

public class CGUpdateMayaAttReq : MsgBase
{
    public const ushort wCmd = 699;
    public const bool isTCP = true;

    public Int32 limbGroup;
    public uint holeIdx;
    public uint area;

    public MsgHead msgHead = new MsgHead();

    public CGUpdateMayaAttReq()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 4 + 4 + 4 + 20 gives 32 bytes: three 4-byte fields plus the header, cast to the ushort
        // that GetMsgLen returns.
        return (ushort)(sizeof(Int32) + sizeof(uint) + sizeof(uint) + 20);
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 699);
        msgHead.Write(limbGroup);
        msgHead.Write(holeIdx);
        msgHead.Write(area);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref limbGroup);
        msgHead.Read(inByteArray, inLen, ref holeIdx);
        msgHead.Read(inByteArray, inLen, ref area);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
