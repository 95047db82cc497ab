using System;

/// <summary>
/// Server notice of the buffs one object carries now, kept by object id until its actor is
/// created (TManager&lt;uint, GCNewLogicObjBuffs&gt;). Unused slots carry buff type 0.
/// </summary>
public class GCNewLogicObjBuffs : MsgBase
{
    public const ushort wCmd = MsgType.GC_NewLogicObjBuffs;
    public const bool isTCP = true;

    public uint objID;
    public BuffInfo[] objBuffs = new BuffInfo[MsgType.MAX_BUFF_NUM];

    public MsgHead msgHead = new MsgHead();

    public GCNewLogicObjBuffs()
    {
        for (int i = 0; i < objBuffs.Length; i++)
        {
            objBuffs[i] = new BuffInfo();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // 20-byte head, the object id, then MAX_BUFF_NUM buff slots.
        return (ushort)(20 + sizeof(uint) + MsgType.MAX_BUFF_NUM * BuffInfo.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(objID);
        msgHead.Write(objBuffs);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref objID);
        msgHead.Read(inByteArray, inLen, ref objBuffs);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
