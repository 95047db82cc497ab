/// <summary>
/// One row of the pet table (Pet_mobile), keyed by id: one level of a pet group.
/// </summary>
public class PetConfig
{
    public uint id;
    public string name;
    public uint group_id;
    public uint level;
    public int rank;
    public int actorCfgId;
    public uint attack_id;
    public uint[] skillIdList;
    public int star;
    public uint nextId;
    public uint prevId;
    public string iconBodyName;
    public uint item_type;
    public int cost_exp_item;
    public uint activate_item;
    public uint activate_item_num;
    public int activate_cost_num;
    public uint activate_crystal;
    public string iconHeadAtlas;
    public string iconHeadName;
    public float hp;
    public float damage;
    public float hit;
    public float dodge;
    public float crit_rate;
    public float crit_power;
    public float damage_reduction;
    public E_PROPERTY attr_type_add_owner;
    public float attr_add_owner;
}
