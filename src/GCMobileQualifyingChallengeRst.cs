/// <summary>
/// Challenge outcome: the new rank, the remaining count, the cooldown time, the opponent's info and
/// the robot's extra attributes.
/// </summary>
public class GCMobileQualifyingChallengeRst : MsgBase
{
    //消息ID.
    public const ushort wCmd = 1735;
    public const bool isTCP = true;
    public int rst;
    public uint newSystemRank;
    public byte leftCount;
    public uint lastChallengeCdTime;
    public RemotePlayerInfo remotePlayerInfo = new RemotePlayerInfo();
    public RobotRoleExtraAttr robotExtraAttr = new RobotRoleExtraAttr();

    //-----基本字段。-----
    public MsgHead msgHead = new MsgHead();

    // Wrap Construction function
    public GCMobileQualifyingChallengeRst()
    {
        msgHead.IncKeyMsgSeq();//初始化消息序列.
    }

    // Get the length of this protocol
    public override ushort GetMsgLen()
    {
        // 13 = int 4 + uint 4 + byte 1 + uint 4. The two nested blocks add their own lengths, plus
        // the header.
        ushort ushBodyLen = (ushort)(13+RemotePlayerInfo.GetMsgLen()+RobotRoleExtraAttr.GetMsgLen()+ MsgHead.GetMsgHeadLen() );
        return ushBodyLen;
    }
    //If it is a TCP protocol
    public override bool IsTcp()
    {
        return isTCP;
    }
    //Serialize this protocol to the byte stream
    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(rst);
        msgHead.Write(newSystemRank);
        // The single byte sits between the uints. Any change to its type invalidates the 13 in
        // GetMsgLen.
        msgHead.Write(leftCount);
        msgHead.Write(lastChallengeCdTime);
        msgHead.Write(remotePlayerInfo);
        msgHead.Write(robotExtraAttr);
        return msgHead.innerBuf;
    }
    //Initialize this protocol with the byte stream
    public override bool FromByteArray(byte[] inByteArray,int arrOffset, int inLen)
	{
		//----- First read message header -----
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
		
        // Read message content
        msgHead.Read(inByteArray, inLen, ref rst);
        msgHead.Read(inByteArray, inLen, ref newSystemRank);
        msgHead.Read(inByteArray, inLen, ref leftCount);
        msgHead.Read(inByteArray, inLen, ref lastChallengeCdTime);
        // The nested blocks come last, in the same order as they are written.
        msgHead.Read(inByteArray, inLen, ref remotePlayerInfo);
        msgHead.Read(inByteArray, inLen, ref robotExtraAttr);
        return true;
    }
    // Prepare valid ID for resend
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
