/// <summary>
/// One row of the property description table (PropertyDesc_mobile), keyed by ID: the text shown for a property (ids above 1000 describe real values).
/// </summary>
public class PropertyDescConfig
{
    public int ID;
    public string Chinese;

    /// <summary>
    /// The text to show for the property.
    /// </summary>
    public string GetValue()
    {
        return Chinese;
    }
}
