/// <summary>One item's properties summed for its evaluation (BagManager), one value a property.</summary>
public class ActorPropertyItemForEvaluation
{
    private float[] m_values = new float[(int)E_PROPERTY.CAPACITY];

    public float getProperty(E_PROPERTY prop)
    {
        return m_values[(int)prop];
    }

    public void setProperty(E_PROPERTY prop, float value)
    {
        m_values[(int)prop] = value;
    }

    public void clearExtend()
    {
        System.Array.Clear(m_values, 0, m_values.Length);
    }
}
