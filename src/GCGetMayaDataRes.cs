/*
 * Builds and parses the TCP message with command 696: limbGroup, then six HoleInMayaSys entries,
 * then a one-byte counter and the result. The wire order differs from the declaration order. The
 * count of six appears in the field, the constructor and GetMsgLen, and all three must agree.
 */
using System;

public class GCGetMayaDataRes : MsgBase
{
    public const ushort wCmd = 696;
    public const bool isTCP = true;

    public Int32 limbGroup;
    public byte alreadyUse_freeUpdateQualityNum;  // 服务器端用来和客户端比较，如果和当前客户端相等，客户端判断为可以进行洗练
    public Int32 result;

    public MsgHead msgHead = new MsgHead();
    public HoleInMayaSys[] holeList = new HoleInMayaSys[6]; // 每组的洞信息

    public GCGetMayaDataRes()
    {

        // Filling every slot here means each entry holds an object when the message is first
        // serialized or read.
        for (int i = 0; i < 6; i++)
        {
            holeList[i] = new HoleInMayaSys();
        }
        msgHead.IncKeyMsgSeq();
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // This equals 6 × HoleInMayaSys.GetMsgLen() + 29, made up of 4 for limbGroup, 1 for the
        // byte counter, 4 for result and 20 for the header.
        return (ushort)(sizeof(Int32) + (ushort)(6 * HoleInMayaSys.GetMsgLen()) + 1 + sizeof(Int32) + 20);
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
        msgHead.SetHead(GetMsgLen(), 696);
        msgHead.Write(limbGroup);
        msgHead.Write(holeList);
        msgHead.Write(alreadyUse_freeUpdateQualityNum);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref limbGroup);
        msgHead.Read(inByteArray, inLen, ref holeList);
        msgHead.Read(inByteArray, inLen, ref alreadyUse_freeUpdateQualityNum);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
