/// <summary>What clearing an abyss floor gives: gold, insight, an item, a gem pack, a second item.</summary>
public class AbyssAwards
{
    public int Gold;
    public int Seeing;
    public int ItemID;
    public int ItemCount;
    public int GemID;
    public int GemCount;
    public int Item1ID;
    public int Item1Num;
}
