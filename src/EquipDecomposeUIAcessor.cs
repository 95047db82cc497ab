/*
 * Holds the table that EquipDecomposeUI fills with result cells.
 */
using UnityEngine;

public class EquipDecomposeUIAcessor : UIAccessorBase
{
   
    public UITableEX m_TableEx;

}
