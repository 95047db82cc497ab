using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// Reads the CSV tables. A table comes from the configuration package that AssetBundleDownloader
/// unpacked (CSVDict, keyed by the lower-case entry name) when the package holds it, else from the
/// TextAsset of that name under Resources.
/// Format: comma-separated, first line the column names, one row a line; a cell may be quoted with
/// '"' (a doubled quote inside stands for one); blank lines and lines of empty cells are skipped.
/// A list cell holds its elements separated by ';'.
/// </summary>
public static class CSVHelper
{
    private static readonly char[] ARRAY_SPLIT = new char[] { ';' };

    /// <summary>
    /// Returns the rows of the table, or an empty array when no source holds it. bReleaseCache
    /// asks the downloader to drop the unpacked text once it is read.
    /// </summary>
    public static SingleContent[] ReadConfigFromCSV(string strName, bool bReleaseCache = false)
    {
        string strText = _LoadText(strName, bReleaseCache);
        if (strText == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.LogError("CSV table not found: " + strName);
            }
            return new SingleContent[0];
        }
        return ParseCSV(strText);
    }

    private static string _LoadText(string strName, bool bReleaseCache)
    {
        AssetBundleDownloader downloader = AssetBundleDownloader.Instance();
        if (downloader != null && downloader.CSVDict != null)
        {
            string strKey = strName.ToLower();
            foreach (string strEntry in new string[] { strKey + ".csv", strKey, "configs/" + strKey + ".csv" })
            {
                string strText = downloader.getCsvCache(strEntry);
                if (strText != null)
                {
                    if (bReleaseCache)
                    {
                        AssetBundleHelper.removeCsvCache(strEntry);
                    }
                    return strText;
                }
            }
        }
        TextAsset asset = Resources.Load(strName) as TextAsset;
        if (asset == null)
        {
            return null;
        }
        return asset.text;
    }

    /// <summary>
    /// Splits the text into rows keyed by the header line's column names. A row shorter than the
    /// header leaves its last columns empty.
    /// </summary>
    private static SingleContent[] ParseCSV(string strText)
    {
        List<SingleContent> rows = new List<SingleContent>();
        if (string.IsNullOrEmpty(strText))
        {
            return rows.ToArray();
        }
        if (strText[0] == '\uFEFF')
        {
            strText = strText.Substring(1);
        }
        List<List<string>> lines = _SplitRecords(strText);
        if (lines.Count == 0)
        {
            return rows.ToArray();
        }
        List<string> header = lines[0];
        for (int i = 1; i < lines.Count; i++)
        {
            List<string> cells = lines[i];
            if (cells.TrueForAll(string.IsNullOrEmpty))
            {
                // A line of empty cells only (",,,") holds no row.
                continue;
            }
            Dictionary<string, string> dict = new Dictionary<string, string>();
            for (int j = 0; j < header.Count; j++)
            {
                string strColumn = header[j].Trim();
                if (strColumn.Length == 0 || dict.ContainsKey(strColumn))
                {
                    continue;
                }
                dict[strColumn] = j < cells.Count ? cells[j] : string.Empty;
            }
            rows.Add(new SingleContent(dict));
        }
        return rows.ToArray();
    }

    private static List<List<string>> _SplitRecords(string strText)
    {
        List<List<string>> records = new List<List<string>>();
        List<string> record = new List<string>();
        StringBuilder cell = new StringBuilder();
        bool bQuoted = false;
        bool bAny = false;
        for (int i = 0; i < strText.Length; i++)
        {
            char c = strText[i];
            if (bQuoted)
            {
                if (c == '"')
                {
                    if (i + 1 < strText.Length && strText[i + 1] == '"')
                    {
                        cell.Append('"');
                        i++;
                    }
                    else
                    {
                        bQuoted = false;
                    }
                }
                else
                {
                    cell.Append(c);
                }
                continue;
            }
            if (c == '"')
            {
                bQuoted = true;
                bAny = true;
            }
            else if (c == ',')
            {
                record.Add(cell.ToString());
                cell.Length = 0;
                bAny = true;
            }
            else if (c == '\r' || c == '\n')
            {
                if (c == '\r' && i + 1 < strText.Length && strText[i + 1] == '\n')
                {
                    i++;
                }
                if (bAny || cell.Length > 0)
                {
                    record.Add(cell.ToString());
                    records.Add(record);
                }
                record = new List<string>();
                cell.Length = 0;
                bAny = false;
            }
            else
            {
                cell.Append(c);
                bAny = true;
            }
        }
        if (bAny || cell.Length > 0)
        {
            record.Add(cell.ToString());
            records.Add(record);
        }
        return records;
    }

    /// <summary>
    /// Splits a list cell into its elements; null for an empty cell.
    /// </summary>
    public static string[] ConvertToArrayData(string strData)
    {
        if (string.IsNullOrEmpty(strData))
        {
            return null;
        }
        string[] parts = strData.Split(ARRAY_SPLIT, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < parts.Length; i++)
        {
            parts[i] = parts[i].Trim();
        }
        return parts;
    }

    public static int[] ArrayDataConvertToInt(string[] arrData)
    {
        if (arrData == null)
        {
            return new int[0];
        }
        int[] values = new int[arrData.Length];
        for (int i = 0; i < arrData.Length; i++)
        {
            values[i] = int.Parse(arrData[i], CultureInfo.InvariantCulture);
        }
        return values;
    }

    public static float[] ArrayDataConvertToFloat(string[] arrData)
    {
        if (arrData == null)
        {
            return new float[0];
        }
        float[] values = new float[arrData.Length];
        for (int i = 0; i < arrData.Length; i++)
        {
            values[i] = float.Parse(arrData[i], CultureInfo.InvariantCulture);
        }
        return values;
    }

    /// <summary>
    /// Each element is an enum member's name or number.
    /// </summary>
    public static T[] ArrayDataConvertToType<T>(string[] arrData) where T : struct
    {
        if (arrData == null)
        {
            return new T[0];
        }
        T[] values = new T[arrData.Length];
        for (int i = 0; i < arrData.Length; i++)
        {
            values[i] = (T)Enum.Parse(typeof(T), arrData[i], true);
        }
        return values;
    }

    public static Vector2 ArrayDataConvertToVector2(string[] arrData)
    {
        float[] values = ArrayDataConvertToFloat(arrData);
        return new Vector2(values.Length > 0 ? values[0] : 0f, values.Length > 1 ? values[1] : 0f);
    }

    public static Vector3 ArrayDataConvertToVector3(string[] arrData)
    {
        float[] values = ArrayDataConvertToFloat(arrData);
        return new Vector3(values.Length > 0 ? values[0] : 0f, values.Length > 1 ? values[1] : 0f, values.Length > 2 ? values[2] : 0f);
    }
}
