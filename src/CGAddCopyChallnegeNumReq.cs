/*
 * Builds and parses a request that carries one 16-bit level index under command 854. GetBytes
 * stamps the length and command into the head, then writes the index. FromByteArray parses the
 * head first and then reads the index back in the same order.
 */
using System;

//副本增加挑战次数
public class CGAddCopyChallnegeNumReq : MsgBase
{
    public const ushort wCmd = 854;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    public UInt16  playerCopyLevelIDInLevelList;

    public CGAddCopyChallnegeNumReq() : base()
    {
		msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20 bytes of head plus 2 for the UInt16.
        return 22;
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(playerCopyLevelIDInLevelList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref playerCopyLevelIDInLevelList);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
