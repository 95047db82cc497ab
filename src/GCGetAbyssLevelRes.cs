/*
 * Builds and parses the TCP message with command 688. Its body starts with a nested AbyssSys
 * object and continues with five scalar fields. The nested object is serialized first even though
 * it is declared last, and its size comes from AbyssSys.GetMsgLen, so this message's length tracks
 * that type.
 */
using System;

public class GCGetAbyssLevelRes : MsgBase
{
    public const ushort wCmd = 688;
    public const bool isTCP = true;

    public uint highFightNumYesterday;
    /// <summary>
    /// This is a 2-byte ushort, the only field here that is neither 1 nor 4 bytes.
    /// </summary>
    public ushort dontFightInLevel;
    public uint abyssRefreshFightNumTime;
    public bool alreadyOpen;
    public Int32 result;

    public MsgHead msgHead = new MsgHead();
    public AbyssSys abyssSys = new AbyssSys();

    public GCGetAbyssLevelRes()
    {
        msgHead.IncKeyMsgSeq();
 
    }

    ////// override func
	public override ushort GetMsgLen()
	{
        // The scalars add 4 + 2 + 4 + 1 + 4 = 15 bytes, so with the header the total is
        // AbyssSys.GetMsgLen() + 35.
        return (ushort)(AbyssSys.GetMsgLen() + sizeof(uint) + sizeof(ushort) + sizeof(uint) + sizeof(bool) + sizeof(Int32) + 20);
	}

	public override bool IsTcp()
	{
		return isTCP;
	}
	
	public override Byte[] GetBytes()
	{
		msgHead.SetHead(GetMsgLen(), 688);
        msgHead.Write(abyssSys);
        msgHead.Write(highFightNumYesterday);
        msgHead.Write(dontFightInLevel);
        msgHead.Write(abyssRefreshFightNumTime);
        msgHead.Write(alreadyOpen);
        msgHead.Write(result);

		return msgHead.innerBuf;
	}
	
	public override bool FromByteArray(Byte[] inByteArray, int arrOffset, int inLen)
	{
		msgHead.HeadFromByte(inByteArray,arrOffset,inLen);
        msgHead.Read(inByteArray, inLen, ref abyssSys);
        msgHead.Read(inByteArray, inLen, ref highFightNumYesterday);
        msgHead.Read(inByteArray, inLen, ref dontFightInLevel);
        msgHead.Read(inByteArray, inLen, ref abyssRefreshFightNumTime);
        msgHead.Read(inByteArray, inLen, ref alreadyOpen);
        msgHead.Read(inByteArray, inLen, ref result);

		return true;
	}

	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}

}
