using System;
using System.Linq;
//--------------------------------摇周所封印相关协议----------------------------------
public class CGEnterAstrologySys : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.CG_ENTER_ASTROLOGY_SYS;
    /// <summary>
    /// The single bool is the only payload. The layout needs it even if the receiver ignores its
    /// value.
    /// </summary>
    public const bool isTCP = true;
    // other variable define
    public bool other; 
    // msg head define
    public MsgHead msgHead = new MsgHead();

    // 构造函数
    public CGEnterAstrologySys()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // This is sizeof(bool) = 1 plus 20, giving 21 bytes.
        const int EnterAstrologySysMsgMaxLen = sizeof(bool) + 20;
        return EnterAstrologySysMsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        
        msgHead.Write(other);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        
        msgHead.Read(inByteArray, inLen, ref other);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}

public class GCEnterAstrologySys : MsgBase
{
    // msg define
    public const ushort wCmd = (ushort)MESSAGE.GC_ENTER_ASTROLOGY_SYS;
    public const bool isTCP = true;
    // other variable define
    public uint curFloor; 
    public uint curGetAstrology; 
    public uint decNum; 
    public bool toSixFloorFirst;
    public int result;
    // msg head define
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// The array sizes are part of the wire format. GetMsgLen counts exactly 16 and 15 * 2 = 30
    /// uints, so resizing either array requires changing it.
    /// </summary>
    public uint[] cacheAstrologyList = new uint[16];
    public uint[] getAstrologyList = new uint[15 * 2];

    // 构造函数
    public GCEnterAstrologySys()
    {
        // init msg head 
        msgHead.IncKeyMsgSeq();
    }

    // on calc msg byte length
    public override ushort GetMsgLen()
    {
        // The parts are 4+4+4 for three uints, 64 for 16 uints, 120 for 30 uints, 1 for the bool
        // and 4 for result, plus 20, giving 221.
        int MsgMaxLen = (int)(4 + 4 + 4 + sizeof(UInt32) * 16 + sizeof(UInt32) * 15 * 2 + 1 + 4 + 20);
        return (ushort)MsgMaxLen;
    }

    // if is tcp
    public override bool IsTcp()
    {
        return isTCP;
    }

    // on get msg byte array
    public override byte[] GetBytes()
    {
        // head
        msgHead.SetHead(GetMsgLen(), (short)wCmd);
        msgHead.Write(curFloor);
        msgHead.Write(curGetAstrology);
        msgHead.Write(decNum);
        // Both arrays are written between decNum and toSixFloorFirst, so the bool and result come
        // after 184 bytes of array data.
        msgHead.Write(cacheAstrologyList);
        msgHead.Write(getAstrologyList);
        msgHead.Write(toSixFloorFirst);
        msgHead.Write(result);
        return msgHead.innerBuf;
    }

    // on parser from msg byte[]
    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        // head
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref curFloor);
        msgHead.Read(inByteArray, inLen, ref curGetAstrology);
        msgHead.Read(inByteArray, inLen, ref decNum);
        // The arrays are read back in the same order and into the same preallocated instances, so
        // their lengths must match the sender's.
        msgHead.Read(inByteArray, inLen, ref cacheAstrologyList);
        msgHead.Read(inByteArray, inLen, ref getAstrologyList);
        msgHead.Read(inByteArray, inLen, ref toSixFloorFirst);
        msgHead.Read(inByteArray, inLen, ref result);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
