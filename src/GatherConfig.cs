/// <summary>
/// One set and level of the equip temple (Gather_mobile).
/// </summary>
public class GatherConfig
{
    /// <summary>
    /// Set number, from 1; with equipLevel it keys a row in GetGatherConfigFromCSV.
    /// </summary>
    public int setID;
    public int equipLevel;
    public int openLevel;
    public int levelLimit;
    /// <summary>
    /// Read from an integer cell: any nonzero value gives true.
    /// </summary>
    public bool isVip;
    /// <summary>
    /// A value above 0 marks a row that teaches a skill; the skill lookups skip rows with 0.
    /// </summary>
    public int skillId;
    public uint prevSkillId;
    public long costGold;
    public int costJade;
    public long lockCostGold;
    public int lockOneCostJade;
    public uint weap_attr;
    public int weap_attr_value;
    public uint head_attr;
    public int head_attr_value;
    public uint cloth_attr;
    public int cloth_attr_value;
    public uint hand_attr;
    public int hand_attr_value;
    public uint shoe_attr;
    public int shoe_attr_value;
    public E_PROPERTY full_add_attr_type;
    /// <summary>
    /// Parsed with the invariant culture, so the table writes decimals with a period.
    /// </summary>
    public float full_add_attr;
    public int full_return_percent;
    public int exercise_add_percent;
    public float orangeMax;
    public int reward1_type;
    public int reward1_num;
    public int reward2_type;
    public int reward2_num;
    public int reward3_type;
    public int reward3_num;
}
