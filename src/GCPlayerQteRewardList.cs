 
// 服务器端下发Qte领奖包
public class GCPlayerQteRewardList : MsgBase
{
    public const ushort wCmd = 836;
    public const bool isTCP = true;
    public MsgHead msgHead = new MsgHead();
    /// <summary>
    /// Holds 20 entries; GetMsgLen counts exactly 20 structs for this array.
    /// </summary>
    public PlayerQteReward[]  raceItemArr = new PlayerQteReward[20];
    /// <summary>
    /// A second array of 20, serialized after raceItemArr.
    /// </summary>
    public PlayerQteReward[]  genralItemArr = new PlayerQteReward[20];

    public GCPlayerQteRewardList() : base()
    {
        for(int i=0;i<20;i++)
        {
            // Both arrays are filled completely before the sequence step below, so no slot is left
            // null.
            raceItemArr[i] = new PlayerQteReward();
        }
        for(int i=0;i<20;i++)
        {
            genralItemArr[i] = new PlayerQteReward();
        }
        msgHead.IncKeyMsgSeq();
    }

    public override ushort GetMsgLen()
    {
        // Two arrays of 20 structs each plus the 20-byte head; if PlayerQteReward.GetMsgLen were
        // 10, this would give 20*10 + 20*10 + 20 = 420.
        return (ushort)(20 * PlayerQteReward.GetMsgLen() + 20 * PlayerQteReward.GetMsgLen() + 20);
    }

    public override bool IsTcp()
    {
        return isTCP;
    }

    public override byte[] GetBytes()
    {
        msgHead.SetHead(GetMsgLen(),wCmd);
        msgHead.Write(raceItemArr);
        msgHead.Write(genralItemArr);
        return msgHead.innerBuf;
    }

    public override bool FromByteArray(byte[] inByteArray, int arrOffset, int inLen)
    {
        msgHead.HeadFromByte(inByteArray, arrOffset, inLen);
        msgHead.Read(inByteArray, inLen ,ref raceItemArr);
        msgHead.Read(inByteArray, inLen ,ref genralItemArr);
        return true;
    }
    public override void PrepareForResend()
    {
        msgHead.PrepareResendSeqID();
    }
}
