/// <summary>
/// The guardian revival row of the bag screen: the cost label and the owned-count label.
/// </summary>
[System.Serializable]
public class GuardianItem
{
    public UILabel CostLabel;
    public UILabel CountLabel;
}
