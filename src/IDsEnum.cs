/*
 * Gives each enum-wrapper type a cache holding one instance per enum value, plus a lazily built
 * shared instance used only to ask for the invalid value. Statics exist once per closed generic
 * type, so CLoginState and CLoginTask keep separate caches.
 */
using System.Collections.Generic;

public abstract class IDsEnum<T_Enum, T_Type> : IEnumVal<T_Enum> where T_Type : IEnumVal<T_Enum>, new()
{
    static Dictionary<T_Enum, T_Type> s_enumClasses = new Dictionary<T_Enum, T_Type>();

    static T_Type s_singleIns = null;

    T_Type GetStaticIns()
    {
        if (null == s_singleIns)
        {
            s_singleIns = new T_Type();
        }

        return s_singleIns;
    }

    public T_Enum StaticGetInvalidEnum()
    {
        return GetStaticIns().GetInvalidEnum();
    }

    /// <summary>
    /// The first call for a value builds the instance and stamps its EnumVal, and later calls for
    /// that value return the same object.
    /// </summary>
    public T_Type GetEnumIns(T_Enum inEnum)
    {
        if(!s_enumClasses.ContainsKey(inEnum))
        {
            s_enumClasses[inEnum] = new T_Type();

            T_Type enumIns = s_enumClasses[inEnum];
            enumIns.EnumVal = inEnum;
        }

        return s_enumClasses[inEnum];
    }
}
