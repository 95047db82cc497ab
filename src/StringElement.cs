/*
 * Pairs a string value with a boolean flag, m_bIgnore, which defaults to false.
 */
using UnityEngine;

public class StringElement
{
    public string m_strValue = null;
    public bool m_bIgnore = false;

    public StringElement(string strValue, bool bIgnore = false)
	{
        this.m_strValue = strValue;
        this.m_bIgnore = bIgnore;
	}
}
