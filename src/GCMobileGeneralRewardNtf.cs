/*
 * Handles the TCP message with command 1764: an int rewardType, five uint amounts, a three-entry
 * uint petSoul array, a twelve-byte petSoulFragment array and three ItemInMsg_CSharp entries. The
 * constructor fills the item slots before the sequence call. Writes and reads walk the fields in
 * declaration order. The fixed part of the length is summed by hand, so every array size is tied
 * to the constant in GetMsgLen.
 */
using System;
public class GCMobileGeneralRewardNtf: MsgBase
{
    public const  ushort  wCmd = 1764;
    public const bool isTCP = true;
    public GCMobileGeneralRewardNtf()
    {
        for(int i=0;i<3;i++)
        {
                    arrItem[i] = new ItemInMsg_CSharp();
        }
            msgHead.IncKeyMsgSeq();
    }
    public MsgHead msgHead = new MsgHead();
    public int rewardType;
    public uint gold;
    public uint redCrystal;
    public uint seen;
    public uint honour;
    public uint exp;
    /// <summary>
    /// Three uints, counted as 12 bytes of the fixed 48.
    /// </summary>
    public uint[] petSoul = new uint[3];
    /// <summary>
    /// Twelve bytes, counted as 12 of the fixed 48.
    /// </summary>
    public byte[] petSoulFragment = new byte[12];
    public ItemInMsg_CSharp[] arrItem = new ItemInMsg_CSharp[3];
    public override ushort GetMsgLen()
    {
        // 48 = 4 (rewardType) + 5×4 (gold through exp) + 3×4 (petSoul) + 12 (petSoulFragment); the
        // items add three times their size and the head adds 20.
        return (ushort)(48 + (ushort)(3 * ItemInMsg_CSharp.GetMsgLen()) + 20);
    }
    public override bool IsTcp()
    {
        return isTCP;
    }
    public override Byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(this.rewardType);
        msgHead.Write(this.gold);
        msgHead.Write(this.redCrystal);
        msgHead.Write(this.seen);
        msgHead.Write(this.honour);
        msgHead.Write(this.exp);
        msgHead.Write(this.petSoul);
        msgHead.Write(this.petSoulFragment);
        msgHead.Write(this.arrItem);
        return msgHead.innerBuf;
    }
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray ,inLen,ref this.rewardType);
        msgHead.Read(inByteArray ,inLen,ref this.gold);
        msgHead.Read(inByteArray ,inLen,ref this.redCrystal);
        msgHead.Read(inByteArray ,inLen,ref this.seen);
        msgHead.Read(inByteArray ,inLen,ref this.honour);
        msgHead.Read(inByteArray ,inLen,ref this.exp);
        msgHead.Read(inByteArray ,inLen,ref this.petSoul);
        msgHead.Read(inByteArray ,inLen,ref this.petSoulFragment);
        msgHead.Read(inByteArray ,inLen,ref this.arrItem);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
