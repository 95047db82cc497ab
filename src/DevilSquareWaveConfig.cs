/// <summary>
/// One wave of the devil square at one level (DevilSquare_mobile).
/// </summary>
public class DevilSquareWaveConfig
{
    public int Level;
    public int Wave;
    public int Time;
    public int[] Monsters;
    public int[] MonsterNums;
}
