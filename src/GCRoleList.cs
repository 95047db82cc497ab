/*
 * Packs a role count and a fixed array of MAX_ROLE_NUM role blocks after the head. The constructor
 * fills every slot before use, and all MAX_ROLE_NUM blocks are written and read regardless of
 * roleNum.
 */
using System;

/// <summary>
/// The account's roles (GlobalEvent.RoleListRst); roleNum of roleList are valid.
/// </summary>
public class GCRoleList : MsgBase
{
    public const ushort wCmd = MsgType.GC_ROLE_LIST;
    public const bool isTCP = true;
    public const int MAX_ROLE_NUM = 5; // RoleUI.ConstMaxRoleNum

    public int roleNum;
    public BasicRoleInfo_CSharp[] roleList = new BasicRoleInfo_CSharp[MAX_ROLE_NUM];

    public MsgHead msgHead = new MsgHead();

    public GCRoleList()
    {
        // Every slot gets an object, so no element is null when the array is written or read.
        for (int i = 0; i < roleList.Length; i++)
            roleList[i] = new BasicRoleInfo_CSharp();
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Head + 4 (roleNum) + 5 × BasicRoleInfo_CSharp.GetMsgLen(). The constant sets the count,
        // so roleList must keep five entries.
        return (ushort)(MsgHead.GetMsgHeadLen() + sizeof(int) + MAX_ROLE_NUM * BasicRoleInfo_CSharp.GetMsgLen());
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(), wCmd);
        msgHead.Write(roleNum);
        msgHead.Write(roleList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen, ref roleNum);
        msgHead.Read(inByteArray, inLen, ref roleList);
        return true;
    }

    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
