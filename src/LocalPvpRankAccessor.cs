/*
 * Holds only the UITableEX that a rank list's logic fills.
 */
using UnityEngine;

public class LocalPvpRankAccessor : UIAccessorBase
{
    public UITableEX m_itemEx;
}
