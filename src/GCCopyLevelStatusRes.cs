/*
 * Returns two parallel arrays of 20 entries each, holding level IDs and per-level state structs,
 * under command 852. The constructor fills every state slot before use. GetBytes writes all IDs
 * and then all structs after the head, and FromByteArray reads them back in that order.
 */
using System;

//副本挑战列表
public class GCCopyLevelStatusRes : MsgBase
{
    public const ushort wCmd = 852;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt32[]  playerCopyLevelID=new UInt32[20];
    public PlayerLevelStruct[]  playerLevelState = new PlayerLevelStruct[20];

    public GCCopyLevelStatusRes() : base()
    {
        for(int i=0;i<20;i++)
        {
            // Every slot gets an object, so Read and Write meet no null entries.
            playerLevelState[i] = new PlayerLevelStruct();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 4 bytes per ID times 20, plus 20 structs, plus the 20-byte head; both arrays must stay
        // at 20 entries for this total to match.
        return (ushort)(4*20 + 20 * PlayerLevelStruct.GetMsgLen()+20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(playerCopyLevelID);
        msgHead.Write(playerLevelState);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref playerCopyLevelID);
        msgHead.Read(inByteArray, inLen ,ref playerLevelState);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
