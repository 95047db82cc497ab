/// <summary>
/// Carries one page of friend invites under command 1903: the flags isListStart and isListEnd, a
/// ushort validEleNum, then a fixed array of 10 FriendInviteListItem. The constructor fills every
/// slot, so none is null when the array is written or read into.
/// </summary>
public class GCGetFriendInviteListRst : MsgBase
{

    public const ushort wCmd = 1903;

    public const bool isTCP = true;

    public bool isListStart;

    public bool isListEnd;

    public ushort validEleNum;

	public MsgHead msgHead = new MsgHead();
    public FriendInviteListItem[] inviteList = new FriendInviteListItem[10];

    public GCGetFriendInviteListRst()
    {
        for (int i = 0; i < 10; ++i)
        {
            inviteList[i] = new FriendInviteListItem();
        }
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // The 4 is 1 + 1 + 2 for the two flags and validEleNum. All 10 slots are counted and
        // written whatever validEleNum holds; for example, a 30-byte item gives 4 + 300 + 20 =
        // 324.
        return (ushort)(4 + 10 * FriendInviteListItem.GetMsgLen() + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(isListStart);
		msgHead.Write(isListEnd);
		msgHead.Write(validEleNum);
		msgHead.Write(inviteList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref isListStart);
		msgHead.Read(inByteArray, inLen, ref isListEnd);
		msgHead.Read(inByteArray, inLen, ref validEleNum);
		msgHead.Read(inByteArray, inLen, ref inviteList);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
