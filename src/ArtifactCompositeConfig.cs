/// <summary>
/// One artifact composition (ArtifactComposite_mobile): three elements and its gold cost.
/// </summary>
public class ArtifactCompositeConfig
{
    public int ID;
    public int[] elementIDs; // the three elements, in any order
    public int costGold;
}
