/// <summary>
/// An actor's properties as layers (E_PROPERTY_ITEM_TYPE): the layers below CAPACITY add up to
/// the STATIC and FINAL layers, which the subclasses (player, pet, monster) derive with their own
/// formulas.
/// </summary>
public abstract class ActorProperty
{
    /// <summary>
    /// One ActorPropertyItem per E_PROPERTY_ITEM_TYPE value below MAX, indexed by the enum's
    /// integer value. The named fields below are not separate items but references into this array.
    /// </summary>
    protected ActorPropertyItem[] m_propertyList;
    protected ActorPropertyItem m_base;
    protected ActorPropertyItem m_equip;
    protected ActorPropertyItem m_refined;
    protected ActorPropertyItem m_petAdd;
    protected ActorPropertyItem m_buff;
    protected ActorPropertyItem m_static;
    protected ActorPropertyItem m_final;
    protected ActorPropertyItem m_guardian;

    protected ActorProperty()
    {
        // Every slot gets its own item before the aliases are taken. So no layer is ever null, and
        // each named field shares its object with getPropertyItem(type).
        m_propertyList = new ActorPropertyItem[(int)E_PROPERTY_ITEM_TYPE.MAX];
        for (int i = 0; i < m_propertyList.Length; ++i)
        {
            m_propertyList[i] = new ActorPropertyItem();
        }
        m_base = m_propertyList[(int)E_PROPERTY_ITEM_TYPE.BASE];
        m_equip = m_propertyList[(int)E_PROPERTY_ITEM_TYPE.EQUIP];
        m_refined = m_propertyList[(int)E_PROPERTY_ITEM_TYPE.REFINED];
        m_petAdd = m_propertyList[(int)E_PROPERTY_ITEM_TYPE.PET_ADD];
        m_buff = m_propertyList[(int)E_PROPERTY_ITEM_TYPE.BUFF];
        m_static = m_propertyList[(int)E_PROPERTY_ITEM_TYPE.STATIC];
        m_final = m_propertyList[(int)E_PROPERTY_ITEM_TYPE.FINAL];
        m_guardian = m_propertyList[(int)E_PROPERTY_ITEM_TYPE.GUARDIAN];
    }

    public abstract void setProperty(E_PROPERTY_ITEM_TYPE type, E_PROPERTY prop, float value, bool isNeedRecalcu = true);

    /// <summary>
    /// A no-op here, so callers may invoke it on any actor whether or not a subclass overrides it.
    /// </summary>
    public virtual void upgradeLevel(int level, float fEnergy = 1.0f)
    {
    }

    public virtual void ReleasePluginProp()
    {
    }

    /// <summary>
    /// Writes only the BASE layer object. getFinalProperty and getStaticProperty read other
    /// objects.
    /// </summary>
    protected virtual void updateBaseProperty(E_PROPERTY prop, float val)
    {
        m_base.setProperty(prop, val);
    }

    public float getFinalProperty(E_PROPERTY prop)
    {
        return m_final.getProperty(prop);
    }

    public float getStaticProperty(E_PROPERTY prop)
    {
        return m_static.getProperty(prop);
    }

    public float getProperty(E_PROPERTY_ITEM_TYPE type, E_PROPERTY prop)
    {
        // Indexes the layer by the enum's integer value, so a type of MAX or more throws
        // IndexOutOfRangeException.
        return m_propertyList[(int)type].getProperty(prop);
    }

    public ActorPropertyItem getPropertyItem(E_PROPERTY_ITEM_TYPE type)
    {
        return m_propertyList[(int)type];
    }

    /// <summary>The derived layers (STATIC, FINAL) start over before the sums are rebuilt.</summary>
    protected void _InitValue()
    {
        // clearExtend is called on the two derived layers only. The input layers below them are
        // left as they are.
        m_static.clearExtend();
        m_final.clearExtend();
    }
}
