/*
 * Collects static, language-dependent switches for UI text, sound and prices. Each one reads the
 * shared current language in LocalizationRectiflerBase, so its result follows that value at the
 * moment of the call.
 */
using UnityEngine;

public class LocalizationHelper
{
    /// <summary>
    /// 转换中文符号为英文符号
    /// </summary>
    /// <param name="oriStr"></param>
    /// <returns></returns>
    public static string ConvertChineseSymbolToEnglishSymbol(string oriStr)
    {
        if (string.IsNullOrEmpty(oriStr))
        {
            return oriStr;
        }
        if (!IsNeedConvertChineseSymbolToEnglishSymbol())
        {
            return oriStr;
        }
        // Only the full-width comma and the two curly double quotes are replaced; other full-width
        // marks are left as they are.
        oriStr = oriStr.Replace("，", ",");
        oriStr = oriStr.Replace("“", "\"");
        oriStr = oriStr.Replace("”", "\"");
        return oriStr;
    }


    public static bool IsNeedConvertChineseSymbolToEnglishSymbol()
    {
        // True only for Chinese and Traditional Chinese.
        if (LocalizationRectiflerBase.CurLocaliztionType != E_LocalizationType.Chinese && LocalizationRectiflerBase.CurLocaliztionType != E_LocalizationType.TraditionalChinese)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 设置loadingUI加载过程中的图片以及文本是否采用 v/vss/vssc 的格式，
    /// </summary>
    /// <returns></returns>
    public static bool IsLoadingUIUseAtlas()
    {
        // Always false, whatever the language.
        return false;
    }

    public static bool CreateNameUI_RollBtn_IsShow()
    {
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Korean)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 针对越南，角色骰子加点音效屏蔽
    /// </summary>
    /// <returns></returns>
    public static bool ForbidPlayVoice()
    {
        E_LocalizationType type = LocalizationRectiflerBase.CurLocaliztionType;
        switch (type)
        {
            case E_LocalizationType.Vietnamese:
                return true;
        }
        return false;
    }

    public static bool IsReplaceSpaceToNull()
    {
        // Chinese is the only language for which this returns true.
        E_LocalizationType type = LocalizationRectiflerBase.CurLocaliztionType;
        switch (type)
        {
            case E_LocalizationType.Chinese:
                return true;
        }
        return false;
    }

    public static string FormatPayPriceToString(RechargeListItem item)
    {
        string desString = "";
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Korean)
        {
            // Every branch wraps its first field in color markup; Korean shows the amount before
            // the unit, and the other branches show the unit first.
            desString = string.Format( "[FF8A00]{0}[-]{1}", item.needMoney, item.unitType);
            return desString;
        }
        else if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.English)
        {
            // English treats needMoney as hundredths: 499 becomes 4.99 and 500 becomes 5.00.
            desString = string.Format("[FF8A00]{0}[-]{1}", item.unitType, ((float)item.needMoney * 0.01f).ToString("0.00"));
            return desString;
        }
        else if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.TraditionalChinese)
        {
            // Traditional Chinese with a zero amount shows a string-table text instead of a price.
            if (item.needMoney!=0)
            {
                desString = string.Format("[FF8A00]{0}[-]{1}", item.unitType, item.needMoney);
            }
            else
            {
                desString = GUIHelper.ParseStringTable(1051007);
            }
        }
        else
        {
            desString = string.Format("[FF8A00]{0}[-]{1}", item.unitType, item.needMoney);
        }
        return desString;
    }

    /// <summary>
    /// 针对泰文，在输入本局战况结束按钮文本内容后，会插入换行符号
    /// </summary>
    /// <param name="str"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string ThailandInsert(string str, int index)
    {
        if (LocalizationRectiflerBase.CurLocaliztionType == E_LocalizationType.Thailand)
        {
            // index must lie between 0 and the string's length, or Insert throws; for other
            // languages the string comes back unchanged, without any check on index.
            str = str.Insert(index, "\n");
        }
        return str;
    }


}
