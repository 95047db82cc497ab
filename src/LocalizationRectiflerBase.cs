/*
 * Base for components that adjust an object per language. Each subclass exposes its typed entry
 * array through mDatas and applies one entry in Rectify. At Start, unless the current language is
 * Chinese, the first entry whose type is the current language or All is applied. The static
 * CurLocaliztionType is read by every rectifier and by LocalizationHelper, so it must hold the
 * final language before these components start.
 */
using System.Collections.Generic;
using UnityEngine;


public class RectiflerRootData
{
    public string m_rootindex;
    public string m_rootName;
    public bool m_enable;
    public string m_boxCR;
    public string m_posR;
    public string m_labelR;
    public string m_rotationR;
    public string m_scaleR;
    public string m_spriteR;
}

[System.Serializable]
public class LocalizationRectiflerData
{
    public E_LocalizationType mType;
}

public class LocalizationRectiflerBase : MonoBehaviour
{
    public static E_LocalizationType CurLocaliztionType = E_LocalizationType.English;

    /// <summary>
    /// 执行矫正操作
    /// </summary>
    /// <param name="data"></param>
    protected virtual void Rectify(LocalizationRectiflerData data)
    {
    }
    /// <summary>
    /// 特化后的Data,根据需求自行重写返回
    /// </summary>
    protected virtual LocalizationRectiflerData[] mDatas
    {
        // Returning null here makes a component without an override skip both rectifying and JSON
        // output.
        get { return null; }
        set { }
    }

    private void Start()
    {
        if (CurLocaliztionType != E_LocalizationType.Chinese)
        {
            HandleRectify();
        }
    }

    private void HandleRectify()
    {
        if (mDatas == null)
        {
            return;
        }
        // Array order decides precedence, so an All entry placed before a language entry shadows
        // it.
        for (int i = 0; i < mDatas.Length; i++)
        {
            if (mDatas[i].mType == CurLocaliztionType || mDatas[i].mType == E_LocalizationType.All)
            {
                Rectify(mDatas[i]);
                break;
            }
        }
    }

    public virtual string ParseDatasToJson()
    {
        if (mDatas == null)
        {
            return string.Empty;
        }
        string _json = string.Empty;
        if (mDatas.Length > 0)
        {
            for (int i = 0; i < mDatas.Length; i++)
            {
                // The & is left out only after the array's last index, so when that last entry
                // does not match, the result ends with &.
                if (mDatas[i].mType == CurLocaliztionType || mDatas[i].mType == E_LocalizationType.All)
                {
                    _json += React.JsonSerializer.Encode(mDatas[i]);
                    //最后一个不添加 &
                    if (i != mDatas.Length - 1)
                    {
                        _json += "&";
                    }
                }
            }
        }
        return _json;
    }

    public string[] ParseToJsons(string _json)
    {
        if (!_json.Contains("&"))
        {
            return new string[] { _json };
        }
        string[] jsons = _json.Split(new char[] { '&' });
        if (jsons == null)
        {
            if (Logger.ms_bEnabled)
            {
                Logger.Log("解析文本失败：" + _json);
            }
            return null;
        }
        else
        {
            return jsons;
        }
    }

    public T[] JsonToDatas<T>(string _json) where T : LocalizationRectiflerData
    {
        Debug.Log("JsonToDatas : " + _json);
        string[] jsons = ParseToJsons(_json);
        if (jsons != null)
        {
            List<T> jsonAssets = new List<T>();
            for (int i = 0; i < jsons.Length; i++)
            {
                var json = React.JsonSerializer.Decode(jsons[i]) as T;
                if (json != null)
                {
                    jsonAssets.Add(json);
                }
                else
                {
                    Debug.LogError("错误：" + jsons[i]);
                }
            }
            List<T> datas = new List<T>();
            if (mDatas != null)
                for (int i = 0; i < mDatas.Length; i++)
                {
                    if (mDatas[i] != null)
                    {
                        // Each existing entry is replaced by the first decoded entry of the same
                        // type, which is then removed from the pool. Existing order is kept and
                        // null entries are dropped. Example: existing English and Korean with
                        // decoded Korean and Thai gives English, the new Korean, then Thai.
                        var data = jsonAssets.Find(x => x.mType == mDatas[i].mType);
                        if (data == null)
                        {
                            // This cast requires the existing entries to be of type T.
                            datas.Add((T)mDatas[i]);
                        }
                        else
                        {
                            datas.Add(data);
                            jsonAssets.Remove(data);
                        }
                    }
                }
            if (jsonAssets.Count > 0)
            {
                //将未更改的类型重新添加到Database  不然下次载入就会丢失  
                for (int i = 0; i < jsonAssets.Count; i++)
                {
                    datas.Add(jsonAssets[i]);
                }
            }
            return datas.ToArray();
        }
        else
        {
            return null;
        }
    }
}
