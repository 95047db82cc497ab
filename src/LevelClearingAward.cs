/// <summary>One prize line of a clearing screen: the item (65535 money, 65534 exp, ...) and the amount.</summary>
public class LevelClearingAward
{
    public int itemID;
    public int reward;
}
