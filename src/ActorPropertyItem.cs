/// <summary>One layer of an actor's properties (base, equipment, gems, buffs, ...): a value for
/// each E_PROPERTY.</summary>
public class ActorPropertyItem
{
    private float[] m_values = new float[(int)E_PROPERTY.CAPACITY + 1];

    public float getProperty(E_PROPERTY prop)
    {
        return m_values[(int)prop];
    }

    public void setProperty(E_PROPERTY prop, float value)
    {
        m_values[(int)prop] = value;
    }

    /// <summary>Copies the values into dest (as far as it reaches).</summary>
    public void clonedList(float[] dest)
    {
        System.Array.Copy(m_values, dest, System.Math.Min(m_values.Length, dest.Length));
    }

    /// <summary>Every value of the layer back to 0.</summary>
    public void clearExtend()
    {
        System.Array.Clear(m_values, 0, m_values.Length);
    }
}
