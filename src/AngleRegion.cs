/// <summary>
/// A range of angles in degrees, from..to.
/// </summary>
public class AngleRegion
{
    public float from;
    public float to;

    public AngleRegion(float from, float to)
    {
        this.from = from;
        this.to = to;
    }
}
