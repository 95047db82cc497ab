/// <summary>
/// Carries one page of the friend list under command 1901: the flags isListStart and isListEnd, a
/// ushort validEleNum, and a fixed array of 8 FriendListItem. The constructor creates all 8 items
/// before IncKeyMsgSeq, so the writes and reads never meet a null slot.
/// </summary>
public class GCGetFriendListRst : MsgBase
{

    public const ushort wCmd = 1901;

    public const bool isTCP = true;

    public bool isListStart;

    public bool isListEnd;

    public ushort validEleNum;

	public MsgHead msgHead = new MsgHead();
    public FriendListItem[] friendList = new FriendListItem[8];

    public GCGetFriendListRst()
    {
        for (int i = 0; i < 8; ++i)
        {
            friendList[i] = new FriendListItem();
        }
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        // 4 covers the two one-byte flags and the two-byte validEleNum. All 8 slots are sized and
        // sent regardless of validEleNum; for example, a 40-byte item gives 4 + 320 + 20 = 344.
        return (ushort)(4 + 8 * FriendListItem.GetMsgLen() + 20);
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
		msgHead.Write(friendList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref isListStart);
		msgHead.Read(inByteArray, inLen, ref isListEnd);
		msgHead.Read(inByteArray, inLen, ref validEleNum);
		msgHead.Read(inByteArray, inLen, ref friendList);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
