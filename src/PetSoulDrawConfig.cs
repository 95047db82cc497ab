/// <summary>
/// One row of the pet soul draw table (PetSoulDraw_mobile), keyed by id.
/// </summary>
public class PetSoulDrawConfig
{
    public uint id;
    public uint level_require_of_start;
    public uint prestige_req;
}
