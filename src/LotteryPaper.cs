/// <summary>
/// One page of the lottery box (LotteryPaper_mobile), keyed by paper: the price of one and of ten openings.
/// </summary>
public class LotteryPaper
{
    public int paper;
    public int needCrystalTypeForOne;
    public uint useCrystalNum_1;
    public int needCrystalTypeForTen;
    public uint useCrystalNum_10;
    public int freetime;
}
