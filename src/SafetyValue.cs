/// <summary>
/// Converts any object to int, float, double, long or string through its ToString text without
/// throwing: null or text that fails to parse yields 0, or an empty string for the string form. For
/// example "42" gives 42 and "12a" gives 0.
/// </summary>
public class SafetyValue
{
    /// <summary>
    /// 类型安全的将字符串解析成int,解析失败返回0
    /// </summary>
    /// <param name="str"></param>
    public static int TryParseInt(object str)
    {
        int num = 0;
        if (str != null)
        {
            // TryParse leaves num at 0 on failure, overflow included, so "3000000000" gives 0.
            int.TryParse(str.ToString(), out num);
        }
        return num;
    }

    public static float TryParseFloat(object str)
    {
        float number = 0f;
        if (str != null)
        {
            float.TryParse(str.ToString(), out number);
        }
        return number;
    }

    public static double TryParseDouble(object str)
    {
        double number = 0d;
        if (str != null)
        {
            double.TryParse(str.ToString(), out number);
        }
        return number;
    }
    /// <summary>
    /// 类型安全的将字符串解析成Long,解析失败返回0
    /// </summary>
    /// <param name="str"></param>
    public static long TryParseLong(object str)
    {
        long num = 0L;
        if (str != null)
        {
            long.TryParse(str.ToString(), out num);
        }
        return num;
    }
    /// <summary>
    /// 类型安全的将字符串解析成string,解析失败返回string.Empty
    /// </summary>
    /// <param name="str"></param>
    public static string TryParseString(object str)
    {
        string strr = string.Empty;
        if (str != null)
        {
            strr = str.ToString();
        }
        return strr;
    }
}
