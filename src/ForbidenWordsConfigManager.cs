/*
 * Loads forbidden-word entries from the ForbidenWords_mobile table on the first Instance() call,
 * then checks or masks text against them. Filter answers whether text is acceptable. FilterText
 * returns text with matched words replaced by asterisks. SetLimitLength checks a name's width,
 * counting each character that encodes to more than one byte as two. Under Chinese localization
 * both Filter and FilterText strip spaces first, so a word split by spaces still matches.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 屏蔽字配置
/// </summary>
public sealed class ForbidenWordsConfig
{
    public string text { get; set; }
}

public class ForbidenWordsConfigManager
{
    #region 配置

    const string CSV_PATH = "ForbidenWords_mobile";

    private static ForbidenWordsConfigManager _Instance;
    
    public static ForbidenWordsConfigManager Instance()
    {
        if (_Instance == null)
        {
            _Instance = new ForbidenWordsConfigManager();
            _Instance.InitCSVCofig();
        }

        return _Instance;
    }

    private List<ForbidenWordsConfig> _datas;
    private void InitCSVCofig()
    {
        if (_datas == null)
        {
            _datas = new List<ForbidenWordsConfig>();
        }

        SingleContent[] contents = CSVHelper.ReadConfigFromCSV(CSV_PATH, true);
        foreach (SingleContent sc in contents)
        {
            ForbidenWordsConfig config = AnalyzeConfig(sc);
            if (config != null)
            {
                _datas.Add(config);
            }
        }
    }
    private ForbidenWordsConfig AnalyzeConfig(SingleContent sc)
    {
        ForbidenWordsConfig config = new ForbidenWordsConfig();

        if (!string.IsNullOrEmpty(sc["ForbidenWords"]))
        {
            config.text = sc["ForbidenWords"];
        }

        return config;
    }

    #endregion


    //所有文本的统一屏蔽方法
    //返回 true：不屏蔽， false：屏蔽 
    public bool Filter(string text)
    {
        // Empty input, and Chinese input made only of spaces, is rejected as false.
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Chinese)
        {
            text = text.Replace(" ", string.Empty);
        }
        
        if (text == string.Empty)
        {
            return false;
        }

		foreach (ForbidenWordsConfig fwc in _datas)
		{
			// A row with an empty ForbidenWords cell leaves text null, so such rows are skipped.
			if (fwc.text != null && text.Contains(fwc.text))
			{
				return false;
			}
            
        }

        // After the table words, text containing a backslash or a line break is also rejected,
        // whatever the table holds.
        foreach (string forbidenStr in m_arrForbiden)
        {
            if (text.Contains(forbidenStr))
            {
                return false;
            }
        }

        return true;
    }

    public bool SetLimitLength(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        // Width must be at most 14 in every language, and at least 3 for Korean or at least 5
        // otherwise. For example, three characters that each encode to several bytes count 6 and
        // pass, while two such characters count 4 and fail outside Korean.
        int limitLength = GetStringLength(name);

        switch (LocalizationRectiflerBase.CurLocaliztionType)
        {
            case E_LocalizationType.Korean:
                if (limitLength > _constMaxNameLength)
                {
                    return false;
                }

                if (limitLength < 3)
                {
                    return false;
                }
                break;

            default:
                if (limitLength > _constMaxNameLength)
                {
                    return false;
                }

                if (limitLength < 5)
                {
                    return false;
                }
                break;
        }

        return true;
    }
    private const int _constMaxNameLength = 14;
    private int GetStringLength(string text)
    {
        int length = 0;
        for (int i = 0; i < text.Length;i++)
        {
            // Encoding.Default follows the platform's default encoding, so which characters count
            // as 2 can differ between systems.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(text.Substring(i,1));
            if (bytes.Length > 1)
            {
                length += 2;
            }
            else
            {
                length += 1;
            }
        }
        return length;
    }
    //统一的显示文本替换敏感词方法
    public string FilterText(string text)
    {
        // If nothing matches, the original text is returned with its spaces. Once any word
        // matches, the returned text is the space-stripped version for Chinese. Each match is
        // replaced by one asterisk per character of the word, and later words are searched in the
        // already masked text.
        string srcText = text;

        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Chinese)
        {
            text = text.Replace(" ", string.Empty);
        }

        if (text == string.Empty)
        {
            return text;
        }

        bool filterMark = false;

        foreach (ForbidenWordsConfig fwconfig in _datas)
        {
            if (fwconfig.text != null && text.Contains(fwconfig.text))
            {
                string replaceStr = string.Empty;
                for (int i = 0; i < fwconfig.text.Length; ++i)
                {
                    replaceStr += "*";
                }
                text = text.Replace(fwconfig.text, replaceStr);

                filterMark = true;
            }

        }

        if (filterMark)
        {
            return text;
        }
        else
        {
            return srcText;
        }
    }


    //特殊情况下的特殊屏蔽字组
    string[] m_arrForbiden = new string[] { @"\", "\n", "\r\n" };


}
