/// <summary>
/// Carries command 1911 with two nested structures: a RemotePlayerInfo followed by a
/// RemotePlayerArtifactSignetList. The length adds both static GetMsgLen results and 20, so it
/// follows those types if their sizes change. Both objects are created with the message, and
/// FromByteArray reads into them by ref in the same order GetBytes writes them.
/// </summary>
public class GCGetFriendDetailInfoRst : MsgBase
{

    public const ushort wCmd = 1911;

    public const bool isTCP = true;

	public MsgHead msgHead = new MsgHead();
    public RemotePlayerInfo remoteInfo = new RemotePlayerInfo();
    public RemotePlayerArtifactSignetList signetList = new RemotePlayerArtifactSignetList();

    public GCGetFriendDetailInfoRst()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return (ushort)(RemotePlayerInfo.GetMsgLen() + RemotePlayerArtifactSignetList.GetMsgLen() + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(remoteInfo);
		msgHead.Write(signetList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref remoteInfo);
		msgHead.Read(inByteArray, inLen, ref signetList);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
