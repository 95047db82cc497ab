/*
 * Base for enum wrappers: holds one enum value and makes subclasses define which value is invalid.
 */
using UnityEngine;

public abstract class IEnumVal<T_Enum>
{
    private T_Enum m_enumVal;

    public T_Enum EnumVal
    {
        get { return m_enumVal; }
        set { m_enumVal = value; }
    }

    public abstract T_Enum GetInvalidEnum();

    public abstract bool IsInvalidEnum();
}
