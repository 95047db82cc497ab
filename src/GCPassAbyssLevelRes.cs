/*
 * Builds and parses the TCP message with command 690, which carries a uint levelIndex, a bool
 * isSuccess and an Int32 result, in that order.
 */
using System;

public class GCPassAbyssLevelRes : MsgBase
{
    public const ushort wCmd = 690;
    public const bool isTCP = true;

    public uint levelIndex;
    public bool isSuccess;
    public Int32 result;

    public MsgHead msgHead = new MsgHead();

    public GCPassAbyssLevelRes()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 29 = 20 header bytes + 4 for levelIndex + 1 for isSuccess + 4 for result.
        return 29;
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 690);
        msgHead.Write(levelIndex);
        msgHead.Write(isSuccess);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		// The header is parsed first. The three reads then take the fields in the order GetBytes
		// wrote them.
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref levelIndex);
        msgHead.Read(inByteArray, inLen, ref isSuccess);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
