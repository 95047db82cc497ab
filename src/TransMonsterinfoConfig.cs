/// <summary>
/// A transformation into a monster at a star level (TransMonsterinfo_mobile).
/// </summary>
public class TransMonsterinfoConfig
{
    public int TransIndex;
    public uint StarNum;
    public bool IsOpenFourSkill;
}
