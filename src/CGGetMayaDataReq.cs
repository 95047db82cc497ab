/*
 * Builds and parses the TCP message with command 695, which holds a single bool after the header
 * and nothing else.
 */
using System;

public class CGGetMayaDataReq : MsgBase
{
	public const ushort wCmd = 695;
	public const bool isTCP = true;

	public bool other;
	
	public MsgHead msgHead = new MsgHead();
	
	public CGGetMayaDataReq()
	{
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        // 20 header bytes plus one byte for the bool give 21.
        return 21;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		// SetHead runs first so that the bool lands after the header.
		msgHead.SetHead(GetMsgLen(), 695);
		msgHead.Write(other);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray, inLen, ref other);
		
		return true;
	}
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
