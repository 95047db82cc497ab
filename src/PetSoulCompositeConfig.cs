/// <summary>
/// One row of the pet soul composition table (PetSoulComposite_mobile), keyed by id.
/// </summary>
public class PetSoulCompositeConfig
{
    public uint id;
    public int[] soul_fragment;
}
