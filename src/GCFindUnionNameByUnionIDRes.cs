//行会查询
public class GCFindUnionNameByUnionIDRes : MsgBase
{
    public const ushort wCmd = 833;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Ten slots, matching the ten IDs of CGFindUnionNameByUnionIDReq; GetMsgLen assumes exactly
    /// ten.
    /// </summary>
    public FindUnionNameByUnionIDResStruct[]  resultList = new FindUnionNameByUnionIDResStruct[10];

    public GCFindUnionNameByUnionIDRes() : base()
    {
        for(int i=0;i<10;i++)
        {
            // Each slot is filled here, so serialization never meets an empty entry.
            resultList[i] = new FindUnionNameByUnionIDResStruct();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Ten structs plus 20 bytes of head; the size of each struct comes from
        // FindUnionNameByUnionIDResStruct.GetMsgLen.
        return (ushort)(10 * FindUnionNameByUnionIDResStruct.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(resultList);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref resultList);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
