/*
 * Builds and parses the TCP message with command 698. It carries limbGroup, holeIdx, quality and
 * result as four 4-byte fields after the header.
 */
using System;

public class GCUpdateQualityRes : MsgBase
{
    public const ushort wCmd = 698;
    public const bool isTCP = true;

    /// <summary>
    /// This is declared uint here, while the request types declare limbGroup as Int32; both take 4
    /// bytes on the wire.
    /// </summary>
    public uint limbGroup;
    public uint holeIdx;
    public Int32 quality;
    public Int32 result;

    public MsgHead msgHead = new MsgHead();

    public GCUpdateQualityRes()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // 36 = 20 header bytes + 4 × 4.
        return 36;
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 698);
        msgHead.Write(limbGroup);
        msgHead.Write(holeIdx);
        msgHead.Write(quality);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref limbGroup);
        msgHead.Read(inByteArray, inLen, ref holeIdx);
        msgHead.Read(inByteArray, inLen, ref quality);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
