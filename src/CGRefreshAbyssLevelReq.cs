/*
 * Builds and parses the TCP message with command 691. It carries a fixed array of 16 uint level
 * ids followed by a bool.
 */
using System;

public class CGRefreshAbyssLevelReq : MsgBase
{
	public const ushort wCmd = 691;
	public const bool isTCP = true;

    /// <summary>
    /// GetMsgLen assumes exactly 16 entries, so assigning an array of another size would break the
    /// agreement with the stated length.
    /// </summary>
    public uint[] newLevelID = new uint[16];    // 新选中的关卡
    public bool first;
	
	public MsgHead msgHead = new MsgHead();
	
	public CGRefreshAbyssLevelReq()
	{
		msgHead.IncKeyMsgSeq();
 
	}
	
	////// override func
	public override ushort GetMsgLen()
	{
        // 85 = 20 header bytes + 16 × 4 for the ids + 1 for the bool.
        return 85;
	}
	
	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 691);
        msgHead.Write(newLevelID);
        msgHead.Write(first);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref newLevelID);
        msgHead.Read(inByteArray, inLen, ref first);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
