/// <summary>
/// One row of the wing table (Wing_mobile), keyed by id: one level of one wing rank.
/// </summary>
public class WingConfig
{
    public int id;
    public string name;
    public string model;
    public int rank;
    public int level;
    public int next_id;
    public float[] propValueList; // the values of the properties in propTypeList, in that order
    public int cost_wing_soul;
    public int cost_wing_gold;
    public int cost_ranking_item_num;
    public int active_wing_soul;
    public int success_prab;
    public int base_success_prab;

    /// <summary>
    /// The properties a wing adds, in the order of propValueList.
    /// </summary>
    public static readonly E_PROPERTY[] propTypeList = new E_PROPERTY[]
    {
        E_PROPERTY.MAX_HP, E_PROPERTY.MAX_MP, E_PROPERTY.ATK, E_PROPERTY.DEF, E_PROPERTY.CRI, E_PROPERTY.DODGE,
        E_PROPERTY.CRI_ADD, E_PROPERTY.POISON, E_PROPERTY.BURN, E_PROPERTY.FREEZE, E_PROPERTY.SILENCE,
        E_PROPERTY.DAZZLE, E_PROPERTY.SLOW,
    };
}
