/*
 * Holds one donation row; all six integers stay 0 until a loader assigns them.
 */
using ICSharpCode.SharpZipLib.GZip;

public class UnionDonationConfig
{
    public UnionDonationConfig() { }

    public int donateId { get; set; }

    public int donateType { get; set; }

    public int donateNum { get; set; }

    public int gainMoney { get; set; }

    public int gainContribution { get; set; }

    public int needVipLevel { get; set; }

}
