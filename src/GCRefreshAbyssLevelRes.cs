/*
 * Builds and parses the TCP message with command 692. Its only payload is an Int32 result.
 */
using System;

public class GCRefreshAbyssLevelRes : MsgBase
{
    public const ushort wCmd = 692;
    public const bool isTCP = true;

    public Int32 result;

    public MsgHead msgHead = new MsgHead();

    public GCRefreshAbyssLevelRes()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 24 = 20 header bytes + 4 for result.
        return 24;
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		// The literal 692 must stay equal to wCmd.
		msgHead.SetHead(GetMsgLen(), 692);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
