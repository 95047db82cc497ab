/// <summary>
/// The price of one action point purchase of the day (AddAP_mobile), keyed by its number in the day (from 1).
/// </summary>
public class AddAPConfig
{
    public uint times;
    public int cost_crystal;
    public int add_ap;
}
