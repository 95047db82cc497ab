/*
 * Small value type that holds a line's ID, name and ELineState, all set by its constructor.
 */
using UnityEngine;




public struct stLine
{
    public int m_iID;
    public string m_strName;
    public ELineState m_eState;

    public stLine(int iID, string strName, ELineState eState)
    {
        m_iID = iID;
        m_strName = strName;
        m_eState = eState;
    }
}
