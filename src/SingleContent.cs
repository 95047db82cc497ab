using System.Collections.Generic;

/// <summary>
/// One data row of a CSV table: the cells by column name. A column the table lacks reads as null.
/// </summary>
public class SingleContent
{
    private Dictionary<string, string> m_Cells;

    public SingleContent(Dictionary<string, string> cells)
    {
        m_Cells = cells;
    }

    public string this[string strColumn]
    {
        get
        {
            string strValue;
            if (strColumn != null && m_Cells.TryGetValue(strColumn, out strValue))
            {
                return strValue;
            }
            return null;
        }
    }
}
