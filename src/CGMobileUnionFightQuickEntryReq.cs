/*
 * Builds and parses the TCP message with command 1149. Its payload is the single bool unusedArg,
 * written right after the header.
 */
using System;

public class CGMobileUnionFightQuickEntryReq : MsgBase
{
	public const ushort wCmd = 1149;
	public const bool isTCP = true;

	public bool unusedArg;
	
	public MsgHead msgHead = new MsgHead();
	
	public CGMobileUnionFightQuickEntryReq()
	{
		// Each new instance advances the key message sequence once, here in its constructor.
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        // 21 bytes: 20 for the header and 1 for unusedArg.
        return 21;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 1149);
		msgHead.Write(unusedArg);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
		msgHead.Read(inByteArray, inLen, ref unusedArg);
		
		return true;
	}
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
