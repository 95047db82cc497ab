/*
 * Packs a remote player's info block, a pet data block and the pet's instance ID after the head.
 * Each block reports its own fixed size through a static GetMsgLen, which this class adds up, and
 * the three parts go out and come back in the same order.
 */
using System;

/// <summary>
/// A player came into sight, with the pet fighting beside it (GamePlayEvent.OnPlayerAppear).
/// </summary>
public class GCPlayerAppear : MsgBase
{
    public const ushort wCmd = MsgType.GC_PLAYER_APPEAR;
    public const bool isTCP = true;

    public RemotePlayerInfo playerInfo = new RemotePlayerInfo();
    public PetData petData = new PetData();
    public uint petInstID;

    public MsgHead msgHead = new MsgHead();

    public GCPlayerAppear()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + RemotePlayerInfo.GetMsgLen() + PetData.GetMsgLen() + 4. If either block grows,
        // this sum grows with it, and it must still fit the ushort cast.
        return (ushort)(MsgHead.GetMsgHeadLen() + RemotePlayerInfo.GetMsgLen() + PetData.GetMsgLen() + sizeof(uint));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(playerInfo);
        msgHead.Write(petData);
        msgHead.Write(petInstID);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref playerInfo);
        msgHead.Read(inByteArray, inLen, ref petData);
        msgHead.Read(inByteArray, inLen, ref petInstID);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
