/*
 * Wraps a value from the JSON deserializer so callers can walk nested objects and arrays with
 * string and int indexers, then convert a leaf with an explicit cast. Parse and Wrap are the entry
 * points, and each indexer step allocates a new wrapper around the child value. Indexing assumes
 * the wrapped value is a string-keyed Dictionary or an ArrayList and throws InvalidCastException
 * otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using React;
using UnityEngine;

/// <summary>
/// miniJson数据包装类
/// </summary>
public class MiniJsonData
{
    /// <summary>
    /// Raw value held as-is; the Dictionary and ArrayList casts hand back this same reference.
    /// </summary>
    public object mData;

    public MiniJsonData(object obj)
    {
        mData = obj;
    }

    public MiniJsonData this[string prop_name]
    {
        get
        {
            var hashData = (Dictionary<string, object>)mData;
            // A missing key yields null rather than a wrapper, so a chain such as data["a"]["b"]
            // throws NullReferenceException when "a" is absent.
            if (!hashData.ContainsKey(prop_name))
            {
                return null;
            }
            var obj = hashData[prop_name];
            return new MiniJsonData(obj);
        }
    }

    public MiniJsonData this[int index]
    {
        get
        {
            var arrayData = (ArrayList)mData;
            var obj = arrayData[index];
            return new MiniJsonData(obj);
        }
    }

    /// <summary>
    /// Unlike the constructor, gives null for null input instead of a wrapper around null.
    /// </summary>
    public static MiniJsonData Wrap(object obj)
    {
        if (obj == null)
        {
            return null;
        }
        return new MiniJsonData(obj);
    }

    public static MiniJsonData Parse(string content)
    {
        var obj = MiniJSON.Json.Deserialize(content);
        return new MiniJsonData(obj);
    }

    public override string ToString()
    {
        return Convert.ToString(mData);
    }

    public static explicit operator bool(MiniJsonData mjd)
    {
        return Convert.ToBoolean(mjd.mData);
    }
    public static explicit operator int(MiniJsonData mjd)
    {
        return Convert.ToInt32(mjd.mData);
    }
    public static explicit operator float(MiniJsonData mjd)
    {
        return Convert.ToSingle(mjd.mData);
    }
    public static explicit operator double(MiniJsonData mjd)
    {
        return Convert.ToDouble(mjd.mData);
    }
    public static explicit operator string(MiniJsonData mjd)
    {
        return Convert.ToString(mjd.mData);
    }
    public static explicit operator Dictionary<string, object>(MiniJsonData mjd)
    {
        return (Dictionary<string, object>)mjd.mData;
    }
    public static explicit operator ArrayList(MiniJsonData mjd)
    {
        return (ArrayList)mjd.mData;
    }
}
