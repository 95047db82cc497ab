/*
 * Builds and parses the TCP message with command 827, which carries an unsigned buff value
 * followed by a signed result.
 */
using System;

public class GCEnterAbyssLevelRes : MsgBase
{
    public const ushort wCmd = 827;
    public const bool isTCP = true;

    public uint buff;
    public Int32 result;

    public MsgHead msgHead = new MsgHead();

    public GCEnterAbyssLevelRes()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 28 is 20 header bytes plus 4 for buff and 4 for result. The uint precedes the Int32 on
        // the wire.
        return 28;
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 827);
        msgHead.Write(buff);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref buff);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
