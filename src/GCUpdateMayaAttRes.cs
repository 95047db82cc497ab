/*
 * Builds and parses the TCP message with command 800. It carries a nested CacheAddMayaAtt object
 * followed by an Int32 result, and the object is both written and read before result.
 */
using System;

public class GCUpdateMayaAttRes : MsgBase
{
    public const ushort wCmd = 800;
    public const bool isTCP = true;

    public Int32 result;

    public MsgHead msgHead = new MsgHead();
    public CacheAddMayaAtt cacheAddMayaAtt = new CacheAddMayaAtt();

    public GCUpdateMayaAttRes()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // The length is CacheAddMayaAtt.GetMsgLen() + 4 + 20, so this message grows or shrinks
        // along with that type.
        return (ushort)(CacheAddMayaAtt.GetMsgLen() + sizeof(Int32) + 20);
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 800);
        msgHead.Write(cacheAddMayaAtt);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref cacheAddMayaAtt);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
