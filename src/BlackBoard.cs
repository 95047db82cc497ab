/*
 * Keeps four separate name-to-value tables, one per value type, so one name can exist as a bool
 * and as an int at the same time without clashing. Every public accessor goes through three
 * generic helpers, and those helpers hold the missing-name rules: adding refuses a duplicate,
 * while getting or setting an unknown name logs an error instead of throwing. Clear empties all
 * four tables together.
 */
using System.Collections.Generic;

/// <summary>
/// Named values that AI scripts and level scripts share: bools, ints, floats and strings. Add
/// creates a value (false if the name exists); Set and Get reach an existing one.
/// </summary>
public class BlackBoard
{
    private Dictionary<string, bool> m_dictBool = new Dictionary<string, bool>();
    private Dictionary<string, int> m_dictInt = new Dictionary<string, int>();
    private Dictionary<string, float> m_dictFloat = new Dictionary<string, float>();
    private Dictionary<string, string> m_dictString = new Dictionary<string, string>();

    /// <summary>
    /// When the name already exists, the method returns false and keeps the old value; change an
    /// existing value through Set instead. A null name throws from the dictionary.
    /// </summary>
    private static bool _Add<T>(Dictionary<string, T> dict, string strName, T value)
    {
        if (dict.ContainsKey(strName))
            return false;
        dict[strName] = value;
        return true;
    }

    private static T _Get<T>(Dictionary<string, T> dict, string strName)
    {
        T value;
        // On a miss, TryGetValue leaves value at its default, so an unknown name logs and then
        // returns false, 0, 0f or null rather than throwing.
        if (!dict.TryGetValue(strName, out value))
        {
            Logger.LogError("BlackBoard has no value:" + strName);
        }
        return value;
    }

    private static void _Set<T>(Dictionary<string, T> dict, string strName, T value)
    {
        // Set never creates an entry: an unknown name is logged and the value is dropped, so each
        // name must be Added before use.
        if (!dict.ContainsKey(strName))
        {
            Logger.LogError("BlackBoard has no value:" + strName);
            return;
        }
        dict[strName] = value;
    }

    public bool AddBoolValue(string strName, bool bValue) { return _Add(m_dictBool, strName, bValue); }
    public bool GetBoolValue(string strName) { return _Get(m_dictBool, strName); }
    public void SetBoolValue(string strName, bool bValue) { _Set(m_dictBool, strName, bValue); }
    public bool HaveBoolValue(string strName) { return m_dictBool.ContainsKey(strName); }

    public bool AddIntValue(string strName, int iValue) { return _Add(m_dictInt, strName, iValue); }
    public int GetIntValue(string strName) { return _Get(m_dictInt, strName); }
    public void SetIntValue(string strName, int iValue) { _Set(m_dictInt, strName, iValue); }
    public bool HaveIntValue(string strName) { return m_dictInt.ContainsKey(strName); }
    /// <summary>
    /// These are a read followed by a write, so a value of 3 becomes 4. On an unknown name both
    /// helpers log an error and nothing is stored.
    /// </summary>
    public void IncIntValue(string strName) { _Set(m_dictInt, strName, _Get(m_dictInt, strName) + 1); }
    public void DecIntValue(string strName) { _Set(m_dictInt, strName, _Get(m_dictInt, strName) - 1); }

    public bool AddFloatValue(string strName, float fValue) { return _Add(m_dictFloat, strName, fValue); }
    public float GetFloatValue(string strName) { return _Get(m_dictFloat, strName); }
    public void SetFloatValue(string strName, float fValue) { _Set(m_dictFloat, strName, fValue); }
    public bool HaveFloatValue(string strName) { return m_dictFloat.ContainsKey(strName); }

    public bool AddStringValue(string strName, string strValue) { return _Add(m_dictString, strName, strValue); }
    public string GetStringValue(string strName) { return _Get(m_dictString, strName); }
    public void SetStringValue(string strName, string strValue) { _Set(m_dictString, strName, strValue); }
    public bool HaveStringValue(string strName) { return m_dictString.ContainsKey(strName); }

    public void Clear()
    {
        m_dictBool.Clear();
        m_dictInt.Clear();
        m_dictFloat.Clear();
        m_dictString.Clear();
    }
}
