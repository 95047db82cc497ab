/// <summary>
/// One wave of monsters on a tower floor.
/// </summary>
public class MonsterWaveConfig
{
    public int[] arrMonsterID;

    /// <summary>
    /// A wave with no monster is an empty slot of the floor.
    /// </summary>
    public bool IsValid()
    {
        return arrMonsterID != null && arrMonsterID.Length > 0;
    }
}
