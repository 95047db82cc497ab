/// <summary>
/// Four TCP message types with commands 1876 to 1879 share one pattern: SetHead with the length and
/// command, then the body fields written in order, with FromByteArray reading them back in the same
/// order after HeadFromByte. Two of them carry a TssData block followed by an int len; the other
/// two carry only a one-byte bool. Each constructor calls IncKeyMsgSeq on its own MsgHead, and
/// PrepareForResend calls PrepareResendSeqID.
/// </summary>
public class CGTssClientReportReq : MsgBase
{

    public const ushort wCmd = 1876;

    public const bool isTCP = true;

    public int len;

	public MsgHead msgHead = new MsgHead();
    public TssData data = new TssData();

    public CGTssClientReportReq()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // The length is whatever TssData.GetMsgLen returns, plus 4 for the int len, plus 20; for
        // example, a 100-byte TssData gives 124. The ushort cast wraps silently if the sum passes
        // 65535.
        return (ushort)(TssData.GetMsgLen() + 4 + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		// data is written before len, so FromByteArray has to read data first, as it does below.
		msgHead.Write(data);
		msgHead.Write(len);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref data);
		msgHead.Read(inByteArray, inLen, ref len);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// Command 1877 carries only the one-byte bool unused, so its length is 21: the 20 every formula
/// here adds, plus 1.
/// </summary>
public class CGTssClientReportEndReq : MsgBase
{

    public const ushort wCmd = 1877;

    public const bool isTCP = true;

    public bool unused;

	public MsgHead msgHead = new MsgHead();

    public CGTssClientReportEndReq()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 21;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(unused);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref unused);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// Has the same body layout and length formula as CGTssClientReportReq, TssData then int len, but
/// uses command 1878. The Write and Read orders of both types must stay matched if TssData changes
/// size or layout.
/// </summary>
public class GCTssClientReportRst : MsgBase
{

    public const ushort wCmd = 1878;

    public const bool isTCP = true;

    public int len;

	public MsgHead msgHead = new MsgHead();
    public TssData data = new TssData();

    public GCTssClientReportRst()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return (ushort)(TssData.GetMsgLen() + 4 + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(data);
		msgHead.Write(len);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref data);
		msgHead.Read(inByteArray, inLen, ref len);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}

/// <summary>
/// Command 1879 with a one-bool body, mirroring the 21-byte layout of CGTssClientReportEndReq under
/// a different command number.
/// </summary>
public class GCTssClientReportEndRst : MsgBase
{

    public const ushort wCmd = 1879;

    public const bool isTCP = true;

    public bool unused;

	public MsgHead msgHead = new MsgHead();

    public GCTssClientReportEndRst()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return 21;
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(unused);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref unused);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
