/*
 * Serializes the role creation result: job, a 26-byte name, a 64-bit role id and a result code, in
 * that order after a MsgHead. GetMsgLen, GetBytes and FromByteArray all follow this one layout, so
 * they must change together.
 */
using System;

/// <summary>
/// Result of creating a role (GlobalEvent.CreateRoleRst).
/// </summary>
public class GCCreateRoleRst : MsgBase
{
    public const ushort wCmd = MsgType.GC_CREATE_ROLE_RST;
    public const bool isTCP = true;

    public int createJob;
    [MsgStr(26)]
    public string createRoleName = string.Empty;
    public ulong roleID;
    public int createRst;

    public MsgHead msgHead = new MsgHead();

    public GCCreateRoleRst()
    {
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // The payload is 4 + 26 + 8 + 4 = 42 bytes, with the name counted at its full 26 bytes
        // whatever its actual length.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + 26 + sizeof(ulong) + sizeof(int));
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(createJob);
        // The width 26 here and in the Read below must match the constant in GetMsgLen.
        msgHead.Write(26, createRoleName);
        msgHead.Write(roleID);
        msgHead.Write(createRst);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref createJob);
        msgHead.Read(inByteArray, inLen, 26, ref createRoleName);
        msgHead.Read(inByteArray, inLen, ref roleID);
        msgHead.Read(inByteArray, inLen, ref createRst);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
