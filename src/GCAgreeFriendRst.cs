/// <summary>
/// Encodes command 1907 with rstCode, isagree, targetId and then a FriendListItem, written and read
/// in exactly that order. The 13 in the length is 4 for the int, 1 for the bool and 8 for the
/// ulong, with FriendListItem.GetMsgLen and 20 added. For example, a 50-byte item gives 13 + 50 +
/// 20 = 83. Reordering fields breaks decoding unless both methods change together.
/// </summary>
public class GCAgreeFriendRst : MsgBase
{

    public const ushort wCmd = 1907;

    public const bool isTCP = true;

    public int rstCode;

    public bool isagree;

    public ulong targetId;

	public MsgHead msgHead = new MsgHead();
    public FriendListItem newFriend = new FriendListItem();

    public GCAgreeFriendRst()
    {
		msgHead.IncKeyMsgSeq();
    }
    public override ushort GetMsgLen()
    {
        return (ushort)(13 + FriendListItem.GetMsgLen() + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override byte[] GetBytes(){
        msgHead.SetHead(GetMsgLen(), wCmd);		
		msgHead.Write(rstCode);
		msgHead.Write(isagree);
		msgHead.Write(targetId);
		msgHead.Write(newFriend);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);		
		msgHead.Read(inByteArray, inLen, ref rstCode);
		msgHead.Read(inByteArray, inLen, ref isagree);
		msgHead.Read(inByteArray, inLen, ref targetId);
		msgHead.Read(inByteArray, inLen, ref newFriend);
        return true;
    }
	
	public override void PrepareForResend()
	{
		msgHead.PrepareResendSeqID();
	}
}
