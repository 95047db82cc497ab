/*
 * Serialises a 64-bit role UID, a fixed array of EQUIP_NUM item blocks and a 16-bit wing type, in
 * that order after the head. The constructor fills every equipment slot, and all eight slots
 * always travel whole.
 */
using System;

/// <summary>
/// What a role on the role screen wears (GlobalEvent.RoleSelectEquips).
/// </summary>
public class GCRoleSelectEquips : MsgBase
{
    public const ushort wCmd = MsgType.GC_ROLESELECT_EQUIPS;
    public const bool isTCP = true;
    public const int EQUIP_NUM = 8;

    public ulong roleUID;
    public ItemInMsg_CSharp[] playerEquips = new ItemInMsg_CSharp[EQUIP_NUM];
    public ushort wingType;

    public MsgHead msgHead = new MsgHead();

    public GCRoleSelectEquips()
    {
        for (int i = 0; i < playerEquips.Length; i++)
            playerEquips[i] = new ItemInMsg_CSharp();
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 8 (roleUID) + 8 × ItemInMsg_CSharp.GetMsgLen() + 2 (wingType), which is head + 10
        // + 8 × item size.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(ulong) + EQUIP_NUM * ItemInMsg_CSharp.GetMsgLen() + sizeof(ushort));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(roleUID);
        msgHead.Write(playerEquips);
        msgHead.Write(wingType);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref roleUID);
        msgHead.Read(inByteArray, inLen, ref playerEquips);
        // wingType comes after the array, so its offset depends on the item block size, and any
        // change to ItemInMsg_CSharp moves it.
        msgHead.Read(inByteArray, inLen, ref wingType);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
